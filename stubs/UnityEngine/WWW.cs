// Stand-in for Unity's WWW: plain; fetches a file:// or http:// URL at once, when it is made.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		byte[] bytes;
		AssetBundle bundle;

		public WWW(string url)
		{
			this.url = url;
			try
			{
				Uri uri = new Uri(url);
				bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : client.GetByteArrayAsync(uri).GetAwaiter().GetResult();
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			isDone = true;
		}

		public string url { get; private set; }

		public bool isDone { get; private set; }

		public string error { get; private set; }

		/// <summary>The downloaded bundle; null when the download failed or is not a bundle.</summary>
		public AssetBundle assetBundle
		{
			get { return bundle ?? (bundle = bytes == null ? null : AssetBundle.Load(bytes)); }
		}
	}
}
