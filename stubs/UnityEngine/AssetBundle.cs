// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    // A stand-in bundle file is a JSON object of asset name to text: { "level1": "..." }; its assets load as TextAssets.
    public partial class AssetBundle
    {
        internal string m_Path;

        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;

        public Object LoadAsset(string name, Type type)
        {
            var text = (string)JObject.Parse(File.ReadAllText(m_Path))[name];
            if (text == null || !type.IsAssignableFrom(typeof(TextAsset))) return null;
            return new TextAsset(text) { name = name };
        }
    }
}
