/*
 * Gathers line segments as pairs of coloured vertices and draws them in one LineList call with a
 * vertex-coloured BasicEffect. LoadContent must run before any Draw that has lines to draw. Lines
 * stay in the list across frames until Clear is called.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ModelViewer
{
    /// <summary>
    /// Collects coloured lines and draws them as one line list.
    /// </summary>
    public class LineDraw
    {
        /// <summary>
        /// Always holds an even count, start then end, because AddLine appends in pairs; Draw
        /// halves this count to get the number of lines.
        /// </summary>
        private List<VertexPositionColor> vertices = new List<VertexPositionColor>();
        private BasicEffect effect = null;

        public void LoadContent(ContentManager content)
        {
            IGraphicsDeviceService service = (IGraphicsDeviceService)content.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            effect = new BasicEffect(service.GraphicsDevice);
            effect.VertexColorEnabled = true;
        }

        public void Clear()
        {
            vertices.Clear();
        }

        public void AddLine(Vector3 from, Vector3 to, Color color)
        {
            vertices.Add(new VertexPositionColor(from, color));
            vertices.Add(new VertexPositionColor(to, color));
        }

        /// <summary>
        /// Adds the X, Y and Z axes from the origin.
        /// </summary>
        public void Axis(float length, Color color)
        {
            AddLine(Vector3.Zero, Vector3.UnitX * length, color);
            AddLine(Vector3.Zero, Vector3.UnitY * length, color);
            AddLine(Vector3.Zero, Vector3.UnitZ * length, color);
        }

        public void Draw(GraphicsDevice device, Camera camera)
        {
            // Returning here also keeps a Draw that runs before LoadContent away from the null
            // effect, as long as no line has been added.
            if (vertices.Count == 0)
                return;

            effect.World = Matrix.Identity;
            effect.View = camera.View;
            effect.Projection = camera.Projection;
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                // Example: Axis adds six vertices, so 6 / 2 = 3 lines are drawn.
                device.DrawUserPrimitives(PrimitiveType.LineList, vertices.ToArray(), 0, vertices.Count / 2);
            }
        }
    }
}
