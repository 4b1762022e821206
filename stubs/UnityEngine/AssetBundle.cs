// Stand-in for Unity's AssetBundle, AssetBundleRequest and AssetBundleManifest: plain; a bundle is a text
// file of named assets, one per line (the README gives the format), and its assets load at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		internal static List<AssetBundle> loaded = new List<AssetBundle>();
		Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal Dictionary<string, string[]> levels = new Dictionary<string, string[]>();

		/// <summary>Reads the lines "GameObject name", "Level name object...", "Bundle name dependency..."; null for another kind.</summary>
		internal static AssetBundle Load(byte[] bytes)
		{
			AssetBundle bundle = new AssetBundle();
			AssetBundleManifest manifest = null;
			foreach (string line in Encoding.UTF8.GetString(bytes).Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				string[] rest = words.Skip(2).ToArray();
				switch (words[0])
				{
					case "GameObject":
						GameObject prefab = new GameObject(words[1]);
						Engine.objects.Remove(prefab);
						bundle.assets[words[1]] = prefab;
						break;
					case "Level":
						bundle.levels[words[1]] = rest;
						break;
					case "Bundle":
						if (manifest == null)
						{
							bundle.assets["AssetBundleManifest"] = manifest = new AssetBundleManifest { name = "AssetBundleManifest" };
						}
						manifest.dependencies[words[1]] = rest;
						break;
					default:
						return null;
				}
			}
			loaded.Add(bundle);
			return bundle;
		}

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			Object asset;
			assets.TryGetValue(name, out asset);
			return new AssetBundleRequest(type.IsInstanceOfType(asset) ? asset : null);
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			loaded.Remove(this);
			DestroyImmediate(this);
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public AssetBundleRequest(Object asset)
		{
			this.asset = asset;
			isDone = true;
		}

		public Object asset { get; private set; }
	}

	/// <summary>Each bundle's direct dependencies; a bundle named "name.variant" is a variant of "name".</summary>
	public class AssetBundleManifest : Object
	{
		internal Dictionary<string, string[]> dependencies = new Dictionary<string, string[]>();

		public string[] GetAllDependencies(string assetBundleName)
		{
			List<string> all = new List<string>();
			Queue<string> next = new Queue<string>(new[] { assetBundleName });
			while (next.Count > 0)
			{
				string[] direct;
				dependencies.TryGetValue(next.Dequeue(), out direct);
				foreach (string d in (direct ?? new string[0]).Where(d => !all.Contains(d)))
				{
					all.Add(d);
					next.Enqueue(d);
				}
			}
			return all.ToArray();
		}

		public string[] GetAllAssetBundlesWithVariant()
		{
			return dependencies.Keys.Where(n => n.Contains('.')).ToArray();
		}
	}
}
