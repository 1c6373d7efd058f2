/*
 * Shows one character's preview image, choosing its unlocked or locked sprite by id from Data's
 * unlock state whenever AdjustSprite runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharPreview : MonoBehaviour {
	int id;
	bool locked;

	public Sprite[] sprites;
	public Sprite[] lockedSprites;

	public void Set(int id)
	{
		this.id = id;
		AdjustSprite();
	}

	public void AdjustSprite(){

		locked = !Data.CharUnlocked(id);
		
		if (!locked)
			GetComponent<Image>().sprite = sprites[id];
		else
			GetComponent<Image>().sprite = lockedSprites[id];
	}
	
	public int GetId()
	{
		return id;
	}

	public bool IsLocked()
	{
		return locked;
	}
}
