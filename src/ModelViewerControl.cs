using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Drawing = System.Drawing;
using Forms = System.Windows.Forms;

namespace ModelViewer
{
    /// <summary>
    /// Custom control uses the XNA Framework GraphicsDevice to render graphics.
    /// </summary>
    public class ModelViewerControl : GraphicsDeviceControl
    {
        // Whatever models are being displayed.
        private List<ViewerModel> models = new List<ViewerModel>();

        // Internal reference back to main form for snapshots, etc.
        private MainForm mainForm = null;

        private Stopwatch timer;
        TimeSpan lastTime;

        private LineDraw lineDraw;
        ContentManager content;

        // The main view and multiple views for 4-up.
        private List<List<View>> views = new List<List<View>>();
        // What view type we have
        public enum ViewTypes { Normal, Four }

        // Locally keep track of the mouse positions for software mouse panning
        private int lastX = 0;
        private int lastY = 0;
        private View mouseView = null;
        private View lastMouseView = null;

        /// <summary>
        /// List of 3D models being displayed
        /// </summary>
        [Browsable(false)]
        public List<ViewerModel> Models
        {
            get { return models; }
        }

        /// <summary>
        /// Access to the parent form
        /// </summary>
        [Browsable(false)]
        public MainForm MainForm
        {
            get { return mainForm; }
            set { mainForm = value; }
        }

        private ViewTypes viewType = ViewTypes.Normal;

        /// <summary>
        /// Our current view type
        /// </summary>
        [Browsable(false)]
        public ViewTypes ViewType
        {
            get { return viewType; }
            set { viewType = value; }
        }

        /// <summary>
        /// Get the current view type set
        /// </summary>
        [Browsable(false)]
        public List<View> ViewSet
        {
            // Indexes views by the enum's numeric value, so SetupViews must add the Normal set
            // first and the Four set second.
            get { return views[(int)viewType]; }
        }

        /// <summary>
        /// Initialize the control.
        /// </summary>
        protected override void Initialize()
        {
            content = new ContentManager(Services);
            content.RootDirectory = "Content";

            SetupViews();

            lineDraw = new LineDraw();
            lineDraw.LoadContent(content);

            // Hook the idle event to constantly redraw our animation.
            timer = Stopwatch.StartNew();
            lastTime = timer.Elapsed;

            // A timer keeps the control redrawing continuously. Invalidating on every idle starves
            // the other windows of their paints under Mono.
            Forms.Timer redraw = new Forms.Timer();
            redraw.Interval = 15;
            redraw.Tick += delegate { Invalidate(); };
            redraw.Start();

            // Setup our mouse hooks so we can make rotations
            this.MouseWheel += new Forms.MouseEventHandler(OnMouseWheel);
            this.MouseMove += new Forms.MouseEventHandler(OnMouseMove);
            this.MouseDown += new Forms.MouseEventHandler(OnMouseDown);
            this.MouseUp += new Forms.MouseEventHandler(OnMouseUp);
        }

        private void SetupViews()
        {
            views.Clear();

            // Normal one is the default everything fills this view
            List<View> normalSet = new List<View>();
            // The Normal set goes in at index 0 and the Four set at index 1 to match ViewTypes;
            // reordering these adds breaks ViewSet.
            views.Add(normalSet);
            normalSet.Add(new View());

            // Four up viewing set with a front/top/side/user all in one window
            List<View> fourSet = new List<View>();
            views.Add(fourSet);
            fourSet.Add(new View());
            fourSet.Add(new View());
            fourSet.Add(new View());
            fourSet.Add(new View());
        }

        /// <summary>
        /// Update the viewports to reflect the current type and contrl size
        /// </summary>
        private void SetViewViewports()
        {
            switch (viewType)
            {
                case ViewTypes.Normal:
                    ViewSet[0].SetViewport(this.Location, this.Size);
                    break;
                case ViewTypes.Four:
                    // Each view takes one quarter of the control.
                    Drawing.Size half = new Drawing.Size(this.Width / 2, this.Height / 2);
                    ViewSet[0].SetViewport(this.Location, half);
                    ViewSet[1].SetViewport(this.Location + new Drawing.Size(half.Width, 0), half);
                    ViewSet[2].SetViewport(this.Location + new Drawing.Size(0, half.Height), half);
                    ViewSet[3].SetViewport(this.Location + half, half);
                    break;
            }
        }

        /// <summary>
        /// Add a model to those being viewed
        /// </summary>
        /// <param name="model"></param>
        public void AddModel(ViewerModel model)
        {
            this.Models.Add(model);

            // First one sets the camera
            if (this.Models.Count == 1)
            {
                foreach (List<View> set in views)
                {
                    // Only the first view of each set gets its camera from the first model added.
                    // Models added later never move the camera.
                    model.SetInitialCamera(set[0].Camera);
                }
            }
        }

