/*
 * Fades the CanvasGroup's alpha from its current value to a target over a set time. FadeTo
 * restarts the fade, and Update moves it on each frame until the time is used up.
 */
using UnityEngine;

public class UITween : MonoBehaviour {
	private float from;
	private float to;
	private float time;
	private float elapsed;

	public void FadeTo(float alpha, float time) {
		from = GetComponent<CanvasGroup>().alpha;
		to = alpha;
		this.time = time;
		elapsed = 0;
		if (time <= 0) {
			GetComponent<CanvasGroup>().alpha = alpha;
		}
	}

	void Update () {
		if (elapsed >= time) {
			return;
		}
		elapsed += Time.deltaTime;
		GetComponent<CanvasGroup>().alpha = Mathf.Lerp(from, to, elapsed / time);
	}
}
