using System;
using UnityEngine;

namespace LuaFramework
{
	/// <summary>
	/// An operation under way, advanced by the manager's Update; a coroutine yields it to wait for its end.
	/// </summary>
	public abstract class AssetBundleLoadOperation : System.Collections.IEnumerator
	{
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

		/// <summary>Advances the operation; false once it needs no more updates.</summary>
		abstract public bool Update();

		abstract public bool IsDone();
	}

	/// <summary>
	/// Loads an asset once its bundle and the bundle's dependencies are loaded.
	/// </summary>
	public class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
	{
		protected string m_AssetBundleName;
		protected string m_AssetName;
		protected string m_DownloadingError;
		protected Type m_Type;
		protected AssetBundleRequest m_Request;

		public AssetBundleLoadAssetOperation(string bundleName, string assetName, Type type)
		{
			m_AssetBundleName = bundleName;
			m_AssetName = assetName;
			m_Type = type;
		}

		/// <summary>The asset once loaded; null before, or when the bundle failed or does not hold it.</summary>
		public T GetAsset<T>() where T : UnityEngine.Object
		{
			return m_Request != null && m_Request.isDone ? m_Request.asset as T : null;
		}

		public override bool Update()
		{
			if (m_Request != null)
			{
				return false;
			}
			LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
			if (bundle != null)
			{
				m_Request = bundle.m_AssetBundle.LoadAssetAsync(m_AssetName, m_Type);
				return false;
			}
			return m_DownloadingError == null;
		}

		public override bool IsDone()
		{
			return m_DownloadingError != null || m_Request != null && m_Request.isDone;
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
		protected string m_AssetBundleName;
		protected string m_LevelName;
		protected bool m_IsAdditive;
		protected string m_DownloadingError;
		protected AsyncOperation m_Request;

		public AssetBundleLoadLevelOperation(string assetbundleName, string levelName, bool isAdditive)
		{
			m_AssetBundleName = assetbundleName;
			m_LevelName = levelName;
			m_IsAdditive = isAdditive;
		}

		public override bool Update()
		{
			if (m_Request != null)
			{
				return false;
			}
			LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
			if (bundle != null)
			{
				m_Request = m_IsAdditive ? Application.LoadLevelAdditiveAsync(m_LevelName) : Application.LoadLevelAsync(m_LevelName);
				return false;
			}
			return m_DownloadingError == null;
		}

		public override bool IsDone()
		{
			return m_DownloadingError != null || m_Request != null && m_Request.isDone;
		}
	}
}
