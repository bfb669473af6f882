// Stand-in for the Unity engine: assets (blank placeholders, text read from files), Resources and AssetBundle
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class Texture : Object
	{
		public int width { get; } = 64;
		public int height { get; } = 64;
	}

	public class Texture2D : Texture { }

	public class Sprite : Object
	{
		public Rect rect { get; private set; } = new Rect(0, 0, 64, 64);

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect, m_Name = texture?.name ?? "" };
	}

	public class AudioClip : Object
	{
		public float length { get; }
	}

	public class AnimationClip : Object
	{
		public float length { get; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { m_Name = name };
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Shader shader { get; set; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly string[] kTextExtensions = { "", ".txt", ".csv", ".json", ".bytes" };

		// Without a type: a prefab, as everything the game loads so
		public static Object Load(string path) => Load(path, typeof(GameObject));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		// A TextAsset is read from a text file at that path; anything else is a blank placeholder
		public static Object Load(string path, Type systemTypeInstance) =>
			systemTypeInstance == typeof(TextAsset) ? Text(EngineHost.ResourcesPath, path) : Placeholder(systemTypeInstance, path, path);

		internal static TextAsset Text(string folder, string path)
		{
			if (folder == null) return null;
			foreach (string ext in kTextExtensions)
			{
				string file = Path.Combine(folder, path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { m_Name = Path.GetFileNameWithoutExtension(file) };
			}
			return null;
		}

		// One cached placeholder per type and path: a prefab outside every scene, or a blank asset named after the path
		internal static Object Placeholder(Type type, string path, string key)
		{
			key = type.Name + ":" + key;
			if (s_Cache.TryGetValue(key, out Object found) && found) return found;
			string name = Path.GetFileName(path);
			Object o;
			if (type == typeof(GameObject))
			{
				var go = new GameObject(name) { m_Prefab = true, m_Placeholder = true };
				Life.s_Roots.Remove(go);
				o = go;
			}
			else o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return s_Cache[key] = o;
		}
	}

	// A folder under the web root; a TextAsset in it is a file named after the asset, the rest are placeholders
	public class AssetBundle : Object
	{
		internal string m_Folder;

		// A bundle folder on this machine, at once; null when it is missing
		public static AssetBundle LoadFromFile(string path) =>
			Directory.Exists(path) ? new AssetBundle { m_Folder = path, name = Path.GetFileName(path) } : null;

		public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;

		public Object LoadAsset(string name, Type type) =>
			type == typeof(TextAsset) ? Resources.Text(m_Folder, name) : Resources.Placeholder(type, name, this.name + "/" + name);
	}
}
