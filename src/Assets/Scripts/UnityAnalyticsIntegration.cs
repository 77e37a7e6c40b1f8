using UnityEngine;

#if UNITY_WP8
using System.Windows;

public class UnityAnalyticsIntegration : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
}
#endif
