/*
 * At start, destroys objects within 4 units of Death2 unless their names begin with Plat. It then
 * checks once a second and destroys the object once the player is 35 units past it.
 */
using UnityEngine;

[System.Serializable]


public class DestroyPastObjects : MonoBehaviour {
	

	GameObject player;
	GameObject spikes;
	float dist;
	string objName;
	
	
	public virtual void  Start (){
		// A name shorter than four characters makes Substring throw.
		objName = transform.name.Substring(0,4);
		
		spikes=GameObject.Find("Death2");
		
		if(spikes != null){
		dist = Mathf.Abs(transform.position.x - spikes.transform.position.x);
			
		if(objName != "Plat" && dist <= 4)
			Destroy(this.gameObject);
		}	
			
		
		player=GameObject.Find("Player");
		
		InvokeRepeating("CheckForDestroy", 1, 1);
	}
	
	public virtual void  Update (){
		
	}
	
	public virtual void  CheckForDestroy (){
		if(player.transform.position.x >= gameObject.transform.position.x + 35)
			Destroy(this.gameObject);	
	}
	
	public virtual void  Main (){}
}
