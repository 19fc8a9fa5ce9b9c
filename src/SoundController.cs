/*
 * Plays a clip once on its AudioSource; the type argument is not read.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	public static SoundController instan;
	[SerializeField]
	AudioSource audioSource;
	void Awake ()
	{
		instan = this;
	}
	public void PlaySound (TypeOnOffSound type, AudioClip clip)
	{
		audioSource.PlayOneShot (clip);
	}
}
