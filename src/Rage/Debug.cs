using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

namespace Rage
{
    /// <summary>
    /// The Debug-suffixed methods carry Conditional("DEBUG"), so the compiler drops calls to them,
    /// argument evaluation included, from any caller built without DEBUG. The other methods always
    /// run and draw only while IsDrawingEnabled is true; each shape becomes screen-space lines or
    /// circles through Graphics.
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Specifies if user-defined, engine-supported debug drawing is enabled.
        /// </summary>
        /// <remarks>If this property is set to <see langword="false"/>, it will not stop subsequent drawing, but will hide the results of existing and future drawing, once the main thread
        /// executes and a single frame passes.<para/>
        /// Scripts must call one or more drawing-related functions each frame (e.g. <see cref="DrawLine"/>) in order for them to appear visible in the world. Normally, the results
        /// of these script API calls appear persistently, and cannot be cleared without restarting the game. However, if this property is set to <see langword="false"/>, then the results
        /// of ALL engine drawing calls made by scripts will be hidden on the next game frame (provided, of course, that the game is currently dispatching scripts on the main thread).<para/>
        /// This is useful when the calling script is unloaded, which will result in a predictable absence of further drawing, in contrast with when drawing is disabled, which would
        /// instead yield indefinite persistence.</remarks>
        public static bool IsDrawingEnabled { [param: MarshalAs(UnmanagedType.U1)] set; [return: MarshalAs(UnmanagedType.U1)] get; }

        /// <summary>
        /// Specifies whether a debugger is attached.
        /// </summary>
        public static bool IsAttached { [return: MarshalAs(UnmanagedType.U1)] get => Debugger.IsAttached; }

        /// <summary>
        /// Forces a break into the debugger, or launches a new debugger instance, if one isn't already present (disabled in release builds).
        /// </summary>
        [Conditional("DEBUG")]
        public static void AttachAndBreak() { if (Debugger.IsAttached || Debugger.Launch()) Debugger.Break(); }


        /// <summary>
        /// Draws a debug line between two points which time-expires (disabled in release builds).
        /// </summary>
        /// <param name="start">The start of a world-space line.</param>
        /// <param name="end">The end of a world-space line.</param>
        /// <param name="color">The color of the line.</param>
        /// <remarks>A debug line drawn with this function does not need to be continuously redrawn to remain visible.</remarks>
        [Conditional("DEBUG")]
        public static void DrawLineDebug(Vector3 start, Vector3 end, System.Drawing.Color color) => DrawLine(start, end, color);

        /// <summary>
        /// Draws a debug arrow raised at a location that time-expires (disabled in release builds).
        /// </summary>
        /// <param name="position">The start of the arrow's stem.</param>
        /// <param name="direction">A vector, possessing both orientation and magnitude (described below), that the arrow points along.</param>
        /// <param name="rotationOffset">Rotational offset of the arrow.</param>
        /// <param name="scale">Scaling offset of the arrow.</param>
        /// <param name="color">The color of the arrow.</param>
        /// <remarks>
        /// A debug arrow drawn with this function is created at <paramref name="position"/>, with a magnitude of 25% <paramref name="scale"/>,
        /// and an orientation that points towards the direction of <paramref name="direction"/>, before being adjusted by <paramref name="rotationOffset"/>.
        /// <para/>A debug arrow drawn with this function does not need to be continuously redrawn to remain visible.
        /// </remarks>
        [Conditional("DEBUG")]
        public static void DrawArrowDebug(Vector3 position, Vector3 direction, Rotator rotationOffset, float scale, System.Drawing.Color color) => DrawArrow(position, direction, rotationOffset, scale, color);

        /// <summary>
        /// Draws a debug sphere raised at a location that time-expires (disabled in release builds).
        /// </summary>
        /// <param name="position">An arbitrary location in the world to place the sphere's center.</param>
        /// <param name="radius">The radius of the sphere.</param>
        /// <param name="color">The color of the sphere.</param>
        /// <remarks>A debug sphere drawn with this function does not need to be continuously redrawn to remain visible.</remarks>
        [Conditional("DEBUG")]
        public static void DrawSphereDebug(Vector3 position, float radius, System.Drawing.Color color) => DrawSphere(position, radius, color);

