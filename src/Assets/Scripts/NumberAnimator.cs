/*
 * Counts a Text from one number to another over a time after a delay, with prefix and suffix, then
 * calls an optional callback once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class NumberAnimator : MonoBehaviour {
	private int from;
	private int to;
	private float time;
	private float elapsed;
	private string prefix;
	private string suffix;
	private Action onComplete;
	private bool running;

	public void Initialize(int from, int to, float time, float delay, string prefix = "", string suffix = "", Action onComplete = null) {
		this.from = from;
		this.to = to;
		this.time = time;
		this.prefix = prefix;
		this.suffix = suffix;
		this.onComplete = onComplete;
		// Starting elapsed at minus the delay makes Update wait that long before writing anything.
		elapsed = -delay;
		running = true;
	}

	void Update () {
		if (!running) {
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed < 0) {
			return;
		}
		// Lerp clamps t at 1, so a count from 0 to 100 shows about 50 halfway and exactly 100 on
		// the frame where elapsed reaches time.
		GetComponent<Text>().text = prefix + (int)Mathf.Lerp(from, to, elapsed / time) + suffix;
		if (elapsed >= time) {
			running = false;
			if (onComplete != null) {
				onComplete();
			}
		}
	}
}
