/*
 * Exercises the view code: Camera orbit and wheel zoom, View panning, and the viewer control's
 * four-way split, click selection and drawing. MouseViewer calls the control's protected mouse
 * handlers so a test can press and wheel without real input. Each camera starts 10 units from its
 * target.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace ModelViewer.Tests
{
    public class ViewTests
    {
        /// <summary>
        /// A viewer whose mouse can be pressed and wheeled from a test.
        /// </summary>
        class MouseViewer : ModelViewerControl
        {
            /// <summary>
            /// A single left click at (x, y); Wheel sends only a delta.
            /// </summary>
            public void Press(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
            public void Wheel(int delta) { OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta)); }
        }

        [Fact]
        public void OrbitKeepsTheDistanceAndStopsShortOfThePoles()
        {
            Camera camera = new Camera();
            // 50 pixels of yaw turns the eye toward negative X without changing its distance.
            camera.MouseAction(50, 0, Camera.MouseMode.PITCHYAW);
            Assert.Equal(10, camera.Distance, 4);
            Assert.True(camera.Eye.X < -1, "yawed: " + camera.Eye);

            // 100000 pixels of pitch is far past a pole; after one more small pitch the eye is
            // still 10 away, below Y = 0 and on the negative-X side.
            camera.MouseAction(0, 100000, Camera.MouseMode.PITCHYAW);
            camera.MouseAction(0, 100, Camera.MouseMode.PITCHYAW);
            Assert.Equal(10, camera.Distance, 4);
            Assert.True(camera.Eye.Y < 0 && camera.Eye.X < 0, "pitched: " + camera.Eye);
        }

        [Fact]
        public void ZoomNeverReachesThePointAndZoomOutMovesAway()
        {
            Camera camera = new Camera();
            // One wheel notch of 120 moves closer, to between 1 and 9.9.
            camera.MouseWheelAction(120);
            Assert.InRange(camera.Distance, 1, 9.9);
            // Even a huge zoom leaves a positive distance with the eye still on the +Z side, so it
            // never reaches or passes the point.
            camera.MouseWheelAction(1000000);
            Assert.True(camera.Distance > 0 && camera.Eye.Z > 0, "eye: " + camera.Eye);
            camera.MouseWheelAction(-5000);
            Assert.True(camera.Distance > 10);
        }

        [Fact]
        public void PanMovesThePointLookedAtWithTheMouse()
        {
            View view = new View();
            // A 200 × 100 viewport, then a 100-pixel drag to the right.
            view.SetViewport(System.Drawing.Point.Empty, new Size(200, 100));
            view.Translate(10, 10, 110, 10);

            // The origin, once in the middle, is now 100 pixels to the right: at the edge.
            Vector3 seen = Vector3.Transform(Vector3.Zero, view.Camera.View);
            // X / -Z scaled by M11 is the projected X; 1 is the right edge, 100 pixels from the
            // centre of a 200-pixel width.
            Assert.Equal(1, seen.X / -seen.Z * view.Camera.Projection.M11, 4);
            // Panning moves eye and target together, so the distance stays 10.
            Assert.Equal(10, view.Camera.Distance, 4);
        }

        [Fact]
        public void FourViewsTakeAQuarterEachAndAClickPicksTheOneToZoom()
        {
            Form form = new Form();
            MouseViewer viewer = new MouseViewer();
            viewer.Size = new Size(400, 300);
            form.Controls.Add(viewer);
            form.Show();
            viewer.ViewType = ModelViewerControl.ViewTypes.Four;
            viewer.Refresh();

            // A 400 × 300 control splits into 200 × 150 quarters ordered top-left, top-right,
            // bottom-left, bottom-right.
            Assert.Equal(new[] { 0, 200, 0, 200 }, viewer.ViewSet.ConvertAll(v => v.Viewport.X));
            Assert.Equal(new[] { 0, 0, 150, 150 }, viewer.ViewSet.ConvertAll(v => v.Viewport.Y));
            Assert.All(viewer.ViewSet, v => Assert.Equal(200, v.Viewport.Width));
            // After drawing, the device keeps the viewport of the last view drawn, the fourth.
            Assert.Equal(viewer.ViewSet[3].Viewport, viewer.GraphicsDevice.Viewport);

            // (250, 200) lies past x = 200 and y = 150, inside the fourth view, so only that view
            // zooms.
            viewer.Press(250, 200);
            viewer.Wheel(120);
            Assert.True(viewer.ViewSet[3].Camera.Distance < 10);
            Assert.Equal(10, viewer.ViewSet[0].Camera.Distance, 4);
            Assert.Equal(10, viewer.ViewSet[2].Camera.Distance, 4);
            form.Close();
        }

        [Fact]
        public void DrawPlacesEachMeshByItsBonesAndTheModel()
        {
            MainForm form = Ui.Start();
            Ui.Open(form, Ui.Data("Robot.x"));
            ModelViewerControl viewer = Ui.Find<ModelViewerControl>(form, "modelViewerControl");
            ViewerModel model = viewer.Models[0];
            model.Rotation = new Vector3(MathHelper.ToRadians(90), 0, 0);
            model.Translation = new Vector3(5, 0, 0);
            viewer.Refresh();

            // The arm lifts the box by 2, the model turns that up into Z, then moves it by 5 in X.
            BasicEffect effect = (BasicEffect)model.Model.Meshes[0].Effects[0];
            LoadTests.AssertNear(new Vector3(5, 0, 2), effect.World.Translation);
            // Every mesh is drawn with the first view's camera.
            Assert.Equal(viewer.ViewSet[0].Camera.View, effect.View);
            Assert.Equal(viewer.ViewSet[0].Camera.Target, new Vector3(0, 2, 0));
            form.Close();
        }
    }
}
