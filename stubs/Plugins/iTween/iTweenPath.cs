// Stand-in for iTween's path editor component: a named path of nodes in the scene.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	internal static readonly List<iTweenPath> paths = new List<iTweenPath>();

	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void OnEnable()
	{
		paths.Add(this);
	}

	void OnDisable()
	{
		paths.Remove(this);
	}

	// the nodes of the enabled path with that name, or null
	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath p in paths)
			if (p.pathName == requestedName) return p.nodes.ToArray();
		Debug.Log("No path named " + requestedName);
		return null;
	}
}
