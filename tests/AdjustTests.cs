/*
 * Drives the viewer's adjustment controls on a freshly opened Robot.x and checks where one point
 * of the first mesh is drawn. xUnit builds a new instance for every test, so the field initializer
 * and the constructor open a new form each time, and each test closes it at its end. Tests set
 * controls by name and use Select to choose the item the controls act on. Drawn then redraws and
 * reads the world matrix that the draw left on the mesh's first effect.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace ModelViewer.Tests
{
    public class AdjustTests
    {
        MainForm form = Ui.Start();
        ModelViewerControl viewer;
        ViewerModel model;
        BasicEffect effect;

        public AdjustTests()
        {
            Ui.Open(form, Ui.Data("Robot.x"));
            viewer = Ui.Find<ModelViewerControl>(form, "modelViewerControl");
            model = viewer.Models[0];
            // The effect is kept so that Drawn can read its World after each redraw, and the
            // enable test also overwrites that World directly.
            effect = (BasicEffect)model.Model.Meshes[0].Effects[0];
        }

        void Select(object tag)
        {
            // The tree viewer's first child control is taken as the tree. The node whose Tag is
            // the very same object as tag is selected; if several nodes match, the last one wins,
            // and if none matches, the selection is left alone.
            TreeView tree = (TreeView)Ui.Find<TreeViewer.TreeViewer>(form, "treeViewer").Controls[0];
            tree.ExpandAll();
            foreach (TreeNode node in All(tree.Nodes))
                if (node.Tag == tag)
                    tree.SelectedNode = node;
        }

        /// <summary>
        /// Walks the nodes depth first at any depth, giving each node before its children.
        /// </summary>
        static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in All(node.Nodes))
                    yield return child;
            }
        }

        void Set(string spinner, decimal value)
        {
            Ui.Find<NumericSpinner>(form, spinner).Value = value;
        }

        /// <summary>
        /// Where the box's point (1, 0, 0) is drawn.
        /// </summary>
        Vector3 Drawn()
        {
            // Refresh redraws first, so World holds the transforms in force now rather than those
            // left by an earlier draw.
            viewer.Refresh();
            return Vector3.Transform(Vector3.UnitX, effect.World);
        }

        [Fact]
        public void TheModelsRotationTranslationAndScaleReachItsMeshes()
        {
            Set("rotX", 90);
            Set("tranX", 3);
            Set("scaleX", 2);
            // (1, 2, 0) on the arm, scaled to (2, 4, 0), turned to (2, 0, 4), moved to (5, 0, 4).
            LoadTests.AssertNear(new Vector3(5, 0, 4), Drawn());
            // Scale.Z follows scaleX because uniform scaling stays on until the check box below is
            // cleared.
            Assert.Equal(2, model.Scale.Z);

            Ui.Find<CheckBox>(form, "uniformCheck").Checked = false;
            Set("scaleY", 1);
            // The scale is now (2, 1, 2), so (1, 2, 0) becomes (2, 2, 0), turns to (2, 0, 2) and
            // moves to (5, 0, 2).
            LoadTests.AssertNear(new Vector3(5, 0, 2), Drawn());

            Ui.Find<Button>(form, "buttonReset").PerformClick();
            LoadTests.AssertNear(new Vector3(1, 2, 0), Drawn());
            Assert.Equal(0, Ui.Find<NumericSpinner>(form, "rotX").Value);
            form.Close();
        }

        [Fact]
        public void ABonesAdjustmentMovesWhatHangsOnItAndResetModelUndoesAll()
        {
            Set("tranX", 3);
            Select(model.Bones[1]);
            Set("rotZ", 90);
            // Turned about the arm's own origin: (0, 1, 0) above it, then the model's move.
            LoadTests.AssertNear(new Vector3(3, 3, 0), Drawn());
            // The root's absolute transform holds only the model's move, so the bone's turn
            // reached only what hangs on the arm.
            Assert.Equal(Matrix.CreateTranslation(new Vector3(3, 0, 0)), model.GetAbsoluteTransforms()[0]);

            Ui.Find<Button>(form, "buttonResetAll").PerformClick();
            LoadTests.AssertNear(new Vector3(1, 2, 0), Drawn());
            Assert.Equal(Vector3.Zero, model.Translation);
            form.Close();
        }

        [Fact]
        public void AJogRunningWhenTheSelectionChangesEndsOnItsOwnItem()
        {
            Set("tranX", 3);
            Select(model.Bones[1]);
            // OnClick is protected, so reflection is used to fire the jog button's click while the
            // bone is selected.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Ui.Find<PictureBox>(form, "jogTX"), new object[] { EventArgs.Empty });
            Stopwatch watch = Stopwatch.StartNew();
            // Pump keeps the message loop running until the stopwatch passes the given mark. The
            // selection moves to the model 100 ms in, and the checks wait until 1300 ms.
            Ui.Pump(() => watch.ElapsedMilliseconds > 100);
            Select(model);
            Ui.Pump(() => watch.ElapsedMilliseconds > 1300);

            // The bone reads zero, and neither the model nor the spinner now showing it picked up
            // the jog.
            Assert.Equal(Vector3.Zero, model.Bones[1].Translation);
            Assert.Equal(new Vector3(3, 0, 0), model.Translation);
            Assert.Equal(3, Ui.Find<NumericSpinner>(form, "tranX").Value);
            form.Close();
        }

        [Fact]
        public void EnableHidesTheModelTheBonesBelowOrTheMesh()
        {
            CheckBox enable = Ui.Find<CheckBox>(form, "checkEnable");
            foreach (object selected in new object[] { model, model.Bones[0], model.Meshes[0] })
            {
                Select(selected);
                enable.Checked = false;
                // With the item disabled, the redraw leaves this identity in place, so the point
                // comes back as (1, 0, 0) itself.
                effect.World = Matrix.Identity;
                Assert.Equal(Vector3.UnitX, Drawn());

                enable.Checked = true;
                LoadTests.AssertNear(new Vector3(1, 2, 0), Drawn());
            }
            // Clearing the check box while the root bone was selected left the arm's own flag set.
            Assert.True(model.Bones[1].Enabled);
            form.Close();
        }
    }
}
