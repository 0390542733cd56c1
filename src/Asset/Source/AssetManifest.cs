using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Asset.Source
{
    /// <summary>
    /// The bundles the game knows, each with the hash of its current file, read from JSON such as
    /// { "Bundles": { "levels": { "Name": "levels", "FileHash": "3f2a" } } }.
    /// </summary>
    public sealed class AssetManifest
    {
        public sealed class BundleManifest
        {
            public string Name;
            public string FileHash;
        }

        public Dictionary<string, BundleManifest> Bundles = new Dictionary<string, BundleManifest>();

        /// <summary>
        /// An empty manifest when the file is absent.
        /// </summary>
        public static AssetManifest Load(string path)
        {
            if (!File.Exists(path))
            {
                return new AssetManifest();
            }

            return JsonConvert.DeserializeObject<AssetManifest>(File.ReadAllText(path));
        }
    }
}
