using System;
using Microsoft.Xna.Framework;

namespace ModelViewer
{
    /// <summary>
    /// A camera that looks from its eye at a target point, and orbits and zooms around that point.
    /// </summary>
    public class Camera
    {
        public enum MouseMode { PITCHYAW }

        /// <summary>
        /// Radians turned per pixel of mouse movement.
        /// </summary>
        public const float OrbitRate = 0.01f;

        /// <summary>
        /// Each unit of zoom keeps this fraction of the distance, so zooming in never reaches the
        /// target: 120 (one wheel notch) keeps about 79%.
        /// </summary>
        public const double ZoomRate = 0.998;

        /// <summary>
        /// The closest the eye comes to the target.
        /// </summary>
        public const float MinDistance = 0.01f;

        public const float FieldOfView = MathHelper.PiOver4;

        private Vector3 eye = new Vector3(0, 0, 10);
        private Vector3 target = Vector3.Zero;
        private Vector3 up = Vector3.Up;
        private float aspectRatio = 1.0f;

        public Vector3 Eye
        {
            get { return eye; }
            set { eye = value; }
        }

        public Vector3 Target
        {
            get { return target; }
            set { target = value; }
        }

        public Vector3 Up
        {
            get { return up; }
        }

        public float AspectRatio
        {
            get { return aspectRatio; }
            set { aspectRatio = value; }
        }

        public float Distance
        {
            get { return Vector3.Distance(eye, target); }
        }

        public Matrix View
        {
            get { return Matrix.CreateLookAt(eye, target, up); }
        }

        /// <summary>
        /// The near and far planes follow the distance, so near and far models both stay in view.
        /// </summary>
        public Matrix Projection
        {
            get { return Matrix.CreatePerspectiveFieldOfView(FieldOfView, aspectRatio, Distance * 0.01f, Distance * 100.0f); }
        }

        /// <summary>
        /// Orbits the eye around the target: yaw about the up direction by dx, pitch by dy. A pitch
        /// that would carry the eye over the top or bottom is left out.
        /// </summary>
        public void MouseAction(int dx, int dy, MouseMode mode)
        {
            Vector3 offset = eye - target;
            offset = Vector3.Transform(offset, Matrix.CreateFromAxisAngle(up, -dx * OrbitRate));

            Vector3 right = Vector3.Cross(up, offset);
            Vector3 pitched = Vector3.Transform(offset, Matrix.CreateFromAxisAngle(right, dy * OrbitRate));
            if (Vector3.Dot(Vector3.Cross(up, pitched), right) > 0)
                offset = pitched;

            eye = target + offset;
        }

        /// <summary>
        /// Moves the eye toward the target for positive amounts and away for negative ones, never
        /// closer than MinDistance.
        /// </summary>
        public void MouseWheelAction(float amount)
        {
            float distance = Math.Max(Distance * (float)Math.Pow(ZoomRate, amount), MinDistance);
            eye = target + Vector3.Normalize(eye - target) * distance;
        }
    }
}
