using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Frames {
	// Steps frames of 1/64 s, exact in binary, for the given seconds of unscaled time.
	public static void Run (float seconds) {
		for(int i = 0; i < (int)System.Math.Round(seconds * 64); i++)
			Engine.Step(1f / 64);
	}

	public static string Scene { get { return Engine.scenes[Application.loadedLevel]; } }
}
