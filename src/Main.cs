/*
 * Menu and button handlers for a Unity game. Most of them play a click through the shared Sounds
 * manager and log a Flurry event. Each then opens an external app or page, an Android share sheet
 * or Play Games, or drives menu animations. Menu flow is passed between classes through static
 * fields: Btn_back_more.status and end, Main_menu.next, CameraTeleport.playNext, and
 * EndMenuSetup.animNr and showNextGift. Handlers that start a menu transition disable their
 * buttons first, and OnEnable turns them back on, so a press can't repeat while a menu animates
 * out. Scene objects are looked up by tag ("Refs", "P1", "Player", "Gem") at call time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Picks one of this object's own AudioSources by its index in GetComponents&lt;AudioSource&gt;()
/// and hands it to the Sounds manager. An index past the last source throws.
/// </summary>
public class PlaySoundLocal : MonoBehaviour {
	public void playSound(int sound){
		Sounds.manager.GetComponent<Sounds>().PlayOnce(GetComponents<AudioSource>()[sound]);
	}
	public void playMusic(int sound){
		Sounds.manager.GetComponent<Sounds>().PlayMusic(GetComponents<AudioSource>()[sound]);
	}
	public void playSoundPitch(int sound){
		// The pitch is set to a random value in 0.9–1.1 on the source itself, so it stays set for
		// later plain playSound calls on the same index.
		GetComponents<AudioSource>()[sound].pitch= Random.Range(0.9f,1.1f);
		Sounds.manager.GetComponent<Sounds>().PlayOnce(GetComponents<AudioSource>()[sound]);
	}
}
/// <summary>
/// Uses the first AudioSource found on this object or its nearest ancestor that has one.
/// </summary>
public class PlaySoundLocalParent : MonoBehaviour {
	public void playSound(int sound){
		Sounds.manager.GetComponent<Sounds>().PlayOnce(GetComponentInParent<AudioSource>());
	}
	public void playMusic(int sound){
		Sounds.manager.GetComponent<Sounds>().PlayMusic(GetComponentInParent<AudioSource>());
	}
	public void playSoundPitch(int sound){
		GetComponentInParent<AudioSource>().pitch= Random.Range(0.9f,1.1f);
		Sounds.manager.GetComponent<Sounds>().PlayOnce(GetComponentInParent<AudioSource>());
	}
}
public class ButtonPopSounds : MonoBehaviour {
	/// <summary>
	/// Advances the shared static counter and restarts "end_line_active" on that button of the
	/// parent EndMenuSetup. Past the last button it wraps to 0. Example with 3 buttons: animNr 2
	/// becomes 3, 3 &gt; 3 is false, so animNr resets to 0 and button 0 plays. An empty list throws
	/// on buttons[0].
	/// </summary>
	public void playNextPop(){
		EndMenuSetup.animNr=EndMenuSetup.animNr + 1;
		if(GetComponentInParent<EndMenuSetup>().buttons.Count > EndMenuSetup.animNr){
			// Layer -1 with normalized time 0 restarts the state from its beginning even if it is
			// already playing.
			GetComponentInParent<EndMenuSetup>().buttons[EndMenuSetup.animNr].GetComponent<Animator>().Play("end_line_active",-1,0f);
		}else{
			EndMenuSetup.animNr=0;
			GetComponentInParent<EndMenuSetup>().buttons[0].GetComponent<Animator>().Play("end_line_active",-1,0f);
		}
	}
}
public class Btn_Facebook : MonoBehaviour {
	public void fb(){
		var dict = new Dictionary<string,string>();
		dict.Add( "Button", "Facebook (end)" );
		Prime31.FlurryAnalytics.logEvent( "Button pressed", dict );
		
		
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
		// Cleared before the coroutine starts so a pause left over from an earlier press isn't
		// taken as the app having opened.
		leftApp=false;
		StartCoroutine ("OpenFacebookPage");
	}
	
	private bool leftApp;
	
	/// <summary>
	/// Tries the app URI first. If the app was not paused within a second, it falls back to opening
	/// the web page in the browser.
	/// </summary>
	private IEnumerator OpenFacebookPage(){
		
		Application.OpenURL("fb://profile/000000000000000");
		
		// The one-second wait gives the OS time to switch apps; a switch pauses Unity, and
		// OnApplicationPause sets leftApp.
		yield return new WaitForSeconds(1.0f);
		
		if(leftApp) {
			// Reset so the next press starts from a clean flag.
			leftApp = false;
		} else {
			Application.OpenURL("https://www.facebook.com/telbetorgames?fref=ts");
		}
	}
	private void OnApplicationPause () {
		// Set when Unity pauses the app, which is the only signal the coroutine has that the
		// external app took over.
		leftApp = true;
	}
	
}
/// <summary>
/// Same flow as Btn_Facebook; only the logged label differs.
/// </summary>
public class Btn_Facebook_more : MonoBehaviour {
	public void fb(){
		var dict = new Dictionary<string,string>();
		dict.Add( "Button", "Facebook (more)" );
		Prime31.FlurryAnalytics.logEvent( "Button pressed", dict );
		
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
		leftApp=false;
		StartCoroutine ("OpenFacebookPage");
	}
	
	private bool leftApp;
	
	private IEnumerator OpenFacebookPage(){
		
		Application.OpenURL("fb://profile/000000000000000");
		
		yield return new WaitForSeconds(1.0f);
		
		if(leftApp) {
			leftApp = false;
		} else {
			Application.OpenURL("https://www.facebook.com/telbetorgames?fref=ts");
		}
	}
	private void OnApplicationPause () {
		leftApp = true;
	}
	
}
public class Btn_MoreGames : MonoBehaviour {
	public void more(){
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
		
		Prime31.FlurryAnalytics.logEvent("Btn_more_games");
		Application.OpenURL("market://search?q=pub:UAB Seltenix");
	}
	
}
public class Btn_RateButton : MonoBehaviour {
	public void rate(){
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
		var dict = new Dictionary<string,string>();
		dict.Add( "Button", "Rate" );
		Prime31.FlurryAnalytics.logEvent( "Button pressed", dict );
		// Opens the store page for the game's package id.
		Application.OpenURL("market://details?id=com.telbetor.drillup");
	}
	
}
public class Btn_Share : MonoBehaviour {
	private string filename;
	public void shareScore(){
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
		var dict = new Dictionary<string,string>();
		dict.Add( "Button", "Share" );
		Prime31.FlurryAnalytics.logEvent( "Button pressed", dict );
		string shareMessage = Localizations.manager.GetComponent<Localizations>().translations[Localizations.lang][11].Replace("XXX",""+Refs.score) + " market://details?id=com.telbetor.drillup ";
		string filename = "DrillUp.png";	
		// The intent below points at DrillUp.png in persistentDataPath, so that file has to exist
		// there by the time the chosen app reads it.
		GetComponent<CombinePicture>().generateImage();
		string filePath = System.IO.Path.Combine (Application.persistentDataPath, filename);
		
		// Builds an Android ACTION_SEND intent through JNI; these AndroidJava calls work only in
		// the Android player.
		var intentClass = new AndroidJavaClass("android.content.Intent");
		var intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		
		var uriClass = new AndroidJavaClass("android.net.Uri");
		var uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://"+filePath);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareMessage);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("setType", "*/*");
		
		var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		
		// createChooser wraps the intent so the user picks the target app; "SHARE!" is the chooser
		// title. It is launched from Unity's current activity.
		var jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "SHARE!");
		currentActivity.Call("startActivity", jChooser);
	}
}
public class Btn_Youtube : MonoBehaviour {
	public void you(){
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
		Prime31.FlurryAnalytics.logEvent("Btn_youtube", false);
		Application.OpenURL("https://www.youtube.com/user/melnotro");
	}
	
}
public class Btn_achievements : MonoBehaviour {
	
