using System;

using Rage.Attributes;
using Rage.ConsoleCommands.AutoCompleters;

namespace Rage.ConsoleCommands.AutoCompleters
{
    /// <summary>
    /// Represents a <see cref="WeaponAsset"/> auto-completer usable for console commands.
    /// </summary>
    [ConsoleCommandParameterAutoCompleter]
    [Serializable]
    public sealed unsafe class ConsoleCommandAutoCompleterWeapon : ConsoleCommandParameterAutoCompleter
    {
        /// <summary>
        /// Constructs a new instance of the <see cref="ConsoleCommandAutoCompleterWeapon"/> class.
        /// </summary>
        /// <param name="type">The type the auto-completer is built for.</param>
        public ConsoleCommandAutoCompleterWeapon(Type type) : base(type)
        {
        }

        /// <inheritdoc />
        public override sealed void UpdateOptions()
        {
            Options.Clear();
            var weapons = WeaponAsset.WeaponAssets;

            for (int i = 0; i < weapons.Length; ++i)
            {
                var weapon = weapons[i];
                // Each asset is loaded and waited on before its name is taken, so one refresh
                // blocks until every weapon asset is loaded.
                weapon.LoadAndWait();
                // The hash is shown through the WeaponHash enum. A hash with no named member
                // prints as its number.
                Options.Add(((WeaponHash)weapon.Hash).ToString());
            }
        }
    }
}
