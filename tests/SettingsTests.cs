// Mute, pause, the language, and the helpers that animation clips call (jobs J24 to J27).
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests {
	static readonly string[] ToPlay = { "click Play startGame", "event MainMenu playNext", "event MainMenu disable" };

	static AudioSource Sound(int index) { return Sounds.manager.GetComponents<AudioSource>()[index]; }
	static AudioSource LavaSound { get { return FadeLavaSound.manager.GetComponent<AudioSource>(); } }

	[Fact]
	public void J24_MuteSilencesTheGameUntilItIsTurnedOff() {
		// Mute stores 1, stops the source at index 35, disables the lava sound and shows the
		// muteOn sprite. While muted, button clicks play no one-shot on source 0.
		Play play = Game.Start().Act("click Mute toggleMute");
		Btn_mute mute = Host.Find("Mute").GetComponent<Btn_mute>();
		Assert.Equal(1, PlayerPrefs.GetInt("mute"));
		Assert.False(Sound(35).isPlaying || LavaSound.enabled);
		Assert.Same(mute.muteOn, mute.GetComponent<Image>().sprite);
		int clicks = Sound(0).oneShots;
		play.Act("click Leaderboard leaderboard");
		Assert.Equal(clicks, Sound(0).oneShots);
		// Play.Start begins again with the stored preference, so the game starts silent. A second
		// toggle stores 0 and brings the sound and the muteOff sprite back.
		play = Play.Start();
		Assert.False(Sound(35).isPlaying);
		play.Act("click Mute toggleMute");
		Assert.Equal(0, PlayerPrefs.GetInt("mute"));
		Assert.True(Sound(35).isPlaying && LavaSound.enabled);
		Assert.Same(Host.Find("Mute").GetComponent<Btn_mute>().muteOff, Host.Find("Mute").GetComponent<Image>().sprite);
	}

	[Fact]
	public void J25_BeforeTheFirstTapPauseGoesBackToTheMenu() {
		// Pausing before the first tap returns to the main menu, hides the gems menu and disables
		// the driller's control.
		Play play = Game.Start().Act(ToPlay).Act("click Pause pauseGame");
		Refs refs = play.scene.refs;
		Assert.True(refs.MainMenu.activeSelf && !refs.InGameMenu.activeSelf);
		Assert.Equal("mainmenu_anim2", refs.MainMenu.GetComponent<Animator>().state);
		Assert.Equal("gems_menu_disappear", refs.GemsMenu.GetComponent<Animator>().state);
		Assert.False(GameObject.FindGameObjectWithTag("P1").GetComponent<PlayerControl>().enabled);
		play.Act("click Play startGame");
		// Starting again raises AdsManager.skaitliukas to 2.
		Assert.Equal(2, AdsManager.skaitliukas);
	}

	[Fact]
	public void J25_PauseStopsTimeAndSoundsUntilUnpaused() {
		// A PauseGame sent before the first tap does not stop time, so time scale is still 1 after
		// play begins.
		Play play = Game.Start().Act(ToPlay).Act("event AdsManager PauseGame background", "tap", "wait 0.2", "touch drill circle");
		Assert.Equal(1, Time.timeScale);
		// Starts the source at index 38 so the pause can be seen pausing it.
		Sound(38).Play();
		play.Act("event AdsManager PauseGame background");
		// The pause stops time, pauses that source, mutes the source at index 35, disables the
		// lava sound, plays one one-shot on 36 and shows the pause panel.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Sound(38).paused && Sound(35).mute && !LavaSound.enabled);
		Assert.Equal(1, Sound(36).oneShots);
		Assert.True(Host.Find("Panel").activeSelf && Host.Find("Unpause").activeSelf && !Host.Find("Pause").activeSelf);
		Vector3 driller = GameObject.FindGameObjectWithTag("P1").transform.position;
		// While paused, a tap and a second of waiting leave the driller exactly where it was.
		play.Act("tap", "wait 1");
		Assert.Equal(driller.ToString(), GameObject.FindGameObjectWithTag("P1").transform.position.ToString());
		// Unpause undoes each of these steps and plays one one-shot on source 37. The Pause button
		// can then stop time again.
		play.Act("click Unpause unpauseGame");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Sound(38).isPlaying && !Sound(35).mute && LavaSound.enabled);
		Assert.Equal(1, Sound(37).oneShots);
		Assert.True(!Host.Find("Panel").activeSelf && !Host.Find("Unpause").activeSelf && Host.Find("Pause").activeSelf);
		play.Act("click Pause pauseGame");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void J26_TheChineseTextsAndFontsAreSet() {
		Game.Start();
		Localizations l = Localizations.manager.GetComponent<Localizations>();
		// Language 2 is held both in the static field and in the stored preferences.
		Assert.Equal(2, Localizations.lang);
		Assert.Equal(2, PlayerPrefs.GetInt("lang"));
		// Pairs each text with its index in the Chinese table. bestScore and bestScore1 share
		// index 12, and the two tap-to-jump texts share 13.
		var shown = new[] { (l.store, 0), (l.score, 2), (l.getGift, 4), (l.winDrillers, 5), (l.shareScore, 6), (l.nextGift, 7),
			(l.bestScore, 12), (l.bestScore1, 12), (l.tapToJumpTutorial, 13), (l.tapToJumpGame, 13), (l.collectGems, 14), (l.dontTouchLava, 15) };
		Assert.All(shown, s => Assert.Equal(l.chinese[s.Item2], s.Item1.text));
		// These texts plus freeGems, minutes and tryAgain all use the Chinese font.
		Assert.All(shown.Select(s => s.Item1).Concat(new[] { l.freeGems, l.minutes, l.tryAgain }), t => Assert.Same(l.fontChinese, t.font));
		Assert.Equal(1, l.collectGems.lineSpacing);
	}

	[Fact]
	public void J27_SoundHelpersPlayTheirSources() {
		Play play = Game.Start();
		play.scene.refs.GemsMenu.SetActive(true);
		// On the gems menu, playSound N plays one one-shot on source N, playSoundPitch sets a
		// pitch within 1 ± 0.05, and playMusic starts the source.
		play.Act("event GemsMenu playSound 5", "event GemsMenu playSoundPitch 6", "event GemsMenu playMusic 38");
		Assert.Equal(1, Sound(5).oneShots);
		Assert.InRange(Sound(6).pitch, 0.95f, 1.05f);
		Assert.True(Sound(38).isPlaying);
		AudioSource[] menu = MenuSounds.manager.GetComponents<AudioSource>();
		// The main menu's helpers count from 1, so playSound 1 reaches menu[0].
		play.Act("event MainMenu playSound 1");
		Assert.Equal(1, menu[0].oneShots);
		play.Act("event MainMenu playSoundPitch 2", "event MainMenu playMusic 3");
		Assert.InRange(menu[1].pitch, 0.95f, 1.05f);
		Assert.True(menu[1].oneShots == 1 && menu[2].isPlaying);

		play.scene.refs.Gifts.SetActive(true);
		AudioSource[] gift = Host.Find("GiftBox").GetComponents<AudioSource>();
		// The gift box's helpers use the index as given and set a pitch within 1 ± 0.1.
		play.Act("event GiftBox playSound 1", "event GiftBox playSoundPitch 0", "event GiftBox playMusic 1");
		Assert.True(gift[1].oneShots == 1 && gift[1].isPlaying && gift[0].oneShots == 1);
		Assert.InRange(gift[0].pitch, 0.9f, 1.1f);
		gift[0].pitch = 1;
		// The gem's events reach the gift box's sources: gift[0] now has three one-shots and a new
		// pitch.
		play.Act("event gift_gem playSound 0", "event gift_gem playSoundPitch 0", "event gift_gem playMusic 0");
		Assert.Equal(3, gift[0].oneShots);
		Assert.NotEqual(1, gift[0].pitch);
		Assert.True(gift[0].isPlaying);
	}

	[Fact]
	public void J27_EndMenuLinesPopInTurn() {
		Play play = Game.Start().Act(ToPlay).Act("tap", "wait 0.2", "touch drill circle", "touch drill lava", "event char_die_inner gameOverSetup");
		EndMenuSetup end = play.scene.refs.EndMenu.GetComponent<EndMenuSetup>();
		// checkPop starts the share line appearing, while on the gift line it sets that line
		// active.
		play.Act("event Share checkPop");
		Assert.Equal("end_line_appear", end.share.GetComponent<Animator>().state);
		play.Act("event Gift checkPop");
		Assert.Equal("end_line_active", end.gift.GetComponent<Animator>().state);
		// playNextPop from the gift line sets animNr to 1 and makes the share line active. From
		// the share line it sets animNr back to 0 and activates the gift line, so the two lines
		// take turns.
		play.Act("event Gift playNextPop");
		Assert.Equal(1, EndMenuSetup.animNr);
		Assert.Equal("end_line_active", end.share.GetComponent<Animator>().state);
		end.gift.GetComponent<Animator>().Play("end_line_appear");
		play.Act("event Share playNextPop");
		Assert.Equal(0, EndMenuSetup.animNr);
		Assert.Equal("end_line_active", end.gift.GetComponent<Animator>().state);
	}

	[Fact]
	public void J27_HelpersShowHideAndRemove() {
		Play play = Game.Start().Act("wait 1.1");
		Refs refs = play.scene.refs;
		// controlAdd raises FadeLavaSound.skaitliukas and controlRemove lowers it, so two adds and
		// one remove leave 1.
		play.Act("event bubble controlAdd", "event bubble controlAdd", "event bubble controlRemove");
		Assert.Equal(1, FadeLavaSound.skaitliukas);
		GameObject bubble = Host.Find("lava_bubble(Clone)");
		play.Act("event bubble destroy");
		Assert.True(bubble == null);
		GameObject bone = Host.Find("bone(Clone)");
		play.Act("event bone(Clone) destroy");
		Assert.True(bone == null);
		refs.Gifts.SetActive(true);
		play.Act("event GiftBox disableParent");
		Assert.False(refs.Gifts.activeSelf);
		// showText only shows PrizeText once the prize machine and its parent are active.
		refs.PrizeMachine.transform.parent.gameObject.SetActive(true);
		refs.PrizeMachine.SetActive(true);
		play.Act("event PrizeMachine showText");
		Assert.True(Host.Find("PrizeText").activeSelf);

		// selectValid 0 keeps the character selection shown, and selectValid 1 hides it.
		play.Act("click Characters characters", "event MainMenu playNext", "event CharactersMenu selectValid 0");
		Assert.True(refs.CharSelect.activeSelf);
		play.Act("event CharactersMenu selectValid 1");
		Assert.False(refs.CharSelect.activeSelf);

		// With showOldGems set, renewGemsNow writes the stored gem count, 7, into gemsUpdate and
		// plays the add-coins animation.
		PlayerPrefs.SetInt("gems", 7);
		GemsUpdate.showOldGems = true;
		refs.Reward.SetActive(true);
		play.Act("event Reward renewGemsNow");
		Assert.Equal("7", refs.gemsUpdate.GetComponent<Text>().text);
		Assert.Equal("gems_menu_addcoins", refs.GemsMenu.GetComponent<Animator>().state);
		play.Act("event MainMenu disable");
		Assert.False(refs.MainMenu.activeSelf);
	}

	[Fact]
	public void J27_PlayNextFinishesWhatTheEndMenuStarted() {
		Play play = Game.Start().Act(ToPlay).Act("tap", "wait 0.2", "touch drill circle", "touch drill lava", "event char_die_inner gameOverSetup", "click Retry restart");
		Animator end = play.scene.refs.EndMenu.GetComponent<Animator>();
		// Retry leaves the restart trigger set on the end menu, and its next event clears it.
		Assert.Contains("restart", end.triggers);
		play.Act("event EndMenu next");
		Assert.DoesNotContain("restart", end.triggers);
	}
}
