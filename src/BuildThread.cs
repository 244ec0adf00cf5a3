using System;
using System.IO;
using System.Threading;
using Microsoft.Build.Construction;
using Microsoft.Build.Evaluation;

namespace ModelViewer
{
    /// <summary>
    /// Builds the dialog's model file through the content pipeline on a background thread, with
    /// the dialog as the build's logger, and reports the result to it on its own thread.
    /// </summary>
    public class BuildThread
    {
        /// <summary>
        /// The content pipeline's targets file, beside the program.
        /// </summary>
        private const string TargetsFile = "ContentPipeline.targets";

        private BuildDlg dialog;
        private string outputDirectory;

        public BuildThread(BuildDlg dialog)
        {
            this.dialog = dialog;

            // A new folder for each build, so that models loaded earlier are never overwritten.
            outputDirectory = Path.Combine(Path.GetTempPath(), "ModelViewer", Guid.NewGuid().ToString());
            Directory.CreateDirectory(outputDirectory);

            Thread thread = new Thread(Build);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Where the built model is written, as Model.xnb.
        /// </summary>
        public string OutputDirectory
        {
            get { return outputDirectory; }
        }

        private void Build()
        {
            string importer = Path.GetExtension(dialog.FileName).ToLowerInvariant() == ".fbx" ? "FbxImporter" : "XImporter";

            ProjectRootElement root = ProjectRootElement.Create();
            root.FullPath = Path.Combine(outputDirectory, "Content.contentproj");
            root.AddProperty("OutputPath", outputDirectory + Path.DirectorySeparatorChar);
            ProjectItemElement item = root.AddItem("Compile", Path.GetFullPath(dialog.FileName));
            item.AddMetadata("Name", "Model");
            item.AddMetadata("Importer", importer);
            item.AddMetadata("Processor", "ModelProcessor");
            root.AddImport(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, TargetsFile));

            bool success = new Project(root).Build(dialog);

            dialog.Invoke((BuildDlg.BuildComplete)dialog.OnBuildComplete, success);
        }
    }
}
