/*
 * Gets or sets whether an object is held frozen in place.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace Rage;

public interface IFreezable
{
    bool IsFrozen { get; set; }
}
