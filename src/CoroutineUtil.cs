using System.Collections;
using UnityEngine;

public class CoroutineUtil
{
	// Waits on real time, so it also ends while Time.timeScale is 0.
	public static IEnumerator WaitForRealSeconds(float time)
	{
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time) {
			yield return null;
		}
	}
}
