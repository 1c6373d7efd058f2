/*
 * Shows a random coin reward that DoubleReward doubles while disabling its own button, and
 * AcceptReward adds it to the coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class LuckyChancePage : MonoBehaviour {
	private int reward;

	void Awake () {
		// The integer Range excludes 11, so rewards run from 10 to 100 in steps of 10.
		reward = Random.Range(1, 11) * 10;
		ShowReward();
	}

	public void AcceptReward() {
		Data.AddCoin(reward);
	}

	public void DoubleReward() {
		reward = reward * 2;
		transform.FindChild("ButtonDoubleReward").GetComponent<Button>().interactable = false;
		ShowReward();
	}

	void ShowReward() {
		transform.FindChild("TextReward").GetComponent<Text>().text = reward.ToString();
	}
}
