using UnityEngine;
using System.Collections;

// Loading overlay kept across scenes: shown before a scene change, hidden once the new scene has started
public class L_LoadingScreen : MonoBehaviour {
	static L_LoadingScreen instance;

	public static void resetAndLoad () {
		if (instance == null) {
			GameObject go = new GameObject("L_LoadingScreen");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<L_LoadingScreen>();
		}
		instance.gameObject.SetActive(true);
		instance.StopAllCoroutines();
		instance.StartCoroutine(instance.HideInNewScene(Application.loadedLevelName));
	}

	IEnumerator HideInNewScene (string fromScene) {
		while (Application.loadedLevelName == fromScene) {
			yield return null;
		}
		gameObject.SetActive(false);
	}
}
