using System;
using System.IO;
using AssetServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Loading through GlobalState's AssetService. Bundle tests use their own built-in, downloaded and
	/// server folders and restart the game so the manifest is read from there.
	/// </summary>
	public class AssetLoadingTests : GameTest
	{
		readonly string root = Path.Combine(Path.GetTempPath(), "asset-loading-tests", Guid.NewGuid().ToString("N"));
		readonly string persistentPath = Application.persistentDataPath;
		readonly string streamingPath = Application.streamingAssetsPath;
		readonly string serverFolder = AssetBundleServer.Folder;

		string BuiltIn { get { return Path.Combine(root, "streaming", "AssetBundles"); } }

		string Downloaded { get { return Path.Combine(root, "persistent", "AssetBundles"); } }

		string Server { get { return Path.Combine(root, "server"); } }

		void StartWithBundles(string manifestHash)
		{
			Directory.CreateDirectory(BuiltIn);
			Directory.CreateDirectory(Downloaded);
			Directory.CreateDirectory(Server);
			File.WriteAllText(Path.Combine(BuiltIn, "manifest.json"),
				"{ \"Bundles\": { \"levels\": { \"Name\": \"levels\", \"FileHash\": \"" + manifestHash + "\" } } }");
			Application.streamingAssetsPath = Path.Combine(root, "streaming");
			Application.persistentDataPath = Path.Combine(root, "persistent");
			AssetBundleServer.Folder = Server;
			AssetBundleServer.Served.Clear();
			Assert.True(Host.Player.Start());
		}

		static void WriteBundle(string folder, string file, string level1)
		{
			File.WriteAllText(Path.Combine(folder, file), "{ \"level1\": \"" + level1 + "\" }");
		}

		static string LoadLevel1FromBundle()
		{
			AssetBundle bundle = null;
			bool loaded = false;
			GlobalState.AssetService.LoadBundleAsync("levels", b => { bundle = b; loaded = true; });
			Assert.True(PlayerLoop.RunUntil(() => loaded, 10));
			return bundle == null ? null : bundle.LoadAsset<TextAsset>("level1").text;
		}

		public override void Dispose()
		{
			base.Dispose();
			Application.persistentDataPath = persistentPath;
			Application.streamingAssetsPath = streamingPath;
			AssetBundleServer.Folder = serverFolder;
			if (Directory.Exists(root))
			{
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void ResourcesAssetsLoadThroughOperationsInOrder()
		{
			var loaded = new System.Collections.Generic.List<string>();
			GlobalState.AssetService.LoadAssetAsync<TextAsset>("Config", asset => loaded.Add(asset.name));
			GlobalState.AssetService.LoadAssetAsync<TextAsset>("NoSuchAsset", asset => loaded.Add(asset == null ? "null" : asset.name));
			PlayerLoop.Step();

			Assert.Empty(loaded);
			Assert.True(PlayerLoop.RunUntil(() => loaded.Count == 2, 10));
			Assert.Equal(new[] { "Config", "null" }, loaded);
		}

		[Fact]
		public void OutdatedBundleIsDownloadedThenLoaded()
		{
			StartWithBundles("b2");
			WriteBundle(Downloaded, "levels_b1", "old");
			WriteBundle(Server, "levels_b2", "new");

			Assert.Equal("new", LoadLevel1FromBundle());
			Assert.Equal(new[] { "levels_b2" }, AssetBundleServer.Served);
			Assert.True(File.Exists(Path.Combine(Downloaded, "levels_b2")));
		}

		[Fact]
		public void CurrentBundleIsNotDownloadedAgain()
		{
			StartWithBundles("b2");
			WriteBundle(Downloaded, "levels_b2", "downloaded");
			WriteBundle(Server, "levels_b2", "server");

			Assert.Equal("downloaded", LoadLevel1FromBundle());

			File.Delete(Path.Combine(Downloaded, "levels_b2"));
			WriteBundle(BuiltIn, "levels", "built-in");

			Assert.Equal("built-in", LoadLevel1FromBundle());
			Assert.Empty(AssetBundleServer.Served);
		}

		[Fact]
		public void FailedDownloadFallsBackToAnyLocalCopyElseNull()
		{
			StartWithBundles("b3");
			WriteBundle(Downloaded, "levels_b1", "old");

			Assert.Equal("old", LoadLevel1FromBundle());

			File.Delete(Path.Combine(Downloaded, "levels_b1"));

			Assert.Null(LoadLevel1FromBundle());
			Assert.Empty(AssetBundleServer.Served);
		}
	}
}
