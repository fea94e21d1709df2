/*
 * Builds an endless line of platforms ahead of the player along the x axis. Start loads fifteen
 * prefabs from Resources and picks one at random. Update spawns the current pick each time the
 * player passes a threshold, then moves both the threshold and the spawn position on by 30. Every
 * spawn starts GetNextPlatform, which replaces the pick after half a second, so the next
 * platform's prefab is chosen before the player reaches its trigger.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class PlatformSpawn : MonoBehaviour {
	GameObject player;
	
	GameObject newPlatform;
	
	GameObject platform00;
	GameObject platform01;
	GameObject platform02;
	GameObject platform03;
	GameObject platform04;
	GameObject platform05;
	GameObject platform06;
	GameObject platform07;
	GameObject platform08;
	GameObject platform09;
	GameObject platform10;
	GameObject platform11;
	GameObject platform12;
	GameObject platform13;
	GameObject platform14;
	
	GameObject platformToUse;
	
	int randomPlatform;
	
	int nextSpot;
	int nextSpawn;
	
	public virtual void Start (){
		player = GameObject.Find ("Player");
		
		// The integer overload of Range excludes its upper bound, which gives 0 to 14, one value
		// for each prefab.
		randomPlatform = UnityEngine.Random.Range(0, 15);
		
		platform00 = (GameObject)Resources.Load ("Platform00");
		platform01 = (GameObject)Resources.Load ("Platform01");
		platform02 = (GameObject)Resources.Load ("Platform02");
		platform03 = (GameObject)Resources.Load ("Platform03");
		platform04 = (GameObject)Resources.Load ("Platform04");
		platform05 = (GameObject)Resources.Load ("Platform05");
		platform06 = (GameObject)Resources.Load ("Platform06");
		platform07 = (GameObject)Resources.Load ("Platform07");
		platform08 = (GameObject)Resources.Load ("Platform08");
		platform09 = (GameObject)Resources.Load ("Platform09");
		platform10 = (GameObject)Resources.Load ("Platform10");
		platform11 = (GameObject)Resources.Load ("Platform11");
		platform12 = (GameObject)Resources.Load ("Platform12");
		platform13 = (GameObject)Resources.Load ("Platform13");
		platform14 = (GameObject)Resources.Load ("Platform14");
		
		// Each index maps to the prefab with the same number, and the same chain in
		// GetNextPlatform has to stay in step with this one.
		if(randomPlatform == 0)
			platformToUse = platform00;
		if(randomPlatform == 1)
			platformToUse = platform01;
		if(randomPlatform == 2)
			platformToUse = platform02;
		if(randomPlatform == 3)
			platformToUse = platform03;
		if(randomPlatform == 4)
			platformToUse = platform04;
		if(randomPlatform == 5)
			platformToUse = platform05;
		if(randomPlatform == 6)
			platformToUse = platform06;
		if(randomPlatform == 7)
			platformToUse = platform07;
		if(randomPlatform == 8)
			platformToUse = platform08;
		if(randomPlatform == 9)
			platformToUse = platform09;
		if(randomPlatform == 10)
			platformToUse = platform10;
		if(randomPlatform == 11)
			platformToUse = platform11;
		if(randomPlatform == 12)
			platformToUse = platform12;
		if(randomPlatform == 13)
			platformToUse = platform13;
		if(randomPlatform == 14)
			platformToUse = platform14;
		
		// Spawning stays 45 units ahead of the trigger. When x reaches 15 a platform appears at
		// 60, and the thresholds 45 and 75 then spawn at 90 and 120.
		nextSpot = 15;
		nextSpawn = 60;
	}
	
	public virtual void Update (){
		// At most one platform spawns per frame, so a player who passes several thresholds at once
		// is caught up over the following frames.
		if(player.transform.position.x >= nextSpot){
			nextSpot += 30;
			newPlatform = (GameObject)Instantiate (platformToUse, 
			                                   new Vector3(nextSpawn,0,0), 
			                                   Quaternion.Euler (0, 0, 0));
			nextSpawn += 30;
			StartCoroutine(GetNextPlatform());
		}
	}
	public virtual IEnumerator GetNextPlatform (){
		// A threshold crossed during this wait spawns the previous pick again.
		yield return new WaitForSeconds(0.5f);
		
		randomPlatform = UnityEngine.Random.Range(0, 15);
		
		if(randomPlatform == 0)
			platformToUse = platform00;
		if(randomPlatform == 1)
			platformToUse = platform01;
		if(randomPlatform == 2)
			platformToUse = platform02;
		if(randomPlatform == 3)
			platformToUse = platform03;
		if(randomPlatform == 4)
			platformToUse = platform04;
		if(randomPlatform == 5)
			platformToUse = platform05;
		if(randomPlatform == 6)
			platformToUse = platform06;
		if(randomPlatform == 7)
			platformToUse = platform07;
		if(randomPlatform == 8)
			platformToUse = platform08;
		if(randomPlatform == 9)
			platformToUse = platform09;
		if(randomPlatform == 10)
			platformToUse = platform10;
		if(randomPlatform == 11)
			platformToUse = platform11;
		if(randomPlatform == 12)
			platformToUse = platform12;
		if(randomPlatform == 13)
			platformToUse = platform13;
		if(randomPlatform == 14)
			platformToUse = platform14;
   }
}
