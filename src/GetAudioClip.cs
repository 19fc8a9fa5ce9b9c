/*
 * Holds the three sound clips; Awake publishes this instance as instan.
 */
using UnityEngine;

public class GetAudioClip : MonoBehaviour {
	public static GetAudioClip instan;
	public AudioClip clip_Select;
	public AudioClip clip_ChoseRightPikachu;
	public AudioClip clip_WrongPikachu;
	void Awake ()
	{
		instan = this;
	}
}
