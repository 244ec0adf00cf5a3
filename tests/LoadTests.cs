/*
 * Drives the viewer end to end: each test starts the main form through Ui, opens an .x file
 * through the build dialog, then inspects what reached the viewer control, the tree or the dialog.
 * Model checks read the shared Robot.x data file. Error and timing checks first write an edited
 * copy of it with Variant into a fresh temporary folder, so the data file itself is never changed.
 * Every test closes its form before it ends.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Graphics;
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

            // OK is what a successful build leaves; a failed build gives Abort once its OK button
            // is pressed, as the error test below shows.
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            TreeViewer.TreeViewer tree = Ui.Find<TreeViewer.TreeViewer>(form, "treeViewer");
            ViewerModel model = Assert.Single(tree.Models);
            Assert.Equal("Robot.x", model.Name);
            // The opened model becomes the tree's selection without any click.
            Assert.Same(model, tree.SelectedModel);
            // Bones come in file order, parent before child: Root, then Arm.
            Assert.Equal(new[] { "Root", "Arm" }, model.Bones.ConvertAll(b => b.Name));
            Assert.Equal("Box", Assert.Single(model.Meshes).Name);
            Assert.Equal("Wave", Assert.Single(model.ClipPlayers).Name);

            Ui.Menu(form, "removeMenuItem").PerformClick();
            // MainFormTests shows the viewer and the tree share one list, so an empty viewer list
            // means the tree is empty too.
            Assert.Empty(Ui.Find<ModelViewerControl>(form, "modelViewerControl").Models);
            Assert.Null(tree.SelectedModel);
            form.Close();
        }

        [Fact]
        public void TheImporterReadsFramesMeshesMaterialsAndAnimations()
        {
            MainForm form = Ui.Start();
            Ui.Open(form, Ui.Data("Robot.x"));
            Model model = Ui.Find<ModelViewerControl>(form, "modelViewerControl").Models[0].Model;

            // Bones[1] is Arm, by the order checked above; its transform holds its offset from
            // Root, 2 up in Y.
            ModelBone arm = model.Bones[1];
            Assert.Same(model.Root, arm.Parent);
            Assert.Equal(new Vector3(0, 2, 0), arm.Transform.Translation);

            // Six quads, a normal each: 24 vertices, 12 triangles, split by material 4 faces to 2.
            ModelMesh box = Assert.Single(model.Meshes);
            Assert.Same(arm, box.ParentBone);
            // √3 ≈ 1.73205 is the centre-to-corner distance of a box reaching ±1 on each axis,
            // compared to 5 decimal places.
            Assert.Equal(Math.Sqrt(3), box.BoundingSphere.Radius, 5);
            Assert.Equal(new[] { 8, 4 }, box.MeshParts.ConvertAll(p => p.PrimitiveCount));
            // The Wood part starts at index 24 because the Red part's 8 triangles use 8 × 3 = 24
            // indices.
            Assert.Equal(new[] { 0, 24 }, box.MeshParts.ConvertAll(p => p.StartIndex));
            Assert.Equal(24, box.MeshParts[0].VertexBuffer.VertexCount);
            // 32 bytes per vertex is consistent with 12 for a position, 12 for a normal and 8 for
            // a texture coordinate.
            Assert.Equal(32, box.MeshParts[0].VertexBuffer.VertexDeclaration.VertexStride);

            BasicEffect red = (BasicEffect)box.MeshParts[0].Effect, wood = (BasicEffect)box.MeshParts[1].Effect;
            Assert.Equal(new[] { "Red", "Wood" }, new[] { red.Name, wood.Name });
            Assert.Equal(new Vector3(1, 0, 0), red.DiffuseColor);
            Assert.Equal(20, red.SpecularPower);
            Assert.Equal(0.5f, wood.Alpha);
            Assert.Equal(new Vector3(0.1f, 0.1f, 0.1f), wood.EmissiveColor);
            Assert.Equal(4, wood.Texture.Width);

            // Rotation keys at 0, 1 s and 2 s; position keys at 0 and 2 s.
            AnimationContent wave = (AnimationContent)((System.Collections.IDictionary)model.Tag)["Wave"];
            Assert.Equal(TimeSpan.FromSeconds(2), wave.Duration);
            AnimationChannel channel = wave.Channels["Arm"];
            // Three keys rather than five: position keys share times with rotation keys, so keys
            // at the same time merge into one.
            Assert.Equal(3, channel.Count);
            // Sending (1,0,0) through a key's matrix checks its rotation and its translation in
            // one comparison.
            AssertNear(new Vector3(0, 3, 0), Vector3.Transform(Vector3.UnitX, channel[1].Transform));
            AssertNear(new Vector3(0, 2, 0), Vector3.Transform(Vector3.UnitX, channel[2].Transform));
            form.Close();
        }

        [Theory]
        [InlineData("AnimTicksPerSecond {\n 2400;\n}", 4)]
        [InlineData("", 2)]
        public void KeyTimesCountTheFilesTicksPerSecondOr4800(string ticks, double seconds)
        {
            // The last key stays at the same tick count: 2 s at the default of 4800 ticks per
            // second means 9600 ticks, which at 2400 ticks per second is 4 s.
            string file = Variant("Ticks.x", text => text.Replace("AnimTicksPerSecond {\n 4800;\n}", ticks));
            MainForm form = Ui.Start();
            Ui.Open(form, file);
            Assert.Equal(seconds, Ui.Find<ModelViewerControl>(form, "modelViewerControl").Models[0].ClipPlayers[0].Duration);
            form.Close();
        }

        [Theory]
        [InlineData("Robot.fbx", "", "", "the importer 'FbxImporter' is not available")]
        [InlineData("Broken.x", "4;4,5,6,7;", "4;4,5,6,8;", "uses index 8 of 8")]
        [InlineData("Broken.x", "   6;\n   4;0,3,2,1;", "   7;\n   4;0,3,2,1;", "ends before all its data")]
        [InlineData("Broken.x", "", "Frame Extra {", "the file ends inside Frame 'Extra'")]
        [InlineData("Binary.x", "xof 0303txt", "xof 0303bin", "not a DirectX .x file in text format")]
        public void AFileThatCantBeBuiltShowsTheErrorAndAddsNothing(string name, string find, string replace, string error)
        {
            // An empty find string appends replace to the end, so the .fbx case keeps Robot.x
            // unchanged and only the extension differs.
            string file = Variant(name, text => find == "" ? text + replace : text.Replace(find, replace));
            MainForm form = Ui.Start();
            BuildDlg dialog = Ui.Open(form, file);

            // After a failed build the dialog stays open, and its error text names both the file
            // path and the fault.
            Assert.False(dialog.IsDisposed);
            Assert.Contains(file, Ui.Find<TextBox>(dialog, "textErrors").Text);
            Assert.Contains(error, Ui.Find<TextBox>(dialog, "textErrors").Text);
            Ui.Find<Button>(dialog, "buttonOk").PerformClick();
            Assert.Equal(DialogResult.Abort, dialog.DialogResult);
            Assert.Empty(Ui.Find<ModelViewerControl>(form, "modelViewerControl").Models);
            form.Close();
        }

        [Fact]
        public void AMissingTextureIsAWarningAndTheModelLoadsWithoutIt()
        {
            string file = Variant("NoTexture.x", text => text.Replace("wood.png", "missing.png"));
            MainForm form = Ui.Start();
            BuildDlg dialog = Ui.Open(form, file);

            Assert.Contains("missing.png", Ui.Find<TextBox>(dialog, "textWarnings").Text);
            Ui.Find<Button>(dialog, "buttonOk").PerformClick();
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            ModelMesh box = Ui.Find<ModelViewerControl>(form, "modelViewerControl").Models[0].Model.Meshes[0];
            // Only the Wood part names the texture, so MeshParts[1] is the one left without it.
            Assert.Null(((BasicEffect)box.MeshParts[1].Effect).Texture);
            form.Close();
        }

        /// <summary>
        /// Robot.x changed by <paramref name="change"/>, written to a new folder.
        /// </summary>
        public static string Variant(string name, Func<string, string> change)
        {
            // A new Guid folder per call keeps repeated or parallel runs from writing to the same
            // file.
            string directory = Path.Combine(Path.GetTempPath(), "ModelViewer.Tests", Guid.NewGuid().ToString());
            Directory.CreateDirectory(directory);
            string file = Path.Combine(directory, name);
            File.WriteAllText(file, change(File.ReadAllText(Ui.Data("Robot.x"))));
            return file;
        }

        public static void AssertNear(Vector3 expected, Vector3 actual)
        {
            // Float rotations don't land exactly on whole numbers, so points are compared within
            // 1e-4 and the message prints both values.
            Assert.True(Vector3.Distance(expected, actual) < 1e-4f, "expected " + expected + ", got " + actual);
        }
    }
}
