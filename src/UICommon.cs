using System.Collections;
using UnityEngine;

/// <summary>
/// Animations that step on real time, so they also run while the game is paused, and end exactly
/// on their target.
/// </summary>
public class UICommon : MonoBehaviour {
	public static UICommon instan;
	void Awake ()
	{
		instan = this;
	}
	public void ScaleDegree (GameObject obj, float speed, Vector2 toScale, Vector2 fromScale)
	{
		obj.transform.localScale = fromScale;
		StartCoroutine (ScaleTo (obj, toScale, speed, 1000f));
	}
	/// <summary>
	/// Grows obj up to maxScale, then settles at scale. limit bounds the steps of each part.
	/// </summary>
	public void ScaleObjAuto (GameObject obj, float speed, Vector2 maxScale, Vector2 scale, float limit)
	{
		StartCoroutine (ScaleObjAuto1 (obj, speed, maxScale, scale, limit));
	}
	IEnumerator ScaleObjAuto1 (GameObject obj, float speed, Vector2 maxScale, Vector2 scale, float limit)
	{
		yield return StartCoroutine (ScaleTo (obj, maxScale, speed, limit));
		yield return StartCoroutine (ScaleTo (obj, scale, speed, limit));
	}
	IEnumerator ScaleTo (GameObject obj, Vector3 toScale, float speed, float limit)
	{
		for (int i = 0; i < limit && (obj.transform.localScale - toScale).magnitude > 0; i++) {
			obj.transform.localScale = Vector3.MoveTowards (obj.transform.localScale, toScale, speed * Time.unscaledDeltaTime);
			yield return null;
		}
		obj.transform.localScale = toScale;
	}
	public void MoveToPos (GameObject obj, Vector3 localTarget, float speed)
	{
		StartCoroutine (MoveToPos1 (obj, localTarget, speed));
	}
	// The first step waits for the next frame: TypePlay reads the targets of later moves from
	// tiles that it has already sent off.
	IEnumerator MoveToPos1 (GameObject obj, Vector3 localTarget, float speed)
	{
		while ((obj.transform.localPosition - localTarget).magnitude > 0) {
			yield return null;
			obj.transform.localPosition = Vector3.MoveTowards (obj.transform.localPosition, localTarget, speed * Time.unscaledDeltaTime);
		}
	}
}
