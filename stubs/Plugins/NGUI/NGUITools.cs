// Stand-in for NGUI: NGUITools.
using UnityEngine;

public static class NGUITools
{
	// min and max both included
	public static int RandomRange(int min, int max)
	{
		return min >= max ? min : Random.Range(min, max + 1);
	}

	// Resets the NGUI stand-in's statics.
	public static void HostReset()
	{
		InvDatabase.list.Clear();
	}
}
