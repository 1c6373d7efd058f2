/*
 * Shows one sprite, chosen by index from a preset array, on the SpriteRenderer if there is one,
 * else on the Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiSprite : MonoBehaviour {
	public Sprite[] sprites;

	public void SetSprite(int index) {
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer != null) {
			spriteRenderer.sprite = sprites[index];
		} else {
			GetComponent<Image>().sprite = sprites[index];
		}
	}
}
