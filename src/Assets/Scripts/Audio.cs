/*
 * Keeps global audio flags; PlaySfx plays the AudioSource of the live object with the given name
 * unless effects are muted.
 */
using UnityEngine;

public class Audio {
	public static AudioSource activeBgm;
	public static bool muteBgm;
	public static bool muteSfx;

	public static void PlaySfx(string name) {
		if (!muteSfx) {
			GameObject.Find(name).GetComponent<AudioSource>().Play();
		}
	}
}
