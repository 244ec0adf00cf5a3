// Stand-in for the content pipeline of the XNA Framework 4.0 (Microsoft.Xna.Framework.Content.Pipeline
// and its MSBuild task), which can't be had here. ContentPipeline.targets runs BuildContent over the
// Compile items; the one importer is XImporter, and a built asset is the serialised Model.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content.Pipeline
{
    public class InvalidContentException : Exception
    {
        public InvalidContentException(string message) : base(message) { }
    }
}

namespace Microsoft.Xna.Framework.Content.Pipeline.Graphics
{
    [Serializable]
    public class AnimationKeyframe
    {
        public AnimationKeyframe(TimeSpan time, Matrix transform)
        {
            Time = time;
            Transform = transform;
        }

        public TimeSpan Time { get; private set; }
        public Matrix Transform { get; set; }
    }

    /// <summary>The keyframes of one bone, in time order.</summary>
    [Serializable]
    public class AnimationChannel : List<AnimationKeyframe> { }

    [Serializable]
    public class AnimationContent
    {
        public string Name { get; set; }
        public TimeSpan Duration { get; set; }
        public Dictionary<string, AnimationChannel> Channels { get; } = new Dictionary<string, AnimationChannel>();
    }
}

namespace Microsoft.Xna.Framework.Content.Pipeline.Tasks
{
    /// <summary>Builds each source asset with the importer that its Importer metadata names into
    /// OutputDirectory\Name.xnb.</summary>
    public class BuildContent : Task
    {
        [Required]
        public ITaskItem[] SourceAssets { get; set; }

        [Required]
        public string OutputDirectory { get; set; }

        public override bool Execute()
        {
            foreach (ITaskItem item in SourceAssets)
            {
                string file = item.GetMetadata("FullPath");
                string importer = item.GetMetadata("Importer");
                if (importer != "XImporter")
                {
                    Log.LogError("{0}: the importer '{1}' is not available.", file, importer);
                    continue;
                }
                try
                {
                    Model model = new XImporter().Import(file, warning => Log.LogWarning("{0}: {1}", file, warning));
                    using (FileStream stream = File.Create(Path.Combine(OutputDirectory, item.GetMetadata("Name") + ".xnb")))
                        new BinaryFormatter().Serialize(stream, model);
                }
                catch (Exception e)
                {
                    Log.LogError("{0}: {1}", file, e.Message);
                }
            }
            return !Log.HasLoggedErrors;
        }
    }
}
