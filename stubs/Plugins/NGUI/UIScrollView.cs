// Stand-in for NGUI: a scroll view moved to centre a child at the view's centre, as UICenterOnChild asks.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	internal Vector3 start, center;

	void Awake()
	{
		start = transform.localPosition;
		center = transform.position;
	}

	// back to where the view started
	public void ResetPosition()
	{
		transform.localPosition = start;
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;

	UIScrollView View()
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			UIScrollView sv = t.GetComponent<UIScrollView>();
			if (sv != null) return sv;
		}
		return null;
	}

	// centre on the active child nearest to the view's centre (the first of equals)
	public void Recenter()
	{
		UIScrollView sv = View();
		Vector3 center = sv != null ? sv.center : transform.position;
		Transform nearest = null;
		float best = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			float d = (child.position - center).sqrMagnitude;
			if (child.gameObject.activeSelf && d < best)
			{
				best = d;
				nearest = child;
			}
		}
		if (nearest != null) CenterOn(nearest);
	}

	public void CenterOn(Transform target)
	{
		UIScrollView sv = View();
		if (sv != null) sv.transform.position += sv.center - target.position;
		if (onCenter != null) onCenter(target.gameObject);
	}
}
