/*
 * Runs a menu scene in which clicks on named 3D objects switch panels, load scenes and toggle
 * sound and music flags stored in PlayerPrefs. Awake caches the panels and hides the secondary
 * ones. Start makes sure an ad manager exists and loads saved settings, defaulting each to 1.
 * Update checks for clicks every frame, and the cached flags decide which X markers show.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour {
	private GameObject mainMenu;
	private GameObject optionsMenu;
	private GameObject lockedMenu;
	private GameObject soundX;
	private GameObject musicX;
	
	private GameObject adManager;
	private GameObject adManagerSpawn;
	private GameObject newAd;
	
	int soundOn;
	int musicOn;
	int galleryLocked;
	
	bool firstCheck = true;
	public virtual void  Awake (){
		// Every lookup runs before anything is hidden, because GameObject.Find returns only active
		// objects; hiding first would leave these references null.
		mainMenu = GameObject.Find("MainMenu");
		optionsMenu = GameObject.Find("OptionsMenu");
		lockedMenu = GameObject.Find("LockedMenu");
		soundX = GameObject.Find("SoundX");
		musicX = GameObject.Find("MusicX");

		optionsMenu.SetActive(false);
		lockedMenu.SetActive(false);
	}
	public virtual void Start (){
		adManagerSpawn = (GameObject)Resources.Load ("AdManager");
		// Instantiate adds a "(Clone)" suffix to copies, so this finds a manager spawned by an
		// earlier load and avoids making a second one.
		adManager = GameObject.Find ("AdManager(Clone)");
		if (!adManager) {
			newAd = (GameObject)Instantiate (adManagerSpawn, 
			                                new Vector3 (0, 0, 0), 
			                                Quaternion.Euler (0, 0, 0));
		}
		if (PlayerPrefs.HasKey ("soundOn")) {
			soundOn = PlayerPrefs.GetInt ("soundOn");
		} else {
			soundOn = 1;
			PlayerPrefs.SetInt ("soundOn", soundOn);
		}
		if (PlayerPrefs.HasKey ("musicOn")) {
			musicOn = PlayerPrefs.GetInt ("musicOn");
		} else {
			musicOn = 1;
			PlayerPrefs.SetInt ("musicOn", musicOn);
		}
		if (PlayerPrefs.HasKey ("galleryLocked")) {
			galleryLocked = PlayerPrefs.GetInt ("galleryLocked");
		} else {
			galleryLocked = 1;
			PlayerPrefs.SetInt ("galleryLocked", galleryLocked);
		}
	}
	public virtual void Update (){
		Buttons ();
	}
	public virtual void Buttons(){
		RaycastHit hit = new RaycastHit();
		// Acts once when the left button is released, and only if a ray from the cursor hits a
		// collider within 20 units; the name of the hit object chooses the action.
		if( Input.GetMouseButtonUp(0) && 
		   Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 20)){
			if(hit.transform.name == "Play"){
				Application.LoadLevel(1);
			}
			if(hit.transform.name == "Options"){
				optionsMenu.SetActive(true);
				mainMenu.SetActive(false);
				
				// An active X marker means the setting is off, which is stored as 0.
				if(soundOn == 0)
					soundX.SetActive(true);
				else
					soundX.SetActive(false);
				
				if(musicOn == 0)
					musicX.SetActive(true);
				else
					musicX.SetActive(false);
			}
			if(hit.transform.name == "Gallery"){
				// A stored value of 1 opens the locked notice, and any other value loads scene 2.
				if(galleryLocked == 1){
					lockedMenu.SetActive(true);
					mainMenu.SetActive(false);
				} else{
					Application.LoadLevel(2);
				}
			}
			if(hit.transform.name == "Sounds"){
				if(soundOn == 0){
					soundX.SetActive(false);
					soundOn = 1;
					PlayerPrefs.SetInt("soundOn", soundOn);
				} else {
					soundX.SetActive(true);
					soundOn = 0;
					PlayerPrefs.SetInt("soundOn", soundOn);
				}
			}
			if(hit.transform.name == "Music"){
				if(musicOn == 0){
					musicX.SetActive(false);
					musicOn = 1;
					PlayerPrefs.SetInt("musicOn", musicOn);
				} else {
					musicX.SetActive(true);
					musicOn = 0;
					PlayerPrefs.SetInt("musicOn", musicOn);
				}
			}if(hit.transform.name == "Check"){
				optionsMenu.SetActive(false);
				mainMenu.SetActive(true);
			}if(hit.transform.name == "CheckOff"){
				lockedMenu.SetActive(false);
				mainMenu.SetActive(true);
			}
		}
	}
}
