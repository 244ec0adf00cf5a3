using System.Windows.Forms;

namespace ModelViewer
{
    /// <summary>
    /// A NumericUpDown whose spin buttons can show their own cursor.
    /// </summary>
    public class NumericSpinner : NumericUpDown
    {
        private Cursor spinCursor = null;

        /// <summary>
        /// The cursor over the spin buttons; null keeps the default.
        /// </summary>
        public Cursor SpinCursor
        {
            get { return spinCursor; }
            set
            {
                spinCursor = value;
                if (value != null && Controls.Count > 0)
                    Controls[0].Cursor = value;
            }
        }
    }
}
