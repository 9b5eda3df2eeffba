// A fresh run of GameScene for one test: its own data folder, a fixed seed, the example's actions.
using System;
using System.IO;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game {
	public static Play Start(int seed = 1, Action<GameScene> setup = null) {
		// A new folder per run keeps saved values from leaking between tests.
		string data = Path.Combine(Path.GetTempPath(), "drillup-tests", Guid.NewGuid().ToString("N"));
		// The environment variable is process-wide, which is why the assembly runs its tests one
		// at a time.
		Environment.SetEnvironmentVariable("DRILLUP_DATA", data);
		return Play.Start(seed, setup);
	}

	// Plays the actions, each of which must go through, and no script may fail.
	public static Play Act(this Play play, params string[] actions) {
		foreach (string action in actions) {
			string said = play.Do(action);
			// "show" actions answer with text, so only the others must answer empty.
			if (!action.StartsWith("show")) Assert.True(said == "", action + ": " + said);
			Assert.Empty(Host.Errors);
		}
		return play;
	}

	// Plays frames until done, which must come within the given seconds.
	public static Play WaitFor(this Play play, Func<bool> done, float seconds) {
		// Allows seconds * 60 polls, for example 120 for 2 s.
		for (int frames = (int)(seconds * 60); !done(); frames--) {
			Assert.True(frames > 0, "waited " + seconds + " s");
			play.Act("wait 0.02");
		}
		return play;
	}
}
