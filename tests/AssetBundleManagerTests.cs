/*
 * Exercises the asset bundle manager from Lua and from C#. Each test gets a temp folder holding
 * Main.lua, a manifest of bundles and their dependencies, and one text file per bundle. It then
 * starts a GameObject with a LuaManager and an AssetBundleManager and runs one frame so Main.lua
 * has loaded. Tests call Initialize with a source URL first, then advance frames so downloads can
 * finish. Variants and loaded bundles are static, so Dispose clears the variants and unloads every
 * bundle name, keeping one test's bundles from leaking into the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using LuaFramework;
using UnityEngine;
using Xunit;
using static LuaCutsceneTests;

/// <summary>The game with an AssetBundleManager beside its LuaManager; its bundles in a temp folder.</summary>
public class AssetBundleManagerTests : SceneTest, IDisposable
{
	/// <summary>
	/// A Lua expression spliced into chunks as the asset type argument of LoadAssetAsync.
	/// </summary>
	const string GO = "typeof('UnityEngine.GameObject')";
	/// <summary>
	/// xUnit builds a fresh instance per test, so every test gets its own folder.
	/// </summary>
	readonly string dir = Directory.CreateTempSubdirectory().FullName;
	readonly AssetBundleManager manager;

	public AssetBundleManagerTests()
	{
		// Binds the static manager class to the global AB, and defines run, which the shared Lua
		// helper calls with each chunk and its arguments.
		Write(dir, "Main.lua", "AB = LuaFramework.AssetBundleManager\nfunction run(code, ...) return load(code)(...) end");
		// Each manifest line names a bundle followed by its dependencies: props needs base, and
		// ui.hd and ui.sd are the two variants of ui.
		Write(dir, "AssetBundles", "Bundle props base\nBundle base\nBundle level\nBundle ui.hd\nBundle ui.sd");
		Write(dir, "props", "GameObject Crate");
		Write(dir, "base", "GameObject Floor");
		Write(dir, "level", "Level Arena Gate");
		Write(dir, "ui.hd", "GameObject Panel");
		Write(dir, "ui.sd", "GameObject Panel");
		GameObject game = new GameObject("Game");
		game.AddComponent<LuaManager>().luaFolder = dir;
		manager = game.AddComponent<AssetBundleManager>();
		// One frame lets the LuaManager start and run Main.lua before any test calls AB.
		Frames(1);
	}

	public void Dispose()
	{
		AssetBundleManager.ActiveVariants = new string[0];
		foreach (string name in new[] { "AssetBundles", "props", "base", "level", "ui.hd", "ui.sd", "extra" })
		{
			// Unloads repeatedly until the name stops reporting downloaded, so a bundle is fully
			// released however many loads or dependents held it.
			while (AssetBundleManager.IsAssetBundleDownloaded(name))
			{
				AssetBundleManager.UnloadAssetBundle(name);
			}
		}
	}

	static void Write(string folder, string name, string text)
	{
		File.WriteAllText(Path.Combine(folder, name), text);
	}

	void Initialize(string url)
	{
		// The URL reaches the chunk through its varargs; the two frames give the manifest time to
		// arrive.
		Lua("AB.SetSourceAssetBundleURL(...) AB.Initialize()", url);
		Frames(2);
	}

	static UnityEngine.Object Loaded(string code)
	{
		return ((AssetBundleLoadAssetOperation)Lua(code)[0]).GetAsset<UnityEngine.Object>();
	}

	[Fact]
	public void LuaLoadsAPrefabWithItsDependencyThroughEachWay()
	{
		Initialize("file://" + dir);
		// Loads the same asset three ways: two callback methods on the manager instance and the
		// static LoadAssetAsync, whose operation is kept in the global op.
		Lua("local m = ... m:LoadAsyncPrefab('props', 'Crate', function(o) got = o end) m:LoadAsyncPrefab2('props', 'Crate', function(o) got2 = o end) op = AB.LoadAssetAsync('props', 'Crate', " + GO + ")", manager);
		// Callbacks are not run inside the call; they fire only after frames pass.
		Assert.Null(Lua("return got")[0]);
		Frames(2);
		GameObject crate = (GameObject)Lua("return got")[0];
		Assert.Equal("Crate", crate.name);
		Assert.Same(crate, Lua("return got2")[0]);
		Assert.Same(crate, Loaded("return op"));
		// Loading props also pulled in its manifest dependency, base.
		Assert.True(AssetBundleManager.IsAssetBundleDownloaded("base"));
	}

	[Fact]
	public void LevelLoadsAdditivelyOrAlone()
	{
		Initialize("file://" + dir);
		// Old lives in the current scene, so its survival tells an additive load from a single
		// one.
		new GameObject("Old");
		Lua("AB.LoadLevelAsync('level', 'Arena', true)");
		Frames(2);
		Assert.NotNull(GameObject.Find("Gate"));
		Assert.NotNull(GameObject.Find("Old"));
		Lua("AB.LoadLevelAsync('level', 'Arena', false)");
		Frames(2);
		Assert.NotNull(GameObject.Find("Gate"));
		Assert.Null(GameObject.Find("Old"));
		// The single load removed Old, but the test expects Game, which holds the LuaManager, to
		// survive.
		Assert.NotNull(GameObject.Find("Game"));
	}

	[Fact]
	public void LoadedBundlesAndErrorsAndUnloadingWithDependencies()
	{
		Initialize("file://" + dir);
		// nothere is not in the manifest, so its load fails while props and base succeed.
		Lua("for _, b in ipairs({'props', 'base', 'nothere'}) do AB.LoadAssetAsync(b, 'Crate', " + GO + ") end");
		Frames(2);
		// Returns the bundle and an error string; both Lua results land in the array.
		object[] props = Lua("return AB.GetLoadedAssetBundle('props', nil)");
		Assert.IsType<LoadedAssetBundle>(props[0]);
		Assert.Null(props[1]);
		object[] missing = Lua("return AB.GetLoadedAssetBundle('nothere', nil)");
		Assert.Null(missing[0]);
		Assert.Contains("nothere", (string)missing[1]);
		Assert.Equal(false, Lua("AB.UnloadAssetBundle('props') return AB.IsAssetBundleDownloaded('props')")[0]);
		// base was loaded directly as well as through props, so unloading props left it
		// downloaded.
		Assert.Equal(true, Lua("return AB.IsAssetBundleDownloaded('base')")[0]);
		Assert.Equal(false, Lua("AB.UnloadAssetBundle('base') return AB.IsAssetBundleDownloaded('base')")[0]);
	}

	[Fact]
	public void ActiveVariantPicksTheBundle()
	{
		Initialize("file://" + dir);
		// The Lua table becomes the variant list, so the request for ui resolves to ui.sd.
		Lua("AB.ActiveVariants = {'sd'} op = AB.LoadAssetAsync('ui', 'Panel', " + GO + ")");
		Frames(2);
		Assert.Equal("Panel", Loaded("return op").name);
		Assert.True(AssetBundleManager.IsAssetBundleDownloaded("ui.sd"));
		Assert.False(AssetBundleManager.IsAssetBundleDownloaded("ui.hd"));
	}

	[Fact]
	public void LuaHandlerRedirectsBundleUrlsUntilRemoved()
	{
		Initialize("file://" + dir);
		// A second folder whose props holds Barrel rather than Crate, so the loaded name shows
		// which folder served it.
		string other = Directory.CreateTempSubdirectory().FullName;
		Write(other, "props", "GameObject Barrel");
		// The handler records every bundle name it is asked about, and returns the other folder
		// only for props; for any other name it returns nothing and the default URL stands.
		Lua(@"other, asked = ..., {}
function redirect(name) asked[#asked + 1] = name if name == 'props' then return other end end
AB.overrideBaseDownloadingURL = AB.overrideBaseDownloadingURL + redirect
op = AB.LoadAssetAsync('props', 'Barrel', " + GO + ")", "file://" + other + "/");
		Frames(2);
		Assert.Equal("Barrel", Loaded("return op").name);
		// Unloaded so the next request downloads again instead of reusing the Barrel bundle.
		AssetBundleManager.UnloadAssetBundle("props");
		Lua("AB.overrideBaseDownloadingURL = AB.overrideBaseDownloadingURL - redirect op = AB.LoadAssetAsync('props', 'Crate', " + GO + ")");
		Frames(2);
		Assert.Equal("Crate", Loaded("return op").name);
		// Only the first load reached the handler, asking for props and then its dependency base;
		// after the handler was removed with minus, it was asked nothing.
		Assert.Equal("props base", Lua("return table.concat(asked, ' ')")[0]);
		// Plain assignment to the event is refused; pcall returns false with the message.
		object[] r = Lua("return pcall(function() AB.overrideBaseDownloadingURL = redirect end)");
		Assert.Equal(false, r[0]);
		Assert.Contains("can only appear on the left hand side of += or -=", (string)r[1]);
	}

	[Fact]
	public void BundleLoadsAgainAfterAHandlerRaisedAnError()
	{
		Initialize("file://" + dir);
		Write(dir, "extra", "GameObject Lamp");
		// The handler's Lua error comes back out of the load call itself, so pcall catches it
		// straight away.
		object[] r = Lua(@"local m = ...
function fail(name) if name == 'extra' then error('no mirror') end end
AB.overrideBaseDownloadingURL = AB.overrideBaseDownloadingURL + fail
return pcall(m.LoadAsyncPrefab, m, 'extra', 'Lamp', function(o) got = o end)", manager);
		Assert.Equal(false, r[0]);
		Assert.Contains("no mirror", (string)r[1]);
		// With the handler gone, the same bundle loads, so the failed attempt left nothing behind
		// that blocks it.
		Lua("local m = ... AB.overrideBaseDownloadingURL = AB.overrideBaseDownloadingURL - fail m:LoadAsyncPrefab('extra', 'Lamp', function(o) got = o end)", manager);
		Frames(2);
		Assert.Equal("Lamp", ((GameObject)Lua("return got")[0]).name);
	}

	[Fact]
	public void DevelopmentServerFromTheSettingServesTheBundles()
	{
		StringWriter errors = new StringWriter();
		TextWriter stderr = Console.Error;
		Console.SetError(errors);
		// dataPath points at the temp folder, where no Resources setting exists yet, so the call
		// only writes a message naming AssetBundleServerURL.
		Application.dataPath = dir;
		Lua("AB.SetDevelopmentAssetBundleServer()");
		Console.SetError(stderr);
		Assert.Contains("AssetBundleServerURL", errors.ToString());

		// Binding port 0 gets a free port, and stopping frees it again for the HttpListener.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		HttpListener server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		List<string> served = new List<string>();
		// Serves each requested path straight from the temp folder, whose absolute path starts
		// with a slash, and records the path.
		Task.Run(() =>
		{
			while (server.IsListening)
			{
				HttpListenerContext c = server.GetContext();
				served.Add(c.Request.Url.AbsolutePath);
				c.Response.OutputStream.Write(File.ReadAllBytes(dir + c.Request.Url.AbsolutePath));
				c.Response.Close();
			}
		});
		Directory.CreateDirectory(Path.Combine(dir, "Resources"));
		Write(dir, "Resources/AssetBundleServerURL.txt", url);
		// This time the setting file exists, so the manager takes the local server's URL from it.
		Lua("AB.SetDevelopmentAssetBundleServer() AB.Initialize()");
		Frames(2);
		Lua("op = AB.LoadAssetAsync('props', 'Crate', " + GO + ")");
		Frames(2);
		Assert.Equal("Crate", Loaded("return op").name);
		server.Stop();
		Assert.Contains("/props", served);
	}

	[Fact]
	public void JustErrorsLogsOnlyTheErrors()
	{
		StringWriter log = new StringWriter();
		TextWriter stdout = Console.Out, stderr = Console.Error;
		Console.SetOut(log);
		Console.SetError(log);
		// Set before Initialize so every message from the download is filtered; stdout and stderr
		// share one writer.
		Lua("AB.logMode = 1");
		Initialize("file://" + dir);
		Lua("AB.LoadAssetAsync('nothere', 'Crate', " + GO + ")");
		Frames(2);
		// logMode is static, so it is reset before the next test.
		Lua("AB.logMode = 0");
		Console.SetOut(stdout);
		Console.SetError(stderr);
		Assert.DoesNotContain("Downloading", log.ToString());
		Assert.Contains("Failed downloading", log.ToString());
	}

	[Fact]
	public void InitializeWithANonStringIsALuaError()
	{
		// A boolean matches no overload of Initialize, so the binding raises a Lua error.
		object[] r = Lua("return pcall(AB.Initialize, true)");
		Assert.Equal(false, r[0]);
		Assert.Contains("invalid arguments to method: LuaFramework.AssetBundleManager.Initialize", (string)r[1]);
	}
}