        /// <summary>
        /// Remove a model to those being viewed
        /// </summary>
        /// <param name="model"></param>
        public void RemoveModel(ViewerModel model)
        {
            this.Models.Remove(model);
        }

        /// <summary>
        /// Draw the control.
        /// </summary>
        protected override void Draw()
        {
            // Viewports are recomputed every frame so resizes and view-type changes show up
            // without extra handling.
            SetViewViewports();

            Color background = new Color(0xF4, 0xFF, 0xFF, 0);
            Color lineColor = new Color(0xFF, 0, 0, 0);

            // Custom background color and axis color
            if (this.MainForm != null)
            {
                Drawing.Color c = this.MainForm.Settings.BackgroundColor;
                // The three-part constructor gives full alpha, unlike the zero-alpha defaults used
                // when there is no MainForm.
                background = new Color(c.R, c.G, c.B);

                c = this.MainForm.Settings.AxisColor;
                lineColor = new Color(c.R, c.G, c.B);
            }

            TimeSpan newTime = timer.Elapsed;

            // Elapsed time is the gap since the previous frame. The first frame measures from
            // Initialize.
            GameTime time = new GameTime(newTime, newTime -
                lastTime);

            lastTime = newTime;

            // Clear to the background screen color.
            GraphicsDevice.Clear(background);

            foreach (View view in ViewSet)
            {
                // Models add their own lines to lineDraw while drawing, so it is emptied and the
                // axis re-added for every view. Otherwise lines would pile up across views and
                // frames.
                lineDraw.Clear();
                lineDraw.Axis(1000, lineColor);
                GraphicsDevice.Viewport = view.Viewport;

                // Draw the model.
                foreach (ViewerModel model in Models)
                {
                    model.Draw(GraphicsDevice, view.Camera, lineDraw);
                }

                // Runs after the model loop so the lines the models added are drawn with the axis.
                lineDraw.Draw(GraphicsDevice, view.Camera);
            }
        }

        /// <summary>
        /// Handle the mouse down event with view detection
        /// </summary>
        private void OnMouseDown(object sender, Forms.MouseEventArgs e)
        {
            foreach (View v in ViewSet)
            {
                if (v.InView(new Drawing.Point(e.X, e.Y)))
                {
                    mouseView = v;
                    lastMouseView = v;
                    break;
                }
            }
        }

        private void OnMouseUp(object sender, Forms.MouseEventArgs e)
        {
            mouseView = null;
        }

        private void OnMouseMove(object sender, Forms.MouseEventArgs e)
        {
            // Taking focus on every move lets this control receive wheel events, which Windows
            // Forms sends to the focused control.
            this.Focus();

            // Pitch/Yaw the camera based on our mouse movements
            int deltaX = e.X - lastX;
            int deltaY = e.Y - lastY;


            // lastX and lastY are updated on every move, with or without a button held. The first
            // drag delta is therefore measured from the previous move event.
            if (mouseView != null)
            {
                Camera camera = mouseView.Camera;

                // The buttons are compared for exact equality, so any other button held with these
                // matches no branch.
                if (Forms.Control.MouseButtons ==
                   Forms.MouseButtons.Left)
                {
                    camera.MouseAction(deltaX, deltaY, Camera.MouseMode.PITCHYAW);
                }
                else if (Forms.Control.MouseButtons ==
                        Forms.MouseButtons.Right)
                {
                    mouseView.Translate(lastX, lastY, e.X, e.Y);
                }
                else if (Forms.Control.MouseButtons ==
                        (Forms.MouseButtons.Left|Forms.MouseButtons.Right))
                {
                    // zoom action from the mouse (negative or positive) if left/right mouse are held down
                    camera.MouseWheelAction(-(deltaX+deltaY));
                }
            }

            // Record our last X/Y spot
            lastX = e.X;
            lastY = e.Y;
        }

        /// <summary>
        /// Handle mouse wheel zoom in/out
        /// </summary>
        private void OnMouseWheel(object sender, Forms.MouseEventArgs e) 
        {
            // The wheel acts on the view last clicked, even after the button is released. Before
            // any click, wheel input is ignored.
            if (lastMouseView != null)
            {
                Camera c = lastMouseView.Camera;

                if (e.Delta > 0)
                {
                    c.MouseWheelAction(e.Delta);
                }
                else
                {
                    // Zooming out is scaled down: a wheel notch of -120 becomes -12, while +120
                    // zooms in by the full 120.
                    c.MouseWheelAction(e.Delta * 0.1f);
                }
            }
        }
    }
}
