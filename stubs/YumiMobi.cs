// Stand-in for the YumiMobi ad service, the component on the scene's "YumiMobi" object:
// a rewarded video counts as watched at once, an interstitial is a printed line.
using System;
using UnityEngine;

public class YumiMobi : MonoBehaviour
{
	public void ShowMedia(Action callback)
	{
		Debug.Log("YumiMobi: rewarded video watched");
		callback();
	}

	public void ShowInterstitial()
	{
		Debug.Log("YumiMobi: interstitial shown");
	}
}
