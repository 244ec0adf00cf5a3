using System.Windows.Forms;
using Xunit;

namespace ModelViewer.Tests
{
    public class LoadTests
    {
        [Fact]
        public void OpeningAnXFileAddsTheModelToTheViewAndTheTree()
        {
            MainForm form = Ui.Start();
            BuildDlg dialog = Ui.Open(form, Ui.Data("Robot.x"));

            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            TreeViewer.TreeViewer tree = Ui.Find<TreeViewer.TreeViewer>(form, "treeViewer");
            ViewerModel model = Assert.Single(tree.Models);
            Assert.Equal("Robot.x", model.Name);
            Assert.Same(model, tree.SelectedModel);
            Assert.Equal(new[] { "Root", "Arm" }, model.Bones.ConvertAll(b => b.Name));
            Assert.Equal("Box", Assert.Single(model.Meshes).Name);
            Assert.Equal("Wave", Assert.Single(model.ClipPlayers).Name);
            form.Close();
        }
    }
}
