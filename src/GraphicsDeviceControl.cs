using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Graphics;

namespace ModelViewer
{
    /// <summary>
    /// A control that renders through an XNA GraphicsDevice created for its own window. Derived
    /// controls set themselves up in Initialize and render in Draw.
    /// </summary>
    public abstract class GraphicsDeviceControl : Control
    {
        private GraphicsDeviceService graphicsDeviceService = null;

        // Holds the graphics device service, so that content managers find the device.
        private ServiceContainer services = new ServiceContainer();

        public GraphicsDevice GraphicsDevice
        {
            get { return graphicsDeviceService == null ? null : graphicsDeviceService.GraphicsDevice; }
        }

        public IServiceProvider Services
        {
            get { return services; }
        }

        protected override void OnCreateControl()
        {
            // The designer gets no device; it paints the plain message instead.
            if (!DesignMode)
            {
                graphicsDeviceService = new GraphicsDeviceService(Handle, ClientSize.Width, ClientSize.Height);
                services.AddService(typeof(IGraphicsDeviceService), graphicsDeviceService);
                Initialize();
            }
            base.OnCreateControl();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (GraphicsDevice == null)
            {
                e.Graphics.Clear(Color.CornflowerBlue);
                e.Graphics.DrawString("No graphics device", Font, Brushes.Black, 0, 0);
                return;
            }

            GraphicsDevice.Viewport = new Viewport(0, 0, ClientSize.Width, ClientSize.Height);
            Draw();
            GraphicsDevice.Present();
        }

        protected abstract void Initialize();

        protected abstract void Draw();
    }

    /// <summary>
    /// Creates and holds the graphics device of one window.
    /// </summary>
    public class GraphicsDeviceService : IGraphicsDeviceService
    {
        private GraphicsDevice graphicsDevice;

        public GraphicsDeviceService(IntPtr windowHandle, int width, int height)
        {
            PresentationParameters parameters = new PresentationParameters();
            parameters.DeviceWindowHandle = windowHandle;
            parameters.BackBufferWidth = Math.Max(width, 1);
            parameters.BackBufferHeight = Math.Max(height, 1);
            graphicsDevice = new GraphicsDevice(GraphicsAdapter.DefaultAdapter, GraphicsProfile.Reach, parameters);
        }

        public GraphicsDevice GraphicsDevice
        {
            get { return graphicsDevice; }
        }

        // The device is neither reset nor replaced, so these are never raised.
        public event EventHandler<EventArgs> DeviceCreated { add { } remove { } }
        public event EventHandler<EventArgs> DeviceDisposing { add { } remove { } }
        public event EventHandler<EventArgs> DeviceReset { add { } remove { } }
        public event EventHandler<EventArgs> DeviceResetting { add { } remove { } }
    }
}
