/*
 * Checks that starting the main form wires its panels together: the viewer knows the form and has
 * a graphics device, and the adjust, animation and timeline panels all hold the form's one tree.
 */
using System.Windows.Forms;
using Xunit;

namespace ModelViewer.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartingJoinsEveryPanelToTheFormsTree()
        {
            MainForm form = Ui.Start();
            ModelViewerControl viewer = Ui.Find<ModelViewerControl>(form, "modelViewerControl");
            TreeViewer.TreeViewer tree = Ui.Find<TreeViewer.TreeViewer>(form, "treeViewer");

            Assert.Same(form, viewer.MainForm);
            Assert.NotNull(viewer.GraphicsDevice);
            // Same list object, not a copy, so models added to the viewer show in the tree.
            Assert.Same(viewer.Models, tree.Models);
            Assert.Same(tree, Ui.Find<AdjustControls>(form, "adjustControls").TreeViewer);
            Assert.Same(tree, Ui.Find<AnimTab>(form, "animTab").TreeViewer);
            Assert.Same(tree, Ui.Find<TimeLine>(form, "timeLine").TreeViewer);
            Assert.IsType<ColorTable>(((ToolStripProfessionalRenderer)form.MainMenuStrip.Renderer).ColorTable);
            form.Close();
        }
    }
}
