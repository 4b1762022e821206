// Stand-in for Unity's Application (data path, level loading), Resources, TextAsset and DontDestroyOnLoad:
// plain; a level is a list of object names in a loaded bundle, a resource a text file under
// dataPath/Resources.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string dataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "Assets");

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return LoadLevel(levelName, false);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			return LoadLevel(levelName, true);
		}

		/// <summary>Makes the level's objects; alone, it first destroys the root objects not kept by DontDestroyOnLoad.</summary>
		static AsyncOperation LoadLevel(string levelName, bool additive)
		{
			string[] names = null;
			foreach (AssetBundle bundle in AssetBundle.loaded)
			{
				if (names == null)
				{
					bundle.levels.TryGetValue(levelName, out names);
				}
			}
			if (names == null)
			{
				Debug.LogError("Level '" + levelName + "' couldn't be loaded: no loaded asset bundle holds it");
				return null;
			}
			foreach (GameObject go in additive ? new GameObject[0] : Engine.objects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad)
				{
					go.DestroyNow();
				}
			}
			foreach (string name in names)
			{
				new GameObject(name);
			}
			return new LevelLoad();
		}

		class LevelLoad : AsyncOperation
		{
			internal LevelLoad()
			{
				isDone = true;
			}
		}
	}

	public static class Resources
	{
		/// <summary>A TextAsset of the file path + ".txt" under dataPath/Resources, else null.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } : null;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public partial class GameObject
	{
		internal bool keptOnLoad;

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
		}
	}

	public partial class Object
	{
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).keptOnLoad = true;
		}
	}
}
