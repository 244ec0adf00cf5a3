using System;
using System.Windows.Forms;

namespace ModelViewer
{
    /// <summary>
    /// This is the main type for your application.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both settings must be applied before any window is created. Windows Forms needs the
            // STA thread marked above.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
