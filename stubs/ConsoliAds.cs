// Stand-in for the ConsoliAds ad SDK: it shows no ad and prints each request the game makes.
using UnityEngine;

public class ConsoliAds {
	public static readonly ConsoliAds Instance = new ConsoliAds();

	public void ShowAd(int sceneIndex) {
		Engine.Print("ConsoliAds ShowAd " + sceneIndex);
	}

	public void showAdmobBanner() {
		Engine.Print("ConsoliAds showAdmobBanner");
	}

	public void hideAdmobBanner() {
		Engine.Print("ConsoliAds hideAdmobBanner");
	}
}
