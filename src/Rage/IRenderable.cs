/*
 * Gets or sets the model an object is drawn with.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace Rage;

public interface IRenderable
{
    Model Model { get; set; }
}
