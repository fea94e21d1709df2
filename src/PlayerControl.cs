using UnityEngine;

[System.Serializable]


public class PlayerControl : MonoBehaviour {
	
	public float speed = 10;
	
	bool dead;
	
	public virtual void  Update (){
		// Runs to the right, scaled by frame time as BatFly is; it stops once dead.
		if(!dead)
			transform.position = transform.position + 
			Vector3.right * speed * Time.deltaTime;
	}
	
	/// <summary>
	/// Touching the spikes (any object named Death...) ends the run: Died is sent once to PlayManager,
	/// which runs it as a coroutine.
	/// </summary>
	public virtual void  OnTriggerEnter (Collider other){
		if(!dead && other.name.StartsWith("Death")){
			dead = true;
			GameObject.Find("PlayManager").SendMessage("Died");
		}
	}
}
