/*
 * Tests blips through the hook's world. A blip attached to a vehicle follows the vehicle's
 * position, and it turns invalid and leaves the world's blip list when the vehicle is deleted. The
 * waypoint is found only while a blip with the waypoint sprite exists.
 */
using Rage;
using Xunit;

namespace RagePluginHook.Tests
{
    public class BlipTests
    {
        [Fact]
        public void AnAttachedBlipFollowsItsEntityAndGoesWithIt()
        {
            TestGame.RunFrames(1);
            var vehicle = new Vehicle(new Model("police"), new Vector3(300f, 300f, 0f), 0f);
            Blip blip = vehicle.AttachBlip();
            blip.Name = "Suspect";

            vehicle.Position = new Vector3(310f, 320f, 0f);

            Assert.Equal(new Vector3(310f, 320f, 0f), blip.Position);
            Assert.Same(blip, vehicle.GetAttachedBlip());
            Assert.Same(blip, World.GetBlipByHandle(blip.Handle));
            // The blip is now at (310, 320, 0), which is 10 along Y from (310, 330, 0); the
            // distance is compared to four decimal places.
            Assert.Equal(10f, blip.DistanceTo(new Vector3(310f, 330f, 0f)), 4);

            vehicle.Delete();

            Assert.False(blip.IsValid());
            // Passes the blip through its implicit conversion to bool, which must also give false
            // once its entity is gone.
            Assert.False(blip);
            Assert.DoesNotContain(blip, World.GetAllBlips());
        }

        [Fact]
        public void TheWaypointIsTheBlipWithTheWaypointSprite()
        {
            var area = new Blip(new Vector3(1f, 2f, 0f), 50f);
            // A blip made with a radius alone is not taken as the waypoint.
            Assert.Null(World.GetWaypointBlip());

            var waypoint = new Blip(new Vector3(100f, 200f, 0f)) { Sprite = BlipSprite.Waypoint };
            Assert.Same(waypoint, World.GetWaypointBlip());

            waypoint.Delete();
            area.Delete();
            Assert.Null(World.GetWaypointBlip());
        }
    }
}
