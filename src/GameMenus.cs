/***************
Game menus controls the pause, options, and failure buttons/menus.
It updates the score, highscore and HUT.
It also decides how many times the ad is called.
***************/



using UnityEngine;
using System.Collections;

[System.Serializable]


public class GameMenus : MonoBehaviour {
	
	bool dead;
	
	GameObject player;
	
	GameObject pauseMenu;
	GameObject optionsMenu;
	GameObject deathMenu;
	
	GameObject pauseBtn;
	
	GameObject soundX;
	GameObject musicX;
	
	GameObject scoreObj;
	GameObject highscoreObj;
	
	GameObject music; 
	GameObject musicSpawn;
	GameObject newMusic;
	
	GameObject playManager;
	GameObject adManager;
	GameObject adManagerSpawn;
	GameObject newAd;
	
	int playCount;
	
	int soundOn;
	int musicOn;
	
	int galleryLocked;
	
	int score;
	int highscore;
	
	int adCount;
	
	string highscoreText;
	string scoreText;
	
	
	/// <summary>
	/// Instantiate names a copy with a (Clone) suffix, so the Find calls look for those names, and
	/// a new copy is spawned only when none is found.
	/// </summary>
	public virtual void  Awake (){
	
		musicSpawn=(GameObject)Resources.Load("MusicObj");
		music = GameObject.Find("MusicObj(Clone)");
		
		adManagerSpawn=(GameObject)Resources.Load("AdManager");
		adManager = GameObject.Find("AdManager(Clone)");			
		if(!adManager)	
			newAd = (GameObject)Instantiate(adManagerSpawn, new Vector3(0,0,0), Quaternion.Euler(0,0,0));
		
		if(!music)	
			newMusic = (GameObject)Instantiate(musicSpawn, new Vector3(0,0,0), Quaternion.Euler(0,0,0));
		
		player = GameObject.Find("Player");
		
		pauseMenu=GameObject.Find("PauseMenu");
		optionsMenu=GameObject.Find("OptionsMenu");
		deathMenu=GameObject.Find("DeathMenu");
		
		pauseBtn=GameObject.Find("Pause");
		
		soundX=GameObject.Find("SoundX");
		musicX=GameObject.Find("MusicX");
		
		scoreObj = GameObject.Find("ScoreEnd");
		highscoreObj = GameObject.Find("Highscore");
		
		// GameObject.Find returns only active objects, so the menus must be found before they are
		// hidden here.
		pauseMenu.SetActive(false);
		optionsMenu.SetActive(false);
		deathMenu.SetActive(false);
		
		
	}//end wake
	
	
	public virtual void  Start (){
	
		if(PlayerPrefs.HasKey("highscore")){ 
			highscore = PlayerPrefs.GetInt("highscore");
			
		}
		else{
		highscore = 0;
		PlayerPrefs.SetInt("highscore", highscore);
		}
		
		
		if(PlayerPrefs.HasKey("playCount")){ 
			playCount = PlayerPrefs.GetInt("playCount");
			
		}
		else{
		playCount = 0;
		PlayerPrefs.SetInt("playCount", playCount);
		}
		
		// Counts scene starts: a stored 4 becomes 5.
		playCount ++;
		PlayerPrefs.SetInt("playCount", playCount);
		
		// GetInt returns 0 for a missing key, so both settings read as off until they are first
		// saved.
		soundOn = PlayerPrefs.GetInt("soundOn");
		musicOn = PlayerPrefs.GetInt("musicOn");
		
		playManager=GameObject.Find("PlayManager");
		// Looked up again because, when Awake had to spawn the AdManager, adManager was still
		// null; the new copy is found here by its clone name.
		adManager=GameObject.Find("AdManager(Clone)");

		
	}//end start
	
	
	
	public virtual void  Update (){
	
		Buttons();
	
	}
	
