/*
 * Tests peds and the objects around them: weapon inventories with ammo limits, equipping and
 * dropping, and groups with leader and follower rules. It also covers health thresholds for injury
 * and death, bone positions and axes on peds and vehicles, and animation tasks over simulated
 * frames. Peds are spawned through NewPed at distinct X positions on the line Y = 1000, and
 * entities are cleaned up in finally blocks.
 */
using System;
using Rage;
using Xunit;

namespace RagePluginHook.Tests
{
    public class PedTests
    {
        /// <summary>
        /// Spawns a ped at heading 0 at (x, 1000, 0). Callers pass distinct x values so peds from
        /// different tests never share a spot.
        /// </summary>
        private static Ped NewPed(float x) => new Ped(new Model("a_m_y_business_01"), new Vector3(x, 1000f, 0f), 0f);

        [Fact]
        public void AmmoStaysWithinTheWeaponsLimitsAndTheEquippedWeaponIsInTheHand()
        {
            TestGame.RunFrames(1);
            Ped ped = NewPed(0f);
            try
            {
                // Giving 30 rounds and then 500 more of the same weapon keeps one entry. The 530
                // total is capped at 250, and the clip holds 12.
                WeaponDescriptor pistol = ped.Inventory.GiveNewWeapon(WeaponHash.Pistol, 30, true);
                ped.Inventory.GiveNewWeapon("weapon_pistol", 500, false);

                Assert.Single(ped.Inventory.Weapons);
                Assert.Equal(250, pistol.Ammo);
                Assert.Equal(12, pistol.LoadedAmmo);
                Assert.Same(pistol, ped.Inventory.EquippedWeapon);
                // The weapon object in the hand sits exactly (0.3, 0.2, 0) from the ped's
                // position.
                Assert.Equal(ped.Position, ped.Inventory.EquippedWeaponObject.Position - new Vector3(0.3f, 0.2f, 0f));
                Assert.True(ped.Inventory.HasLoadedWeapon);

                // Dropping removes the weapon from the inventory and unequips it, leaving a world
                // weapon that keeps its 12 loaded rounds.
                pistol.Drop();
                Assert.Empty(ped.Inventory.Weapons);
                Assert.Null(ped.Inventory.EquippedWeapon);
                Assert.Contains(World.GetAllWeapons(), weapon => weapon.Asset.Hash == (uint)WeaponHash.Pistol && weapon.AmmoInClip == 12);
            }
            finally
            {
                ped.Delete();
            }
        }

        [Fact]
        public void AGroupHasOneLeaderSevenFollowersAtMostAndEachPedOneGroup()
        {
            TestGame.RunFrames(1);
            Ped leader = NewPed(10f);
            var group = new Group(leader);
            var other = new Group(NewPed(20f));
            var followers = new Ped[8];
            for (int i = 0; i < followers.Length; i++) followers[i] = NewPed(30f + i);
            try
            {
                // The leader plus seven followers make 8, the most a group holds. An eighth
                // follower is refused, and so is a ped that is already a member.
                for (int i = 0; i < 7; i++) group.AddMember(followers[i]);
                Assert.Equal(8, group.Count);
                Assert.Throws<InvalidOperationException>(() => group.AddMember(followers[7]));
                Assert.Throws<InvalidOperationException>(() => group.AddMember(followers[0]));
                Assert.Same(group, followers[0].Group);

                // Adding the ped to another group moves it there, out of the first, because a ped
                // belongs to one group at a time.
                other.AddMember(followers[0]);
                Assert.False(group.IsMember(followers[0]));
                Assert.Same(other, followers[0].Group);
                // A negative dissolve distance is rejected.
                Assert.Throws<ArgumentOutOfRangeException>(() => group.DissolveDistance = -5f);

                group.Delete();
                Assert.False(group.IsValid());
                // A second Delete throws, because the group is no longer valid after the first.
                Assert.Throws<InvalidOperationException>(() => group.Delete());
            }
            finally
            {
                leader.Delete();
                foreach (Ped follower in followers) follower.Delete();
            }
        }

        [Fact]
        public void APedIsInjuredAndDeadUnderItsThresholdsUntilResurrected()
        {
            TestGame.RunFrames(1);
            Ped ped = NewPed(50f);
            try
            {
                ped.Health = 150;
                Assert.False(ped.IsInjured);
                Assert.True(ped.IsAlive);

                // Raising the injury threshold to 160 puts the ped's 150 health below it, so the
                // ped counts as injured while not dead.
                ped.InjuryHealthThreshold = 160f;
                Assert.True(ped.IsInjured);
                Assert.False(ped.IsDead);

                // Kill drops health to 0 and marks the ped dead; Resurrect below restores health
                // to MaxHealth.
                ped.Kill();
                Assert.True(ped.IsDead);
                Assert.Equal(0, ped.Health);

                ped.Resurrect();
                Assert.True(ped.IsAlive);
                Assert.Equal(ped.MaxHealth, ped.Health);
            }
            finally
            {
                ped.Delete();
            }
        }

