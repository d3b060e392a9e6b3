/*
 * Gets or sets an object's facing as a direction vector.
 */
namespace Rage
{
	public interface IDirectional
	{
		Vector3 Direction { get; set; }
	}
}
