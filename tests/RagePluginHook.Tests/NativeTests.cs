/*
 * Tests calls into the game's native functions and the wrappers built on them. Arguments and
 * results pass through CallByName, CallByHash and the Natives dynamic object, with NativePointer
 * for out values, and an unknown native fails with its hash in the message. It also checks that
 * Camera keeps and renders its state, that a Euphoria shot message reaches a ped with its
 * parameters, and that cameras tied to a vehicle follow it.
 */
using System;
using Rage;
using Rage.Euphoria;
using Rage.Native;
using Xunit;

namespace RagePluginHook.Tests
{
    public class NativeTests
    {
        [Fact]
        public void ArgumentsAndResultsRoundTripThroughTheGamesNatives()
        {
            TestGame.RunFrames(1);
            // The returned handle is passed to every later camera native and destroyed at the end.
            uint cam = NativeFunction.CallByName<uint>("CREATE_CAM", "DEFAULT_SCRIPTED_CAMERA", true);

            // Passing typeof(void) makes the call without reading a result.
            NativeFunction.CallByName("SET_CAM_FOV", typeof(void), cam, 72.5f);
            Assert.Equal(72.5f, NativeFunction.CallByName<float>("GET_CAM_FOV", cam));

            // The dynamic Natives member is another way to make the call; IS_CAM_ACTIVE then
            // reports the camera active.
            NativeFunction.Natives.SetCamActive(cam, true);
            Assert.True(NativeFunction.CallByName<bool>("IS_CAM_ACTIVE", cam));
            // CallByHash takes the hash from GetHashKey of the name and returns an object that is
            // cast to the requested type.
            Assert.True((bool)NativeFunction.CallByHash(Game.GetHashKey("DOES_CAM_EXIST"), typeof(bool), cam));

            NativeFunction.CallByName("SET_CAM_COORD", typeof(void), cam, 1f, -2f, 3.5f);
            // A Vector3 result comes back equal to the three floats passed to SET_CAM_COORD.
            Assert.Equal(new Vector3(1f, -2f, 3.5f), NativeFunction.CallByName<Vector3>("GET_CAM_COORD", cam));

            // The using block disposes the pointer once its value has been read.
            using (var groundZ = new NativePointer())
            {
                // The pointer is seeded with 123, so reading 0 afterwards proves the native wrote
                // the ground height into it.
                groundZ.SetValue(123f);
                Assert.True(NativeFunction.CallByName<bool>("GET_GROUND_Z_FOR_3D_COORD", 1f, 2f, 30f, groundZ, false));
                Assert.Equal(0f, groundZ.GetValue<float>());
            }

            Assert.NotEqual(IntPtr.Zero, Game.GetNativeAddress("GET_CAM_FOV"));
            NativeFunction.CallByName("DESTROY_CAM", typeof(void), cam, false);
        }

        [Fact]
        public void ANativeTheGameLacksThrowsNamingItsHash()
        {
            var exception = Assert.Throws<InvalidOperationException>(() => NativeFunction.CallByName<int>("NOT_A_NATIVE_OF_THE_GAME"));
            // The message holds the name's hash as uppercase hex, the form ToString("X") produces.
            Assert.Contains(Game.GetHashKey("NOT_A_NATIVE_OF_THE_GAME").ToString("X"), exception.Message);
            Assert.Equal(IntPtr.Zero, Game.GetNativeAddress("NOT_A_NATIVE_OF_THE_GAME"));
        }

        [Fact]
        public void ACameraKeepsItsStateAndRendersOnceActive()
        {
            TestGame.RunFrames(1);
            var camera = new Camera(false) { Position = new Vector3(10f, 20f, 30f), FOV = 40f, Rotation = new Rotator(-20f, 0f, 90f) };

            Assert.Equal(new Vector3(10f, 20f, 30f), camera.Position);
            Assert.Equal(40f, camera.FOV);
            Assert.Equal(-20f, camera.Rotation.Pitch, 3);
            Assert.Equal(90f, camera.Rotation.Yaw, 3);
            // A camera created with false is not active, so no camera renders yet.
            Assert.Null(Camera.RenderingCamera);

            camera.Active = true;
            // Activating makes RenderingCamera this same instance.
            Assert.Same(camera, Camera.RenderingCamera);
            Assert.True(camera.IsRendering);

            camera.Shake(2f);
            // Handle.Value is the raw handle the camera natives take.
            Assert.True(NativeFunction.CallByName<bool>("IS_CAM_SHAKING", camera.Handle.Value));

            // After Delete the camera is no longer valid and RenderingCamera goes back to null.
            camera.Delete();
            Assert.False(camera.IsValid());
            Assert.Null(Camera.RenderingCamera);
        }

        [Fact]
        public void AShotMessageReachesThePedWithItsParameters()
        {
            TestGame.RunFrames(1);
            Ped ped = Game.LocalPlayer.Character;
            new EuphoriaMessageShot { BodyStiffness = 12f, AngVelScaleMask = "fb" }.SendTo(ped);

            Assert.Equal("shot", ped.LastEuphoriaMessageName);
            var arguments = GTA5.EuphoriaNatives.LastMessages[ped.Handle].Arguments;
            // Float parameters are stored as the float's raw bits, so 12 is compared as the uint
            // BitConverter gives for 12f.
            Assert.Equal(BitConverter.ToUInt32(BitConverter.GetBytes(12f), 0), (uint)arguments["bodyStiffness"]);
            Assert.Contains("angVelScaleMask", arguments.Keys);
            // spineDamping was never set, yet the message carries it with the bits of 1.0.
            Assert.Equal(BitConverter.ToUInt32(BitConverter.GetBytes(1f), 0), (uint)arguments["spineDamping"]);
        }

        [Fact]
        public void ACameraAttachedToAnEntityMovesWithItAndOnePointedAtAnEntityTurnsToIt()
        {
            TestGame.RunFrames(1);
            var car = new Vehicle(new Model("adder"), new Vector3(3000f, 0f, 0f), 0f);
            var follower = new Camera(false);
            var watcher = new Camera(false) { Position = new Vector3(3000f, -50f, 0f) };
            try
            {
                // The camera starts at (3000, -6, 2), 6 behind and 2 above the car. After the car
                // moves 40 along X it sits at (3040, -6, 2), so it keeps that offset.
                follower.AttachToEntity(car, new Vector3(3000f, -6f, 2f), true);
                watcher.PointAtEntity(car, car.Position, true);
                car.Position += new Vector3(40f, 0f, 0f);

                Assert.Equal(new Vector3(3040f, -6f, 2f), follower.Position);
                // From (3000, -50) the moved car at (3040, 0) is 40 east and 50 north, a heading
                // of atan2(40, 50), about 38.66° east of north. As a counter-clockwise yaw that is
                // 360 - 38.66, about 321.34.
                Assert.Equal(360f - (float)(Math.Atan2(40f, 50f) * 180.0 / Math.PI), watcher.Rotation.Yaw, 2);
            }
            finally
            {
                // Deleting the car and both cameras keeps them out of later tests.
                car.Delete();
                follower.Delete();
                watcher.Delete();
            }
        }
    }
}
