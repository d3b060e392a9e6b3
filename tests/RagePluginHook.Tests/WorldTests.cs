/*
 * Checks world-level behaviour on the shared test game: how long an entity stays in the pools, how
 * heading, rotation and axis vectors agree, radius searches filtered by kind, line traces,
 * explosion damage and attachments. Everything happens around Far, well away from the spawn band
 * of the vehicle tests. Each test runs one frame first and deletes what it creates in finally.
 */
using System;
using System.Linq;
using Rage;
using Rage.Exceptions;
using Xunit;

namespace RagePluginHook.Tests
{
    public class WorldTests
    {
        private static readonly Vector3 Far = new Vector3(5000f, 5000f, 0f);

        [Fact]
        public void AnEntityIsInThePoolFromCreationUntilDeleteAndThenRefusesItsState()
        {
            TestGame.RunFrames(1);
            var ped = new Ped(new Model("a_m_y_business_01"), Far, 90f);
            // Looking up the handle yields the very instance made above, not a second wrapper.
            var samePed = World.GetEntityByHandle<Ped>(ped.Handle);

            Assert.True(ped.IsValid());
            // The entity converts to bool, and that value agrees with IsValid.
            Assert.True(ped);
            Assert.Same(ped, samePed);
            Assert.Contains(ped, World.GetAllPeds());
            Assert.Contains(ped, World.EnumeratePeds());

            ped.Delete();

            Assert.False(ped.IsValid());
            Assert.False(ped.Exists());
            Assert.DoesNotContain(ped, World.GetAllEntities());
            // After Delete the handle is dead, and reading its state throws instead of returning a
            // stale value.
            Assert.Throws<InvalidHandleableException>(() => ped.Position);
            // A ped model is refused for a Vehicle. The failed constructor adds nothing at Far,
            // and the deleted ped is gone from there too.
            Assert.Throws<ArgumentException>(() => new Vehicle(new Model("a_m_y_business_01"), Far, 0f));
            Assert.DoesNotContain(World.GetAllEntities(), entity => entity.Position == Far);
        }

        [Fact]
        public void HeadingRotationOrientationAndTheAxesAgree()
        {
            TestGame.RunFrames(1);
            var vehicle = new Vehicle(new Model("adder"), Far, 0f);
            try
            {
                // Heading turns counter-clockwise from +Y. At 90 the forward vector is -X and the
                // right vector is +Y, so two units in front of Far is Far minus 2 on X.
                vehicle.Heading = 90f;
                Assert.Equal(-1f, vehicle.ForwardVector.X, 4);
                Assert.Equal(0f, vehicle.ForwardVector.Y, 4);
                Assert.Equal(1f, vehicle.RightVector.Y, 4);
                Assert.Equal(Far + new Vector3(-2f, 0f, 0f), vehicle.GetOffsetPositionFront(2f));

                // Rotation converted to a quaternion and back returns pitch 30, roll 10 and yaw
                // 45. Direction equals ForwardVector, forward is perpendicular to up, and
                // GetPositionOffset undoes GetOffsetPosition.
                vehicle.Rotation = new Rotator(30f, 10f, 45f);
                Rotator back = vehicle.Orientation.ToRotation();
                Assert.Equal(30f, back.Pitch, 3);
                Assert.Equal(10f, back.Roll, 3);
                Assert.Equal(45f, back.Yaw, 3);
                Assert.Equal(vehicle.Direction, vehicle.ForwardVector);
                Assert.Equal(0f, Vector3.Dot(vehicle.ForwardVector, vehicle.UpVector), 4);
                Assert.Equal(new Vector3(1f, 2f, 3f).X, vehicle.GetPositionOffset(vehicle.GetOffsetPosition(new Vector3(1f, 2f, 3f))).X, 3);

                // The target lies 10 units along -Y, which by the same convention is heading 180.
                vehicle.Face(Far + new Vector3(0f, -10f, 0f));
                Assert.Equal(180f, vehicle.Heading, 3);
            }
            finally
            {
                vehicle.Delete();
            }
        }

        [Fact]
        public void GetEntitiesKeepsTheConsideredKindsWithinTheRadius()
        {
            TestGame.RunFrames(1);
            var car = new Vehicle(new Model("adder"), Far, 0f);
            var bike = new Vehicle(new Model("bati"), Far + new Vector3(4f, 0f, 0f), 0f);
            var cop = new Ped(new Model("s_m_y_cop_01"), Far + new Vector3(0f, 3f, 0f), 0f);
            var dog = new Ped(new Model("a_c_chop"), Far + new Vector3(0f, 30f, 0f), 0f);
            try
            {
                // The car is at Far, the cop 3 away, the bike 4 away and the dog 30 away. Within
                // 5, only the car counts as a car, and both car and bike count as vehicles. Within
                // 50, the cop is the only human ped and drops out when police are excluded, and
                // the dog is the only animal. From Far + (3,0,0), the bike is 1 away and beats the
                // car at 3.
                Assert.Equal(new Entity[] { car }, World.GetEntities(Far, 5f, GetEntitiesFlags.ConsiderCars));
                Assert.Equal(2, World.GetEntities(Far, 5f, GetEntitiesFlags.ConsiderAllVehicles).Length);
                Assert.Equal(new Entity[] { cop }, World.GetEntities(Far, 50f, GetEntitiesFlags.ConsiderHumanPeds));
                Assert.Empty(World.GetEntities(Far, 50f, GetEntitiesFlags.ConsiderHumanPeds | GetEntitiesFlags.ExcludePoliceOfficers));
                Assert.Equal(new Entity[] { dog }, World.GetEntities(Far, 50f, GetEntitiesFlags.ConsiderAnimalPeds));
                Assert.Same(bike, World.GetClosestEntity(Far + new Vector3(3f, 0f, 0f), 10f, GetEntitiesFlags.ConsiderAllVehicles));
            }
            finally
            {
                foreach (Entity entity in new Entity[] { car, bike, cop, dog }) entity.Delete();
            }
        }

