// Stand-in for NGUI: TweenAlpha, the alpha of an object's widgets going linearly to a target.
using UnityEngine;

public class TweenAlpha : MonoBehaviour
{
	public float from, to, duration, value = 1;
	float elapsed;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tw = go.GetComponent<TweenAlpha>();
		if (tw == null) tw = go.AddComponent<TweenAlpha>();
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null) tw.value = w.alpha;
		tw.from = tw.value;
		tw.to = alpha;
		tw.duration = duration;
		tw.elapsed = 0;
		tw.enabled = true;
		if (duration <= 0) tw.Update();
		return tw;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		// The progress is linear in elapsed time, with no easing curve, delay or looping style as
		// in NGUI's tweener.
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
		value = from + (to - from) * t;
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = value;
		if (t >= 1) enabled = false;
	}
}
