/*
 * Keeps this object's x 2 units ahead of the followed object's x, leaving y and z unchanged.
 */
using UnityEngine;

[System.Serializable]


public class CameraFollow : MonoBehaviour {
	

	public GameObject objectToFollow;
	
	public virtual void  Start (){}
	
	public virtual void  Update (){
		Vector3 position = transform.position;
		position.x = (objectToFollow.transform.position.x + 2);
		transform.position = position;
	}
	
	public virtual void  Main (){}
}