        [Fact]
        public void BonesSitAtTheirOffsetsTurnWithTheEntityAndAnUnknownOneIsRefused()
        {
            TestGame.RunFrames(1);
            Ped ped = NewPed(60f);
            Vehicle car = new Vehicle(new Model("police"), new Vector3(70f, 1000f, 0f), 90f);
            try
            {
                // The index from the bone enum and the index from its name SKEL_Head must agree.
                int head = ped.GetBoneIndex(PedBoneId.Head);
                Assert.Equal(head, ped.GetBoneIndex("SKEL_Head"));
                Assert.True(ped.IsBoneValid(PedBoneId.Head));
                Assert.False(ped.IsBoneValid(PedBoneId.LeftPinky1));
                // The head bone sits 0.42 of the ped's height above the ped's position.
                Assert.Equal(ped.Height * 0.42f, ped.GetBonePosition(PedBoneId.Head).Z - ped.Position.Z, 3);

                // Turned to the west, the car's left front wheel is to its south.
                Vector3 wheel = car.GetBonePosition("wheel_lf");
                // The wheel is 0.45 of the car's width south of its centre and 0.32 of its length
                // along -X, the way the car faces at heading 90.
                Assert.Equal(car.Position.Y - car.Width * 0.45f, wheel.Y, 3);
                Assert.Equal(car.Position.X - car.Length * 0.32f, wheel.X, 3);
                // The chassis bone's forward axis equals the car's forward vector, and the
                // driver-side front door bone shares the car's rotation.
                car.GetBoneAxes("chassis", out Vector3 right, out Vector3 forward, out Vector3 up);
                Assert.Equal(car.ForwardVector, forward);
                Assert.Equal(car.Rotation, car.GetBoneRotation("door_dside_f"));

                // For a bone the vehicle lacks, HasBone gives false and the index is -1, while
                // asking for its position throws.
                Assert.False(car.HasBone("SKEL_Head"));
                Assert.Equal(-1, car.GetBoneIndex("SKEL_Head"));
                Assert.Throws<ArgumentOutOfRangeException>(() => car.GetBonePosition("SKEL_Head"));
            }
            finally
            {
                ped.Delete();
                car.Delete();
            }
        }

        [Fact]
        public void TheInventoryEquipsItsOwnWeaponAndABadNameChangesNothing()
        {
            TestGame.RunFrames(1);
            Ped ped = NewPed(80f);
            try
            {
                WeaponDescriptor pistol = ped.Inventory.GiveNewWeapon("weapon_pistol", 60, false);
                // Equipping by the name in other letter case selects the weapon already held.
                // Adding the same hash again returns that same descriptor instead of a second one.
                ped.Inventory.EquippedWeapon = "WEAPON_PISTOL";
                Assert.Same(pistol, ped.Inventory.EquippedWeapon);
                Assert.Same(pistol, ped.Inventory.Weapons.Add(WeaponHash.Pistol));
                Weapon inHand = ped.Inventory.EquippedWeaponObject;

                // An unknown weapon name throws whether or not it would be equipped. The
                // inventory, the weapon object in hand and its existence are all unchanged
                // afterwards.
                Assert.Throws<ArgumentException>(() => ped.Inventory.GiveNewWeapon("WEAPON_DOES_NOT_EXIST", 50, true));
                Assert.Throws<ArgumentException>(() => ped.Inventory.GiveNewWeapon("WEAPON_DOES_NOT_EXIST", 50, false));
                Assert.Single(ped.Inventory.Weapons);
                Assert.Same(inHand, ped.Inventory.EquippedWeaponObject);
                Assert.True(inHand.Exists());
            }
            finally
            {
                ped.Delete();
            }
        }

        [Fact]
        public void AFollowerMadeLeaderSwapsPlacesWithTheOldLeader()
        {
            TestGame.RunFrames(1);
            Ped leader = NewPed(90f), follower = NewPed(91f);
            var group = new Group(leader);
            try
            {
                group.AddMember(follower);
                // Making the follower leader swaps the two. The count stays 2, the old leader
                // becomes a member, and the new leader is at index 0 of Members.
                group.Leader = follower;
                Assert.Equal(2, group.Count);
                Assert.True(group.IsMember(leader));
                Assert.Same(follower, group.Members[0]);
            }
            finally
            {
                group.Delete();
                leader.Delete();
                follower.Delete();
            }
        }

        [Fact]
        public void ALoopedAnimationPlaysOnAndAnotherEndsItsTask()
        {
            TestGame.RunFrames(1);
            Ped looping = NewPed(100f), once = NewPed(101f);
            try
            {
                var dictionary = new AnimationDictionary("random@arrests");
                // Both peds play the same clip at speed 1, one looped and one with no flags.
                AnimationTask loop = looping.Tasks.PlayAnimation(dictionary, "idle_2_hands_up", 1f, AnimationFlags.Loop);
                AnimationTask single = once.Tasks.PlayAnimation(dictionary, "idle_2_hands_up", 1f, AnimationFlags.None);
                // After 25 frames the looped task is still active and playing at a time of about
                // 0.5 (one decimal place). The unlooped one has ended, its task is inactive, and
                // that ped has no current task.
                TestGame.RunFrames(25);

                Assert.True(loop.IsActive);
                Assert.True(loop.IsPlaying);
                Assert.Equal(0.5f, loop.CurrentTime, 1);
                Assert.False(single.IsActive);
                Assert.Null(once.Tasks.CurrentTask);
            }
            finally
            {
                looping.Delete();
                once.Delete();
            }
        }
    }
}
