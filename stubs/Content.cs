// Stand-in for the ContentManager of the XNA Framework 4.0 (Microsoft.Xna.Framework.Content), which
// can't be had here. It reads back the .xnb files that the content pipeline stand-in (BuildContent)
// writes: serialised objects, not XNA's own format.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        Dictionary<string, object> loaded = new Dictionary<string, object>();

        public ContentManager(IServiceProvider serviceProvider) : this(serviceProvider, "") { }

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            ServiceProvider = serviceProvider;
            RootDirectory = rootDirectory;
        }

        public IServiceProvider ServiceProvider { get; private set; }
        public string RootDirectory { get; set; }

        /// <summary>Loads the asset once; later calls with the same name return the same object.</summary>
        public T Load<T>(string assetName)
        {
            object asset;
            if (!loaded.TryGetValue(assetName, out asset))
            {
                using (FileStream stream = File.OpenRead(Path.Combine(RootDirectory, assetName + ".xnb")))
                    asset = new BinaryFormatter().Deserialize(stream);
                loaded[assetName] = asset;
            }
            return (T)asset;
        }

        public void Unload()
        {
            loaded.Clear();
        }
    }
}
