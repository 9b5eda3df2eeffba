// The endless field: circles recycled as the camera rises, the complex kinds, gaps and gems (job J4).
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class FieldTests {
	/// <summary>
	/// Starts a round from the main menu, jumps and lands on a circle, so after these six actions
	/// the score is 1 and the camera is free to rise.
	/// </summary>
	static readonly string[] ToScore = { "click Play startGame", "event MainMenu playNext", "event MainMenu disable", "tap", "wait 0.2", "touch drill circle" };

	// How far the transform turns about z in 0.1 s, in degrees.
	static float Turned(Play play, Transform t) {
		float before = t.eulerAngles.z;
		play.Act("wait 0.1");
		// Adding 540, taking the remainder by 360 and subtracting 180 wraps the change into
		// -180..180 before the absolute value. A turn across the 0/360 seam therefore reads as
		// small: from 359 to 1 gives (1 - 359 + 540) % 360 - 180 = 2 degrees, not 358.
		return Mathf.Abs((t.eulerAngles.z - before + 540) % 360 - 180);
	}

	/// <summary>
	/// Looks the component up through the given scene's refs on every call, so it reads the scene
	/// of the play that was passed in.
	/// </summary>
	static SpawnCircles Spawner(GameScene scene) { return scene.refs.SpawnCircles.GetComponent<SpawnCircles>(); }

	// Every circle spawned after the first five is of the given kind where the rules allow a complex one.
	static Action<GameScene> Only(string kind) {
		return scene => {
			SpawnCircles spawn = Spawner(scene);
			// Forces the complex branch and sets one kind's chance to 100 and the other four to 0.
			// A name that matches none of the five, such as "Simple", leaves all five at 0.
			spawn.advancedCirclePossibility = 100;
			spawn.lineOnePossibility = kind == "OneLine" ? 100 : 0;
			spawn.lineMultiplePossibility = kind == "MultipleLine" ? 100 : 0;
			spawn.bigCirclePossibility = kind == "Big" ? 100 : 0;
			spawn.lineVerticalPossibility = kind == "Vertical" ? 100 : 0;
			spawn.windUpPossibility = kind == "WindUp" ? 100 : 0;
		};
	}

	[Fact]
	public void J4_CirclesBelowAreReplacedAbove() {
		Play play = Game.Start().Act(ToScore);
		List<GameObject> circles = Spawner(play.scene).circles;
		GameObject first = circles[0];
		// Kept so the test can show that replacements are placed above every circle that was there
		// before the wait.
		float top = circles.Max(c => c.transform.position.y);
		play.Act("wait 13");
		Assert.True(first == null);
		// The first circle must now compare equal to null while the list still holds nine, so
		// circles that drop out are replaced one for one rather than the list growing.
		Assert.Equal(9, circles.Count);
		Assert.True(circles.Max(c => c.transform.position.y) > top);
		Assert.All(circles, c => Assert.True(c.transform.position.y + 7.42f >= Camera.main.transform.position.y - 5));
	}

	[Fact]
	public void J4_EachComplexKindMovesAsItsScriptSays() {
		foreach (string kind in new[] { "OneLine", "MultipleLine", "Big", "Vertical", "WindUp" }) {
			// Each kind gets a fresh game with seed 2 and one 0.1 s wait. No round is started, so
			// this checks only what was spawned at load.
			Play play = Game.Start(2, Only(kind)).Act("wait 0.1");
			List<GameObject> circles = Spawner(play.scene).circles;
			GameObject complex = circles.First(c => c.tag == kind);
			// The complex circle needs a neighbour on each side in the list: gap measures to the
			// next circle and placed measures from the one before.
			int i = circles.IndexOf(complex);
			float gap = circles[i + 1].transform.position.y - complex.transform.position.y;
			float placed = complex.transform.position.y - circles[i - 1].transform.position.y;
			Assert.Equal(9, circles.Count);
			switch (kind) {
				case "OneLine":
					Transform slider = complex.transform.GetChild(1);
					float x = slider.position.x;
					play.Act("wait 1");
					Assert.NotEqual(x, slider.position.x);
					Assert.InRange(slider.position.x, -2, 2);
					Assert.NotEmpty(Host.FindAll("electric_box(Clone)"));
					Assert.InRange(gap, 2.5f, 3.5f);
					break;
				case "MultipleLine":
					// After 8 s the first child is gone but there are still four, so a new piece
					// takes the place of each one that leaves.
					Assert.Equal(4, complex.transform.childCount);
					Transform lead = complex.transform.GetChild(0);
					play.Act("wait 8");
					Assert.True(lead == null);
					Assert.Equal(4, complex.transform.childCount);
					Assert.InRange(gap, 2.5f, 3.5f);
					break;
				case "Big":
					Assert.InRange(complex.transform.childCount, 2, 3);
					// The circle after a big one is untagged, and the spacing before and after it
					// must equal the component's gap to three decimals.
					Assert.Equal("Untagged", circles[i + 1].tag);
					Assert.Equal(complex.GetComponent<SetupCircleBig>().gap, placed, 3);
					Assert.Equal(complex.GetComponent<SetupCircleBig>().gap, gap, 3);
					Quaternion turn = complex.transform.rotation;
					play.Act("wait 0.5");
					Assert.NotEqual(turn.z, complex.transform.rotation.z);
					break;
				case "Vertical":
					Transform circle = complex.transform.GetChild(2);
					float y = circle.localPosition.y;
					play.Act("wait 0.5");
					Assert.NotEqual(y, circle.localPosition.y);
					Assert.InRange(circle.localPosition.y, -0.703f, 0.703f);
					Assert.Equal(complex.GetComponent<SetupVertical>().gap, placed, 3);
					Assert.Equal(complex.GetComponent<SetupVertical>().gap, gap, 3);
					break;
				case "WindUp":
					SpriteRenderer light = complex.transform.GetChild(1).GetComponentInChildren<SpriteRenderer>();
					SetupWindup windup = complex.GetComponent<SetupWindup>();
					Transform spinner = complex.transform.GetChild(0).GetChild(0);
					// Degrees the spinner should turn in 0.1 s at normal speed; with randSpeed -90
					// and speedScale 1 this is 9. Counting from load, the light must be red at
					// 1.75 s and green at 1.9 s. The turn over 2.2 to 2.3 s must exceed 1.5 times
					// normal, and over 4.8 to 4.9 s it must be back to normal.
					float normal = Mathf.Abs(windup.randSpeed) * Refs.speedScale * 0.1f;
					Assert.Equal(normal, Turned(play, spinner), 1);
					play.Act("wait 1.55");
					Assert.Same(windup.redSprite, light.sprite);
					play.Act("wait 0.15");
					Assert.Same(windup.greenSprite, light.sprite);
					play.Act("wait 0.3");
					Assert.True(Turned(play, spinner) > 1.5f * normal);
					play.Act("wait 2.5");
					Assert.Equal(normal, Turned(play, spinner), 1);
					break;
			}
		}
	}

	[Fact]
	public void J4_GemsAppearAsTheCameraNears() {
		Play play = Game.Start(3, scene => Spawner(scene).appearPosibility = 100);
		List<GameObject> circles = Spawner(play.scene).circles;
		int shown = Host.FindAll("gem(Clone)").Count() + Host.FindAll("gem_red(Clone)").Count();
		// At load at least one gem must show, and no more than there are circles below y 5. After
		// the round starts and 5 s pass, the total must rise as the camera nears more circles.
		Assert.InRange(shown, 1, circles.Count(c => c.transform.position.y < 5));
		play.Act(ToScore).Act("wait 5");
		Assert.True(Host.FindAll("gem(Clone)").Count() + Host.FindAll("gem_red(Clone)").Count() > shown);
	}

	[Fact]
	public void J4_AMultipleOfFivePutsItsBonusGemsOnce() {
		foreach (string kind in new[] { "Simple", "OneLine", "MultipleLine", "Big", "Vertical", "WindUp" }) {
			Play play = Game.Start(4, Only(kind)).Act(ToScore);
			SpawnCircles spawn = Spawner(play.scene);
			// With the static counter at 9, the next spawn is the one the test treats as the tenth
			// circle. "Simple" uses AddSimple because Only("Simple") leaves every complex chance
			// at 0.
			SpawnCircles.skaitliukas = 9;
			if (kind == "Simple") spawn.AddSimple(); else spawn.SpawnAdditional();
			GameObject tenth = spawn.circles.Last();
			tenth.transform.position = new Vector3(tenth.transform.position.x, 1.5f, 0);
			play.Act("wait 0.1");
			Transform landing = kind == "Big" ? tenth.transform.GetChild(1).GetChild(0) : tenth.GetComponentsInChildren<CircleCollider2D>().First(c => c.name == "circle").transform;
			Transform driller = GameObject.FindGameObjectWithTag("P1").transform;
			string gem = kind == "Big" ? "gem_red(Clone)" : "gem(Clone)";
			GameObject[] before = Host.FindAll(gem).ToArray();
			// Clearing the parent first makes the position a world position, not one relative to
			// the circle the drill was riding.
			driller.parent = null;
			driller.position = landing.position + new Vector3(0, -0.1f, 0);
			play.Act("tap", "touch drill circle");
			Vector2[] added = Host.FindAll(gem).Except(before).Select(g => (Vector2)g.transform.position).ToArray();
			Assert.Equal(kind == "Big" ? 1 : 4, added.Length);
			if (kind == "Simple" || kind == "WindUp") {
				// On a ring around the circle, a quarter turn apart.
				Transform scaled = tenth.transform.GetChild(0);
				// Ring radius is the x scale times the collider radius plus 0.6; for example, a
				// scale of 0.5 and a radius of 1 give 0.8.
				float ring = scaled.localScale.x * (scaled.GetChild(0).GetComponent<CircleCollider2D>().radius + 0.6f);
				Vector2 centre = tenth.transform.position;
				Assert.All(added, g => Assert.Equal(ring, (g - centre).magnitude, 0.01f));
				Vector2 first = added[0] - centre, second = added[1] - centre;
				Assert.Equal(0, (added[2] - centre + first).magnitude, 0.01f);
				// The zero dot product puts the first two gems at right angles, and the line above
				// puts the third opposite the first.
				Assert.Equal(0, first.x * second.x + first.y * second.y, 0.01f);
			}
			driller.parent = null;
			// Lands on the first circle and then on the tenth again. The final count must still be
			// the earlier count plus the bonus, so a second landing on the same circle adds no
			// gems.
			driller.position = spawn.circles[0].transform.position;
			play.Act("tap", "touch drill circle");
			driller.parent = null;
			driller.position = landing.position + new Vector3(0, -0.1f, 0);
			play.Act("tap", "touch drill circle");
			Assert.Equal(before.Length + (kind == "Big" ? 1 : 4), Host.FindAll(gem).Count());
		}
	}
}
