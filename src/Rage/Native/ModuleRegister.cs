using GTA5;

namespace Rage.Native
{
    /// <summary>
    /// Finds the game's native table and registers each of its natives in <see cref="NativeInit"/> under the hash of its name.
    /// </summary>
    internal sealed class ModuleRegister
    {
        internal ModuleRegister()
        {
            foreach (var native in NativeTable.Natives)
            {
                // Under its name, and under the name that a plugin calls through NativeFunction.Natives: START_NEW_OVERRIDE_MESSAGE as StartNewOverrideMessage.
                NativeInit.Natives[Game.GetHashKey(native.Key)] = native.Value;
                NativeInit.Natives[Game.GetHashKey(native.Key.Replace("_", ""))] = native.Value;
            }
        }
    }
}