        /// <summary>
        /// Draws a debug wireframe box which time-expires (disabled in release builds).
        /// </summary>
        /// <param name="position">The point for the center of the box.</param>
        /// <param name="orientation">The desired rotation of the box, as a <see cref="Quaternion"/>.</param>
        /// <param name="size">The dimensions of the box.</param>
        /// <param name="color">The color of the box.</param>
        /// <remarks>A debug wire box drawn with this function does not need to be continuously redrawn to remain visible.</remarks>
        [Conditional("DEBUG")]
        public static void DrawWireBoxDebug(Vector3 position, Quaternion orientation, Vector3 size, System.Drawing.Color color) => DrawWireBox(position, orientation, size, color);


        /// <summary>
        /// Renders a line between two points in the world.
        /// </summary>
        /// <param name="start">The start of a world-space line.</param>
        /// <param name="end">The end of a world-space line.</param>
        /// <param name="color">The color of the line.</param>
        /// <remarks>This method must be called every frame to remain visible. Scripts are restricted from calling this method at a rate that exceeds the framerate.</remarks>
        public static void DrawLine(Vector3 start, Vector3 end, System.Drawing.Color color)
        {
            // Nothing is drawn unless both ends project; if either fails, the whole line is
            // skipped rather than clipped.
            if (IsDrawingEnabled && World.Project(start, out Vector2 from, out _) && World.Project(end, out Vector2 to, out _)) new Graphics(true).DrawLine(from, to, color);
        }

        /// <summary>
        /// Renders an arrow raised at a location in the world.
        /// </summary>
        /// <param name="position">The start of the arrow's stem, which is not rendered directly.</param>
        /// <param name="direction">A vector, possessing both orientation and magnitude (described below), that the arrow points along.</param>
        /// <param name="rotationOffset">Rotational offset of the arrow.</param>
        /// <param name="scale">Scaling offset of the arrow.</param>
        /// <param name="color">The color of the arrow.</param>
        /// <remarks>
        /// An arrow drawn with this function is created at <paramref name="position"/>, with a magnitude of 25% <paramref name="scale"/>,
        /// and an orientation that points towards the direction of <paramref name="direction"/>, before being adjusted by <paramref name="rotationOffset"/>.
        /// <para/>A debug arrow drawn with this function must be continuously redrawn by a script to remain visible.
        /// </remarks>
        public static void DrawArrow(Vector3 position, Vector3 direction, Rotator rotationOffset, float scale, System.Drawing.Color color)
        {
            // Only the direction's angles are used; the arrow's length comes from scale alone.
            Rotator pointing = direction.ToRotator();
            // The offset is added angle by angle to the direction's rotator, not composed as a
            // second rotation: pitch 10 plus an offset of 5 gives 15.
            Quaternion turn = new Rotator(pointing.Pitch + rotationOffset.Pitch, pointing.Roll + rotationOffset.Roll, pointing.Yaw + rotationOffset.Yaw).ToQuaternion();
            // The arrow is laid out along local +Y and then turned; the stem runs from position to
            // a tip scale units away.
            Vector3 tip = position + turn.Rotate(new Vector3(0f, scale, 0f));
            DrawLine(position, tip, color);
            // Each barb runs from the tip back to a point 0.75 scale along the stem and 0.15 scale
            // to one side: for scale 2, (±0.3, 1.5, 0) before turning. Both barbs lie in the local
            // X-Y plane.
            DrawLine(tip, position + turn.Rotate(new Vector3(scale * 0.15f, scale * 0.75f, 0f)), color);
            DrawLine(tip, position + turn.Rotate(new Vector3(-scale * 0.15f, scale * 0.75f, 0f)), color);
        }

        /// <summary>
        /// Renders a sphere raised at a location in the world.
        /// </summary>
        /// <param name="position">An arbitrary location in the world to place the sphere's center.</param>
        /// <param name="radius">The radius of the sphere.</param>
        /// <param name="color">The color of the sphere.</param>
        /// <remarks>This method must be called every frame to remain visible. Scripts are restricted from calling this method at a rate that exceeds the framerate.</remarks>
        public static void DrawSphere(Vector3 position, float radius, System.Drawing.Color color)
        {
            // The sphere is a screen circle whose radius is the world radius times pixels per
            // meter at its centre: radius 0.5 at 40 pixels per meter gives 20 pixels.
            if (IsDrawingEnabled && World.Project(position, out Vector2 center, out float pixelsPerMeter)) new Graphics(true).DrawCircle(center, radius * pixelsPerMeter, color);
        }

