/*
 * Forwards an incoming string to the OnChangeAds subscribers, and does nothing when none are
 * attached.
 */
using System;
using UnityEngine;

public class TelreTiaMono : MonoBehaviour {

	public Action<string> OnChangeAds;

	public void DListener(string data)
	{
		if(OnChangeAds != null)
		OnChangeAds(data);
	}
}
