/*
 * While bTriggerBurst is set, emits particles each frame at about particlePerSecond. The burst
 * ends 0.2 seconds after it starts.
 */
using UnityEngine;
using System.Collections;

public class BubbleEmitter : MonoBehaviour {

	public bool bTriggerBurst;
	public int particlePerSecond;

	ParticleSystem ps;
	Coroutine stopBurst;
	
	void OnEnable () {
		ps = gameObject.GetComponent<ParticleSystem>();
		bTriggerBurst = false;
	}

	void Update () {
		if (bTriggerBurst)
		{
			// The count is truncated per frame: 100 per second at 60 fps gives 1.67, which becomes
			// 1.
			ps.Emit((int)(particlePerSecond * Time.deltaTime));
			if (stopBurst == null)
				stopBurst = StartCoroutine(StopBurst());
		}
	}

	public void StartBurst () {
		bTriggerBurst = true;
		// This cancels any pending stop, so a repeated burst runs a full 0.2 s again.
		StopAllCoroutines();
		stopBurst = null;
	}

	IEnumerator StopBurst () {
		yield return new WaitForSeconds (0.2f);
		bTriggerBurst = false;
		stopBurst = null;
	}

}
