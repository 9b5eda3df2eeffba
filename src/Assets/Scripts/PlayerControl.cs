/*
 * Drives the player in a tap-to-jump game. A tap detaches the player and moves it upward every
 * frame; leaving the camera's side or top bounds ends the run. gameOver records the score, unlocks
 * achievements, handles ad counters and slows every timed system to 0.1. It also disables this
 * component, the colliders and the hit scripts, so Update stops. The restart methods put the
 * shared static speeds, flags and score back to their starting values, and three of the four also
 * destroy spawned circles, gems and rocks. Start must run before Update, because Update uses the
 * camera components cached there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Turns on the character chosen by the "selected" preference, which indexes the children of
    /// the first child. With no saved preference GetInt returns 0, so the first character shows.
    /// </summary>
    private void Awake()
    {
        this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).gameObject.SetActive(true);
    }

    private void Start()
    {
        // Both menus come from the scene object tagged "Refs"; without that object or its Refs
        // component these lookups throw.
        this.EndMenu = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().EndMenu;
        this.InGameMenu = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().InGameMenu;
        // Cached once so Update can switch camera following on at the first tap without searching
        // for it each frame.
        this.cameraMovement = Camera.main.GetComponent<CameraMovement>();
        this.offsetChange = Camera.main.GetComponentInChildren<OffsetChange>();
    }

    /// <summary>
    /// Resets the run in place without clearing spawned circles, gems or rocks. It moves the player
    /// back to (0, -2.47) and replays the in-game menu intro.
    /// </summary>
    public void RestartWithout()
    {
        // Same values as the static field initialisers below, restored because gameOver lowers the
        // timing values.
        PlayerControl.minCircleSize = 0.3f;
        PlayerControl.maxCircleSpeed = 130f;
        // initialSpeedScale is captured by Refs.Awake, so this returns speedScale to its
        // scene-start value, 2 by default.
        Refs.speedScale = Refs.initialSpeedScale;
        ExplosionFxMovementLeftSide.scaleTime = 1f;
        ExplosionFxMovementRightSide.scaleTime = 1f;
        // These read speedScale after it was restored on the line above, so they get the starting
        // speed rather than the 0.1 left by gameOver.
        SetupMultiple.scaleTime = Refs.speedScale;
        SetupOneFixed.scaleTime = Refs.speedScale;
        CameraMovement.scaleTime = CameraMovement.initialScaleTime;
        CircleOnLineStart.scaleTime = Refs.speedScale;
        CircleStart.scaleTime = Refs.speedScale;
        RockMovement.scaleTime = 1f;
        ThrowRocks.scaleTime = 1f;
        // Clearing trigger stops the upward movement in Update until the next tap.
        HitTrigger.hit = false;
        PlayerControl.trigger = false;
        Refs.score = 0;
        this.transform.position = new Vector3(0f, -2.47f, 0f);
        this.transform.rotation = Quaternion.identity;
        // All characters are hidden first so only the selected one shows, even if the selection
        // changed since the last run.
        for (int i = 0; i < this.transform.GetChild(0).transform.childCount; i++)
        {
            this.transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
        }
        this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).gameObject.SetActive(true);
        // Restarts the jump clip from time 0 on every layer, resetting the pose.
        this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetComponent<Animator>().Play("char1_jump", -1, 0f);
        // The body goes to order 24 and the first part under the second child to 25. gameOverLava
        // raises these to 47 and 48, so they are lowered back here.
        this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 24;
        this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetChild(1).GetChild(0)
            .GetComponent<SpriteRenderer>()
            .sortingOrder = 25;
        // Only characters whose second child has more than one child get orders for two extra
        // parts. The branch assumes such a character has at least three of them.
        if (this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetChild(1).childCount > 1)
        {
            this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetChild(1)
                .GetChild(1)
                .GetComponent<SpriteRenderer>()
                .sortingOrder = 23;
            this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetChild(1)
                .GetChild(2)
                .GetComponent<SpriteRenderer>()
                .sortingOrder = 23;
        }
        // gameOver and gameOverLava disable hit detection, gem collection and the colliders; they
        // are turned back on here.
        this.transform.GetComponentInChildren<HitTrigger>().enabled = true;
        this.transform.GetComponentInChildren<GemCollect>().enabled = true;
        foreach (PolygonCollider2D collider in this.transform.GetComponentsInChildren<PolygonCollider2D>())
        {
            collider.enabled = true;
        }
        // Camera following stays off until Update re-enables it on the first tap.
        Camera.main.GetComponent<CameraMovement>().enabled = false;
        this.InGameMenu.GetComponent<Animator>().Play("in_game_menu_appear", -1, 0f);
        PlayerControl.gameOverIs = false;
    }

    /// <summary>
    /// Full restart back to the tutorial, resetting the same shared state as RestartWithout. It
    /// also destroys all circles tracked by SpawnCircles plus every object tagged Gem or Rock, then
    /// reinitialises the spawner.
    /// </summary>
    public void RestartEnd()
    {
        PlayerControl.minCircleSize = 0.3f;
        PlayerControl.maxCircleSpeed = 130f;
        Refs.speedScale = Refs.initialSpeedScale;
        ExplosionFxMovementLeftSide.scaleTime = 1f;
        ExplosionFxMovementRightSide.scaleTime = 1f;
        SetupMultiple.scaleTime = Refs.speedScale;
        SetupOneFixed.scaleTime = Refs.speedScale;
        CameraMovement.scaleTime = CameraMovement.initialScaleTime;
        CircleStart.scaleTime = Refs.speedScale;
        CircleOnLineStart.scaleTime = Refs.speedScale;
        RockMovement.scaleTime = 1f;
        ThrowRocks.scaleTime = 1f;
        HitTrigger.hit = false;
        PlayerControl.trigger = false;
        Refs.score = 0;
        this.transform.position = new Vector3(0f, -2.47f, 0f);
        this.transform.rotation = Quaternion.identity;
        this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetComponent<Animator>().Play("char1_jump", -1, 0f);
        this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetChild(0).GetComponent<SpriteRenderer>()
            .sortingOrder = 24;
        this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetChild(1).GetChild(0)
            .GetComponent<SpriteRenderer>()
            .sortingOrder = 25;
        if (this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetChild(1).childCount > 1)
        {
            this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetChild(1)
                .GetChild(1)
                .GetComponent<SpriteRenderer>()
                .sortingOrder = 23;
            this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetChild(1)
                .GetChild(2)
                .GetComponent<SpriteRenderer>()
                .sortingOrder = 23;
        }
        Camera.main.GetComponent<CameraMovement>().enabled = false;
        foreach (GameObject circle in GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().circles)
        {
            UnityEngine.Object.Destroy(circle);
        }
        foreach (GameObject gem in GameObject.FindGameObjectsWithTag("Gem"))
        {
            UnityEngine.Object.Destroy(gem);
        }
        foreach (GameObject rock in GameObject.FindGameObjectsWithTag("Rock"))
        {
            UnityEngine.Object.Destroy(rock);
        }
        // The list is emptied before Init, so the spawner does not start with entries pointing at
        // destroyed circles.
        GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().circles.Clear();
        // The tutorial shows again; Update hides it on the first tap of the new run, because the
        // score is 0 then.
        this.tutorial.SetActive(true);
        this.tutorial_text.SetActive(true);
        GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().Init();
        PlayerControl.gameOverIs = false;
        foreach (PolygonCollider2D collider in this.transform.GetComponentsInChildren<PolygonCollider2D>())
        {
            collider.enabled = true;
        }
        this.transform.GetComponentInChildren<GemCollect>().enabled = true;
        this.transform.GetComponentInChildren<HitTrigger>().enabled = true;
    }

    /// <summary>
    /// Resets speeds and spawned objects but leaves Refs.score, HitTrigger.hit, trigger,
    /// gameOverIs, the player's position and the menus as they are, so those carry over.
    /// </summary>
    public void RestartGift()
    {
        foreach (PolygonCollider2D collider in this.transform.GetComponentsInChildren<PolygonCollider2D>())
        {
            collider.enabled = true;
        }
        this.transform.GetComponentInChildren<GemCollect>().enabled = true;
        this.transform.GetComponentInChildren<HitTrigger>().enabled = true;
        PlayerControl.minCircleSize = 0.3f;
        PlayerControl.maxCircleSpeed = 130f;
        Refs.speedScale = Refs.initialSpeedScale;
        ExplosionFxMovementLeftSide.scaleTime = 1f;
        ExplosionFxMovementRightSide.scaleTime = 1f;
        SetupMultiple.scaleTime = Refs.speedScale;
        SetupOneFixed.scaleTime = Refs.speedScale;
        CameraMovement.scaleTime = CameraMovement.initialScaleTime;
        CircleStart.scaleTime = Refs.speedScale;
        CircleOnLineStart.scaleTime = Refs.speedScale;
        RockMovement.scaleTime = 1f;
        ThrowRocks.scaleTime = 1f;
        Camera.main.GetComponent<CameraMovement>().enabled = false;
        foreach (GameObject circle in GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().circles)
        {
            UnityEngine.Object.Destroy(circle);
        }
        foreach (GameObject gem in GameObject.FindGameObjectsWithTag("Gem"))
        {
            UnityEngine.Object.Destroy(gem);
        }
        foreach (GameObject rock in GameObject.FindGameObjectsWithTag("Rock"))
        {
            UnityEngine.Object.Destroy(rock);
        }
        GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().circles.Clear();
        GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().Init();
    }

    /// <summary>
    /// Restart that also shows the score HUD and snaps the camera back to (0, 0, -10) with
    /// following and offset change off. It clears all spawned objects and re-enables this
    /// component.
    /// </summary>
    public void Restart()
    {
        foreach (PolygonCollider2D collider in this.transform.GetComponentsInChildren<PolygonCollider2D>())
        {
            collider.enabled = true;
        }
        this.transform.GetComponentInChildren<HitTrigger>().enabled = true;
        this.transform.GetComponentInChildren<GemCollect>().enabled = true;
        this.InGameScore.SetActive(true);
        PlayerControl.minCircleSize = 0.3f;
        PlayerControl.maxCircleSpeed = 130f;
        Refs.speedScale = Refs.initialSpeedScale;
        ExplosionFxMovementLeftSide.scaleTime = 1f;
        ExplosionFxMovementRightSide.scaleTime = 1f;
        SetupMultiple.scaleTime = Refs.speedScale;
        SetupOneFixed.scaleTime = Refs.speedScale;
        CameraMovement.scaleTime = CameraMovement.initialScaleTime;
        CircleStart.scaleTime = Refs.speedScale;
        CircleOnLineStart.scaleTime = Refs.speedScale;
        RockMovement.scaleTime = 1f;
        ThrowRocks.scaleTime = 1f;
        HitTrigger.hit = false;
        PlayerControl.trigger = false;
        Refs.score = 0;
        this.transform.rotation = Quaternion.identity;
        this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).gameObject.SetActive(true);
        this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetComponent<Animator>().Play("char1_jump", -1, 0f);
        this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetChild(0).GetComponent<SpriteRenderer>()
            .sortingOrder = 24;
        this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetChild(1).GetChild(0)
            .GetComponent<SpriteRenderer>()
            .sortingOrder = 25;
        if (this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetChild(1).childCount > 1)
        {
            this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetChild(1)
                .GetChild(1)
                .GetComponent<SpriteRenderer>()
                .sortingOrder = 23;
            this.transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).GetChild(1)
                .GetChild(2)
                .GetComponent<SpriteRenderer>()
                .sortingOrder = 23;
        }
        Camera.main.GetComponent<CameraMovement>().enabled = false;
        Camera.main.GetComponentInChildren<OffsetChange>().enabled = false;
        // z -10 places the camera in front of sprites at z 0 so it still renders them.
        Camera.main.transform.position = new Vector3(0f, 0f, -10f);
        foreach (GameObject circle in GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().circles)
        {
            UnityEngine.Object.Destroy(circle);
        }
        foreach (GameObject gem in GameObject.FindGameObjectsWithTag("Gem"))
        {
            UnityEngine.Object.Destroy(gem);
        }
        foreach (GameObject rock in GameObject.FindGameObjectsWithTag("Rock"))
        {
            UnityEngine.Object.Destroy(rock);
        }
        GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().circles.Clear();
        this.InGameMenu.GetComponent<Animator>().Play("in_game_menu_appear", -1, 0f);
        // gameOver disabled this component, which stops Update; re-enabling it lets taps be read
        // again.
        base.GetComponent<PlayerControl>().enabled = true;
        PlayerControl.gameOverIs = false;
    }

    /// <summary>
    /// Per frame: start a jump on a tap, move while jumping, then end the run if the player is
    /// outside the side or top bounds.
    /// </summary>
    private void Update()
    {
        // A tap is ignored while a jump is in progress, while a UI element is selected (so
        // pressing a button does not also jump), or while Time.timeScale is 0.
        if (UnityEngine.Input.GetMouseButtonDown(0) && !PlayerControl.trigger && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null && Time.timeScale > 0f)
        {
            // Detaching lets the jump move on its own instead of being carried along by a parent
            // transform.
            if (this.transform.parent != null)
            {
                this.transform.parent = null;
            }
            PlayerControl.jumpInitialPos = this.transform.position;
            // A score of 0 or less marks the first jump of a run. It shows the HUD and pause
            // button, hides the tutorial and resets the elevator.
            if (Refs.score <= 0)
            {
                this.InGameScore.SetActive(true);
                this.InGameScore.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = string.Empty;
                this.pause.SetActive(true);
                this.tutorial.SetActive(false);
                this.tutorial_text.SetActive(false);
                // Puts the pause button's image back to its pause sprite.
                GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().InGameMenu.GetComponentInChildren<Btn_pause>().transform.GetComponent<UnityEngine.UI.Image>().sprite = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().InGameMenu.GetComponentInChildren<Btn_pause>().pauseImage;
                GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().Elevator.GetComponent<ElevatorMovement>().gameOver = false;
                GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().Elevator.SetActive(false);
                GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().elevatorController.enabled = true;
                GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().elevatorController.restart();
                GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().spawnExplosion.enabled = true;
            }
            // Camera following and offset change start with the first jump after a restart has
            // turned them off.
            if (!this.cameraMovement.enabled)
            {
                this.cameraMovement.enabled = true;
                this.offsetChange.enabled = true;
            }
            // Hides the sprite of a NoScript child under the object tagged P1, if one exists.
            NoScript no = GameObject.FindGameObjectWithTag("P1").transform.GetComponentInChildren<NoScript>();
            if (no != null)
            {
                no.transform.GetComponent<SpriteRenderer>().enabled = false;
            }
            // hit is cleared so the bounds check below applies during the new jump.
            HitTrigger.hit = false;
            PlayerControl.trigger = true;
            // Plays the AudioSource at index 10 on the Sounds manager, so the sound depends on the
            // order of AudioSources on that object.
            Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[10]);
        }
        if (PlayerControl.trigger)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().Play("char1_jump");
            // Translate works in local space by default, so the jump follows the player's current
            // up direction at jumpSpeed units per second.
            this.transform.Translate(Vector3.up * this.jumpSpeed * Time.smoothDeltaTime);
        }
        // Side bounds are the world x of screen x 0 and of Mathf.Min(Screen.width, Screen.height),
        // widened by 4. On a portrait 1080x1920 screen the min is 1080, the right edge. The top
        // bound is camera y + 6.5, and all of these apply only while hit is false.
        if (!HitTrigger.hit && (this.transform.position.x < Camera.main.ScreenToWorldPoint(new Vector3(0f, 0f, 0f)).x - 4f || this.transform.position.x > Camera.main.ScreenToWorldPoint(new Vector3(Mathf.Min(Screen.width, Screen.height), 0f, 0f)).x + 4f || this.transform.position.y > Camera.main.transform.position.y + 5f + 1.5f))
        {
            Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[14]);
            this.InGameMenu.GetComponent<Animator>().Play("in_game_menu_disappear", -1, 0f);
            this.gameOver();
        }
        // While the player has a parent, the side margin is 2 instead of 4, and this check ignores
        // hit.
        if (this.transform.parent != null && (this.transform.position.x < Camera.main.ScreenToWorldPoint(new Vector3(0f, 0f, 0f)).x - 2f || this.transform.position.x > Camera.main.ScreenToWorldPoint(new Vector3(Mathf.Min(Screen.width, Screen.height), 0f, 0f)).x + 2f))
        {
            Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[14]);
            this.InGameMenu.GetComponent<Animator>().Play("in_game_menu_disappear", -1, 0f);
            this.gameOver();
        }
    }

    public void gameOver()
    {
        PlayerControl.lastLostWith = PlayerPrefs.GetInt("selected");
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        // Values are sent as strings; string.Empty + score turns 42 into "42".
        dictionary.Add("Score", string.Empty + Refs.score);
        dictionary.Add("LastCircle", string.Empty + Refs.lastCircle);
        Prime31.FlurryAnalytics.logEvent("Game Over", dictionary, false);
        // Best is written only when strictly higher. With no saved best GetInt returns 0, so any
        // positive score is stored.
        if (Refs.score > PlayerPrefs.GetInt("best"))
        {
            PlayerPrefs.SetInt("best", Refs.score);
            PlayerPrefs.Save();
        }
        // Each threshold is checked on its own, so a score of 60 unlocks the first two and 3
        // elevators unlock all three elevator achievements.
        if (Refs.score >= 10)
        {
            Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_1", true);
        }
        if (Refs.score >= 50)
        {
            Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_2", true);
        }
        if (Refs.score >= 100)
        {
            Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_3", true);
        }
        if (Refs.elevators >= 1)
        {
            Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_4", true);
        }
        if (Refs.elevators >= 2)
        {
            Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_5", true);
        }
        if (Refs.elevators >= 3)
        {
            Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_6", true);
        }
        Prime31.PlayGameServices.submitScore("YOUR_LEADERBOARD_ID", Refs.score, string.Empty);
        GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().elevatorController.enabled = false;
        GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().Elevator.GetComponent<ElevatorMovement>().gameOver = true;
        GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().spawnExplosion.enabled = false;
        // Detaches P1 so it no longer moves with its parent.
        GameObject.FindGameObjectWithTag("P1").transform.parent = null;
        this.InGameScore.SetActive(false);
        PlayerControl.gameOverIs = true;
        // Once the counter reaches 6 it is reset to 0 in every branch. With the "ads" preference
        // at 0 or less, an interstitial is shown if one is ready, otherwise one is fetched.
        if (AdsManager.skaitliukas >= 6)
        {
            if (PlayerPrefs.GetInt("ads") <= 0)
            {
                if (Heyzap.HZInterstitialAd.IsAvailable())
                {
                    AdsManager.skaitliukas = 0;
                    Heyzap.HZInterstitialAd.Show();
                }
                else
                {
                    AdsManager.skaitliukas = 0;
                    Heyzap.HZInterstitialAd.Fetch();
                }
            }
            else
            {
                AdsManager.skaitliukas = 0;
            }
        }
        // Every timing value drops to 0.1, slowing the scene behind the end menu until a restart
        // restores it.
        Refs.speedScale = 0.1f;
        ExplosionFxMovementLeftSide.scaleTime = 0.1f;
        ExplosionFxMovementRightSide.scaleTime = 0.1f;
        SetupMultiple.scaleTime = 0.1f;
        SetupOneFixed.scaleTime = 0.1f;
        CircleOnLineStart.scaleTime = 0.1f;
        CameraMovement.scaleTime = 0.1f;
        CircleStart.scaleTime = 0.1f;
        RockMovement.scaleTime = 0.1f;
        ThrowRocks.scaleTime = 0.1f;
        this.EndMenu.SetActive(true);
        this.EndMenu.GetComponent<Animator>().Play("end_menu_appear", -1, 0f);
        // Disabling this component stops Update, so this method is not called again on later
        // frames while the player is out of bounds.
        base.GetComponent<PlayerControl>().enabled = false;
        base.GetComponent<GameOverLava>().enabled = false;
        // (-100, -8) puts the player far outside the camera view.
        this.transform.position = new Vector3(-100f, -8f, 0f);
        this.transform.GetComponentInChildren<HitTrigger>().enabled = false;
        this.transform.GetComponentInChildren<GemCollect>().enabled = false;
        foreach (PolygonCollider2D collider in this.transform.GetComponentsInChildren<PolygonCollider2D>())
        {
            collider.enabled = false;
        }
        ElevatorCatch.valid = 1;
        // deadTimes is not reset in this class, so ads show on the 5th, 10th, 15th death and so
        // on.
        PlayerControl.deadTimes++;
        if (PlayerControl.deadTimes % 5 == 0)
        {
            UnityEngine.UI.MyAdsManager.Instance.ShowAds();
        }
    }

    /// <summary>
    /// Ends a run by lava without calling gameOver. It hides the in-game menu and raises the
    /// Player-tagged object's sprites to orders 47 and 48. It also turns off hit detection, gem
    /// collection and colliders.
    /// </summary>
    public void gameOverLava()
    {
        this.InGameMenu.GetComponent<Animator>().Play("in_game_menu_disappear", -1, 0f);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        player.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 47;
        player.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>()
            .sortingOrder = 48;
        if (player.transform.GetChild(1).childCount > 1)
        {
            player.transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>()
                .sortingOrder = 47;
            player.transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>()
                .sortingOrder = 47;
        }
        this.transform.GetComponentInChildren<HitTrigger>().enabled = false;
        this.transform.GetComponentInChildren<GemCollect>().enabled = false;
        foreach (PolygonCollider2D collider in this.transform.GetComponentsInChildren<PolygonCollider2D>())
        {
            collider.enabled = false;
        }
        ElevatorCatch.valid = 1;
    }

    /// <summary>
    /// Upward speed in world units per second used by Update.
    /// </summary>
    public float jumpSpeed;

    /// <summary>
    /// Index of the character selected when the last run ended.
    /// </summary>
    public static int lastLostWith;

    /// <summary>
    /// Set from a tap until a restart clears it; while true, taps are ignored and the player moves
    /// up each frame.
    /// </summary>
    public static bool trigger = false;

    public GameObject pause;

    public GameObject tutorial;

    public GameObject tutorial_text;

    /// <summary>
    /// True after gameOver until any restart other than RestartGift.
    /// </summary>
    public static bool gameOverIs = false;

    /// <summary>
    /// Restored to 0.3 and 130 by each restart.
    /// </summary>
    public static float minCircleSize = 0.3f;

    public static float maxCircleSpeed = 130f;

    private GameObject EndMenu;

    private GameObject InGameMenu;

    public GameObject InGameScore;

    private GameObject container;

    private Quaternion targetRotation;

    private int sign;

    private CameraMovement cameraMovement;

    private OffsetChange offsetChange;

    /// <summary>
    /// Player position when the last jump started.
    /// </summary>
    public static Vector3 jumpInitialPos;

    /// <summary>
    /// Counts gameOver calls; every multiple of 5 triggers MyAdsManager ads.
    /// </summary>
    public static int deadTimes;
}
