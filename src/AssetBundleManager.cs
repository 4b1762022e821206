/*
 * Keeps every bundle download and every operation waiting on one in static tables, so each bundle
 * and each dependency the manifest lists is fetched once and counted by reference. Initialize must
 * come first: it downloads the manifest bundle, and its operation sets the manifest that
 * LoadAssetBundle needs to find dependencies and that variant remapping uses. LoadAssetAsync and
 * LoadLevelAsync remap the name, add references to the bundle and its dependencies, and queue an
 * operation. Each Update moves finished WWW downloads into the loaded or the error table, carrying
 * over the references counted while waiting, then advances the queued operations.
 * UnloadAssetBundle gives the references back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace LuaFramework
{
	/// <summary>
	/// A downloaded bundle and the number of loads that hold it.
	/// </summary>
	public class LoadedAssetBundle
	{
		public AssetBundle m_AssetBundle;
		public int m_ReferencedCount;

		public LoadedAssetBundle(AssetBundle assetBundle)
		{
			m_AssetBundle = assetBundle;
			// Update replaces this starting count of 1 with the references counted while the
			// download was waiting.
			m_ReferencedCount = 1;
		}
	}

	/// <summary>
	/// Downloads bundles from a base URL with their dependencies, as the manifest gives them, and loads
	/// their assets and levels; downloads and operations advance on Update.
	/// </summary>
	public class AssetBundleManager : Manager
	{
		public enum LogMode { All, JustErrors };
		public delegate string OverrideBaseDownloadingURLDelegate(string bundleName);

		/// <summary>Asked for each bundle's base URL; the first handler that gives one wins.</summary>
		public static event OverrideBaseDownloadingURLDelegate overrideBaseDownloadingURL;

		const string kManifestName = "AssetBundles";
		const string kServerURLSetting = "AssetBundleServerURL";

		static LogMode m_LogMode = LogMode.All;
		static string m_BaseDownloadingURL = "";
		static string[] m_ActiveVariants = { };
		/// <summary>
		/// Null until the manifest operation sets it; until then LoadAssetBundle refuses to load
		/// and the async loads skip variant remapping.
		/// </summary>
		static AssetBundleManifest m_AssetBundleManifest;
		/// <summary>
		/// A name is in this table or in m_DownloadingWWWs, never in both, because
		/// LoadAssetBundleInternal starts a download only for a name in neither.
		/// </summary>
		static Dictionary<string, LoadedAssetBundle> m_LoadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();
		static Dictionary<string, WWW> m_DownloadingWWWs = new Dictionary<string, WWW>();
		/// <summary>
		/// Has a key for each entry of m_DownloadingWWWs; both are added in LoadAssetBundleInternal
		/// and removed together in Update.
		/// </summary>
		static Dictionary<string, int> m_WaitingReferences = new Dictionary<string, int>();
		/// <summary>
		/// A failure stays here until the bundle is asked for again, which clears it and starts a
		/// new download.
		/// </summary>
		static Dictionary<string, string> m_DownloadingErrors = new Dictionary<string, string>();
		/// <summary>
		/// The dependency names as remapped at load time, so that UnloadAssetBundle releases the
		/// same names that were referenced.
		/// </summary>
		static Dictionary<string, string[]> m_Dependencies = new Dictionary<string, string[]>();
		static List<AssetBundleLoadOperation> m_InProgressOperations = new List<AssetBundleLoadOperation>();

		public static LogMode logMode
		{
			get { return m_LogMode; }
			set { m_LogMode = value; }
		}

		/// <summary>For a bundle that has variants, the first of these that it has is loaded.</summary>
		public static string[] ActiveVariants
		{
			get { return m_ActiveVariants; }
			set { m_ActiveVariants = value; }
		}

		public static AssetBundleManifest AssetBundleManifestObject
		{
			set { m_AssetBundleManifest = value; }
		}

		static void Log(bool isError, string text)
		{
			if (isError)
			{
				Debug.LogError("[AssetBundleManager] " + text);
			}
			else if (m_LogMode == LogMode.All)
			{
				Debug.Log("[AssetBundleManager] " + text);
			}
		}

		public static void SetSourceAssetBundleURL(string url)
		{
			m_BaseDownloadingURL = url.EndsWith("/") ? url : url + "/";
		}

		/// <summary>Points the base URL at the development server that the text resource AssetBundleServerURL names.</summary>
		public static void SetDevelopmentAssetBundleServer()
		{
			TextAsset urlFile = Resources.Load(kServerURLSetting) as TextAsset;
			string url = urlFile != null ? urlFile.text.Trim() : null;
			if (string.IsNullOrEmpty(url))
			{
				Log(true, "Development server URL could not be found: add the text resource " + kServerURLSetting);
				return;
			}
			SetSourceAssetBundleURL(url);
		}

		static string GetAssetBundleBaseDownloadingURL(string bundleName)
		{
			if (overrideBaseDownloadingURL != null)
			{
				// Handlers are asked in subscription order; one that returns null passes to the
				// next, and when all return null the base URL is used.
				foreach (OverrideBaseDownloadingURLDelegate method in overrideBaseDownloadingURL.GetInvocationList())
				{
					string url = method(bundleName);
					if (url != null)
					{
						return url;
					}
				}
			}
			return m_BaseDownloadingURL;
		}

		/// <summary>The bundle once it and all its dependencies are loaded, else null; error tells a failed download.</summary>
		public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
		{
			if (m_DownloadingErrors.TryGetValue(assetBundleName, out error))
			{
				return null;
			}
			LoadedAssetBundle bundle;
			m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle);
			string[] dependencies;
			// A bundle still downloading gives null with a null error, so its operation keeps
			// waiting; a bundle with no recorded dependencies, such as the manifest bundle, is
			// returned as soon as it is loaded.
			if (bundle == null || !m_Dependencies.TryGetValue(assetBundleName, out dependencies))
			{
				return bundle;
			}
			foreach (string dependency in dependencies)
			{
				// A dependency's failure comes out through error, which ends the waiting
				// operation; a dependency still downloading gives null with a null error.
				if (m_DownloadingErrors.TryGetValue(dependency, out error) || !m_LoadedAssetBundles.ContainsKey(dependency))
				{
					return null;
				}
			}
			return bundle;
		}

		public static bool IsAssetBundleDownloaded(string assetBundleName)
		{
			return m_LoadedAssetBundles.ContainsKey(assetBundleName);
		}

		public static AssetBundleLoadManifestOperation Initialize()
		{
			return Initialize(kManifestName);
		}

		/// <summary>Loads the manifest bundle; the operation ends when its manifest is set.</summary>
		public static AssetBundleLoadManifestOperation Initialize(string manifestAssetBundleName)
		{
			// Goes straight to LoadAssetBundleInternal, since LoadAssetBundle needs the manifest
			// this bundle holds; no dependencies are recorded for it.
			LoadAssetBundleInternal(manifestAssetBundleName);
			AssetBundleLoadManifestOperation operation = new AssetBundleLoadManifestOperation(manifestAssetBundleName, "AssetBundleManifest", typeof(AssetBundleManifest));
			m_InProgressOperations.Add(operation);
			return operation;
		}

		static void LoadAssetBundle(string assetBundleName)
		{
			if (m_AssetBundleManifest == null)
			{
				Log(true, "Call AssetBundleManager.Initialize() before loading " + assetBundleName);
				return;
			}
			LoadAssetBundleInternal(assetBundleName);
			string[] dependencies = m_AssetBundleManifest.GetAllDependencies(assetBundleName);
			for (int i = 0; i < dependencies.Length; i++)
			{
				dependencies[i] = RemapVariantName(dependencies[i]);
				LoadAssetBundleInternal(dependencies[i]);
			}
			m_Dependencies[assetBundleName] = dependencies;
		}

		/// <summary>Adds a reference to the bundle, and starts its download unless it is loaded or under way.</summary>
		static void LoadAssetBundleInternal(string assetBundleName)
		{
			LoadedAssetBundle bundle;
			// Three loads of one bundle during its download leave its waiting count at 3, which
			// Update then copies into m_ReferencedCount; a load after that adds to the count
			// directly.
			if (m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle))
			{
				bundle.m_ReferencedCount++;
				return;
			}
			int waiting;
			if (m_WaitingReferences.TryGetValue(assetBundleName, out waiting))
			{
				m_WaitingReferences[assetBundleName] = waiting + 1;
				return;
			}
			m_DownloadingErrors.Remove(assetBundleName);
			string url = GetAssetBundleBaseDownloadingURL(assetBundleName) + assetBundleName;
			Log(false, "Downloading " + url);
			m_DownloadingWWWs.Add(assetBundleName, new WWW(url));
			m_WaitingReferences[assetBundleName] = 1;
		}

		static string RemapVariantName(string assetBundleName)
		{
			string[] bundlesWithVariant = m_AssetBundleManifest.GetAllAssetBundlesWithVariant();
			// Only the text before the first dot is kept. With active variants {"hd","sd"} and
			// "tex.sd" in the manifest, "tex.hd" gives "tex.sd"; a name with no listed variant
			// comes back unchanged.
			string baseName = assetBundleName.Split('.')[0];
			foreach (string variant in m_ActiveVariants)
			{
				if (Array.IndexOf(bundlesWithVariant, baseName + "." + variant) >= 0)
				{
					return baseName + "." + variant;
				}
			}
			return assetBundleName;
		}

		/// <summary>Drops one reference to the bundle and to each of its dependencies, unloading each that none is left on.</summary>
		public static void UnloadAssetBundle(string assetBundleName)
		{
			string[] dependencies;
			if (m_Dependencies.TryGetValue(assetBundleName, out dependencies))
			{
				// Dependencies are released every time, but the record is removed only once the
				// bundle itself reaches zero, so each later unload releases them again.
				foreach (string dependency in dependencies)
				{
					UnloadAssetBundleInternal(dependency);
				}
			}
			if (UnloadAssetBundleInternal(assetBundleName))
			{
				m_Dependencies.Remove(assetBundleName);
			}
		}

		static bool UnloadAssetBundleInternal(string assetBundleName)
		{
			LoadedAssetBundle bundle;
			// A bundle still downloading or failed is ignored here, so no reference is dropped for
			// it.
			if (!m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle) || --bundle.m_ReferencedCount > 0)
			{
				return false;
			}
			// Unload(false) frees the bundle but leaves assets already loaded from it alive.
			bundle.m_AssetBundle.Unload(false);
			m_LoadedAssetBundles.Remove(assetBundleName);
			Log(false, assetBundleName + " has been unloaded");
			return true;
		}

		void Awake()
		{
			// The managers live on the game's first object, which a level loaded alone must not destroy.
			DontDestroyOnLoad(gameObject);
		}

		void Update()
		{
			// Finished names are removed after the loop, since a Dictionary cannot change while it
			// is enumerated.
			List<string> finished = new List<string>();
			foreach (KeyValuePair<string, WWW> download in m_DownloadingWWWs)
			{
				WWW www = download.Value;
				if (!www.isDone)
				{
					continue;
				}
				finished.Add(download.Key);
				// A download without a WWW error still fails when its bytes hold no bundle.
				string error = www.error ?? (www.assetBundle == null ? "not a valid asset bundle" : null);
				if (error == null)
				{
					m_LoadedAssetBundles.Add(download.Key, new LoadedAssetBundle(www.assetBundle) { m_ReferencedCount = m_WaitingReferences[download.Key] });
					continue;
				}
				m_DownloadingErrors[download.Key] = "Failed downloading " + www.url + ": " + error;
				Log(true, m_DownloadingErrors[download.Key]);
			}
			foreach (string name in finished)
			{
				m_DownloadingWWWs.Remove(name);
				// The waiting references of a failed download are dropped too; a later load starts
				// over with a count of 1.
				m_WaitingReferences.Remove(name);
			}
			// i advances only past kept operations, because RemoveAt shifts the next one into slot
			// i.
			for (int i = 0; i < m_InProgressOperations.Count; )
			{
				if (m_InProgressOperations[i].Update())
				{
					i++;
				}
				else
				{
					m_InProgressOperations.RemoveAt(i);
				}
			}
		}

		public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
		{
			Log(false, "Loading " + assetName + " from " + assetBundleName);
			if (m_AssetBundleManifest != null)
			{
				assetBundleName = RemapVariantName(assetBundleName);
			}
			LoadAssetBundle(assetBundleName);
			AssetBundleLoadAssetOperation operation = new AssetBundleLoadAssetOperation(assetBundleName, assetName, type);
			m_InProgressOperations.Add(operation);
			return operation;
		}

		public static AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
		{
			Log(false, "Loading level " + levelName + " from " + assetBundleName);
			if (m_AssetBundleManifest != null)
			{
				assetBundleName = RemapVariantName(assetBundleName);
			}
			LoadAssetBundle(assetBundleName);
			AssetBundleLoadOperation operation = new AssetBundleLoadLevelOperation(assetBundleName, levelName, isAdditive);
			m_InProgressOperations.Add(operation);
			return operation;
		}

		public void LoadAsyncPrefab(string abName, string assetName, LuaFunction func)
		{
			StartCoroutine(OnLoadAssetBundle(abName, assetName, func, null, typeof(GameObject)));
		}

		public void LoadAsyncPrefab2(string abName, string assetName, Action<UnityEngine.Object> callback)
		{
			StartCoroutine(OnLoadAssetBundle(abName, assetName, null, callback, typeof(GameObject)));
		}

		public void LoadPrefab(string abName, string assetName)
		{
			StartCoroutine(OnLoadAssetBundle(abName, assetName, null, null, typeof(GameObject)));
		}

		/// <summary>Waits for the asset, then hands it to func and callback, where given.</summary>
		public IEnumerator OnLoadAssetBundle(string abName, string assetName, LuaFunction func, Action<UnityEngine.Object> callback, Type type)
		{
			AssetBundleLoadAssetOperation request = LoadAssetAsync(abName, assetName, type);
			// The coroutine resumes once the operation's MoveNext returns false, that is once
			// IsDone holds.
			yield return request;
			UnityEngine.Object asset = request.GetAsset<UnityEngine.Object>();
			if (func != null)
			{
				// The asset is null when the load failed; func is disposed after this single call,
				// so each LuaFunction passed in serves one load.
				func.Call(asset);
				func.Dispose();
			}
			if (callback != null)
			{
				callback(asset);
			}
		}
	}
}
