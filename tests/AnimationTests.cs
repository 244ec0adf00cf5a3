/*
 * Checks that a clip player poses bones from Robot.x's animation, both on its own model and on
 * other models it is assigned to through the animation tab. Arm reduces the arm bone's pose to the
 * place where one point lands in its parent's space, so each expected vector stands for a whole
 * pose.
 */
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Xunit;

namespace ModelViewer.Tests
{
    public class AnimationTests
    {
        /// <summary>
        /// Where the point (1, 0, 0) of the arm's space lies in its parent's.
        /// </summary>
        static Vector3 Arm(ViewerModel model)
        {
            return Vector3.Transform(Vector3.UnitX, model.Bones.Find(b => b.Name == "Arm").Pose);
        }

        [Fact]
        public void PositionPosesTheBonesWithTheKeyframeInForce()
        {
            MainForm form = Ui.Start();
            Ui.Open(form, Ui.Data("Robot.x"));
            ViewerModel model = Ui.Find<ModelViewerControl>(form, "modelViewerControl").Models[0];
            TimeLine timeLine = Ui.Find<TimeLine>(form, "timeLine");
            Assert.True(timeLine.Enabled);
            // The clip lasts 2, so a position of 5 lies past its end and -1 lies before its start.
            Assert.Equal(2, timeLine.Duration);

            ClipPlayer player = model.ClipPlayers[0];
            // Each position is checked against the pose of the key in force there. Past the end
            // the last pose holds, and before the start the arm lands at (1, 2, 0).
            player.Position = 1.5f;
            LoadTests.AssertNear(new Vector3(0, 3, 0), Arm(model));
            player.Position = 5;
            LoadTests.AssertNear(new Vector3(0, 2, 0), Arm(model));
            player.Position = -1;
            LoadTests.AssertNear(new Vector3(1, 2, 0), Arm(model));
            // The root bone stays at identity whatever the position.
            Assert.Equal(Matrix.Identity, model.Bones[0].Pose);
            form.Close();
        }

        [Fact]
        public void AssigningTheAnimationPosesTheOtherModelByBoneName()
        {
            MainForm form = Ui.Start();
            Ui.Open(form, Ui.Data("Robot.x"));
            Ui.Open(form, Ui.Data("Robot.x"));
            // Cutting the text before AnimTicks drops the animation, and renaming Arm to Leg
            // leaves this model with no bone named Arm.
            Ui.Open(form, LoadTests.Variant("Legs.x", text => text.Substring(0, text.IndexOf("AnimTicks")).Replace("Arm", "Leg")));
            ModelViewerControl viewer = Ui.Find<ModelViewerControl>(form, "modelViewerControl");
            ClipPlayer player = viewer.Models[0].ClipPlayers[0];
            player.Position = 1.5f;

            // Select the first model's animation, then assign it in the animation tab.
            TreeView tree = (TreeView)Ui.Find<TreeViewer.TreeViewer>(form, "treeViewer").Controls[0];
            tree.SelectedNode = tree.Nodes[0].Nodes[2].Nodes[0];
            ComboBox assign = Ui.Find<ComboBox>(form, "comboAnimAssign");
            // Index 1 is the second Robot.x. After the assignment, its arm lands at (0, 3, 0), the
            // same pose as the first model's at position 1.5.
            assign.SelectedIndex = 1;
            Assert.Same(viewer.Models[1], player.Model);
            LoadTests.AssertNear(new Vector3(0, 3, 0), Arm(viewer.Models[1]));

            assign.SelectedIndex = 2;
            Assert.Same(viewer.Models[2], player.Model);
            // No bone name matches, so the leg keeps the pose from its file, a plain move by (0,
            // 2, 0).
            Assert.Equal(Matrix.CreateTranslation(new Vector3(0, 2, 0)), viewer.Models[2].Bones[1].Pose);
            form.Close();
        }
    }
}
