// Stands in for the game: its script cameras, kept by handle with the state that the camera natives set; a camera
// attached to an entity moves with it, and one pointed at an entity turns to it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GTA5
{
	public sealed class ScriptCamera
	{
		public string Name;
		public float[] Position = new float[3];
		public float[] Rotation = new float[3];
		public float[] Quaternion = { 0f, 0f, 0f, 1f };
		public float FieldOfView = 50f;
		public bool IsActive;
		public uint AttachedTo;
		public float[] AttachOffset = new float[3];
		public uint PointedAt;
		public float[] PointOffset = new float[3];
		public string ShakeType;
		public float ShakeAmplitude;
	}

	public static class CameraNatives
	{
		public static readonly Dictionary<uint, ScriptCamera> Cameras = new Dictionary<uint, ScriptCamera>();

		/// <summary>
		/// The camera that renders instead of the gameplay camera, 0 for none.
		/// </summary>
		public static uint RenderingCamera;

		private static uint _LastActivated;

		/// <summary>
		/// Gives the world position of an offset from an entity, in the entity's axes, by the entity's handle; null where no
		/// entity has that handle. The entities' state is the hook's, which sets this.
		/// </summary>
		public static Func<uint, float[], float[]> EntityOffsetPosition;

		/// <summary>
		/// Gets where a camera is: at its offset from the entity it is attached to, while that entity exists.
		/// </summary>
		private static float[] PositionOf(ScriptCamera camera) => camera.AttachedTo != 0 && EntityOffsetPosition?.Invoke(camera.AttachedTo, camera.AttachOffset) is float[] attached ? attached : camera.Position;

		/// <summary>
		/// Gets a camera's rotation as SET_CAM_ROT was given it; pointed at an entity that exists, the direction from the camera to
		/// its offset from that entity, in the same form as the hook sets it.
		/// </summary>
		private static float[] RotationOf(ScriptCamera camera)
		{
			if (camera.PointedAt == 0 || !(EntityOffsetPosition?.Invoke(camera.PointedAt, camera.PointOffset) is float[] target)) return camera.Rotation;
			float[] eye = PositionOf(camera), direction = { target[0] - eye[0], target[1] - eye[1], target[2] - eye[2] };
			float length = (float)Math.Sqrt(direction[0] * direction[0] + direction[1] * direction[1] + direction[2] * direction[2]);
			return length > 0f ? new[] { direction[0] / length, direction[1] / length, direction[2] / length } : camera.Rotation;
		}

		private static ScriptCamera Get(NativeContext context) => Cameras.TryGetValue(context.GetUInt(0), out ScriptCamera camera) ? camera : new ScriptCamera();

		private static void Read(NativeContext context, int first, float[] into)
		{
			for (int i = 0; i < into.Length; i++) into[i] = context.GetFloat(first + i);
		}

		internal static void Register(Dictionary<string, NativeHandler> natives)
		{
			natives["CREATE_CAM"] = context =>
			{
				uint handle = NativeTable.NewHandle();
				Cameras[handle] = new ScriptCamera { Name = context.GetString(0) };
				context.SetResult(handle);
			};
			natives["DOES_CAM_EXIST"] = context => context.SetResult(Cameras.ContainsKey(context.GetUInt(0)));
			natives["DESTROY_CAM"] = context =>
			{
				Cameras.Remove(context.GetUInt(0));
				if (RenderingCamera == context.GetUInt(0)) RenderingCamera = 0;
			};
			natives["DESTROY_ALL_CAMS"] = context =>
			{
				Cameras.Clear();
				RenderingCamera = 0;
			};
			natives["GET_RENDERING_CAM"] = context => context.SetResult(RenderingCamera);
			natives["IS_CAM_RENDERING"] = context => context.SetResult(RenderingCamera != 0 && RenderingCamera == context.GetUInt(0));
			natives["GET_CAM_COORD"] = context => { float[] p = PositionOf(Get(context)); context.SetResult(p[0], p[1], p[2]); };
			natives["SET_CAM_COORD"] = context => Read(context, 1, Get(context).Position);
			natives["GET_CAM_ROT"] = context => { float[] r = RotationOf(Get(context)); context.SetResult(r[0], r[1], r[2]); };
			natives["SET_CAM_ROT"] = context => Read(context, 1, Get(context).Rotation);
			natives["SET_CAM_QUATERNION"] = context => Read(context, 1, Get(context).Quaternion);
			natives["GET_CAM_QUATERNION"] = context =>
			{
				float[] q = Get(context).Quaternion;
				for (int i = 0; i < 4; i++) Marshal.Copy(q, i, context.GetPointer(1 + i), 1);
			};
			natives["GET_CAM_FOV"] = context => context.SetResult(Get(context).FieldOfView);
			natives["SET_CAM_FOV"] = context => Get(context).FieldOfView = context.GetFloat(1);
			natives["IS_CAM_ACTIVE"] = context => context.SetResult(Get(context).IsActive);
			natives["SET_CAM_ACTIVE"] = context =>
			{
				Get(context).IsActive = context.GetBool(1);
				if (context.GetBool(1)) _LastActivated = context.GetUInt(0);
			};
			natives["RENDER_SCRIPT_CAMS"] = context =>
			{
				bool render = context.GetBool(0) && Cameras.TryGetValue(_LastActivated, out ScriptCamera camera) && camera.IsActive;
				RenderingCamera = render ? _LastActivated : 0;
			};
			natives["ATTACH_CAM_TO_ENTITY"] = context =>
			{
				Get(context).AttachedTo = context.GetUInt(1);
				Read(context, 2, Get(context).AttachOffset);
			};
			natives["POINT_CAM_AT_ENTITY"] = context =>
			{
				Get(context).PointedAt = context.GetUInt(1);
				Read(context, 2, Get(context).PointOffset);
			};
			natives["SHAKE_CAM"] = context =>
			{
				Get(context).ShakeType = context.GetString(1);
				Get(context).ShakeAmplitude = context.GetFloat(2);
			};
			natives["IS_CAM_SHAKING"] = context => context.SetResult(Get(context).ShakeType != null);
			natives["STOP_CAM_SHAKING"] = context => Get(context).ShakeType = null;
		}
	}
}
