/*
 * Exercises Vehicle in the shared test game: seats and occupants, explosion and repair, doors,
 * windows and wheels, model traits and gearing, and blast attribution and trailers. Each test runs
 * a frame first and spawns at Y = -2000 in its own X band (0, 100, 200, 300, 400) so its entities
 * stay apart from those of other tests. Each test deletes what it made in finally so nothing is
 * left for the next test.
 */
using System;
using Rage;
using Xunit;

namespace RagePluginHook.Tests
{
    public class VehicleTests
    {
        private static Vehicle NewPolice(float x) => new Vehicle(new Model("police"), new Vector3(x, -2000f, 0f), 0f);

        [Fact]
        public void SeatsFollowThePedsThatTakeAndLeaveThem()
        {
            TestGame.RunFrames(1);
            Vehicle car = NewPolice(0f);
            Ped driver = new Ped(new Model("s_m_y_cop_01"), new Vector3(5f, -2000f, 0f), 0f);
            Ped passenger = new Ped(new Model("a_m_y_business_01"), new Vector3(6f, -2000f, 0f), 0f);
            try
            {
                // Capacity counts passenger seats only, so passenger indices run from 0 to 2 and
                // -1 is the driver's seat. An empty car reports the driver's seat as its first
                // free seat.
                Assert.Equal(3, car.PassengerCapacity);
                Assert.True(car.IsEmpty);
                Assert.Equal(-1, car.GetFreeSeatIndex());

                driver.WarpIntoVehicle(car, -1);
                passenger.WarpIntoVehicle(car, 1);
                Assert.Same(driver, car.Driver);
                Assert.Equal(new[] { passenger }, car.Passengers);
                // With seat 1 taken, seat 0 is the first free passenger seat.
                Assert.Equal(0, car.GetFreePassengerSeatIndex());
                Assert.False(car.IsSeatFree(1));
                Vector3 before = driver.Position;
                // Occupants are carried along when the vehicle is moved.
                car.Position += new Vector3(10f, 0f, 0f);
                Assert.Equal(before + new Vector3(10f, 0f, 0f), driver.Position);
                // Index 3 equals the capacity, one past the last passenger seat.
                Assert.Throws<ArgumentOutOfRangeException>(() => passenger.WarpIntoVehicle(car, 3));

                // Warping into an occupied driver's seat puts the current driver on foot and
                // records that driver as the seat's previous occupant.
                passenger.WarpIntoVehicle(car, -1);
                Assert.Same(passenger, car.Driver);
                Assert.True(driver.IsOnFoot);
                Assert.Same(driver, car.GetPreviousPedOnSeat(-1));
            }
            finally
            {
                car.Delete();
                driver.Delete();
                passenger.Delete();
            }
        }

        [Fact]
        public void ExplodingKillsTheOccupantsAndRepairingMakesItDriveableAgain()
        {
            TestGame.RunFrames(1);
            Vehicle car = NewPolice(100f);
            Ped driver = new Ped(new Model("s_m_y_cop_01"), new Vector3(105f, -2000f, 0f), 0f);
            try
            {
                driver.WarpIntoVehicle(car, -1);
                // Explode(false) kills the ped inside and leaves the car dead and undriveable.
                // Repair restores full body and engine health of 1000.
                car.Explode(false);
                Assert.True(driver.IsDead);
                Assert.False(car.IsDriveable);
                Assert.True(car.IsDead);

                car.Repair();
                Assert.True(car.IsDriveable);
                Assert.Equal(1000, car.Health);
                Assert.Equal(1000f, car.EngineHealth);
            }
            finally
            {
                car.Delete();
                driver.Delete();
            }
        }

        [Fact]
        public void DoorsWindowsAndWheelsKeepTheirStateUntilRepaired()
        {
            TestGame.RunFrames(1);
            Vehicle car = NewPolice(200f);
            Vehicle bike = new Vehicle(new Model("bati"), new Vector3(220f, -2000f, 0f), 0f);
            try
            {
                // The police model has six doors and the bike has none.
                Assert.Equal(6, car.GetDoors().Length);
                Assert.Empty(bike.GetDoors());

                car.Doors[0].Open(false);
                Assert.True(car.Doors[0].IsFullyOpen);
                // A door that is broken off stops being valid and drops out of GetDoors. Repair
                // brings it back, while the open door 0 stays open.
                car.Doors[1].BreakOff();
                Assert.False(car.Doors[1].IsValid());
                Assert.Equal(5, car.GetDoors().Length);

                car.Windows[2].Smash();
                Assert.False(car.Windows[2].IsIntact);
                car.Wheels[3].BurstTire();
                Assert.Equal(0f, car.Wheels[3].TireHealth);
                Assert.True(car.Wheels[0].IsTouching);

                car.Repair();
                Assert.True(car.Windows[2].IsIntact);
                Assert.Equal(1000f, car.Wheels[3].TireHealth);
                Assert.Equal(6, car.GetDoors().Length);
                Assert.True(car.Doors[0].IsOpen);
            }
            finally
            {
                car.Delete();
                bike.Delete();
            }
        }

