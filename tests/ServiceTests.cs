// Rewards, purchases, sharing, links and Play Games, through the services' stand-ins (jobs J17 to J23).
using System;
using System.IO;
using System.Linq;
using Heyzap;
using Prime31;
using StandIn;
using StbImageSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests {
	static readonly string[] ToPlay = { "click Play startGame", "event MainMenu playNext", "event MainMenu disable" };
	/// <summary>
	/// Plays, drills into the lava and runs the game-over setup, which leaves the end menu on
	/// screen.
	/// </summary>
	static readonly string[] ToLavaDeath = ToPlay.Concat(new[] { "tap", "wait 0.2", "touch drill circle", "touch drill lava", "event char_die_inner gameOverSetup" }).ToArray();
	/// <summary>
	/// Opens the More menu and finishes its entrance.
	/// </summary>
	static readonly string[] ToMore = { "click More moremenu", "event MainMenu playNext" };

	static Text TextOf(string name) { return Host.Find(name).GetComponent<Text>(); }
	/// <summary>
	/// Reads the source at index 35, whose mute state shows whether play resumed normally after a
	/// video.
	/// </summary>
	static AudioSource Music { get { return Sounds.manager.GetComponents<AudioSource>()[35]; } }

	[Fact]
	public void J17_AVideoFromTheEndMenuGivesTwentyGems() {
		// Runs twice: once with the rewarded video watched to the end, and once stopped early.
		foreach (bool watched in new[] { true, false }) {
			Play play = Game.Start().Act(ToPlay).Act("tap", "wait 2");
			// The first run plus four retries makes five runs. AdsManager.skaitliukas must count
			// all five before the free-gems line shows its text.
			for (int round = 2; round <= 5; round++) play.Act("click Retry restart", "event EndMenu disable", "wait 3", "tap", "wait 2");
			Assert.Equal(5, AdsManager.skaitliukas);
			Assert.Equal("免费 20 宝石", TextOf("FreeGemsText").text);
			Host.VideosWatched = watched;
			play.Act("click FreeGems freeGems");
			// Clicking free gems resets the counter to 0 either way. Gems and the reward panel
			// come only with a finished video, while time scale and sound are always restored.
			Assert.Equal(0, AdsManager.skaitliukas);
			Assert.True(play.scene.refs.EndMenu.activeSelf && play.scene.refs.gemsUpdate.activeSelf);
			Assert.Equal(watched ? 20 : 0, PlayerPrefs.GetInt("gems"));
			Assert.Equal(watched, play.scene.refs.Reward.activeSelf);
			Assert.Equal(1, Time.timeScale);
			Assert.False(Music.mute || FadeLavaSound.manager.GetComponent<AudioSource>().mute);
		}
	}

	[Fact]
	public void J17_AVideoFromTheMoreMenuWhileOneIsThere() {
		Play play = Game.Start().Act(ToMore);
		Button button = Host.Find("FreeGemsMore").GetComponent<Button>();
		Assert.True(button.interactable);
		// The first video from the More menu adds 20 gems, updates the gems text and plays the
		// menu's add-coins animation.
		play.Act("click FreeGemsMore freeGems");
		Assert.Equal(20, PlayerPrefs.GetInt("gems"));
		Assert.Equal("20", TextOf("Gems").text);
		Assert.Equal("gems_menu_addcoins", play.scene.refs.GemsMenu.GetComponent<Animator>().state);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Music.mute);
		Assert.True(button.interactable);
		// An unfinished video adds nothing, but gemsUpdate is shown and the button stays usable.
		Host.VideosWatched = false;
		play.Act("click FreeGemsMore freeGems");
		Assert.Equal(20, PlayerPrefs.GetInt("gems"));
		Assert.True(play.scene.refs.gemsUpdate.activeSelf);
		Assert.True(button.interactable);

		// Calling the video API directly in a fresh game also pays 20 gems and shows the reward
		// panel. An unfinished one is only logged.
		play = Game.Start();
		HZInterstitialAd.Fetch();
		HZIncentivizedAd.Show();
		Assert.Equal(20, PlayerPrefs.GetInt("gems"));
		Assert.True(play.scene.refs.Reward.activeSelf);
		Host.VideosWatched = false;
		HZIncentivizedAd.Show();
		Assert.Contains("[Heyzap] rewarded video shown, not watched to the end", Host.Calls);
		Assert.Equal(20, PlayerPrefs.GetInt("gems"));
		// After an empty display listener is set and a video is shown, the More menu's button is
		// left non-interactable and a click on it is refused.
		HZIncentivizedAd.SetDisplayListener(delegate { });
		HZIncentivizedAd.Show();
		play.Act("event EndMenu disable").Act(ToMore);
		Assert.False(Host.Find("FreeGemsMore").GetComponent<Button>().interactable);
		Assert.Equal("FreeGemsMore is not interactable", play.Do("click FreeGemsMore freeGems"));
	}

	[Fact]
	public void J18_RewardAdsBuyGemsFiveTimesADay() {
		Play play = Game.Start().Act(ToMore);
		// Each free gems1 purchase adds 100, so five of them make 500 and show the reward panel.
		for (int i = 1; i <= 5; i++) play.Act("click BuyGems buyInApp gems1");
		Assert.Equal(500, PlayerPrefs.GetInt("gems"));
		Assert.True(play.scene.refs.Reward.activeSelf);
		// A sixth gems1 purchase that day is refused with a toast. A gems2 purchase still adds
		// 100.
		play.Act("show", "click BuyGems buyInApp gems1");
		Assert.Equal(500, PlayerPrefs.GetInt("gems"));
		Assert.Equal("[Toast] 今日免费次数已用完！", Host.Calls.Last());
		play.Act("click BuyGems buyInApp gems2");
		Assert.Equal(600, PlayerPrefs.GetInt("gems"));
		// Storing yesterday's day number as the last purchase day resets the daily allowance, so
		// gems1 works again.
		PlayerPrefs.SetInt("buy_day_gems1", DateTime.Now.AddDays(-1).Day);
		play.Act("click BuyGems buyInApp gems1");
		Assert.Equal(700, PlayerPrefs.GetInt("gems"));
		Assert.Equal(4, PlayerPrefs.GetInt("buy_times_gems1"));
	}

	[Fact]
	public void J19_OwnedPurchasesAreConsumedOrRemoveAds() {
		Play play = Game.Start();
		// With nothing owned at start, five products are registered, no gems are given, the banner
		// shows and nothing is consumed.
		Assert.Equal(5, AdsManager.skus.Count);
		Assert.Equal(0, PlayerPrefs.GetInt("gems"));
		Assert.True(HZBannerAd.shown);
		Assert.DoesNotContain(Host.Calls, c => c.StartsWith("[Billing] consume"));

		string[] products = { "gems1", "gems2", "gems3", "gems4", "noads" };
		// When all five products are already owned, the four gem packs are consumed for
		// 100+220+500+1200 = 2020 gems. The no-ads product is kept, stores ads = 1 and hides the
		// banner.
		play = Game.Start(1, scene => { foreach (string p in products) GoogleIAB.GiveOwnedPurchaseForTest("com.telbetor.drillup." + p); });
		Assert.Equal(100 + 220 + 500 + 1200, PlayerPrefs.GetInt("gems"));
		Assert.True(play.scene.refs.Reward.activeSelf);
		Assert.Contains("[Flurry] In-app successful {In-app: 1200 gems}", Host.Calls);
		Assert.DoesNotContain("[Billing] consume com.telbetor.drillup.noads", Host.Calls);
		Assert.Equal(1, PlayerPrefs.GetInt("ads"));
		Assert.False(HZBannerAd.shown);
	}

	[Fact]
	public void J20_RestoreOnlyReportsTheTap() {
		Play play = Game.Start().Act(ToMore);
		// Restore only logs the button event and plays the click one-shot on source 0.
		int clicks = Sounds.manager.GetComponents<AudioSource>()[0].oneShots;
		play.Act("click Restore restore");
		Assert.Equal("[Flurry] Button pressed {Button: Restore purchases}", Host.Calls.Last());
		Assert.Equal(clicks + 1, Sounds.manager.GetComponents<AudioSource>()[0].oneShots);
	}

	[Fact]
	public void J21_ShareDrawsTheScoreAndSendsIt() {
		Play play = Game.Start().Act(ToLavaDeath);
		CombinePicture picture = Host.Find("Share").GetComponent<CombinePicture>();
		// Paints columns fromX up to, but not including, toX (clamped to the texture width) on
		// every row.
		void Fill(Texture2D t, Color c, int fromX = 0, int toX = int.MaxValue) {
			for (int y = 0; y < t.height; y++)
				for (int x = fromX; x < Math.Min(toX, t.width); x++) t.SetPixel(x, y, c);
		}
		// Each source texture gets its own colour so its place in the image can be found. The
		// numbers strip is split into yellow for columns 57 to 113 and cyan from 114 on.
		Fill(picture.backgrounds[0], new Color(1, 0, 0, 1));
		Fill(picture.drillers[0], new Color(0, 1, 0, 1));
		Fill(picture.ss_logo, new Color(0, 0, 1, 1));
		Fill(picture.score, new Color(1, 1, 1, 1));
		Fill(picture.numbers, new Color(1, 1, 0, 1), 57, 114);
		Fill(picture.numbers, new Color(0, 1, 1, 1), 114);
		play.Act("click Share shareScore");
		ImageResult png = ImageResult.FromMemory(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "DrillUp.png")), ColorComponents.RedGreenBlueAlpha);
		string Pixel(int x, int y) {
			// The decoded PNG stores rows top-down, so y is counted from the bottom by flipping
			// it. In a 720×360 image, pixel (0, 0) starts at byte (359 × 720) × 4 = 1,033,920.
			int i = ((png.Height - 1 - y) * png.Width + x) * 4;
			return string.Join(",", png.Data.Skip(i).Take(4));
		}
		Assert.Equal((720, 360), (png.Width, png.Height));
		Assert.Equal("255,0,0,255", Pixel(400, 20));
		Assert.Equal("0,255,0,255", Pixel(86, 69));
		Assert.Equal("0,0,255,255", Pixel(5, 5));
		Assert.Equal("255,255,255,255", Pixel(600, 250));
		// Around (530, 130) only the yellow slice of the numbers strip appears. The red points
		// beside and above it show nothing else of the strip was copied there.
		Assert.Equal("255,255,0,255", Pixel(530, 130));
		Assert.Equal("255,0,0,255", Pixel(480, 130));
		Assert.Equal("255,0,0,255", Pixel(564, 130));
		Assert.Equal("255,0,0,255", Pixel(530, 169));
		Assert.Equal("255,0,0,255", Pixel(711, 250));

		AndroidJavaObject chooser = AndroidJavaObject.startedActivities.Single();
		Assert.Equal("SHARE!", chooser.args[1]);
		var intent = (AndroidJavaObject)chooser.args[0];
		Assert.Contains(intent.calls, c => c.method == "putExtra" && (string)c.args[0] == "EXTRA_TEXT"
			&& (string)c.args[1] == "我在Drill Up中得了1分！ market://details?id=com.telbetor.drillup ");
		var picturePath = (AndroidJavaObject)intent.calls.Single(c => c.method == "putExtra" && (string)c.args[0] == "EXTRA_STREAM").args[1];
		Assert.Equal("file://" + Path.Combine(Application.persistentDataPath, "DrillUp.png"), picturePath.args[0]);
	}

	[Fact]
	public void J22_LinksOpenTheAppThenTheWebUnlessTheAppOpened() {
		// With no pause after the Facebook click, the web address follows 1.1 s later. The Twitter
		// click is followed by a pause, so only its app link is opened.
		Play play = Game.Start().Act(ToLavaDeath).Act("show", "click FacebookEnd fb", "wait 1.1", "click TwitterEnd tw", "event TwitterEnd OnApplicationPause", "wait 1.1");
		Assert.Equal(new[] { "[OpenURL] fb://profile/000000000000000", "[OpenURL] https://www.facebook.com/telbetorgames?fref=ts", "[OpenURL] twitter://user?screen_name=examplestudio" },
			Host.Calls.Where(c => c.StartsWith("[OpenURL]")));
		// Here the roles swap: Facebook pauses and gets no web fallback, while Twitter does not
		// pause and falls back. YouTube, rate and more games open one address each.
		play = Game.Start().Act(ToMore).Act("show", "click FacebookMore fb", "event FacebookMore OnApplicationPause", "wait 1.1",
			"click TwitterMore tw", "wait 1.1", "click YouTube you", "click Rate rate", "click MoreGames more");
		Assert.Equal(new[] { "[OpenURL] fb://profile/000000000000000", "[OpenURL] twitter://user?screen_name=examplestudio", "[OpenURL] https://twitter.com/examplestudio",
			"[OpenURL] https://www.youtube.com/user/melnotro", "[OpenURL] market://details?id=com.telbetor.drillup", "[OpenURL] market://search?q=pub:UAB Seltenix" },
			Host.Calls.Where(c => c.StartsWith("[OpenURL]")));
	}

	[Fact]
	public void J23_LeaderboardAndAchievementsWhenSignedIn() {
		// Once signed in, both buttons record their Play Games calls.
		Game.Start().Act("show", "click Leaderboard leaderboard", "click Achievements achievements");
		Assert.Contains("[PlayGames] leaderboards shown", Host.Calls);
		Assert.Contains("[PlayGames] achievements shown", Host.Calls);
	}
}
