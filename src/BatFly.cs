/*
 * Moves its object left at 5 units per second, independent of frame rate.
 */
using UnityEngine;

[System.Serializable]


public class BatFly : MonoBehaviour {
	
	
	
	
	
	public virtual void  Start (){}
	
	public virtual void  Update (){
		    transform.position = transform.position + 
		    Vector3.left * 5 * Time.deltaTime;
	}
	
	public virtual void  Main (){}
}
