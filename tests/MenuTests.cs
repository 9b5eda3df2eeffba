// The gift, the prize machine, the characters, and the more and tutorial menus (jobs J12 to J16).
using System;
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Scores 1 and dies in lava, ending on the end menu; unlike the round tests, there is no wait
	/// before gameOverSetup.
	/// </summary>
	static readonly string[] ToLavaDeath = { "click Play startGame", "event MainMenu playNext", "event MainMenu disable", "tap", "wait 0.2", "touch drill circle", "touch drill lava", "event char_die_inner gameOverSetup" };

	static Text TextOf(string name) { return Host.Find(name).GetComponent<Text>(); }
	static Transform Driller { get { return GameObject.FindGameObjectWithTag("P1").transform; } }
	/// <summary>
	/// The end menu's setup component, read again on each call from the play's scene.
	/// </summary>
	static EndMenuSetup End(Play play) { return play.scene.refs.EndMenu.GetComponent<EndMenuSetup>(); }

	[Fact]
	public void J12_TheGiftAddsGemsAndSetsTheNextOne() {
		// After game over the gift is opened from the end menu, and the camera is back at y 0 when
		// it shows.
		Play play = Game.Start().Act(ToLavaDeath).Act("click Gift gift", "event EndMenu disable", "wait 3");
		Transform gift = Host.Find("GiftBox").transform;
		Assert.True(gift.gameObject.activeInHierarchy);
		Assert.Equal("gift_appear", gift.GetComponent<Animator>().state);
		Assert.Equal(0, Camera.main.transform.position.y);
		play.Act("tap");
		Assert.Contains("open", gift.GetComponent<Animator>().triggers);
		Assert.True(Host.Find("GiftGemsHolder").activeSelf);
		play.Act("event GiftBox appear 1");
		int reward = PlayerPrefs.GetInt("gems");
		// "event GiftBox appear 1" grants the reward, and the test expects it to land in 1..20
		// gems.
		Assert.InRange(reward, 1, 20);
		Assert.Equal(reward.ToString(), TextOf("GiftGems").text);
		TimeSpan next = DateTime.Parse(PlayerPrefs.GetString("laikas")) - DateTime.UtcNow;
		// laikas holds the next gift time as text. It must lie about 15 + 0.75 × reward minutes
		// ahead, so a reward of 8 gives 21 minutes, rounded to whole minutes.
		Assert.Equal(15 + 0.75 * reward, next.TotalMinutes, 0);
		play.Act("event GiftBox AddCoins", "event GiftBox endMenuAgain");
		Assert.Equal(reward.ToString(), TextOf("Gems").text);
		Assert.Equal(new[] { End(play).nextGift, End(play).share }, End(play).buttons);
		// Only the Minutes part of the span is shown, so 21 min 40 s displays as 21.
		Assert.Equal(next.Minutes + " 分钟", TextOf("Minutes").text);
		play.Act("click Retry restart", "event EndMenu disable", "tap", "wait 2");
		Assert.True(PlayerControl.gameOverIs);
		// After a retry that ends by falling, the gift is not yet due and the next-gift line is
		// not offered, so only share remains.
		Assert.Equal(new[] { End(play).share }, End(play).buttons);
	}

	[Fact]
	public void J12_TheGiftIsDueAMinuteBeforeItsTime() {
		// A gift due in 50 s already counts as due, while one due in 70 s does not. The empty Act
		// only checks that loading raised no errors before laikas is overwritten.
		foreach ((double seconds, bool due) in new[] { (50.0, true), (70.0, false) }) {
			Play play = Game.Start().Act();
			PlayerPrefs.SetString("laikas", DateTime.UtcNow.AddSeconds(seconds).ToString());
			play.Act(ToLavaDeath);
			Assert.Equal(due, End(play).gift.activeSelf);
			Assert.False(End(play).nextGift.activeSelf);
		}
	}

	[Fact]
	public void J13_ThePrizeMachineGivesADriller() {
		Play play = Game.Start().Act();
		PlayerPrefs.SetInt("gems", 250);
		play.Act(ToLavaDeath);
		Assert.Equal(End(play).spin, End(play).buttons[0]);
		// With 250 gems the spin line comes first, and the line after it sits at y -51.
		Assert.Equal(-51, End(play).buttons[1].GetComponent<RectTransform>().anchoredPosition.y);
		play.Act("click Spin spin");
		// A spin costs 200 gems, so 250 leaves 50, and the label follows at once.
		Assert.Equal(50, PlayerPrefs.GetInt("gems"));
		Assert.Equal("50", TextOf("Gems").text);
		play.Act("event EndMenu disable", "wait 3");
		GameObject machine = play.scene.refs.PrizeMachine;
		Assert.True(machine.activeInHierarchy);
		Assert.Equal("prize_machine_appear", machine.GetComponent<Animator>().state);
		SetupPrizeMachine balls = machine.GetComponent<SetupPrizeMachine>();
		Assert.All(balls.balls_machine, b => Assert.Contains(b.sprite, balls.ball_skins));
		play.Act("tap");
		// A tap before the machine reaches its idle state sets no spin trigger; only after the
		// state is forced does the tap spin.
		Assert.DoesNotContain("spin", machine.GetComponent<Animator>().triggers);
		play.Act("state PrizeMachine prize_machine_idle", "tap");
		Assert.Contains("spin", machine.GetComponent<Animator>().triggers);
		play.Act("event PrizeMachine addHero");
		int hero = PlayerPrefs.GetInt("selected") + 1;
		// The hero number is selected + 1 and must lie in 2..29. It is marked owned, shown as the
		// Player, and placed 2.47 below the camera.
		Assert.InRange(hero, 2, 29);
		Assert.Equal(1, PlayerPrefs.GetInt("char" + hero));
		Assert.Equal("char" + hero, GameObject.FindGameObjectWithTag("Player").name);
		Assert.Equal(-2.47f, Driller.position.y - Camera.main.transform.position.y, 3);
		play.Act("event PrizeMachine showText");
		Assert.Equal("新钻工！", Host.Find("PrizeTextLabel").GetComponent<Text>().text);
		play.Act("event char" + hero + " endMenu");
		Assert.True(play.scene.refs.EndMenu.activeSelf);
		// The hero's endMenu event brings the end menu back and removes the Player object.
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
	}

	[Fact]
	public void J13_NoSpinBelowTwoHundredGems() {
		Play play = Game.Start().Act();
		PlayerPrefs.SetInt("gems", 200);
		play.Act(ToLavaDeath);
		// The end menu is laid out with 200 gems, but the count drops to 199 before the click. No
		// gems are spent, no machine shows, and the button stays interactable, so the price is
		// checked at click time.
		PlayerPrefs.SetInt("gems", 199);
		play.Act("click Spin spin", "wait 3");
		Assert.Equal(199, PlayerPrefs.GetInt("gems"));
		Assert.False(play.scene.refs.PrizeMachine.activeInHierarchy);
		Assert.True(End(play).spin.GetComponent<Button>().interactable);
	}

	[Fact]
	public void J13_AddHeroPicksNewDrillersFirstThenByTurns() {
		Play play = Game.Start().Act();
		AddHero add = play.scene.refs.PrizeMachine.GetComponent<AddHero>();
		// Pick marks exactly the given heroes among 2..29 as owned. It then reactivates the
		// machine under an active parent, calls addHero and returns the chosen hero number.
		int Pick(params int[] owned) {
			for (int c = 2; c < 30; c++) PlayerPrefs.SetInt("char" + c, owned.Contains(c) ? 1 : 0);
			play.scene.refs.PrizeMachine.transform.parent.gameObject.SetActive(true);
			play.scene.refs.PrizeMachine.SetActive(false);
			play.scene.refs.PrizeMachine.SetActive(true);
			add.addHero();
			return PlayerPrefs.GetInt("selected") + 1;
		}
		for (int i = 0; i < 10; i++) {
			PlayerPrefs.SetInt("lastLoss", 1);
			// With heroes 2 to 4 owned and lastLoss at 1, ten picks in a row must all be new, and
			// each sets status to 1.
			Assert.DoesNotContain(Pick(2, 3, 4), new[] { 2, 3, 4 });
			Assert.Equal(1, SetupPrizeText.status);
		}
		PlayerPrefs.SetInt("lastLoss", 0);
		Assert.DoesNotContain(Pick(2, 3, 4, 5), new[] { 2, 3, 4, 5 });
		// With lastLoss at 0 the pick must also be new, and it sets lastLoss to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("lastLoss"));
		int owned = 0;
		for (int i = 0; i < 40; i++) {
			PlayerPrefs.SetInt("lastLoss", 1);
			int hero = Pick(2, 3, 4, 5);
			bool old = hero <= 5;
			// With heroes 2 to 5 owned, an owned pick must set both status and lastLoss to 0 and a
			// new pick must set both to 1. Between 10 and 30 of the 40 picks must be owned ones.
			Assert.Equal(old ? 0 : 1, SetupPrizeText.status);
			Assert.Equal(old ? 0 : 1, PlayerPrefs.GetInt("lastLoss"));
			if (old) owned++;
		}
		Assert.InRange(owned, 10, 30);
		// Range(2, 28) owns every hero from 2 to 29, so the pick can only repeat one and status is
		// 0.
		Assert.InRange(Pick(Enumerable.Range(2, 28).ToArray()), 2, 29);
		Assert.Equal(0, SetupPrizeText.status);
	}

	[Fact]
	public void J14_ThePrizeMachineFromTheCharactersMenu() {
		Play play = Game.Start().Act();
		PlayerPrefs.SetInt("gems", 230);
		play.Act("click Characters characters", "event MainMenu playNext", "event CharactersMenu selectValid 0");
		Button spin = Host.Find("SpinSelect").GetComponent<Button>();
		Assert.True(spin.interactable && spin.image.enabled);
		play.Act("click SpinSelect spin");
		// From the characters menu the same 200 is charged, so 230 leaves 30. Both static status
		// fields must be 1, so the return goes to the characters menu.
		Assert.Equal(30, PlayerPrefs.GetInt("gems"));
		Assert.False(spin.image.enabled);
		Assert.Equal(1, Btn_back_more.status);
		Assert.Equal(1, PrizeMachineToMenu.status);
		play.Act("event CharactersMenu menuAppear");
		Assert.False(play.scene.refs.CharactersMenu.activeSelf || play.scene.refs.CharSelect.activeSelf);
		Assert.True(play.scene.refs.PrizeMachine.activeInHierarchy);
		play.Act("state PrizeMachine prize_machine_idle", "tap", "event PrizeMachine addHero");
		play.Act("event char" + (PlayerPrefs.GetInt("selected") + 1) + " endMenu");
		Assert.True(play.scene.refs.CharactersMenu.activeSelf && play.scene.refs.CharSelect.activeSelf);
		Assert.Equal("characters_menu_appear", play.scene.refs.CharactersMenu.GetComponent<Animator>().state);
	}

	[Fact]
	public void J15_TheScrollerKeepsOnlyOwnedDrillers() {
		Play play = Game.Start().Act();
		PlayerPrefs.SetInt("char3", 1);
		play.Act("click Characters characters");
		Assert.Contains("jumpOff", GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().triggers);
		play.Act("event MainMenu playNext", "event MainMenu disable", "event CharactersMenu selectValid 0", "wait 1");
		Transform scroll = play.scene.refs.CharSelect.transform.GetChild(0);
		// Char3 is owned and char2 is not. The owned one is drawn white and the unowned one black;
		// the first entry starts at x 28 with scale 0.7.
		Assert.Equal(28, scroll.localPosition.x);
		Assert.Equal("char1", Scrolling.selected);
		Assert.Equal(0.7f, scroll.GetChild(0).localScale.x);
		Assert.Equal(new Color(1, 1, 1, 1), scroll.GetChild(2).GetComponentInChildren<SpriteRenderer>().color);
		Assert.Equal(new Color(0, 0, 0, 1), scroll.GetChild(1).GetComponentInChildren<SpriteRenderer>().color);
		play.Act("drag -60", "wait 3");
		Assert.Equal("char2", Scrolling.selected);
		// A drag of -60 moves the selection one step to char2 at x about 26 and shrinks the first
		// entry to 0.3.
		Assert.Equal(26, scroll.localPosition.x, 1);
		Assert.Equal(0.3f, scroll.GetChild(0).localScale.x);
		play.Act("click BackChars back chars", "event CharactersMenu menuAppear");
		// Leaving while the unowned char2 is selected keeps the saved selection at 0, which is
		// char1.
		Assert.Equal(0, PlayerPrefs.GetInt("selected"));
		Assert.True(play.scene.refs.MainMenu.activeSelf);
		play.Act("click Characters characters", "event MainMenu playNext", "event MainMenu disable", "event CharactersMenu selectValid 0", "wait 0.1", "drag -120", "wait 3");
		Assert.Equal("char3", Scrolling.selected);
		play.Act("click BackChars back chars");
		// Selecting the owned char3 with a -120 drag is saved as 2, one less than its number, and
		// char3 becomes the Player.
		Assert.Equal(2, PlayerPrefs.GetInt("selected"));
		Assert.Equal("char3", GameObject.FindGameObjectWithTag("Player").name);
		Assert.Equal("char1_on_screen", GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().state);
	}

	[Fact]
	public void J15_CharactersFromTheEndMenuGoBackToIt() {
		Play play = Game.Start().Act(ToLavaDeath).Act("click CharactersEnd characters", "event EndMenu disable", "wait 3");
		Assert.Equal("charsFast", CameraTeleport.playNext);
		Assert.True(play.scene.refs.CharactersMenu.activeSelf && play.scene.refs.CharSelect.activeSelf);
		play.Act("click BackChars back chars");
		// Opened from the end menu, the characters menu sets CameraTeleport.playNext to
		// "charsFast" and Btn_back_more.status to 5, so going back returns to the end menu.
		Assert.Equal(5, Btn_back_more.status);
		play.Act("event CharactersMenu menuAppear");
		Assert.True(play.scene.refs.EndMenu.activeSelf);
		Assert.Equal("end_menu_appear", play.scene.refs.EndMenu.GetComponent<Animator>().state);
	}

	[Fact]
	public void J16_TheMoreAndTutorialMenusGoBackAndForth() {
		Play play = Game.Start().Act("click More moremenu", "event MainMenu playNext");
		Refs refs = play.scene.refs;
		Assert.True(refs.MoreMenu.activeSelf && refs.GemsMenu.activeSelf && !refs.MainMenu.activeSelf);
		play.Act("click BackMore back more");
		// Going back from the more menu first plays the gems menu's disappear animation, and the
		// main menu then gets the "app" trigger.
		Assert.Equal("gems_menu_disappear", refs.GemsMenu.GetComponent<Animator>().state);
		play.Act("event MoreMenu menuAppear");
		Assert.True(refs.MainMenu.activeSelf && !refs.MoreMenu.activeSelf);
		Assert.Contains("app", refs.MainMenu.GetComponent<Animator>().triggers);
		play.Act("event GemsMenu checkApp");
		Assert.Equal("gems_menu_appear", refs.GemsMenu.GetComponent<Animator>().state);
		play.Act("click More moremenu", "event MainMenu playNext", "click Tutorial back tutorial", "event MoreMenu menuAppear");
		Assert.True(refs.TutorialMenu.activeSelf && !refs.MoreMenu.activeSelf);
		// From the tutorial menu, checkDis hides the gems menu, and going back from the tutorial
		// returns to the more menu.
		play.Act("event GemsMenu checkDis");
		Assert.Equal("gems_menu_disappear", refs.GemsMenu.GetComponent<Animator>().state);
		play.Act("click BackTutorial back_tutorial", "event TutorialMenu playNext");
		Assert.True(refs.MoreMenu.activeSelf && !refs.TutorialMenu.activeSelf);
	}
}
