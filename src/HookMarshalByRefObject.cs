using System;

/// <summary>
/// A base class to use instead of <see cref="MarshalByRefObject" />.
/// Imeplements the base <see cref="MarshalByRefObject.InitializeLifetimeService" /> method to always return <see langword="null" />.
/// </summary>
/// <remarks>All classes used from within <see cref="Plugin" /> code should use this class.</remarks>
public abstract class HookMarshalByRefObject : MarshalByRefObject
{
    /// <summary>
    /// Obtains a lifetime service object to control the lifetime policy for this instance.
    /// This method will always return <see langword="null" /> for RagePluginHook.
    /// </summary>
    public override object InitializeLifetimeService() => null;

    /// <summary>
    /// Registers the hook's own console commands.
    /// </summary>
    protected virtual void InitializeHookCommands()
    {
    }

    /// <summary>
    /// Registers the hook's own console variables.
    /// </summary>
    protected virtual void InitializeHookVariables()
    {
    }
}
