// Hazards and scenery: explosions and rocks, the camera's shake and climb, lava bubbles and their
// sound, smoke, the scrolling background, and what falls below the camera (job J11).
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class SceneryTests {
	/// <summary>
	/// The steps that take a new game to live play: start it, finish and hide the main menu, tap
	/// once, wait 0.2 s, and let the drill touch a circle.
	/// </summary>
	static readonly string[] ToScore = { "click Play startGame", "event MainMenu playNext", "event MainMenu disable", "tap", "wait 0.2", "touch drill circle" };

	[Fact]
	public void J11_ExplosionsAndCirclesThrowRocks() {
		Play play = Game.Start().Act(ToScore);
		// The first touch leaves eight rocks. The test then checks that one of them falls and that
		// more rocks spawn.
		Assert.Equal(8, Host.FindAll("rock(Clone)").Count());
		Transform rock = Host.Find("rock(Clone)").transform;
		float y = rock.position.y;
		play.Act("wait 1.6");
		Assert.True(rock.position.y < y);
		Assert.True(Host.FindAll("rock(Clone)").Count() > 8);
		// Waits up to 6.5 s for an explosion, then advances one more 0.02 s step before reading
		// its position and the rocks it threw.
		play.WaitFor(() => Host.Find("explosion(Clone)") != null, 6.5f);
		play.Act("wait 0.02");
		Transform explosion = Host.Find("explosion(Clone)").transform;
		// The sign of the explosion's x scale picks its side. A positive scale must place it at x
		// -2.8125 and a negative one at +2.8125, to three decimals.
		Assert.Equal(explosion.localScale.x > 0 ? -2.8125f : 2.8125f, explosion.position.x, 3);
		var thrown = Host.FindAll("rock_explosion(Clone)").ToArray();
		Assert.InRange(thrown.Length, 2, 4);
		// Each thrown rock must have the movement component for that same side enabled.
		Assert.All(thrown, r => Assert.True(explosion.localScale.x > 0 ? r.GetComponent<ExplosionFxMovementLeftSide>().enabled : r.GetComponent<ExplosionFxMovementRightSide>().enabled));
		play.Act("event explosion(Clone) instantiateSmoke");
		Transform smoke = Host.Find("smoke(Clone)").transform;
		float x = smoke.position.x;
		play.Act("wait 1");
		// The smoke must drift about 0.5 units sideways in one second, in either direction.
		Assert.Equal(0.5f, Mathf.Abs(smoke.position.x - x), 2);
		float fastestFall = 0;
		// Runs 240 steps of 0.02 s. For each thrown rock still alive, its drop over one step times
		// 60 is kept if it is the largest so far, and that largest value must lie between 3 and 5.
		for (int frames = 0; frames < 240; frames++) {
			var heights = thrown.Where(r => r != null).Select(r => (r, r.transform.position.y)).ToArray();
			play.Act("wait 0.02");
			foreach (var (r, y0) in heights) if (r != null) fastestFall = Mathf.Max(fastestFall, (y0 - r.transform.position.y) * 60);
		}
		Assert.InRange(fastestFall, 3, 5);
		// By the end every thrown rock and the first rock have been destroyed.
		Assert.All(thrown, r => Assert.True(r == null));
		Assert.True(rock == null);
	}

	[Fact]
	public void J11_TheCameraClimbsAndShakes() {
		Play play = Game.Start().Act(ToScore);
		Transform cam = Camera.main.transform;
		Material background = cam.GetChild(1).GetComponent<Renderer>().material;
		float y = cam.position.y;
		play.Act("wait 1");
		// The camera rises about 1.4 units in the first second, and the background texture scrolls
		// upward with it.
		Assert.Equal(1.4f, cam.position.y - y, 1);
		Assert.True(background.mainTextureOffset.y > 0);
		// Each one-shot on the source at index 15 marks one shake, so the test waits up to 15 s
		// for the first one.
		AudioSource quake = Sounds.manager.GetComponents<AudioSource>()[15];
		play.WaitFor(() => quake.oneShots > 0, 15);
		Assert.True(cam.position.y > 5);
		// During a shake the camera sits 0.1 units off centre. Its first child is moved the
		// opposite way, so that child keeps its world x.
		Assert.Equal(0.1f, Mathf.Abs(cam.position.x), 3);
		Assert.Equal(-cam.position.x, cam.GetChild(0).localPosition.x, 3);
		// Within 1.2 s the camera returns to x 0, and the child is back at its rest position of
		// (0, 0.93, 10).
		play.WaitFor(() => cam.position.x == 0, 1.2f);
		Assert.Equal(new Vector3(0, 0.93f, 10).ToString(), cam.GetChild(0).localPosition.ToString());
		int[] framesToNext = new int[3];
		// Counts the steps between three more shakes, each gap capped at 11 s worth of steps. The
		// last two gaps must differ, so the interval between shakes is not fixed.
		for (int i = 0; i < 3; i++)
			for (int shakes = quake.oneShots; quake.oneShots == shakes; framesToNext[i]++) {
				Assert.True(framesToNext[i] < 11 * 60);
				play.Act("wait 0.02");
			}
		Assert.NotEqual(framesToNext[1], framesToNext[2]);
	}

	[Fact]
	public void J11_LavaBubblesAndItsSound() {
		Play play = Game.Start().Act("wait 1");
		Transform lava = Camera.main.transform.GetChild(0);
		// After one second the lava, which is the camera's first child, already holds bubble and
		// bone clones.
		Assert.Contains(lava.GetComponentsInChildren<Transform>(), t => t.name == "lava_bubble(Clone)");
		Assert.Contains(lava.GetComponentsInChildren<Transform>(), t => t.name == "bone(Clone)");
		AudioSource sound = FadeLavaSound.manager.GetComponent<AudioSource>();
		play.Act("touch ground lava");
		// Touching the lava ground raises FadeLavaSound.skaitliukas to 1 and spawns a bubble at
		// local y -4.21 with its bubble trigger set.
		Assert.Equal(1, FadeLavaSound.skaitliukas);
		Transform bubble = lava.GetComponentsInChildren<Transform>().Last(t => t.name == "lava_bubble(Clone)");
		Assert.Equal(-4.21f, bubble.localPosition.y, 3);
		Assert.Contains("bubble", bubble.GetComponentInChildren<Animator>().triggers);
		play.Act("wait 0.5");
		Assert.True(sound.isPlaying);
		Assert.Equal(0.5f, sound.volume, 1);
		// A controlRemove from the bubble fades the lava sound from 0.5 to about 0.2 within 0.3 s.
		play.Act("event bubble controlRemove", "wait 0.3");
		Assert.Equal(0.2f, sound.volume, 1);
		// Seven circles landing in the lava leave the count unchanged. After a fresh run, the
		// drill and the character touching the lava bring it to 2.
		for (int i = 0; i < 7; i++) play.Act("touch circle lava");
		Assert.Equal(1, FadeLavaSound.skaitliukas);
		play.Act(ToScore).Act("touch drill lava", "touch char_die_inner lava");
		Assert.Equal(2, FadeLavaSound.skaitliukas);
	}

	[Fact]
	public void J11_WhatFallsBelowIsCleared() {
		// Scene setup forces every spawn to be an advanced single-line circle by setting those
		// chances to 100 and the other kinds to 0. This makes a gem and an electric box appear.
		Play play = Game.Start(2, scene => {
			SpawnCircles spawn = scene.refs.SpawnCircles.GetComponent<SpawnCircles>();
			spawn.appearPosibility = 100;
			spawn.advancedCirclePossibility = 100;
			spawn.lineOnePossibility = 100;
			spawn.lineMultiplePossibility = spawn.bigCirclePossibility = spawn.lineVerticalPossibility = spawn.windUpPossibility = 0;
		}).Act(ToScore);
		GameObject gem = Host.Find("gem(Clone)");
		AudioSource box = Host.Find("electric_box(Clone)").GetComponent<AudioSource>();
		Vector3 offset = box.transform.position - Camera.main.transform.position;
		// The box's volume falls off with its planar distance from the camera: 0.45 minus 0.07 per
		// unit. At 3 units that gives 0.45 - 0.21 = 0.24.
		Assert.Equal(0.45f - new Vector2(offset.x, offset.y).magnitude * 0.07f, box.volume, 3);
		play.WaitFor(() => gem == null, 12);
		// The gem is cleared once its y + 2 drops below camera y - 5, and the box once its y drops
		// below camera y - 7, each within 0.1.
		Assert.True(gem.transform.position.y + 2 < Camera.main.transform.position.y - 5 + 0.1f);
		play.WaitFor(() => box == null, 25);
		Assert.True(box.transform.position.y < Camera.main.transform.position.y - 7 + 0.1f);
	}
}
