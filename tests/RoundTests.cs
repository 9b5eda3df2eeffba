// A round as the example plays it: start, play, jump and score, game over, retry, back to the menu
// (jobs J1, J2, J3, J7, J8, J9).
using System.IO;
using System.Linq;
using Prime31;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests {
	static readonly string[] ToPlay = { "click Play startGame", "event MainMenu playNext", "event MainMenu disable" };
	static readonly string[] ToScore = ToPlay.Concat(new[] { "tap", "wait 0.2", "touch drill circle" }).ToArray();
	/// <summary>
	/// Unlike the MenuTests version, this death waits 0.5 s before gameOverSetup.
	/// </summary>
	static readonly string[] ToLavaDeath = ToScore.Concat(new[] { "touch drill lava", "wait 0.5", "event char_die_inner gameOverSetup" }).ToArray();

	static Text TextOf(string name) { return Host.Find(name).GetComponent<Text>(); }

	[Fact]
	public void J1_StartLoadsTheSceneAndTheServices() {
		Play play = Game.Start();
		// Loading writes DrillUp.png to the persistent data folder, signs in, and records each
		// service call in Host.Calls.
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "DrillUp.png")));
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Contains("[Flurry] startSession", Host.Calls);
		Assert.Contains("[Billing] init: billing supported", Host.Calls);
		Assert.Contains("[Flurry] Language {Language: ZH}", Host.Calls);
		// laikas is already set at load, ads is 1, and an interstitial has been shown.
		Assert.NotEqual("", PlayerPrefs.GetString("laikas"));
		Assert.Equal(1, PlayerPrefs.GetInt("ads"));
		Assert.True(Sounds.manager.GetComponents<AudioSource>()[35].isPlaying);
		Assert.Equal("char1", GameObject.FindGameObjectWithTag("Player").name);
		var circles = play.scene.refs.SpawnCircles.GetComponent<SpawnCircles>().circles;
		Assert.Equal(9, circles.Count);
		// Nine circles are laid at load, with the first at y 3, and the best score reads 0 in a
		// fresh data folder.
		Assert.Equal(3, circles[0].transform.position.y);
		Assert.Equal("0", TextOf("Best").text);
		Assert.Contains("[Ads] interstitial shown", Host.Calls);
	}

	[Fact]
	public void J1_PrefsSurviveARestart() {
		Game.Start().Act(ToLavaDeath);
		string laikas = PlayerPrefs.GetString("laikas");
		PlayerPrefs.SetInt("selected", 4);
		// Prefs are saved before Play.Start reloads the scene in the same data folder. laikas must
		// come back unchanged, best reads 1, and selected 4 shows char5.
		PlayerPrefs.Save();
		Play.Start();
		Assert.Equal(laikas, PlayerPrefs.GetString("laikas"));
		Assert.Equal("1", TextOf("Best").text);
		Assert.Equal("char5", GameObject.FindGameObjectWithTag("Player").name);
	}

	[Fact]
	public void J2_PlayShowsTheGameMenus() {
		Play play = Game.Start().Act("click Play startGame");
		Refs refs = play.scene.refs;
		Assert.All(refs.MainMenu.GetComponentsInChildren<Button>(), b => Assert.False(b.interactable));
		// Clicking Play disables every main menu button and raises AdsManager.skaitliukas to 1.
		Assert.Equal(1, AdsManager.skaitliukas);
		Assert.Contains("dis", refs.MainMenu.GetComponent<Animator>().triggers);
		Assert.Equal("start", Main_menu.next);
		play.Act("event MainMenu playNext");
		Assert.True(refs.InGameMenu.activeSelf && refs.GemsMenu.activeSelf);
		Assert.True(GameObject.FindGameObjectWithTag("P1").GetComponent<PlayerControl>().enabled);
		Assert.True(Host.Find("TutorialHand").activeSelf);
		Btn_pause pause = refs.InGameMenu.GetComponentInChildren<Btn_pause>();
		// Before the first tap the pause button shows backImage, and it changes to pauseImage once
		// play begins.
		Assert.Same(pause.backImage, pause.GetComponent<Image>().sprite);
	}

	[Fact]
	public void J3_ATapJumpsAndACircleScores() {
		Play play = Game.Start().Act(ToPlay).Act("tap");
		Assert.False(Host.Find("TutorialHand").activeSelf);
		Assert.True(play.scene.refs.InGameScore.activeSelf);
		Btn_pause pause = play.scene.refs.InGameMenu.GetComponentInChildren<Btn_pause>();
		Assert.Same(pause.pauseImage, pause.GetComponent<Image>().sprite);
		Assert.True(Camera.main.GetComponent<CameraMovement>().enabled);
		Assert.True(play.scene.refs.elevatorController.enabled && play.scene.refs.spawnExplosion.enabled);
		Transform driller = GameObject.FindGameObjectWithTag("P1").transform;
		play.Act("wait 0.2");
		// Within 0.2 s of the tap the driller must be more than one unit above its starting height
		// of -2.47.
		Assert.True(driller.position.y > -2.47f + 1);
		int jumps = Sounds.manager.GetComponents<AudioSource>()[11].oneShots;
		play.Act("touch drill circle");
		Assert.Equal(1, Refs.score);
		Assert.Equal("1", TextOf("ScoreText").text);
		Assert.Equal(jumps + 1, Sounds.manager.GetComponents<AudioSource>()[11].oneShots);
		Transform circle = play.scene.refs.SpawnCircles.GetComponent<SpawnCircles>().circles[0].transform;
		// The driller rides at 0.8 × the first child's scale from the centre: a scale of 0.5 gives
		// 0.4. It keeps that distance while circling, which changes its x.
		float edge = (1 - 0.2f) * circle.GetChild(0).localScale.x;
		Assert.Equal(edge, (driller.position - circle.position).magnitude, 3);
		Assert.Equal(0.297f, PlayerControl.minCircleSize, 4);
		Vector3 before = driller.position;
		play.Act("wait 0.5");
		Assert.Equal(edge, (driller.position - circle.position).magnitude, 3);
		Assert.NotEqual(before.x, driller.position.x);
		// Waits up to 10 s for the driller to reach the top of the circle (at least 0.99 of edge
		// above the centre), taps, then waits up to 1.5 s for it to pass 5 above the camera.
		play.WaitFor(() => driller.position.y - circle.position.y >= 0.99f * edge, 10).Act("tap");
		play.WaitFor(() => driller.position.y > Camera.main.transform.position.y + 5, 1.5f);
		Vector3 high = Camera.main.WorldToScreenPoint(Host.Find("drill").transform.position - new Vector3(0, 2, 0));
		play.Act("touch drill circle");
		Assert.Equal(2, Refs.score);
		// After the landing the score label sits at the screen height taken earlier for the point
		// 2 units below the drill.
		Assert.Equal(high.y, TextOf("ScoreText").transform.position.y, 3);
	}

	[Fact]
	public void J7_GameOverRaisesTheBestAndLaysOutTheEndMenu() {
		Play play = Game.Start().Act(ToLavaDeath);
		Refs refs = play.scene.refs;
		Assert.Equal(0, PlayerControl.lastLostWith);
		Assert.Equal(1, PlayerPrefs.GetInt("best"));
		Assert.Contains("[PlayGames] score 1 to YOUR_LEADERBOARD_ID", Host.Calls);
		// Game over raises best to 1, reports it to the leaderboard and marks the elevator's
		// gameOver. The end menu then shows gift and share at y -8 and -90.
		Assert.True(refs.Elevator.GetComponent<ElevatorMovement>().gameOver);
		Assert.Equal(0.1f, Refs.speedScale);
		Assert.True(refs.EndMenu.activeSelf);
		Assert.Equal("end_menu_appear", refs.EndMenu.GetComponent<Animator>().state);
		Assert.Equal("1", TextOf("EndScore").text);
		EndMenuSetup end = refs.EndMenu.GetComponent<EndMenuSetup>();
		Assert.Equal(new[] { end.gift, end.share }, end.buttons);
		Assert.Equal(new[] { -8f, -90f }, end.buttons.Select(b => b.GetComponent<RectTransform>().anchoredPosition.y));
	}

	[Fact]
	public void J7_EndMenuLinesAndTheirPlaces() {
		float[] Places(Play play) {
			return play.scene.refs.EndMenu.GetComponent<EndMenuSetup>().buttons.Select(b => b.GetComponent<RectTransform>().anchoredPosition.y).ToArray();
		}
		Play play = Game.Start().Act(ToPlay).Act("tap", "wait 2");
		EndMenuSetup end = play.scene.refs.EndMenu.GetComponent<EndMenuSetup>();
		// A round that ends without scoring shows only the gift line, at y -49.
		Assert.Equal(new[] { end.gift }, end.buttons);
		Assert.Equal(new[] { -49f }, Places(play));
		// The gift is pushed an hour ahead, so it drops out of the later rounds. Round 4 shows
		// only share, and round 5 shows only freeGems along with an interstitial.
		PlayerPrefs.SetString("laikas", System.DateTime.UtcNow.AddHours(1).ToString());
		for (int round = 2; round <= 6; round++) {
			play.Act("click Retry restart", "event EndMenu disable", "wait 3", "tap", "wait 2");
			if (round == 4) Assert.Equal(new[] { end.share }, end.buttons);
			if (round == 5) Assert.Equal(new[] { end.freeGems }, end.buttons);
			if (round == 5) Assert.Contains("[Ads] interstitial shown", Host.Calls);
		}
		// After round 6 AdsManager.skaitliukas is back at 0.
		Assert.Equal(0, AdsManager.skaitliukas);
		Assert.DoesNotContain("[Heyzap] interstitial shown", Host.Calls);
		PlayerPrefs.SetString("laikas", System.DateTime.UtcNow.ToString());
		for (int round = 1; round <= 5; round++) play.Act("click Retry restart", "event EndMenu disable", "wait 3", "tap", "wait 0.2", "touch drill circle", "touch drill lava", "event char_die_inner gameOverSetup");
		// With the gift due again and five scoring rounds played, the menu shows freeGems, gift
		// and share at 33, -49 and -131.
		Assert.Equal(new[] { end.freeGems, end.gift, end.share }, end.buttons);
		Assert.Equal(new[] { 33f, -49f, -131f }, Places(play));
		PlayerPrefs.SetInt("gems", 200);
		play.Act("click Retry restart", "event EndMenu disable", "wait 3", "tap", "wait 0.2", "touch drill circle", "touch drill lava", "event char_die_inner gameOverSetup");
		// With 200 gems, spin takes freeGems' place at 33, and the gift line moves to -51.
		Assert.Equal(new[] { end.spin, end.gift, end.share }, end.buttons);
		Assert.Equal(new[] { 33f, -51f, -131f }, Places(play));
	}

	[Fact]
	public void J7_AchievementsFollowTheScoreAndTheElevators() {
		// Each tuple gives the score and elevator count forced just before death and the
		// achievement suffixes expected, in order. Score 9 unlocks none, score 10 with one
		// elevator unlocks 1 and 4, and score 100 with three elevators unlocks 1 to 6.
		foreach ((int score, int elevators, string[] unlocked) in new[] { (9, 0, new string[0]), (10, 1, new[] { "1", "4" }), (100, 3, new[] { "1", "2", "3", "4", "5", "6" }) }) {
			Play play = Game.Start().Act(ToScore).Act("show");
			Refs.score = score;
			Refs.elevators = elevators;
			play.Act("touch drill lava", "event char_die_inner gameOverSetup");
			// Only the unlock calls are compared, and they must match the expected list in order
			// with nothing extra.
			Assert.Equal(unlocked.Select(n => "[PlayGames] unlock YOUR_ACHIEVEMENT_ID_" + n), Host.Calls.Where(c => c.Contains("unlock")));
		}
	}

	[Fact]
	public void J8_RetryStartsANewRound() {
		Play play = Game.Start().Act(ToLavaDeath).Act("click Retry restart");
		Refs refs = play.scene.refs;
		Assert.All(refs.EndMenu.GetComponentsInChildren<Button>(), b => Assert.False(b.interactable));
		// Retry disables the end menu buttons, raises AdsManager.skaitliukas to 2, and starts an
		// enabled move-out script on every circle.
		Assert.Equal(2, AdsManager.skaitliukas);
		Assert.Contains("restart", refs.EndMenu.GetComponent<Animator>().triggers);
		Assert.All(refs.SpawnCircles.GetComponent<SpawnCircles>().circles, c => Assert.Contains(c.GetComponents<Behaviour>(),
			m => m.enabled && (m is MoveOut || m is MoveOutLine || m is MoveOutMultipleLine)));
		play.Act("wait 3");
		Assert.Equal(0, Camera.main.transform.position.y);
		Assert.Equal(0, Refs.score);
		// Positions are compared as printed. Three seconds after the retry the camera is at 0, the
		// score is 0, and nine circles are laid again.
		Assert.Equal(new Vector3(0, -2.47f, 0).ToString(), GameObject.FindGameObjectWithTag("P1").transform.position.ToString());
		Assert.True(Host.Find("TutorialHand").activeSelf);
		Assert.True(GameObject.FindGameObjectWithTag("P1").GetComponent<PlayerControl>().enabled);
		Assert.Equal(9, refs.SpawnCircles.GetComponent<SpawnCircles>().circles.Count);
		play.Act("event EndMenu disable", "tap", "wait 0.2", "touch drill circle");
		Assert.Equal(1, Refs.score);
		Transform part = GameObject.FindGameObjectWithTag("Player").transform.GetChild(1).GetChild(0);
		Vector3 place = part.localPosition;
		// A part of the driller is moved by hand, and the next retry must put it back where it
		// was.
		part.localPosition = new Vector3(5, 5, 0);
		play.Act("touch drill lava", "event char_die_inner gameOverSetup", "click Retry restart");
		Assert.Equal(place.ToString(), part.localPosition.ToString());
	}

	[Fact]
	public void J9_BackToMenuEndsInTheMainMenu() {
		Play play = Game.Start().Act(ToLavaDeath).Act("click BackToMenu restart", "wait 3");
		Refs refs = play.scene.refs;
		// Back to menu after a plain death sets CameraTeleport.playNext to "main_menuFast". The
		// main menu is then shown with the driller in its menu state and controls off.
		Assert.Equal("main_menuFast", CameraTeleport.playNext);
		Assert.True(refs.MainMenu.activeSelf);
		Assert.Equal("mainmenu_anim2", refs.MainMenu.GetComponent<Animator>().state);
		Assert.Equal("char1_menu2", GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().state);
		Assert.False(Host.Find("TutorialHand").activeSelf);
		Assert.False(GameObject.FindGameObjectWithTag("P1").GetComponent<PlayerControl>().enabled);
		play.Act("event EndMenu disable", "click Play startGame");
		// Pressing Play again raises AdsManager.skaitliukas to 2.
		Assert.Equal(2, AdsManager.skaitliukas);

		play = Game.Start().Act(ToLavaDeath).Act("click Gift gift", "event EndMenu disable", "wait 3", "tap", "event GiftBox appear 1", "event GiftBox endMenuAgain");
		play.Act("click BackToMenu restart", "wait 0.6");
		// After a gift, back to menu sets "main_menu" instead. The main menu is still hidden at
		// 0.6 s and shown by 0.8 s.
		Assert.Equal("main_menu", CameraTeleport.playNext);
		Assert.False(play.scene.refs.MainMenu.activeSelf);
		play.Act("wait 0.2");
		Assert.True(play.scene.refs.MainMenu.activeSelf);
		Assert.Equal("mainmenu_anim2", play.scene.refs.MainMenu.GetComponent<Animator>().state);
	}
}
