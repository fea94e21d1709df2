/*
 * Spawns a randomly chosen background tile ahead of the player as they move right. Start loads six
 * prefabs from Resources and picks the first tile; each time the player's x passes a threshold,
 * Update places the picked tile and GetNextBackground picks the next one.
 */
using UnityEngine;

[System.Serializable]


public class Background : MonoBehaviour {
	
	GameObject player;
	
	GameObject newBackground;
	GameObject background00;
	GameObject background01;
	GameObject background02;
	GameObject background03;
	GameObject background04;
	GameObject background05;

	
	GameObject backgroundToUse;
	int randomBackground;
	int nextSpot;
	float nextSpawn;
	
	public virtual void  Start (){
		player = GameObject.Find("Player");		
		// Random.Range with int arguments excludes the maximum, so this gives 0 to 5, one value
		// per loaded prefab.
		randomBackground = Random.Range(0, 6);
		background00=(GameObject)Resources.Load("BG00");
		background01=(GameObject)Resources.Load("BG01");
		background02=(GameObject)Resources.Load("BG02");
		background03=(GameObject)Resources.Load("BG03");
		background04=(GameObject)Resources.Load("BG04");
		background05=(GameObject)Resources.Load("BG05");
		
		if(randomBackground == 0)  backgroundToUse = background00;
		else if(randomBackground == 1)  backgroundToUse = background01;
		else if(randomBackground == 2)  backgroundToUse = background02;
		else if(randomBackground == 3)  backgroundToUse = background03;
		else if(randomBackground == 4)  backgroundToUse = background04;
		else if(randomBackground == 5)  backgroundToUse = background05;
		
		// Tiles are 18 units apart and stay 47 units ahead of the trigger: the player at x 40
		// spawns a tile at 87, and at 58 spawns one at 105.
		nextSpot = 40;
		nextSpawn = 87;
	}
	
	public virtual void  Update (){
		// Only one tile is placed per frame, so a player who jumps past several thresholds at once
		// catches up over the following frames.
		if(player.transform.position.x >= nextSpot)
		{
			
			nextSpot = nextSpot + 18;
			newBackground = (GameObject)Instantiate(backgroundToUse, new Vector3(nextSpawn, 10.5f, 10), Quaternion.Euler(0, 0, 180));
			nextSpawn = nextSpawn + 18;
			
			GetNextBackground();			
		}	
	}
	
	public virtual  void  GetNextBackground (){
		randomBackground = Random.Range(0, 6);
		
		if(randomBackground == 0)  backgroundToUse = background00;
		else if(randomBackground == 1)  backgroundToUse = background01;
		else if(randomBackground == 2)  backgroundToUse = background02;
		else if(randomBackground == 3)  backgroundToUse = background03;
		else if(randomBackground == 4)  backgroundToUse = background04;
		else if(randomBackground == 5)  backgroundToUse = background05;
	
	}
	
	public virtual void  Main (){}
}