	public void achievements () {
		var dict = new Dictionary<string,string>();
		dict.Add( "Button", "Achievements" );
		Prime31.FlurryAnalytics.logEvent( "Button pressed", dict );
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
		// When not signed in, it only starts authentication, so the user must press again
		// afterwards to see achievements.
		if(Prime31.PlayGameServices.isSignedIn()){
			Prime31.PlayGameServices.showAchievements();
		}else{
			Prime31.PlayGameServices.authenticate();
		}
	}
}
public class Btn_back_more : MonoBehaviour {
	/// <summary>
	/// Tells menuAppear which menu to bring in after this panel's close animation: 0 is the main
	/// menu, 2 the tutorial, 5 the end menu, and any other value the prize machine.
	/// </summary>
	public static int status = 0;
	/// <summary>
	/// Nonzero means the character screen was reached from the end of a run; back("chars") clears
	/// it.
	/// </summary>
	public static int end = 0;
	public GameObject prize_machine;
	
	/// <summary>
	/// Re-enables the child buttons each time the panel shows, undoing the disable done in back().
	/// </summary>
	void OnEnable(){
		foreach(Button child in GetComponentsInChildren<Button>())
			child.interactable = true;
		
	}
	
	/// <summary>
	/// status is reset to 0 first, so any value of which other than "chars" or "tutorial" leads
	/// back to the main menu. The "dis" trigger starts the close animation.
	/// </summary>
	public void back(string which){
		status= 0;
		foreach(Button child in GetComponentsInChildren<Button>())
			child.interactable = false;
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
		GetComponent<Animator>().SetTrigger("dis");
		if(which == "more"){
			var dict = new Dictionary<string,string>();
			dict.Add( "Button", "Back (more)" );
			Prime31.FlurryAnalytics.logEvent( "Button pressed", dict );
			GameObject gemsMenu = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().GemsMenu;
			gemsMenu.GetComponent<Animator>().Play("gems_menu_disappear",-1,0f);
			
		}else if(which == "chars"){
			// Character screen opened from the main menu.
			if(end == 0){
				var dict = new Dictionary<string,string>();
				dict.Add( "Button", "Back (characters)" );
				Prime31.FlurryAnalytics.logEvent( "Button pressed", dict );
				// Hides every character under P1's first child. It then copies the local positions
				// of each character's second-child parts from the matching CharSelect preview, so
				// both hierarchies must line up index for index.
				for(int i=0; i<GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).transform.childCount;i++){
					GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
					for(int j=0; j<GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(i).GetChild(1).childCount; j++){
						GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(i).GetChild(1).GetChild(j).transform.localPosition = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().CharSelect.transform.GetChild(0).GetChild(i).GetChild(1).GetChild(j).transform.localPosition;
						
					}
				}
				// The pick is saved only if it is unlocked (its PlayerPrefs key is at least 1) or
				// it is "char1".
				if( (PlayerPrefs.GetInt(Scrolling.selected) >= 1) || (Scrolling.selected == "char1") ){
					// The index comes from the text after the four-character prefix, minus one:
					// "char3" gives 3 - 1 = 2. A name whose tail isn't a number makes int.Parse
					// throw.
					PlayerPrefs.SetInt("selected",int.Parse(Scrolling.selected.Substring(4)) -1);
					PlayerPrefs.Save();
					
					
				}
				dict = new Dictionary<string,string>();
				dict.Add( "Character", ""+PlayerPrefs.GetInt("selected") );
				Prime31.FlurryAnalytics.logEvent( "Character Select", dict );
				// Activates the character at the saved index, so a locked pick shows the
				// previously saved character.
				GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).gameObject.SetActive(true);
				GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().CharSelect.SetActive(false);
				GameObject gemsMenu = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().GemsMenu;
				gemsMenu.GetComponent<Animator>().Play("gems_menu_disappear",-1,0f);
				
				// Restarts the on-screen animation and clears pending jump triggers so a leftover
				// jumpOff or jumpOn doesn't fire later.
				GameObject temp = GameObject.FindGameObjectWithTag("Player");
				temp.GetComponent<Animator>().Play("char1_on_screen",-1,0f);
				temp.GetComponent<Animator>().ResetTrigger("jumpOff");
				temp.GetComponent<Animator>().ResetTrigger("jumpOn");
			}else{
				
				// End-of-run path: clears end, moves P1 to (-100,-8,0), applies the same reset,
				// plays idle, and sets status 5 so menuAppear brings back the end menu.
				end= 0;
				var dict = new Dictionary<string,string>();
				dict.Add( "Button", "Back (characters)" );
				Prime31.FlurryAnalytics.logEvent( "Button pressed", dict );
				GameObject.FindGameObjectWithTag("P1").transform.localPosition = new Vector3(-100,-8,0);
				for(int i=0; i<GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).transform.childCount;i++){
					GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
					for(int j=0; j<GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(i).GetChild(1).childCount; j++){
						GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(i).GetChild(1).GetChild(j).transform.localPosition = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().CharSelect.transform.GetChild(0).GetChild(i).GetChild(1).GetChild(j).transform.localPosition;
						
					}
				}
				if( (PlayerPrefs.GetInt(Scrolling.selected) >= 1) || (Scrolling.selected == "char1") ){
					PlayerPrefs.SetInt("selected",int.Parse(Scrolling.selected.Substring(4)) -1);
					PlayerPrefs.Save();
					
					
				}
				dict = new Dictionary<string,string>();
				dict.Add( "Character", ""+PlayerPrefs.GetInt("selected") );
				Prime31.FlurryAnalytics.logEvent( "Character Select", dict );
				GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).gameObject.SetActive(true);
				GameObject.FindGameObjectWithTag("P1").transform.GetChild(0).GetChild(PlayerPrefs.GetInt("selected")).transform.GetComponent<Animator>().Play("char1_idle",-1,0f);
				GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().CharSelect.SetActive(false);
				status = 5;
			}
		}
		// A separate if rather than else-if; it only matches "tutorial", setting status 2 for the
		// tutorial menu.
		if(which == "tutorial"){
			var dict = new Dictionary<string,string>();
			dict.Add( "Button", "Tutorial (more)" );
			Prime31.FlurryAnalytics.logEvent( "Button pressed", dict );
			status = 2;
			GameObject gemsMenu = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().GemsMenu;
			gemsMenu.GetComponent<Animator>().Play("gems_menu_disappear",-1,0f);
		}
	}
	
	/// <summary>
	/// 0 shows the character select screen; any other value hides it.
	/// </summary>
	public void selectValid(int statusas){
		if(statusas==0){
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().CharSelect.SetActive(true);
		}else{
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().CharSelect.SetActive(false);
		}
	}
	
	/// <summary>
	/// Deactivates this panel and then activates the next menu according to status.
	/// </summary>
	public void menuAppear(){
		if(status == 0){
			gameObject.SetActive(false);
			GameObject menu = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().MainMenu;
			menu.SetActive(true);
			menu.GetComponent<Animator>().SetTrigger("app");
		}else if(status == 2){
			gameObject.SetActive(false);
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().TutorialMenu.SetActive(true);
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().TutorialMenu.GetComponent<Animator>().Play("tutorial_menu_appear",-1,0f);
		}else if(status == 5){
			gameObject.SetActive(false);
			GameObject end = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().EndMenu;
			end.SetActive(true);
			end.GetComponent<Animator>().Play("end_menu_appear",-1,0f);
			
		}else{
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().CharSelect.SetActive(false);
			gameObject.SetActive(false);
			// Places the prize machine's parent at x 0, z 0 and the camera's current height, so it
			// appears in view.
			prize_machine.transform.parent.transform.position = new Vector3(0,Camera.main.transform.position.y,0);
			prize_machine.transform.parent.gameObject.SetActive(true);
			prize_machine.SetActive(true);
		}
	}
	
}
public class Btn_backtomenu : MonoBehaviour {

