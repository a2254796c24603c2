/*
 * Plays one-shot clips loaded from Resources by name: Sfx.gem loads "gem", and PlayClick loads
 * "click".
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	public AudioSource source;

	public void PlaySfx(Sfx sfx)
	{
		source.PlayOneShot(Resources.Load<AudioClip>(sfx.ToString()));
	}

	public void PlayClick()
	{
		source.PlayOneShot(Resources.Load<AudioClip>("click"));
	}
}
