using System.Drawing;

namespace ModelViewer
{
    /// <summary>
    /// The viewer's colours. The defaults are those that ModelViewerControl uses without a form.
    /// </summary>
    public class Settings
    {
        private Color backgroundColor = Color.FromArgb(0xF4, 0xFF, 0xFF);
        private Color axisColor = Color.FromArgb(0xFF, 0, 0);

        public Color BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; }
        }

        public Color AxisColor
        {
            get { return axisColor; }
            set { axisColor = value; }
        }
    }
}
