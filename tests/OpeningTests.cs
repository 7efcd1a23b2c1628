/*
 * Boots PreLoad and checks that it requests ad 0 early but loads Splash only between about 1.9 and
 * 2.1 seconds.
 */
using UnityEngine;
using Xunit;

public class OpeningTests {
	[Fact]
	public void BootAsksForAdZeroAndLoadsSplashTwoSecondsLater () {
		Engine.Reset(Program.SceneOrder);
		new GameObject("PreLoad").AddComponent<PreLoad>();
		Frames.Run(1.9f);
		Assert.Contains("ConsoliAds ShowAd 0", Engine.printed);
		Assert.Equal("PreLoad", Frames.Scene);
		Frames.Run(0.2f);
		Assert.Equal("Splash", Frames.Scene);
	}
}
