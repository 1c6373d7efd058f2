/*
 * Tracks whether the pointer is held on this object, and on each press calls an optional onDown
 * callback with the object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class PointerEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public bool pressed;
	public Action<GameObject> onDown;

	public void OnPointerDown(PointerEventData eventData) {
		pressed = true;
		if (onDown != null) {
			onDown(gameObject);
		}
	}

	public void OnPointerUp(PointerEventData eventData) {
		pressed = false;
	}
}
