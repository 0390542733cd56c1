using System.IO;

namespace Asset.Source
{
    /// <summary>
    /// A writable folder of bundle files, each named "name_hash", for example "levels_3f2a".
    /// </summary>
    public sealed class AssetBundleDataDirectory
    {
        private readonly string path;

        public AssetBundleDataDirectory(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// The copy with exactly that hash, or null.
        /// </summary>
        public string GetPath(string name, string hash)
        {
            string file = Path.Combine(path, name + "_" + hash);
            return File.Exists(file) ? file : null;
        }

        /// <summary>
        /// Any copy of the bundle whatever its hash, or null.
        /// </summary>
        public string GetPath(string name)
        {
            if (!Directory.Exists(path))
            {
                return null;
            }

            string[] files = Directory.GetFiles(path, name + "_*");
            return files.Length > 0 ? files[0] : null;
        }

        public void Save(string name, string hash, byte[] data)
        {
            Directory.CreateDirectory(path);
            File.WriteAllBytes(Path.Combine(path, name + "_" + hash), data);
        }
    }
}
