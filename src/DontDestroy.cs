/**********
This script is attached to the MusicObj which contains the background music
in the Splash Screen. It is set to not destroy when loading a new scene, so the music
can continue to play as soon as the menu appears. It also turns the music
on and of depending on the audio in the options.
***********/


using UnityEngine;

[System.Serializable]


public class DontDestroy : MonoBehaviour {
	

	bool stopped;
	
	
	public virtual void  Start (){
	
		DontDestroyOnLoad(transform.gameObject); 
		//keeps the music object from being destroyed when loading new levels
			
		InvokeRepeating("CheckLevel", 0.01f, 1); //checks the level, is sound should be off
	}
	
	public virtual void  Update (){
		
	}
	
	/// <summary>
	/// Runs every second, so a music toggle in the options takes effect within about a second.
	/// </summary>
	public virtual void  CheckLevel (){
	
		if(PlayerPrefs.GetInt("musicOn") == 0){
			audio.Stop();
			stopped = true;
		}
		
		else if(PlayerPrefs.GetInt("musicOn") == 1 && stopped){
			audio.Play();
			stopped = false;
		}
	
		int level = Application.loadedLevel;
	
		// Destroyed in scene 0, presumably so a fresh music object there does not leave two
		// playing.
		if (level == 0){
			Destroy(transform.gameObject);
		}
	}
	
	public virtual void  Main (){}
}
