using System;
using UnityEngine;

namespace LuaFramework
{
	/// <summary>
	/// An operation under way, advanced by the manager's Update; a coroutine yields it to wait for its end.
	/// It starts its own request once its bundle and the bundle's dependencies are loaded, and ends with
	/// that request or with a failed download.
	/// </summary>
	public abstract class AssetBundleLoadOperation : System.Collections.IEnumerator
	{
		protected string m_AssetBundleName;
		protected string m_DownloadingError;
		protected AsyncOperation m_Request;

		protected AssetBundleLoadOperation(string assetBundleName)
		{
			m_AssetBundleName = assetBundleName;
		}

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return !IsDone();
		}

		public void Reset()
		{
		}

		/// <summary>Starts the request for the asset or level from its loaded bundle.</summary>
		protected abstract AsyncOperation Begin(LoadedAssetBundle bundle);

		/// <summary>Advances the operation; false once it needs no more updates.</summary>
		public virtual bool Update()
		{
			if (m_Request != null)
			{
				return false;
			}
			LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
			if (bundle != null)
			{
				m_Request = Begin(bundle);
				return false;
			}
			return m_DownloadingError == null;
		}

		public bool IsDone()
		{
			return m_DownloadingError != null || m_Request != null && m_Request.isDone;
		}
	}

	/// <summary>
	/// Loads an asset once its bundle and the bundle's dependencies are loaded.
	/// </summary>
	public class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
	{
		protected string m_AssetName;
		protected Type m_Type;

		public AssetBundleLoadAssetOperation(string bundleName, string assetName, Type type)
			: base(bundleName)
		{
			m_AssetName = assetName;
			m_Type = type;
		}

		/// <summary>The asset once loaded; null before, or when the bundle failed or does not hold it.</summary>
		public T GetAsset<T>() where T : UnityEngine.Object
		{
			AssetBundleRequest request = m_Request as AssetBundleRequest;
			return request != null && request.isDone ? request.asset as T : null;
		}

		protected override AsyncOperation Begin(LoadedAssetBundle bundle)
		{
			return bundle.m_AssetBundle.LoadAssetAsync(m_AssetName, m_Type);
		}
	}

	/// <summary>
	/// Loads the manifest bundle's AssetBundleManifest and hands it to the manager.
	/// </summary>
	public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperation
	{
		public AssetBundleLoadManifestOperation(string bundleName, string assetName, Type type)
			: base(bundleName, assetName, type)
		{
		}

		public override bool Update()
		{
			base.Update();
			if (m_Request != null && m_Request.isDone)
			{
				AssetBundleManager.AssetBundleManifestObject = GetAsset<AssetBundleManifest>();
				return false;
			}
			return m_DownloadingError == null;
		}
	}

	/// <summary>
	/// Loads a level from its bundle, additively or alone.
	/// </summary>
	public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
	{
		protected string m_LevelName;
		protected bool m_IsAdditive;

		public AssetBundleLoadLevelOperation(string assetbundleName, string levelName, bool isAdditive)
			: base(assetbundleName)
		{
			m_LevelName = levelName;
			m_IsAdditive = isAdditive;
		}

		protected override AsyncOperation Begin(LoadedAssetBundle bundle)
		{
			return m_IsAdditive ? Application.LoadLevelAdditiveAsync(m_LevelName) : Application.LoadLevelAsync(m_LevelName);
		}
	}
}