	public static string whichEnd = "";
	public EndMenuSetup endMenuSetup;
	Button btn;
	
	// Use this for initialization
	void Awake () {
		// Cached in Awake, which runs before OnEnable on the same object, so btn is set when
		// OnEnable uses it.
		btn = GetComponent<Button>();	
	}
	void OnEnable(){
		btn.interactable = true;
		
		
	}
	
	/// <summary>
	/// Disables all end-menu buttons and player control, hides the in-game and gems menus, triggers
	/// "restart", stops camera following and resets scaleTime to 1.
	/// </summary>
	public void restart(){
		foreach(Button child in GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().EndMenu.GetComponentsInChildren<Button>())
			child.interactable = false;
		var dict = new Dictionary<string,string>();
		dict.Add( "Button", "Back to menu" );
		Prime31.FlurryAnalytics.logEvent( "Button pressed", dict );
		
		
		btn.interactable = false;
			GameObject.FindGameObjectWithTag("P1").GetComponent<PlayerControl>().enabled = false;
			
			
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().InGameMenu.SetActive(false);
			GameObject gemsMenu = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().GemsMenu;
			gemsMenu.GetComponent<Animator>().Play("gems_menu_disappear",-1,0f);
			Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
			GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().EndMenu.GetComponent<Animator>().SetTrigger("restart");
		endMenuSetup.disappear();
			Camera.main.transform.GetComponent<CameraMovement>().enabled = false;
			CameraMovement.scaleTime = 1;
			// Exact float test: only a camera at y exactly 0 teleports straight to "main_menu".
			// Otherwise it selects "main_menuFast" and sends every spawned circle off through the
			// move-out component chosen by its tag, plus gem_disappear on each gem; pNext is not
			// called in that branch.
			if(Camera.main.transform.position.y == 0){
				CameraTeleport.playNext = "main_menu";
				Camera.main.transform.GetComponent<CameraTeleport>().pNext();
			}else{
				CameraTeleport.playNext = "main_menuFast";
				foreach(GameObject child in GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().circles){
					if(child.tag == "OneLine")
						child.GetComponent<MoveOutLine>().enabled = true;
					else if(child.tag == "MultipleLine")
						child.GetComponent<MoveOutMultipleLine>().enabled = true;
					else
						child.GetComponent<MoveOut>().enabled = true;
				}
				foreach(GameObject child in GameObject.FindGameObjectsWithTag("Gem"))
					child.GetComponentInChildren<Animator>().Play("gem_disappear",-1,0f);
			}
		}
}
public class Btn_backtutorial : MonoBehaviour {

