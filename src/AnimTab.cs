/*
 * A user control that lets the user choose which model's animation drives the selected model's
 * clip players. Setting TreeViewer registers the control as an observer, so every viewer change
 * rebuilds the combo from treeViewer.Models and shows the current assignment. Picking an entry
 * writes the model at that index back to the selected clip player, or otherwise to every clip
 * player of the selected model.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using TreeViewer;

namespace ModelViewer
{
    /// <summary>
    /// Allows a user to configure animations.
    /// </summary>
    public partial class AnimTab : UserControl, IObserver
    {
        #region Properties

        TreeViewer.TreeViewer treeViewer = null;

        [Browsable(false)]
        public TreeViewer.TreeViewer TreeViewer
        {
            get { return treeViewer; }
            // Registers this control so later viewer changes reach UpdateObserver, then fills the
            // combo at once.
            set 
            {
                treeViewer = value;

                if (treeViewer != null)
                    treeViewer.AddObserver(this); 

                UpdateUI();
            }
        }

        #endregion

        #region Construction

        public AnimTab()
        {
            InitializeComponent();
            // At construction treeViewer is still null, so UpdateUI returns without touching the
            // controls.
            UpdateUI();
        }

        #endregion

        #region IObserver Members

        public void UpdateObserver()
        {
            UpdateUI();
        }

        #endregion

        #region UI

        private void UpdateUI()
        {
            if (treeViewer == null)
                return;

            ViewerModel selectedModel = treeViewer.SelectedModel;

            // Set enabled state.
            labelAnimAssign.Enabled = (selectedModel != null);
            comboAnimAssign.Enabled = (selectedModel != null);

            // Update contents.
            {
                // Items follow Models order, so combo index i maps to treeViewer.Models[i], which
                // OnAnimAssignChange relies on.
                comboAnimAssign.Items.Clear();
                foreach (ViewerModel model in treeViewer.Models)
                {
                    comboAnimAssign.Items.Add(model.Name);
                }
            }

            // Update values.
            if (selectedModel != null)
            {
                // If there is a clip player selected, use that.
                ClipPlayer player = treeViewer.SelectedClipPlayer;
                if (player != null)
                {
                    comboAnimAssign.Text = player.Model.Name;
                    return;
                }

                // Default to the first animation.
                if (selectedModel.ClipPlayers.Count > 0)
                {
                    // The combo text is set only when all clip players share one model; players on
                    // models A, A, B leave it blank.
                    ViewerModel model = selectedModel.ClipPlayers[0].Model;
                    foreach (ClipPlayer clip in selectedModel.ClipPlayers)
                    {
                        if (clip.Model != model)
                            return;
                    }
                    comboAnimAssign.Text = model.Name;
                }
            }
        }

        void OnAnimAssignChange(object sender, EventArgs e)
        {
            // Clearing the items in UpdateUI resets the index to -1, and this check makes that
            // change a no-op.
            if (comboAnimAssign.SelectedIndex < 0 || treeViewer.SelectedModel == null)
                return;

            // If there is a clip player selected, use that.
            ClipPlayer player = treeViewer.SelectedClipPlayer;
            if (player != null)
            {
                // A selected clip player takes priority, so only it is reassigned.
                player.Model = treeViewer.Models[comboAnimAssign.SelectedIndex];
                return;
            }

            // Change each clip player assignment.
            foreach (ClipPlayer clip in treeViewer.SelectedModel.ClipPlayers)
            {
                clip.Model = treeViewer.Models[comboAnimAssign.SelectedIndex];
            }
        }

        #endregion
    }
}
