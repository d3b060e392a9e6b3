/*
 * Gets or sets persistence, and dismisses the object.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace Rage;

public interface IPersistable
{
    bool IsPersistent { get; set; }

    void Dismiss();
}