	Button btn;
	
	// Use this for initialization
	void Awake () {
		btn = GetComponent<Button>();	
	}
	void OnEnable(){
		btn.interactable = true;
		
		
	}
	
	public void back_tutorial(){
		var dict = new Dictionary<string,string>();
		dict.Add( "Button", "Back (tutorial)" );
		Prime31.FlurryAnalytics.logEvent( "Button pressed", dict );
		
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
		btn.interactable = false;
		GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().TutorialMenu.GetComponent<Animator>().Play("tutorial_menu_disappear",-1,0f);
		// Main_menu.next tells the main menu flow to go to the "more" screen after the tutorial
		// closes.
		Main_menu.next = "more";
	}
}
public class Btn_characters : MonoBehaviour {

	Button btn;
	
	void Awake () {
		btn = GetComponent<Button>();	
	}
	void OnEnable(){
		btn.interactable = true;
	}
	
	public void characters(){
		foreach(Button child in GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().MainMenu.GetComponentsInChildren<Button>())
			child.interactable = false;
		var dict = new Dictionary<string,string>();
		dict.Add( "Button", "Characters" );
		Prime31.FlurryAnalytics.logEvent( "Button pressed", dict );
		
		btn.interactable = false;
		
		
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
			GameObject menu = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().MainMenu;
			// Resetting "app" stops a queued appear trigger from replaying the menu after "dis".
			menu.GetComponent<Animator>().ResetTrigger("app");
			menu.GetComponent<Animator>().SetTrigger("dis");
				GameObject temp = GameObject.FindGameObjectWithTag("Player");
				temp.GetComponent<Animator>().SetTrigger("jumpOff");
				// Sends the player off-screen and marks the flow for the character screen through
				// PrizeMachineToMenu.status and Main_menu.next.
				PrizeMachineToMenu.status=1;
				Main_menu.next = "chars";
			}
}
public class Btn_gift : MonoBehaviour {

