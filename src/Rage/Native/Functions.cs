/*
 * Typed wrappers that call natives by name, mostly the script-camera ones, passing each PoolHandle
 * as a uint. Under the native table's camera handlers, a handle that names no camera acts on a
 * fresh camera: its setters are lost and its getters give defaults, such as position 0 and field
 * of view 50.
 */
using System;

namespace Rage.Native
{
    /// <summary>
    /// Typed wrappers of the game's natives that the hook's own code calls.
    /// </summary>
    internal static unsafe class Functions
    {
        internal static IntPtr GetEntityAddress(PoolHandle entity) => NativeFunction.CallByName<IntPtr>("GET_ENTITY_ADDRESS", (uint)entity);

        /// <summary>
        /// The CREATE_CAM handler gives a new handle from NativeTable.NewHandle and keeps camName
        /// as the camera's name; it does not read p1.
        /// </summary>
        internal static PoolHandle CreateCam(string camName, int p1) => NativeFunction.CallByName<PoolHandle>("CREATE_CAM", camName, p1);

        internal static bool IsCamExist(PoolHandle cam) => NativeFunction.CallByName<bool>("DOES_CAM_EXIST", (uint)cam);

        /// <summary>
        /// Destroying the rendering camera also sets the rendering camera back to 0; the handler
        /// reads only the handle.
        /// </summary>
        internal static void DestroyCam(PoolHandle cam, bool thisScriptCheck) => NativeFunction.CallByName("DESTROY_CAM", typeof(void), (uint)cam, thisScriptCheck);

        internal static void DestroyAllCams(bool thisScriptCheck) => NativeFunction.CallByName("DESTROY_ALL_CAMS", typeof(void), thisScriptCheck);

        internal static PoolHandle GetRenderingCam() => NativeFunction.CallByName<PoolHandle>("GET_RENDERING_CAM");

        internal static Vector3 GetCamCoord(PoolHandle cam) => NativeFunction.CallByName<Vector3>("GET_CAM_COORD", (uint)cam);

        internal static void SetCamCoord(PoolHandle cam, float x, float y, float z) => NativeFunction.CallByName("SET_CAM_COORD", typeof(void), (uint)cam, x, y, z);

        /// <summary>
        /// Passes the same 2 as SetCamRot. When the camera is pointed at an entity that exists,
        /// GET_CAM_ROT's handler gives the unit direction to the target instead of the stored
        /// rotation.
        /// </summary>
        internal static Vector3 GetCamRot(PoolHandle cam) => NativeFunction.CallByName<Vector3>("GET_CAM_ROT", (uint)cam, 2);

        internal static void SetCamRot(PoolHandle cam, float x, float y, float z) => NativeFunction.CallByName("SET_CAM_ROT", typeof(void), (uint)cam, x, y, z, 2);

        internal static void GetCamQuaternion(PoolHandle cam, out float x, out float y, out float z, out float w)
        {
            // These are locals because the native writes through their addresses, and an out
            // parameter's address can't be taken without fixed.
            float qx, qy, qz, qw;
            NativeFunction.CallByName("GET_CAM_QUATERNION", typeof(void), (uint)cam, &qx, &qy, &qz, &qw);
            x = qx;
            y = qy;
            z = qz;
            w = qw;
        }

        internal static void SetCamQuaternion(PoolHandle cam, float x, float y, float z, float w) => NativeFunction.CallByName("SET_CAM_QUATERNION", typeof(void), (uint)cam, x, y, z, w);

        internal static bool IsCamActive(PoolHandle cam) => NativeFunction.CallByName<bool>("IS_CAM_ACTIVE", (uint)cam);

        internal static void SetCamActive(PoolHandle cam, bool active) => NativeFunction.CallByName("SET_CAM_ACTIVE", typeof(void), (uint)cam, active);

        /// <summary>
        /// Renders only the camera activated last, and only if it is still active: activate A, then
        /// B, and render, and B renders; deactivate B and render again, and none does. The handler
        /// does not read the ease arguments.
        /// </summary>
        internal static void RenderScriptCams(bool render, bool ease, int easeTime, bool p3, bool p4) => NativeFunction.CallByName("RENDER_SCRIPT_CAMS", typeof(void), render, ease, easeTime, p3, p4);

        internal static bool IsCamRendering(PoolHandle cam) => NativeFunction.CallByName<bool>("IS_CAM_RENDERING", (uint)cam);

        internal static float GetCamFov(PoolHandle cam) => NativeFunction.CallByName<float>("GET_CAM_FOV", (uint)cam);

        internal static void SetCamFov(PoolHandle cam, float fieldOfView) => NativeFunction.CallByName("SET_CAM_FOV", typeof(void), (uint)cam, fieldOfView);

        /// <summary>
        /// While the entity exists, GetCamCoord gives the offset position from it instead of the
        /// coordinates that SetCamCoord stored.
        /// </summary>
        internal static void AttachCamToEntity(PoolHandle cam, PoolHandle entity, float xOffset, float yOffset, float zOffset, bool isRelative) => NativeFunction.CallByName("ATTACH_CAM_TO_ENTITY", typeof(void), (uint)cam, (uint)entity, xOffset, yOffset, zOffset, isRelative);

        internal static void PointCamAtEntity(PoolHandle cam, PoolHandle entity, float xOffset, float yOffset, float zOffset, bool p5) => NativeFunction.CallByName("POINT_CAM_AT_ENTITY", typeof(void), (uint)cam, (uint)entity, xOffset, yOffset, zOffset, p5);

        internal static bool IsCamShaking(PoolHandle cam) => NativeFunction.CallByName<bool>("IS_CAM_SHAKING", (uint)cam);

        internal static void ShakeCam(PoolHandle cam, string type, float amplitude) => NativeFunction.CallByName("SHAKE_CAM", typeof(void), (uint)cam, type, amplitude);

        /// <summary>
        /// Clears the shake type, so IsCamShaking turns false; the amplitude stays.
        /// </summary>
        internal static void StopCamShaking(PoolHandle cam, bool p1) => NativeFunction.CallByName("STOP_CAM_SHAKING", typeof(void), (uint)cam, p1);
    }
}