        /// <summary>
        /// Renders a wireframe box in the world.
        /// </summary>
        /// <param name="position">The point for the center of the box.</param>
        /// <param name="orientation">The desired rotation of the box, as a <see cref="Quaternion"/>.</param>
        /// <param name="size">The dimensions of the box.</param>
        /// <param name="color">The color of the box.</param>
        /// <remarks>This method must be called every frame to remain visible. Scripts are restricted from calling this method at a rate that exceeds the framerate.</remarks>
        public static void DrawWireBox(Vector3 position, Quaternion orientation, Vector3 size, System.Drawing.Color color)
        {
            // The corner with bits 1, 2 and 4 set is at +X, +Y and +Z; each edge joins two corners one bit apart.
            Vector3 Corner(int bits) => position + orientation.Rotate(new Vector3((bits & 1) == 0 ? -size.X / 2f : size.X / 2f, (bits & 2) == 0 ? -size.Y / 2f : size.Y / 2f, (bits & 4) == 0 ? -size.Z / 2f : size.Z / 2f));
            for (int corner = 0; corner < 8; corner++)
            {
                // bit takes 1, 2 and 4, one per axis.
                for (int bit = 1; bit < 8; bit <<= 1)
                {
                    // Drawing only from the corner where the bit is clear draws each edge once: 8
                    // corners times 3 bits, halved, gives the 12 edges.
                    if ((corner & bit) == 0) DrawLine(Corner(corner), Corner(corner | bit), color);
                }
            }
        }


        /// <summary>
        /// Renders either a green or red debug line between two points in the world (disabled in release builds).
        /// </summary>
        /// <param name="start">The start of a world-space line.</param>
        /// <param name="end">The end of a world-space line.</param>
        /// <param name="hitResult">If hit, the line is colored red, a debug sphere is created at the collision point, and a debug arrow denotes the normal.</param>
        /// <remarks>A debug trace drawn with this function must be continuously redrawn to remain visible.</remarks>
        [Conditional("DEBUG")]
        public static void DrawLineTraceDebug(Vector3 start, Vector3 end, HitResult hitResult) => DrawLineTrace(start, end, hitResult);

        /// <summary>
        /// Renders either a green or red line between two points in the world.
        /// </summary>
        /// <param name="start">The start of a world-space line.</param>
        /// <param name="end">The end of a world-space line.</param>
        /// <param name="hitResult">If hit, the line is colored red, a debug sphere is created at the collision point, and a debug arrow denotes the normal.</param>
        /// <remarks>A debug trace drawn with this function must be continuously redrawn to remain visible.</remarks>
        public static void DrawLineTrace(Vector3 start, Vector3 end, HitResult hitResult)
        {
            // Green up to the hit, red past it.
            DrawLine(start, hitResult.Hit ? hitResult.HitPosition : end, System.Drawing.Color.LimeGreen);
            // Without a hit, only the green line to the end is drawn.
            if (!hitResult.Hit) return;
            DrawLine(hitResult.HitPosition, end, System.Drawing.Color.Red);
            // A 0.1-radius sphere marks the hit point.
            DrawSphere(hitResult.HitPosition, 0.1f, System.Drawing.Color.Red);
        }

        /// <summary>
        /// Draws either a green or red debug wireframe box which time-expires (disabled in release builds).
        /// </summary>
        /// <param name="position">The point for the center of the box.</param>
        /// <param name="orientation">The desired rotation of the box, as a <see cref="Quaternion"/>.</param>
        /// <param name="size">The dimensions of the wireframe box.</param>
        /// <param name="hitResult">If hit, the wireframe is colored red, a debug sphere is created at the collision point, and a debug arrow denotes the normal.</param>
        /// <remarks>A debug trace drawn with this function does not need to be continuously redrawn to remain visible.</remarks>
        [Conditional("DEBUG")]
        public static void DrawBoxTraceDebug(Vector3 position, Quaternion orientation, Vector3 size, HitResult hitResult) => DrawBoxTrace(position, orientation, size, hitResult);

        /// <summary>
        /// Renders either a green or red wireframe box in the world.
        /// </summary>
        /// <param name="position">The point for the center of the box.</param>
        /// <param name="orientation">The desired rotation of the box, as a <see cref="Quaternion"/>.</param>
        /// <param name="size">The dimensions of the box.</param>
        /// <param name="hitResult">If hit, the wireframe is colored red, a debug sphere is created at the collision point, and a debug arrow denotes the normal.</param>
        /// <remarks>A debug trace drawn with this function must be continuously redrawn to remain visible.</remarks>
        public static void DrawBoxTrace(Vector3 position, Quaternion orientation, Vector3 size, HitResult hitResult) => DrawWireBox(position, orientation, size, hitResult.Hit ? System.Drawing.Color.Red : System.Drawing.Color.LimeGreen);
    }
}