	public Animator endWindow;
	Button btn;
	
	// Use this for initialization
	void Awake () {
		btn = GetComponent<Button>();	
	}
	void OnEnable(){
		btn.interactable = true;
	}
	
	public void gift(){
		foreach(Button child in GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().EndMenu.GetComponentsInChildren<Button>())
			child.interactable = false;
		var dict = new Dictionary<string,string>();
		dict.Add( "Button", "Gift" );
		Prime31.FlurryAnalytics.logEvent( "Button pressed", dict );
		// Flag read by EndMenuSetup so the next end menu shows the gift.
		EndMenuSetup.showNextGift=true;
		btn.interactable = false;
		
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
			GameObject end = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().EndMenu;
			CameraTeleport.playNext = "gift";
			end.transform.GetComponent<EndMenuSetup>().disappear();
			end.transform.GetComponent<Animator>().Play("end_menu_disappear",-1,0f);
			
			Camera.main.transform.GetComponent<CameraMovement>().enabled = false;
			CameraMovement.scaleTime = 1;
			// Same camera branching as Btn_backtomenu.restart: at y exactly 0 it teleports now
			// with playNext "gift"; otherwise it only moves out circles and gems.
			if(Camera.main.transform.position.y == 0)
				Camera.main.transform.GetComponent<CameraTeleport>().pNext();
			else{
				foreach(GameObject child in GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().SpawnCircles.GetComponent<SpawnCircles>().circles){
					if(child.tag == "OneLine")
						child.GetComponent<MoveOutLine>().enabled = true;
					else if(child.tag == "MultipleLine")
						child.GetComponent<MoveOutMultipleLine>().enabled = true;
					else
						child.GetComponent<MoveOut>().enabled = true;
				}
				foreach(GameObject child in GameObject.FindGameObjectsWithTag("Gem"))
					child.GetComponentInChildren<Animator>().Play("gem_disappear",-1,0f);
			}
		}
}
public class Btn_moremenu : MonoBehaviour {

	Button btn;
	
	// Use this for initialization
	void Awake () {
		btn = GetComponent<Button>();	
	}
	void OnEnable(){
		btn.interactable = true;
	}
	
	public void moremenu(){
		foreach(Button child in GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().MainMenu.GetComponentsInChildren<Button>())
			child.interactable = false;
		var dict = new Dictionary<string,string>();
		dict.Add( "Button", "More" );
		Prime31.FlurryAnalytics.logEvent( "Button pressed", dict );
		
		btn.interactable = false;
		Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);

		
		GameObject menu = GameObject.FindGameObjectWithTag("Refs").GetComponent<Refs>().MainMenu;
			menu.GetComponent<Animator>().ResetTrigger("app");
			menu.GetComponent<Animator>().SetTrigger("dis");
			// Like Btn_characters, but without the player jump; it closes the main menu and queues
			// the "more" screen.
			Main_menu.next = "more";

		}
}
