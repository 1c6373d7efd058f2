/*
 * Six child clouds start 6.4 apart from x -16 at random heights, drift left each frame, and jump
 * 38.4 right on reaching -16, keeping the spacing.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
	Transform[] childList;

	void Awake ()
	{
		childList = new Transform[6];

		for (int i = 0; i < childList.Length; i++)
		{
			childList[i] = transform.FindChild("Cloud" + (i+1));
			childList[i].localPosition = new Vector2(-16f + (i * 6.4f), Random.Range(-0.5f, 0.5f));
		}
	}

	void Update ()
	{
		for (int i = 0; i < childList.Length; i++)
		{
			childList[i].localPosition -= new Vector3(0.005f, 0f, 0f);
			if (childList[i].position.x <= -16f)
				childList[i].localPosition += new Vector3(38.4f, 0f, 0f);
		}
	}
}
