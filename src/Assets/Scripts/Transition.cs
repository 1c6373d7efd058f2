using UnityEngine;
using System;

///<summary>
/// Covers the screen, calls handler, then uncovers it and destroys itself.
///</summary>
public class Transition : MonoBehaviour {
	public Action handler;

	private float time;

	public void Play(float time) {
		this.time = time;
		GetComponent<CanvasGroup>().alpha = 0;
		GetComponent<UITween>().FadeTo(1, time);
		Invoke("Cover", time);
	}

	void Cover() {
		handler();
		GetComponent<UITween>().FadeTo(0, time);
		Invoke("Uncover", time);
	}

	void Uncover() {
		Destroy(gameObject);
	}
}
