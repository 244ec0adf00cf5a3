using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Drawing = System.Drawing;

namespace ModelViewer
{
    /// <summary>
    /// One view of the scene: a camera and the rectangle of the control it is drawn into.
    /// </summary>
    public class View
    {
        private Camera camera = new Camera();
        private Drawing.Rectangle bounds = Drawing.Rectangle.Empty;

        public Camera Camera
        {
            get { return camera; }
        }

        public Viewport Viewport
        {
            get { return new Viewport(bounds.X, bounds.Y, bounds.Width, bounds.Height); }
        }

        public void SetViewport(Drawing.Point location, Drawing.Size size)
        {
            bounds = new Drawing.Rectangle(location, size);
            if (size.Height > 0)
                camera.AspectRatio = (float)size.Width / size.Height;
        }

        public bool InView(Drawing.Point point)
        {
            return bounds.Contains(point);
        }

        /// <summary>
        /// Pans the camera, eye and target together, so that the point looked at follows the
        /// mouse from (lastX, lastY) to (x, y).
        /// </summary>
        public void Translate(int lastX, int lastY, int x, int y)
        {
            if (bounds.Height == 0)
                return;

            // World units per pixel at the target's distance.
            float scale = 2 * camera.Distance * (float)Math.Tan(Camera.FieldOfView / 2) / bounds.Height;
            Vector3 forward = camera.Target - camera.Eye;
            Vector3 right = Vector3.Normalize(Vector3.Cross(forward, camera.Up));
            Vector3 up = Vector3.Normalize(Vector3.Cross(right, forward));

            Vector3 move = (right * -(x - lastX) + up * (y - lastY)) * scale;
            camera.Eye += move;
            camera.Target += move;
        }
    }
}
