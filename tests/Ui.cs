using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ModelViewer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ModelViewer.Tests
{
    /// <summary>
    /// Starts the main form as Program does and drives it as a user would.
    /// </summary>
    static class Ui
    {
        public static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        public static MainForm Start()
        {
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static ToolStripMenuItem Menu(MainForm form, string name)
        {
            foreach (ToolStripMenuItem menu in form.MainMenuStrip.Items)
                foreach (ToolStripItem item in menu.DropDownItems)
                    if (item.Name == name)
                        return (ToolStripMenuItem)item;
            throw new ArgumentException(name);
        }

        /// <summary>
        /// What File > Open does once a file is chosen: the build dialog, then the tree. The
        /// dialog stays open when the build reported anything; it is returned for reading.
        /// </summary>
        public static BuildDlg Open(MainForm form, string fileName)
        {
            ModelViewerControl viewer = Find<ModelViewerControl>(form, "modelViewerControl");
            BuildDlg dialog = new BuildDlg(form, fileName, viewer);
            Button ok = Find<Button>(dialog, "buttonOk");
            bool shown = false;
            dialog.Shown += delegate { shown = true; };
            dialog.Show(form);
            Pump(() => shown && (dialog.IsDisposed || ok.Enabled));
            if (dialog.DialogResult == DialogResult.OK)
                Find<TreeViewer.TreeViewer>(form, "treeViewer").UpdateTree(viewer.Models[viewer.Models.Count - 1]);
            return dialog;
        }

        public static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed.TotalSeconds < 60, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }
    }
}
