/*
 * A settable position, with straight, 2D and travel distances to a point or to another spatial
 * object.
 */
namespace Rage
{
	public interface ISpatial
	{
		Vector3 Position { get; set; }

		float DistanceTo(Vector3 position);

		float DistanceTo(ISpatial spatialObject);

		float DistanceTo2D(Vector3 position);

		float DistanceTo2D(ISpatial spatialObject);

		float TravelDistanceTo(Vector3 position);

		float TravelDistanceTo(ISpatial spatialObject);
	}
}
