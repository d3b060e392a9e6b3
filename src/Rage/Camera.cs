/*
 * Wraps a game camera, known by its handle, and forwards each property read or write to a native
 * camera call. Nearly every member first checks IsValid, which asks whether the camera still
 * exists; when it doesn't, getters return zero or default values and setters do nothing. Turning
 * Active on or off also switches script-camera rendering, so Dismiss hands the view back without
 * destroying the camera. Persistence is kept as a script setting keyed by the handle, not on the
 * camera itself.
 */
using System;

namespace Rage
{
	[Serializable]
	public sealed class Camera : Entity
	{
		#region Static

		public static void DeleteAllCameras()
		{
			Native.Functions.DestroyAllCams(false);
		}

		public static Camera RenderingCamera
		{
			get
			{
				// Converts the handle of the camera currently rendering into a pooled Camera
				// object.
				return Game.EntityPoolProvider.GetCamera(Native.Functions.GetRenderingCam());
			}
		}

		#endregion


		internal Camera(PoolHandle handle) : base(handle)
		{
		}

		/// <summary>
		/// Creates the native camera of the given type first, then optionally activates it once the
		/// handle is set.
		/// </summary>
		public Camera(string type, bool activate)
			: this(Native.Functions.CreateCam(type, 1))
		{
			if (activate)
				Active = true;
		}

		public Camera(bool activate) : this("DEFAULT_SCRIPTED_CAMERA", activate)
		{
		}

		#region Properties

		public override IntPtr MemoryAddress { get { return Native.Functions.GetEntityAddress(Handle); } }

		public override Vector3 Position
		{
			get
			{
				if (!IsValid()) return new Vector3();
				return Native.Functions.GetCamCoord(Handle);
			}

			set
			{
				if (!IsValid()) return;
				Native.Functions.SetCamCoord(Handle, value.X, value.Y, value.Z);
			}
		}

		public override Quaternion Quaternion
		{
			get
			{
				if (!IsValid()) return Quaternion.Zero;
				Quaternion result;
				Native.Functions.GetCamQuaternion(Handle, out result.X, out result.Y, out result.Z, out result.W);
				return result;
			}
			
			set
			{
				if (!IsValid()) return;
				Native.Functions.SetCamQuaternion(Handle, value.X, value.Y, value.Z, value.W);
			}
		}

		public override Rotator Rotation
		{
			get
			{
				if (!IsValid()) return new Rotator();
				return Native.Functions.GetCamRot(Handle).ToRotator();
			}
			
			set
			{
				if (!IsValid()) return;
				var vec = value.ToVector();
				Native.Functions.SetCamRot(Handle, vec.X, vec.Y, vec.Z);
			}
		}

		public override bool IsPersistent
		{
			// The key embeds the handle number, so handle 42 reads "_INTERNAL_CAM_PERSIST_42"; the
			// flag outlives the camera unless cleared.
			get {  return ScriptSettings.GetBool("_INTERNAL_CAM_PERSIST_" + Handle.ToInt32()); }
			set { ScriptSettings.SetBool("_INTERNAL_CAM_PERSIST_" + Handle.ToInt32(), value);  }
		}
		#endregion

		/// <summary>
		/// Only deactivates; the native camera stays alive until Delete.
		/// </summary>
		public sealed override void Dismiss()
		{
			Active = false;
		}

		public sealed override bool IsValid()
		{
			return Native.Functions.IsCamExist(Handle);
		}

		public sealed override void Delete()
		{
			if (IsValid()) 
			{
				Native.Functions.DestroyCam(Handle, false);
			}
		}

		#region Camera specific
		public bool Active
		{
			get
			{
				return IsValid() && Native.Functions.IsCamActive(Handle);
			}

			set
			{
				if (!IsValid()) return;
				Native.Functions.SetCamActive(Handle, value);
				// Rendering follows the same flag, so activating shows script cameras and
				// deactivating returns the view.
				Native.Functions.RenderScriptCams(value, false, 0, true, false);
			}
		}

		public float FOV
		{
			get
			{
				if (!IsValid()) return 0;
				return Native.Functions.GetCamFov(Handle);
			}

			set
			{
				if (!IsValid()) return;
				Native.Functions.SetCamFov(Handle, value);
			}
		}

		public bool IsRendering => IsValid() && Native.Functions.IsCamRendering(Handle);
		#endregion

		#region Effects

		public void AttachToEntity(Entity entity, Vector3 offset, bool relativeOffset)
		{
			// The offset goes through the entity's WorldToLocal only when relativeOffset is set
			// and the entity converts to true.
			if (entity && relativeOffset)
				offset = entity.WorldToLocal(offset);

			Native.Functions.AttachCamToEntity(Handle, entity.Handle, offset.X, offset.Y, offset.Z, true);
		}

		public void PointAtEntity(Entity entity, Vector3 offset, bool relativeOffset)
		{
			if (entity && relativeOffset)
				offset = entity.WorldToLocal(offset);

			Native.Functions.PointCamAtEntity(Handle, entity.Handle, offset.X, offset.Y, offset.Z, true);
		}
		
		public void Shake(string shakeType, float duration)
		{
			// A running shake is stopped before the new one starts, so shakes don't stack.
			if (Native.Functions.IsCamShaking(Handle))
				Native.Functions.StopCamShaking(Handle, true);
			Native.Functions.ShakeCam(Handle, shakeType, duration);
		}
		
		public void Shake(float duration) => Shake("DEFAULT_SPLINE_CAMERA_SHAKE", duration);
		#endregion
	}
}
