using System;

namespace Rage
{
    /// <summary>
    /// Gives tasks to a ped; each task becomes the ped's current task, with its outcome at once.
    /// </summary>
    [Serializable]
    public sealed class TaskInvoker
    {
        /// <summary>
        /// Static, so Ids are unique across all peds until ++ wraps past uint.MaxValue to 0.
        /// </summary>
        private static uint _LastId;

        internal TaskInvoker(Ped ped)
        {
            Ped = ped;
        }

        public Ped Ped { get; }

        /// <summary>
        /// Gets the task that the ped performs, if any: an animation that is not looped ends at its end.
        /// </summary>
        public Task CurrentTask { get => field is AnimationTask { HasEnded: true } ? null : field; private set; }

        private T Start<T>(T task) where T : Task
        {
            // Replacing CurrentTask makes every earlier task of this ped report IsActive false.
            CurrentTask = task;
            return task;
        }

        /// <summary>
        /// Plays an animation of a loaded dictionary on the ped.
        /// </summary>
        public AnimationTask PlayAnimation(AnimationDictionary animationDictionary, string animationName, float blendInSpeed, AnimationFlags flags)
        {
            // The dictionary is loaded first if it is not already loaded.
            if (!animationDictionary.IsLoaded) animationDictionary.Load();
            return Start(new AnimationTask(Ped, ++_LastId, animationDictionary, animationName) { Flags = flags });
        }

        /// <summary>
        /// Has the ped enter a vehicle: it takes the seat.
        /// </summary>
        public Task EnterVehicle(Vehicle vehicle, int seatIndex)
        {
            // The ped warps straight in, so the task is complete when it becomes current. It stays
            // CurrentTask until it is replaced or cleared.
            Ped.WarpIntoVehicle(vehicle, seatIndex);
            return Start(new Task(Ped, ++_LastId, nameof(EnterVehicle)));
        }

        /// <summary>
        /// Has the ped leave its vehicle: it stands beside it.
        /// </summary>
        public Task LeaveVehicle(LeaveVehicleFlags flags)
        {
            Ped.LeaveVehicle();
            return Start(new Task(Ped, ++_LastId, nameof(LeaveVehicle)));
        }

        /// <summary>
        /// Ends the ped's current task.
        /// </summary>
        public void Clear() => CurrentTask = null;
    }
}