        [Fact]
        public void TraitsComeFromTheModelAndGearsFromTheSpeedAgainstTheTopSpeed()
        {
            TestGame.RunFrames(1);
            Vehicle car = NewPolice(300f);
            Vehicle truck = new Vehicle(new Model("towtruck"), new Vector3(320f, -2000f, 0f), 0f);
            try
            {
                // Tow arm and size are traits of the towtruck model, and the police model has
                // neither and is not amphibious.
                Assert.True(truck.HasTowArm && truck.IsBig);
                Assert.False(car.HasTowArm || car.IsBig || car.IsAmphibious);
                Assert.Equal(6, car.NumberOfGears);

                // Gear and revs follow speed as a share of TopSpeed. At 45 % of it the test
                // expects third of six gears with a revolution ratio of 0.76, and at TopSpeed
                // itself the sixth gear.
                car.IsEngineOn = true;
                car.Velocity = new Vector3(0f, car.TopSpeed * 0.45f, 0f);
                Assert.Equal(3, car.CurrentGear);
                Assert.Equal(0.76f, car.EngineRevolutionsRatio, 3);
                car.Velocity = new Vector3(0f, car.TopSpeed, 0f);
                Assert.Equal(6, car.CurrentGear);

                // Explode breaks both headlights, and repairing only the left one leaves the right
                // broken. Some but not all of the pair stay broken until Repair clears every
                // component.
                car.Explode(false);
                car.RepairComponents(VehicleComponents.LeftHeadLight);
                Assert.True(car.AreAnyComponentsBroken(VehicleComponents.LeftHeadLight | VehicleComponents.RightHeadLight));
                Assert.False(car.AreAllComponentsBroken(VehicleComponents.LeftHeadLight | VehicleComponents.RightHeadLight));
                car.Repair();
                Assert.False(car.AreAnyComponentsBroken(VehicleComponents.All));
            }
            finally
            {
                car.Delete();
                truck.Delete();
            }
        }

        [Fact]
        public void AVehiclesBlastHasDamagedWhatItHurtsAndATrailerFollowsItsTruck()
        {
            TestGame.RunFrames(1);
            Vehicle car = NewPolice(400f);
            Ped near = new Ped(new Model("a_m_y_business_01"), new Vector3(402f, -2000f, 0f), 0f);
            Vehicle truck = new Vehicle(new Model("phantom"), new Vector3(450f, -2000f, 0f), 0f);
            Vehicle trailer = new Vehicle(new Model("adder"), new Vector3(470f, -2000f, 0f), 0f);
            try
            {
                // A blast spawned through World is not attributed to any vehicle. The car's own
                // explosion counts as damage by that car and by a vehicle, but not by a ped.
                World.SpawnExplosion(near.Position, ExplosionType.Grenade, 1f, true, false, 0f);
                Assert.False(near.HasBeenDamagedByAnyVehicle);
                car.Explode();
                Assert.True(near.HasBeenDamagedBy(car));
                Assert.True(near.HasBeenDamagedByAnyVehicle);
                Assert.False(near.HasBeenDamagedByAnyPed);

                // While attached, the trailer sits end to end behind the truck, its centre
                // (truck.Length + trailer.Length) / 2 behind the truck's centre.
                truck.Trailer = trailer;
                truck.Position += new Vector3(0f, 10f, 0f);
                Assert.Equal(truck.Position.Y - (truck.Length + trailer.Length) / 2f, trailer.Position.Y, 3);
                // Once detached, the trailer stays put, so the second 10-unit move widens the gap
                // by exactly 10.
                truck.Trailer = null;
                truck.Position += new Vector3(0f, 10f, 0f);
                Assert.Equal(truck.Position.Y - 10f - (truck.Length + trailer.Length) / 2f, trailer.Position.Y, 3);
            }
            finally
            {
                foreach (Entity entity in new Entity[] { car, near, truck, trailer }) entity.Delete();
            }
        }
    }
}
