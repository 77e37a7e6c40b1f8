// The host's part of Unity: builds the scenes the scripts load by name, as the editor's scenes and
// prefabs would. Scenes and art are not rebuilt: each script sits on its own object, its public
// fields filled with blank placeholders, its touchable buttons given colliders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public static partial class Scenes {

	static bool started;
	static Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
	static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
	static int buttons;
	static G_AppTimeCount appTime;

	// Arrays and lists of placeholders are long enough for every index the scripts use.
	const int placeholders = 64;

	public static string Root {
		get {
			string dir = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "KnowledgeKombat.sln")))
				dir = Path.GetDirectoryName(dir);
			return dir;
		}
	}

	// Plays Unity's start: the server stand-in, http_proxy, the player settings, the scene loader.
	public static void Start() {
		if (!started) {
			started = true;
			GameServer.Server.Start();
			Environment.SetEnvironmentVariable("http_proxy", GameServer.Server.ProxyUrl);
			Application.version = GRead.appVersion;
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "KnowledgeKombat-" + Environment.ProcessId);
			Directory.CreateDirectory(Application.persistentDataPath);
			Application.streamingAssetsPath = Path.Combine(Root, "src", "Assets", "StreamingAssets");
			Resources.root = Path.Combine(Root, "src", "Assets", "Resources");
			Host.AndroidId = "device-0001";
			Host.SceneLoader = Build;
		}
		Reset();
	}

	// A fresh start: no objects, saves, recorded calls or server state; a signed-in player.
	public static void Reset() {
		Host.Reset();
		GameServer.Server.Reset();
		GooglePlayGames.PlayGamesPlatform.HostReset();
		AndroidNativeUtility.HostReset();
		iTween.HostReset();
		NGUITools.HostReset();
		GooglePlayGames.PlayGamesPlatform.Activate();
		GooglePlayGames.PlayGamesPlatform.HostSignIn("player-1", "Asha Rao", "asha@mail.example");
		RegisterPrefabs();
		named.Clear();
		scripts.Clear();
		appTime = null;
	}

	static void RegisterPrefabs() {
		string[] boats = { "playerBoat1Brown", "playerBoat2Pink", "playerBoat3Green", "playerBoat4Blue" };
		// A boat collects the bonus coin and power-up it passes (B_BonusCoinScript).
		foreach (string boat in boats)
			Resources.Register(boat, Prefab(boat, typeof(P_BoatControllerScript)).AddComponent<BoxCollider2D>().gameObject);
		string[] creatures = { "creatureShark", "creatureCroc", "creatureWalrus", "creatureMonster" };
		foreach (string creature in creatures)
			Resources.Register(creature, Prefab(creature, typeof(P_SharkControllerScript)));
	}

	static GameObject Prefab(string name, Type script) {
		GameObject go = Host.Asset(new GameObject(name));
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Animator>();
		Component actor = go.AddComponent(script);
		// The actor's own objects (a creature's ice block and net) are hidden children of the prefab.
		foreach (FieldInfo field in script.GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (field.FieldType == typeof(GameObject)) {
				GameObject child = Host.Asset(new GameObject(field.Name));
				child.transform.parent = go.transform;
				child.SetActive(false);
				field.SetValue(actor, child);
			}
		Fill(actor);
		// The inspector's frame rate, as the practice scene's animators have it.
		script.GetField("framesPerSecond").SetValue(actor, 12f);
		return go;
	}

	// Builds the scene by name; Application.LoadLevel calls this through Host.SceneLoader.
	public static void Build(string name) {
		named.Clear();
		scripts.Clear();
		buttons = 0;
		GameObject cam = Make("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<T_TouchClass>();
		// The time counter starts with the game and keeps itself from scene to scene.
		if (appTime == null && name.StartsWith("s"))
			appTime = Spawn<G_AppTimeCount>("G_AppTimeCount");
		switch (name) {
			case "s2_LoginScene": BuildLogin(); break;
			case "s2_1_Chapters": BuildChapters(); break;
			case "s2_5_story": BuildStory(); break;
			case "s3_MenuScene": BuildMenu(); break;
			case "s4_Game": BuildGame(); break;
			case "s5_TreasureScene": BuildTreasure(); break;
			case "s6_Survive": BuildSurvive(); break;
			case "s6_Survival": BuildSurvival(); break;
			case "DemoScene": BuildDemo(); break;
			case "GameOver": BuildGameOver(); break;
			default: Debug.LogWarning("No scene called " + name); break;
		}
		foreach (MonoBehaviour script in scripts)
			Wire(script);
	}

	static partial void BuildLogin();
	static partial void BuildChapters();
	static partial void BuildStory();
	static partial void BuildMenu();
	static partial void BuildGame();
	static partial void BuildTreasure();
	static partial void BuildSurvive();
	static partial void BuildDemo();
	static partial void BuildGameOver();

	public static GameObject Find(string name) {
		GameObject go;
		return named.TryGetValue(name, out go) ? go : null;
	}

	public static T Find<T>() where T : Component {
		foreach (MonoBehaviour script in scripts)
			if (script is T)
				return (T)(Component)script;
		return null;
	}

	static GameObject Make(string name) {
		GameObject go = new GameObject(name);
		named[name] = go;
		return go;
	}

	// A game object with script T, its public fields filled with placeholders; a touchable one
	// gets a collider of its own on the button row.
	public static T Spawn<T>(string name) where T : MonoBehaviour {
		return (T)Spawn(name, typeof(T));
	}

	public static MonoBehaviour Spawn(string name, Type type) {
		GameObject go = Find(name);
		// A new object wakes once its script's fields are filled.
		bool fresh = go == null;
		if (fresh)
			(go = Make(name)).SetActive(false);
		if (go.GetComponent<SpriteRenderer>() == null)
			go.AddComponent<SpriteRenderer>();
		go.AddComponent<AudioSource>();
		if (typeof(ITouchable3D).IsAssignableFrom(type))
			Button(go);
		MonoBehaviour script = (MonoBehaviour)go.AddComponent(type);
		Fill(script);
		scripts.Add(script);
		if (fresh)
			go.SetActive(true);
		return script;
	}

	// Puts a collider on the object at its own place on a grid, so that a tap finds it alone.
	public static void Button(GameObject go) {
		go.transform.position = new Vector3(-6f + (buttons % 8) * 1.5f, 4f - (buttons / 8) * 1.5f, 0);
		buttons++;
		go.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
	}

	static void Fill(Component script) {
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (field.GetValue(script) != null && !(field.GetValue(script) is ICollection empty && empty.Count == 0))
				continue;
			Type type = field.FieldType;
			int count = placeholders;
			if (type.IsArray && Placeholder(type.GetElementType(), field.Name + 0) != null) {
				Array array = Array.CreateInstance(type.GetElementType(), count);
				for (int i = 0; i < count; i++)
					array.SetValue(Placeholder(type.GetElementType(), field.Name + i), i);
				field.SetValue(script, array);
			} else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Placeholder(type.GetGenericArguments()[0], field.Name + 0) != null) {
				IList list = (IList)Activator.CreateInstance(type);
				for (int i = 0; i < count; i++)
					list.Add(Placeholder(type.GetGenericArguments()[0], field.Name + i));
				field.SetValue(script, list);
			} else {
				object value = Placeholder(type, field.Name);
				if (value != null)
					field.SetValue(script, value);
			}
		}
	}

	// A blank placeholder of an engine or widget type: art is named after the field, a game object
	// carries the renderers the scripts ask of it; the game's own scripts are wired in Wire.
	static object Placeholder(Type type, string name) {
		if (type == typeof(GameObject))
			return Blank(name);
		if (type == typeof(Sprite) || type == typeof(AudioClip)) {
			UnityEngine.Object art = (UnityEngine.Object)Activator.CreateInstance(type, true);
			art.name = name;
			return art;
		}
		if (type == typeof(Transform))
			return Blank(name).transform;
		if (typeof(Component).IsAssignableFrom(type) && type.Assembly != typeof(Scenes).Assembly && type.Assembly != typeof(GRead).Assembly)
			return Blank(name).GetComponent(type) ?? Blank(name).AddComponent(type);
		return null;
	}

	static GameObject Blank(string name) {
		GameObject go = Find(name);
		if (go != null)
			return go;
		go = Make(name);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<TextMesh>().characterSize = 0.1f;
		go.AddComponent<Animator>();
		return go;
	}

	// Fields that hold one of the scene's own scripts point at it.
	static void Wire(MonoBehaviour script) {
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (field.GetValue(script) == null && typeof(MonoBehaviour).IsAssignableFrom(field.FieldType))
				foreach (MonoBehaviour other in scripts)
					if (field.FieldType.IsInstanceOfType(other))
						field.SetValue(script, other);
	}

	// The host's touch through T_TouchClass on a button of the scene.
	public static void Tap(string name) {
		Host.Tap(Find(name));
		Host.Step();
		Host.Step();
	}

	// "name: text" for each active text mesh and label of the scene that shows something.
	public static List<string> Texts() {
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, GameObject> pair in named) {
			if (pair.Value == null || !pair.Value.activeInHierarchy)
				continue;
			TextMesh mesh = pair.Value.GetComponent<TextMesh>();
			UILabel label = pair.Value.GetComponent<UILabel>();
			string text = mesh != null && !string.IsNullOrEmpty(mesh.text) ? mesh.text : label != null ? label.text : null;
			if (!string.IsNullOrEmpty(text))
				lines.Add(pair.Key + ": " + text.Replace("\n", " / "));
		}
		return lines;
	}

	// One button object a name, each with the script T and its buttonName.
	static void Buttons<T>(params string[] names) where T : MonoBehaviour {
		foreach (string name in names) {
			T button = Spawn<T>(typeof(T).Name + "." + name);
			typeof(T).GetField("buttonName").SetValue(button, name);
		}
	}
}