        [Fact]
        public void ATraceHitsTheNearestBoxThenTheGroundAndSkipsWhatItIgnores()
        {
            TestGame.RunFrames(1);
            var near = new Vehicle(new Model("adder"), Far + new Vector3(0f, 10f, 1f), 0f);
            var farther = new Vehicle(new Model("adder"), Far + new Vector3(0f, 20f, 1f), 0f);
            try
            {
                // The ray along +Y meets the nearer car at its rear face, 2.25 before its centre
                // at Y 10, with a normal pointing back along -Y.
                HitResult hit = World.TraceLine(Far + new Vector3(0f, 0f, 1f), Far + new Vector3(0f, 30f, 1f), TraceFlags.IntersectVehicles);
                Assert.True(hit.Hit);
                Assert.Same(near, hit.HitEntity);
                Assert.Equal(10f - 2.25f, hit.HitPosition.Y - Far.Y, 3);
                Assert.Equal(-1f, hit.HitNormal.Y, 3);
                // A slanted ray from X -5 to X 5 enters through the car's -X side, so the normal
                // there is -X.
                Assert.Equal(-1f, World.TraceLine(Far + new Vector3(-5f, 8f, 1f), Far + new Vector3(5f, 12f, 1f), TraceFlags.IntersectVehicles).HitNormal.X, 3);

                // Listing near as ignored, or turning off its collision, lets the ray reach
                // farther. When only peds are requested, nothing is hit.
                Assert.Same(farther, World.TraceLine(Far + new Vector3(0f, 0f, 1f), Far + new Vector3(0f, 30f, 1f), TraceFlags.IntersectVehicles, near).HitEntity);
                Assert.False(World.TraceLine(Far + new Vector3(0f, 0f, 1f), Far + new Vector3(0f, 30f, 1f), TraceFlags.IntersectPeds).Hit);
                near.IsCollisionEnabled = false;
                Assert.Same(farther, World.TraceLine(Far + new Vector3(0f, 0f, 1f), Far + new Vector3(0f, 30f, 1f), TraceFlags.IntersectVehicles).HitEntity);

                // A vertical ray away from both cars stops on the ground at Z 0 and reports no
                // entity.
                HitResult ground = World.TraceLine(Far + new Vector3(50f, 0f, 10f), Far + new Vector3(50f, 0f, -10f), TraceFlags.IntersectWorld);
                Assert.Equal(0f, ground.HitPosition.Z, 4);
                Assert.Null(ground.HitEntity);
            }
            finally
            {
                near.Delete();
                farther.Delete();
            }
        }

        [Fact]
        public void AnExplosionHurtsWhatIsNearAndSetsItOnFire()
        {
            TestGame.RunFrames(1);
            var near = new Ped(new Model("a_m_y_business_01"), Far, 0f);
            var proof = new Ped(new Model("a_m_y_business_01"), Far + new Vector3(1f, 0f, 0f), 0f) { IsExplosionProof = true };
            var outside = new Ped(new Model("a_m_y_business_01"), Far + new Vector3(20f, 0f, 0f), 0f);
            try
            {
                // Near, at the centre, dies and burns, with a fire parented to it. Proof, 1 away,
                // is spared by IsExplosionProof, and outside, 20 away, is out of reach; both keep
                // health 200.
                World.SpawnExplosion(Far, ExplosionType.Grenade, 10f, true, false, 0f);

                Assert.True(near.IsDead);
                Assert.True(near.IsOnFire);
                Assert.Contains(World.GetAllFires(), fire => fire.ParentEntity == near);
                Assert.Equal(200, proof.Health);
                Assert.Equal(200, outside.Health);
            }
            finally
            {
                foreach (Entity entity in new Entity[] { near, proof, outside }) entity.Delete();
            }
        }

        [Fact]
        public void AnAttachedEntityTurnsWithItsParentAndStaysWhereItWasWhenTheParentGoes()
        {
            TestGame.RunFrames(1);
            var truck = new Vehicle(new Model("phantom"), Far, 0f);
            var cone = new Rage.Object(new Model("prop_roadcone01a"), Far, 0f);
            try
            {
                // The offset (0,5) and yaw 30 are in the truck's frame. At truck heading 90, the
                // cone faces 90 + 30 = 120 and sits 5 along -X from Far.
                cone.AttachTo(truck, 0, new Vector3(0f, 5f, 0f), new Rotator(0f, 0f, 30f));
                truck.Heading = 90f;
                Assert.Equal(120f, cone.Heading, 3);
                Assert.Equal(Far.X - 5f, cone.Position.X, 3);

                Vector3 before = cone.Position;
                // Deleting the parent leaves the cone where it was and facing the same way.
                truck.Delete();
                Assert.Equal(before, cone.Position);
                Assert.Equal(120f, cone.Heading, 3);

                var man = new Ped(new Model("a_m_y_business_01"), Far, 0f);
                // Attaching to a bone index puts the cone at that bone's position raised by the
                // 0.2 offset.
                int head = man.GetBoneIndex("SKEL_Head");
                cone.AttachTo(man, head, new Vector3(0f, 0f, 0.2f), Rotator.Zero);
                Assert.Equal(0f, Vector3.Distance(man.GetBonePosition(head) + new Vector3(0f, 0f, 0.2f), cone.Position), 3);
                // The ped is deleted here because finally only deletes the cone.
                man.Delete();
            }
            finally
            {
                cone.Delete();
            }
        }
    }
}
