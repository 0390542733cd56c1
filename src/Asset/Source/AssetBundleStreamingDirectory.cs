using System.IO;

namespace Asset.Source
{
    /// <summary>
    /// The bundles built into the app, each file named after its bundle; they were built with the
    /// manifest that ships beside them, so the manifest tells their hashes.
    /// </summary>
    public sealed class AssetBundleStreamingDirectory
    {
        private readonly string path;
        private readonly AssetManifest manifest;

        public AssetBundleStreamingDirectory(string path, AssetManifest manifest)
        {
            this.path = path;
            this.manifest = manifest;
        }

        /// <summary>
        /// The built-in copy when the manifest gives it that hash, or null.
        /// </summary>
        public string GetPath(string name, string hash)
        {
            AssetManifest.BundleManifest bundleManifest;
            if (!manifest.Bundles.TryGetValue(name, out bundleManifest) || bundleManifest.FileHash != hash)
            {
                return null;
            }

            return GetPath(name);
        }

        public string GetPath(string name)
        {
            string file = Path.Combine(path, name);
            return File.Exists(file) ? file : null;
        }
    }
}