	public virtual void  Buttons (){

		
		RaycastHit hit;
		// Acts only on mouse release, casting a ray up to 20 units from the main camera. The name
		// of the hit object picks the action, so these button objects need colliders and exact
		// names.
		if(Input.GetMouseButtonUp(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 20))//ray up from mouse to find if you are clicking on something
		{
			if(hit.transform.name == "Pause"){
				pauseMenu.SetActive(true);
				// A timeScale of 0 freezes scaled motion, but Update still runs, so the buttons
				// keep working.
				Time.timeScale = 0;
			}
			
			if(hit.transform.name == "Resume"){
				pauseMenu.SetActive(false);
				Time.timeScale = 1;
			}
			
			if(hit.transform.name == "Restart"){
				// timeScale is global and survives a scene load, so it is reset before reloading.
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
			}
			
			if(hit.transform.name == "Exit"){
				Time.timeScale = 1;
				Application.LoadLevel(0);
			}
			
			if(hit.transform.name == "Options"){
				pauseMenu.SetActive(false);
				optionsMenu.SetActive(true);
				
				// An X marker is shown for a setting that is off (0).
				if(soundOn == 0)
					soundX.SetActive(true);
				else
					soundX.SetActive(false);
				
				
				if(musicOn == 0)
					musicX.SetActive(true);
				else
					musicX.SetActive(false);
				
			}
			
			if(hit.transform.name == "Sounds"){
				// Toggles the setting and saves it at once.
				if(soundOn == 0){
					soundX.SetActive(false);
					soundOn = 1;
						PlayerPrefs.SetInt("soundOn", soundOn);
				}
				else{
					soundX.SetActive(true);
					soundOn = 0;
						PlayerPrefs.SetInt("soundOn", soundOn);
				}
			}
			
			if(hit.transform.name == "Music"){
				// Saved at once; the music object polls musicOn once a second, so the music
				// follows within about a second.
				if(musicOn == 0){
					musicX.SetActive(false);
					musicOn = 1;
						PlayerPrefs.SetInt("musicOn", musicOn);
				}
				else{
					musicX.SetActive(true);
					musicOn = 0;
						PlayerPrefs.SetInt("musicOn", musicOn);
				}
			}
			
			// Saves both settings again and returns to the pause menu.
			if(hit.transform.name == "Check"){
				PlayerPrefs.SetInt("soundOn", soundOn);
				PlayerPrefs.SetInt("musicOn", musicOn);
				optionsMenu.SetActive(false);
				pauseMenu.SetActive(true);
			}
			
			if(hit.transform.name == "StartOver"){
				Application.LoadLevel(Application.loadedLevel);
			}
			
			if(hit.transform.name == "Leave"){
				Application.LoadLevel(0);
			}
			
		}//end raycast
	}//end buttons
	
	
	
	/// <summary>
	/// Died is a coroutine: it runs only when started with StartCoroutine, and calling it directly
	/// does nothing.
	/// </summary>
	public virtual  IEnumerator  Died (){
		
		dead = true;
		deathMenu.SetActive(true);
		pauseBtn.SetActive(false);
		
		// The score is the player's x truncated: x 251.7 gives 251, which reaches 250 and clears
		// the galleryLocked flag.
		score = (int)player.transform.position.x;
		
		if(score >= 250){
			PlayerPrefs.SetInt("galleryLocked", 0);
		}
		
		if(highscore < score)
		{
			highscore = score;
			PlayerPrefs.SetInt("highscore", highscore);
			
		}
		
		highscoreText = highscore +"";
		scoreText = score +"";
		
		highscoreObj.GetComponent<TextMesh>().text = highscoreText;
		scoreObj.GetComponent<TextMesh>().text = scoreText;
		
		
		// WaitForSeconds uses scaled time, so the rest of Died waits while timeScale is 0.
		yield return new WaitForSeconds(0.2f);
		
		adCount = PlayerPrefs.GetInt("adCount");
		
		// adCount cycles through 0 to 4, so an ad shows on every fifth death. Stored values of 0
		// to 3 step up by one, and the death that reads 4 shows the ad and resets the count to 0.
		if(adCount >= 4)
		{
			adManager.SendMessage("ShowAd");
			adCount = 0;
		}
		else
			adCount ++;
		
		PlayerPrefs.SetInt("adCount", adCount);
		
		scoreObj.renderer.sortingOrder = 7;
		highscoreObj.renderer.sortingOrder = 7;
	}//end died
	
	public virtual void  Main (){}
}
