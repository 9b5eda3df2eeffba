// Gems, deaths, the elevator, and the hazards and scenery around the shaft (jobs J5, J6, J10, J11).
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HazardTests {
	static readonly string[] ToPlay = { "click Play startGame", "event MainMenu playNext", "event MainMenu disable" };
	/// <summary>
	/// ToPlay starts a round without jumping, and ToScore then lands once, leaving the score at 1.
	/// </summary>
	static readonly string[] ToScore = ToPlay.Concat(new[] { "tap", "wait 0.2", "touch drill circle" }).ToArray();

	static SpawnCircles Spawner(GameScene scene) { return scene.refs.SpawnCircles.GetComponent<SpawnCircles>(); }
	/// <summary>
	/// Looked up on each access because every test builds a new scene with its own driller.
	/// </summary>
	static Transform Driller { get { return GameObject.FindGameObjectWithTag("P1").transform; } }
	// A round in which the elevator comes at the first chance, played until it waits beside the shaft.
	static Play ElevatorWaiting() {
		// The elevator is forced to come. The 3.6 s wait matches J10 below, where it is active at
		// 2.1 s and in its waiting place by 3.6 s.
		return Game.Start(1, scene => scene.refs.elevatorController.appearPossibility = 100).Act(ToScore).Act("wait 3.6");
	}

	/// <summary>
	/// Picks an AudioSource by its position in the manager's component list. The tests below use
	/// the indexes 4, 7, 11, 13, 14 and 35.
	/// </summary>
	static AudioSource Sound(int index) { return Sounds.manager.GetComponents<AudioSource>()[index]; }

	[Fact]
	public void J5_GemsAddToTheSavedCount() {
		// Each tuple gives a gem prefab, the gems it is worth and the sound index that must play
		// once when it is collected.
		foreach ((string name, int worth, int sound) in new[] { ("gem", 1, 7), ("gem_red", 5, 4) }) {
			Play play = Game.Start(3, scene => {
				Spawner(scene).appearPosibility = 100;
				Spawner(scene).redAppearPosibility = name == "gem" ? 0 : 100;
			}).Act(ToPlay);
			// The collider the drill touches is held, so the animator on its parent can be checked
			// for the disappear state.
			GameObject gem = Host.Find(name + "(Clone)").transform.GetChild(0).GetChild(0).gameObject;
			play.Act("touch drill " + name);
			Assert.Equal(worth, PlayerPrefs.GetInt("gems"));
			Assert.Equal(1, Sound(sound).oneShots);
			Assert.Equal(worth.ToString(), play.scene.refs.gemsUpdate.GetComponent<Text>().text);
			Assert.Equal("gem_disappear", gem.transform.parent.GetComponent<Animator>().state);
			// A second touch must report no contact and leave the count unchanged, so each gem
			// counts once.
			Assert.Equal("no contact", play.Do("touch drill " + name));
			Assert.Equal(worth, PlayerPrefs.GetInt("gems"));
			// Play.Start without Game.Start keeps the data folder set earlier, so the reloaded
			// scene reads the saved count.
			Play.Start();
			Assert.Equal(worth, PlayerPrefs.GetInt("gems"));
		}
	}

	[Fact]
	public void J6_LeavingTheScreenEndsTheGame() {
		// One second after the tap the driller is still in play, and after two it has left the
		// screen.
		Play play = Game.Start().Act(ToPlay).Act("tap", "wait 1");
		Assert.False(PlayerControl.gameOverIs);
		play.Act("wait 1");
		Assert.True(PlayerControl.gameOverIs);
		Assert.Equal(1, Sound(14).oneShots);
		Assert.Equal("in_game_menu_disappear", play.scene.refs.InGameMenu.GetComponent<Animator>().state);
		Assert.True(play.scene.refs.EndMenu.activeSelf);

		// A driller at x ±6.7 is still in play and one at ±6.9 ends the game. Placing it at camera
		// height leaves x as the only deciding value.
		foreach ((float x, bool over) in new[] { (6.7f, false), (-6.7f, false), (6.9f, true), (-6.9f, true) }) {
			play = Game.Start().Act(ToPlay).Act("tap");
			Driller.position = new Vector3(x, Camera.main.transform.position.y, 0);
			play.Act("wait 0.02");
			Assert.Equal(over, PlayerControl.gameOverIs);
		}
	}

	[Fact]
	public void J6_LavaCarriesTheDrillerOff() {
		Play play = Game.Start().Act(ToScore).Act("touch drill lava");
		// Lava drops speedScale to 0.1, stops the camera and parents the driller to the death
		// animation. Its controls and colliders are turned off until the gameOverSetup event
		// removes the clone.
		Assert.Equal(0.1f, Refs.speedScale);
		Assert.False(Camera.main.GetComponent<CameraMovement>().enabled);
		Assert.True(Sound(13).isPlaying);
		GameObject die = Host.Find("char_die(Clone)");
		Assert.Same(die.transform.GetChild(0), Driller.parent);
		Assert.Equal(-0.297f, Driller.localPosition.y, 4);
		Assert.False(Driller.GetComponent<PlayerControl>().enabled);
		Assert.All(Driller.GetComponentsInChildren<PolygonCollider2D>(), c => Assert.False(c.enabled));
		play.Act("wait 1", "event char_die_inner gameOverSetup");
		Assert.True(die == null);
		Assert.Null(Driller.parent);
		Assert.True(PlayerControl.gameOverIs && play.scene.refs.EndMenu.activeSelf);
	}

	[Fact]
	public void J6_AMovingLineCarriesTheDrillerOff() {
		Play play = Game.Start(2, scene => {
			SpawnCircles spawn = Spawner(scene);
			spawn.advancedCirclePossibility = 100;
			spawn.lineOnePossibility = spawn.bigCirclePossibility = spawn.lineVerticalPossibility = spawn.windUpPossibility = 0;
		}).Act(ToScore);
		GameObject line = Spawner(play.scene).circles.First(c => c.tag == "MultipleLine");
		line.transform.position = new Vector3(0, 1.5f, 0);
		// Landing on the last child's circle parents the driller to it. Within 6 s the moving line
		// carries it off, the game ends and the driller is detached.
		Transform circle = line.transform.GetChild(line.transform.childCount - 1).GetChild(0);
		Driller.position = circle.position + new Vector3(0, -0.1f, 0);
		play.Act("tap", "touch drill circle");
		Assert.Same(circle, Driller.parent);
		play.Act("wait 6");
		Assert.True(PlayerControl.gameOverIs);
		Assert.Null(Driller.parent);
	}

	[Fact]
	public void J10_TheElevatorComesWaitsAndLeaves() {
		Play play = Game.Start(1, scene => scene.refs.elevatorController.appearPossibility = 100).Act(ToScore);
		GameObject elevator = play.scene.refs.Elevator;
		play.Act("wait 2.1");
		Assert.True(elevator.activeSelf);
		Assert.False(play.scene.refs.elevatorController.enabled);
		// The side is taken from where the elevator appears, so the same checks hold on either
		// side. It waits at side × 1.8125 from 3.6 s to 5.6 s and is gone by 8.1 s.
		float side = Mathf.Sign(elevator.transform.localPosition.x);
		Assert.InRange(Mathf.Abs(elevator.transform.localPosition.x), 4, 5);
		play.Act("wait 1.5");
		Assert.Equal(side * (2.8125f - 1), elevator.transform.localPosition.x, 3);
		play.Act("wait 2");
		Assert.Equal(side * (2.8125f - 1), elevator.transform.localPosition.x, 3);
		play.Act("wait 2.5");
		Assert.False(elevator.activeSelf);
		Assert.True(play.scene.refs.elevatorController.enabled);
	}

	[Fact]
	public void J10_RidingTheElevatorLaysANewField() {
		Play play = ElevatorWaiting();
		GameObject elevator = play.scene.refs.Elevator;
		Driller.position = Host.Find("elevator_outer").transform.position;
		play.Act("tap", "touch drill elevator_outer");
		Assert.Equal(1, Refs.elevators);
		Assert.Same(GameObject.FindGameObjectWithTag("char_position").transform, Driller.parent);
		Assert.False(Camera.main.GetComponent<CameraMovement>().enabled);
		play.Act("wait 1");
		// Vectors are compared through ToString, so they match as printed and not to the last bit.
		Assert.Equal(new Vector3(0, 4.98f, 10).ToString(), elevator.transform.localPosition.ToString());
		Assert.Equal(-0.013f, Driller.position.x, 3);
		Assert.NotNull(Host.Find("elevator_background(Clone)"));
		Assert.Contains("start", Host.Find("elevator_anim").GetComponent<Animator>().triggers);
		// The ride lifts the score from 1 to 6 and lays ten new circles, all more than 3 above the
		// camera.
		Assert.Equal(6, Refs.score);
		var circles = Spawner(play.scene).circles;
		Assert.Equal(10, circles.Count);
		Assert.All(circles, c => Assert.True(c.transform.position.y > Camera.main.transform.position.y + 3));
		// SpawnExplosion.valid stays 0 until the drop event, which also hands control back to the
		// camera and the driller.
		Assert.Equal(0, SpawnExplosion.valid);
		play.Act("event elevator_anim drop");
		Assert.Null(Driller.parent);
		Assert.True(Camera.main.GetComponent<CameraMovement>().enabled && Driller.GetComponent<PlayerControl>().enabled);
		Assert.Equal(1, SpawnExplosion.valid);
		play.Act("event elevator_anim hide");
		Assert.False(elevator.activeSelf);
		Assert.True(play.scene.refs.elevatorController.enabled);
	}

	[Fact]
	public void J10_TheElevatorHurriesOffAtGameOver() {
		Play play = ElevatorWaiting();
		GameObject elevator = play.scene.refs.Elevator;
		float side = Mathf.Sign(elevator.transform.localPosition.x);
		play.Act("touch drill lava", "event char_die_inner gameOverSetup", "wait 0.1");
		float x = elevator.transform.localPosition.x;
		play.Act("wait 0.1");
		// Over 0.1 s after game over the elevator must move side × 0.6 to two decimals, for
		// example +0.6 when it waits on the right.
		Assert.Equal(side * 2 * 3 * 0.1f, elevator.transform.localPosition.x - x, 2);
		play.Act("wait 1");
		Assert.False(elevator.activeSelf);
	}
}
