/*
 * Exports the first model of a freshly opened file through ModelExporter and reads the written XML
 * back to check bones, effects, textures, vertex and index buffers and mesh parts. Load opens a
 * new form for each file and returns that form's first model. Further checks cover repeat runs
 * giving the same text, numbers keeping a decimal point under a culture that writes commas, and
 * 16-bit indices past the signed range staying positive.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace ModelViewer.Tests
{
    public class ExportTests
    {
        static ViewerModel Load(string file)
        {
            MainForm form = Ui.Start();
            Ui.Open(form, file);
            return Ui.Find<ModelViewerControl>(form, "modelViewerControl").Models[0];
        }

        [Fact]
        public void ExportWritesTheModelAndItsTexturesAndTheSameXmlTwice()
        {
            // The unchanged variant copy is made only for its folder, which then receives
            // robot.xml and its textures.
            string file = Path.Combine(Path.GetDirectoryName(LoadTests.Variant("x", text => text)), "robot.xml");
            ModelExporter exporter = new ModelExporter(Load(Ui.Data("Robot.x")));
            Assert.True(exporter.Export(file));
            string first = File.ReadAllText(file);

            XElement xml = XElement.Parse(first);
            Assert.Equal(new[] { "Root", "Arm" }, xml.Element("bones").Elements().Select(b => (string)b.Attribute("name")));
            // A bone's parent is written as that parent's position in this list, so the arm points
            // at the root, entry 0.
            Assert.Equal("0", (string)xml.Element("bones").Elements().Last().Attribute("parent"));
            Assert.Equal(new[] { "Red", "Wood" }, xml.Element("effects").Elements().Select(e => (string)e.Attribute("name")));
            // The second effect's texture is written beside the XML as robot-1.png.
            Assert.Equal("robot-1.png", (string)xml.Element("effects").Elements().Last().Attribute("texture"));
            Assert.Equal(4, System.Drawing.Image.FromFile(Path.Combine(Path.GetDirectoryName(file), "robot-1.png")).Width);
            Assert.Equal("24", (string)xml.Element("vertexbuffers").Element("vertices").Attribute("cnt"));
            Assert.Equal("0 0 -1", (string)xml.Element("vertexbuffers").Element("vertices").Element("v").Attribute("n"));
            Assert.Equal("36", (string)xml.Element("indexbuffers").Element("indices").Attribute("cnt"));
            XElement mesh = xml.Element("meshes").Element("mesh");
            Assert.Equal("1", (string)mesh.Attribute("bone"));
            // Each part reads as effect, index buffer, start index and triangle count. The 8 red
            // triangles use indices 0 to 23 and the 4 wood triangles start at 24, together
            // covering the 36 indices written.
            Assert.Equal(new[] { "0 0 0 8", "1 0 24 4" }, mesh.Element("parts").Elements().Select(p =>
                p.Attribute("effect").Value + " " + p.Attribute("indices").Value + " " + p.Attribute("start-index").Value + " " + p.Attribute("num-triangles").Value));

            // A second export to the same path must give exactly the same text.
            Assert.True(exporter.Export(file));
            Assert.Equal(first, File.ReadAllText(file));
        }

        [Fact]
        public void NumbersAreWrittenWithAPointWhateverTheCulture()
        {
            // Raising the arm's translation to 2.5 gives the export a number with a fractional
            // part.
            string file = LoadTests.Variant("Point.x", text => text.Replace("0.0,2.0,0.0,1.0;;", "0.0,2.5,0.0,1.0;;"));
            ModelExporter exporter = new ModelExporter(Load(file));
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German formatting writes a comma as the decimal separator. The finally block
            // restores the thread's culture whether or not the export succeeds.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.True(exporter.Export(Path.ChangeExtension(file, ".xml")));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            XElement xml = XElement.Load(Path.ChangeExtension(file, ".xml"));
            // The 2.5 must appear as the eighth of the sixteen numbers, written with a point.
            Assert.Equal("1 0 0 0 0 1 0 2.5 0 0 1 0 0 0 0 1", (string)xml.Element("bones").Elements().Last().Attribute("transform"));
        }

        [Fact]
        public void SixteenBitIndicesAbove32767AreWrittenUnsigned()
        {
            // Builds a text mesh with 33000 vertices at (i, 0, 0) and 11000 triangles over
            // consecutive vertices. Its indices therefore run to 32999, past the largest signed
            // 16-bit value 32767 but within the unsigned 16-bit range.
            StringBuilder x = new StringBuilder("xof 0303txt 0032\nMesh Big {\n33000;\n");
            for (int i = 0; i < 33000; i++)
                x.Append(i).Append(";0.0;0.0;,\n");
            x.Append("11000;\n");
            for (int i = 0; i < 33000; i += 3)
                x.Append("3;").Append(i).Append(',').Append(i + 1).Append(',').Append(i + 2).Append(";,\n");
            x.Append("}\n");
            // The variant ignores the source text and writes the built mesh instead.
            string file = LoadTests.Variant("Big.x", text => x.ToString());

            string xml = Path.ChangeExtension(file, ".xml");
            Assert.True(new ModelExporter(Load(file)).Export(xml));
            // The mesh has no material list: its one effect has no name of its own.
            Assert.Equal("Effect1", (string)XElement.Load(xml).Element("effects").Element("effect").Attribute("name"));
            string indices = (string)XElement.Load(xml).Element("indexbuffers").Element("indices").Attribute("i");
            // Each index is followed by a space. Read as signed, indices from 32768 on would turn
            // negative and bring minus signs into the text.
            Assert.EndsWith("32997 32998 32999 ", indices);
            Assert.DoesNotContain("-", indices);
        }
    }
}
