/*
 * Wires the designer-built controls together and answers the File and View menus. The constructor
 * gives the tree viewer the viewer control's model list. It then gives that tree viewer to the
 * adjust, animation and timeline controls, so all of them follow the tree's selection. Open runs a
 * build dialog against the viewer control and then shows the newest model in the tree. Remove
 * drops the selected model and refreshes the tree with null.
 */
using System;
using System.Windows.Forms;

namespace ModelViewer
{
    /// <summary>
    /// The main window: the 3D view, the model tree, the Adjust and Animation tabs and the timeline.
    /// </summary>
    public partial class MainForm : Form
    {
        private Settings settings = new Settings();

        public MainForm()
        {
            InitializeComponent();

            menuStrip.Renderer = new ToolStripProfessionalRenderer(new ColorTable());
            modelViewerControl.MainForm = this;
            treeViewer.Models = modelViewerControl.Models;
            adjustControls.TreeViewer = treeViewer;
            animTab.TreeViewer = treeViewer;
            timeLine.TreeViewer = treeViewer;
        }

        public Settings Settings
        {
            get { return settings; }
        }

        private void OnFileOpening(object sender, EventArgs e)
        {
            // Rechecked each time the File menu opens, so Export and Remove are enabled only while
            // a model is selected.
            exportMenuItem.Enabled = treeViewer.SelectedModel != null;
            removeMenuItem.Enabled = treeViewer.SelectedModel != null;
        }

        private void OnOpen(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Model files (*.x;*.fbx)|*.x;*.fbx|All files (*.*)|*.*";
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;

            BuildDlg buildDlg = new BuildDlg(this, dialog.FileName, modelViewerControl);
            // On OK, the newest model, at index Count - 1, is the one the tree shows.
            if (buildDlg.ShowDialog(this) == DialogResult.OK)
                treeViewer.UpdateTree(modelViewerControl.Models[modelViewerControl.Models.Count - 1]);
        }

        private void OnExport(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "XML files (*.xml)|*.xml";
            if (treeViewer.SelectedModel != null && dialog.ShowDialog(this) == DialogResult.OK)
                new ModelExporter(treeViewer.SelectedModel).Export(dialog.FileName);
        }

        private void OnRemove(object sender, EventArgs e)
        {
            if (treeViewer.SelectedModel != null)
            {
                modelViewerControl.RemoveModel(treeViewer.SelectedModel);
                treeViewer.UpdateTree(null);
            }
        }

        private void OnExit(object sender, EventArgs e)
        {
            Close();
        }

        private void OnViewType(object sender, EventArgs e)
        {
            // Both view items share this handler, and exactly one of them ends up checked.
            modelViewerControl.ViewType = sender == fourViewsMenuItem ?
                ModelViewerControl.ViewTypes.Four : ModelViewerControl.ViewTypes.Normal;
            oneViewMenuItem.Checked = sender == oneViewMenuItem;
            fourViewsMenuItem.Checked = sender == fourViewsMenuItem;
        }
    }
}
