// Stand-in for Unity's engine: Resources (host-registered assets, blank placeholders for the project's Resources files) and AssetBundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		public static string root;
		static Dictionary<string, Object> registered = new Dictionary<string, Object>();

		public static void Register(string path, Object asset) { registered[path] = asset; }

		internal static void HostReset() { registered.Clear(); }

		internal static Object Blank(Type type, string name)
		{
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return Host.Asset(o);
		}

		static IEnumerable<string> Files(string folder)
		{
			string dir = root == null ? null : Path.Combine(root, folder);
			if (dir == null || !Directory.Exists(dir))
				return new string[0];
			return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal);
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (registered.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset))
				return asset;
			string name = Path.GetFileName(path);
			// Unity loads the asset's content and gives the same object on each load. Here a
			// matching file gives a new blank object of the asked type on every call, with only
			// its name set.
			if (Files(Path.GetDirectoryName(path)).Any(f => Path.GetFileNameWithoutExtension(f) == name))
				return Blank(systemTypeInstance, name);
			return null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Files(path).Select(f => (T)Blank(typeof(T), Path.GetFileNameWithoutExtension(f))).ToArray();
		}

		public static void UnloadAsset(Object assetToUnload) { }

		public static void UnloadUnusedAssets() { }
	}

	public class AssetBundle : Object
	{
		string[] names;

		internal AssetBundle(string listing)
		{
			names = listing.Split('\n').Select(n => n.Trim()).Where(n => n != "").ToArray();
		}

		public string[] GetAllAssetNames() { return (string[])names.Clone(); }

		public Object LoadAsset(string name, Type type)
		{
			return names.Contains(name) ? Resources.Blank(type, Path.GetFileName(name)) : null;
		}

		public void Unload(bool unloadAllLoadedObjects) { names = new string[0]; }
	}
}
