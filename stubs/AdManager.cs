// A stand-in for the ad service, not an ad service: it shows no ads. It keeps its object across
// levels, as the game expects, and answers LoadAd and ShowAd by printing a line and counting them.
using System;
using UnityEngine;

public class AdManager : MonoBehaviour {
	public int loaded;
	public int shown;

	public virtual void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	public virtual void LoadAd() {
		loaded++;
		Console.WriteLine("AdManager: LoadAd (" + loaded + " loaded)");
	}

	public virtual void ShowAd() {
		shown++;
		Console.WriteLine("AdManager: ShowAd (" + shown + " shown)");
	}
}
