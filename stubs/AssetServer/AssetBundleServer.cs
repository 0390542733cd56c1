// Stand-in for the asset bundle download server (the web server the game fetches bundle files from): no network; a local
// folder holds what the server serves, one file per bundle version, named "name_hash".
using System;
using System.Collections.Generic;
using System.IO;

namespace AssetServer
{
    public static class AssetBundleServer
    {
        static string s_Folder;

        // Stand-in only: the folder that plays the server (default: <app dir>/AssetBundleServer).
        public static string Folder
        {
            get => s_Folder ?? Path.Combine(AppContext.BaseDirectory, "AssetBundleServer");
            set => s_Folder = value;
        }

        // Stand-in only: the files served so far, for tests.
        public static readonly List<string> Served = new List<string>();

        // The folder answers at once: the request is done when returned.
        public static AssetBundleServerRequest Get(string fileName)
        {
            var request = new AssetBundleServerRequest();
            var file = Path.Combine(Folder, fileName);
            if (File.Exists(file))
            {
                request.data = File.ReadAllBytes(file);
                Served.Add(fileName);
            }
            else request.error = "404 Not Found: " + fileName;
            request.isDone = true;
            return request;
        }
    }

    public sealed class AssetBundleServerRequest
    {
        public bool isDone { get; internal set; }
        public byte[] data { get; internal set; }
        public string error { get; internal set; }
    }
}
