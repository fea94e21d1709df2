/*
 * Scrolls the shared material's main texture sideways. Mathf.Repeat wraps the offset into 0 to 1,
 * so at speed 0.3 one cycle takes about 3.3 seconds.
 */
using UnityEngine;

[System.Serializable]


public class Clouds : MonoBehaviour {
	
	float x;
	Vector2 offset;
	public float speed=0.3f;
	
	

	public virtual void  Start (){}
	
	public virtual void  Update (){
		x = Mathf.Repeat(Time.time * speed, 1);
		       
       offset = new Vector2(x, 0);

       renderer.sharedMaterial.SetTextureOffset ("_MainTex", offset);
	}
	
	public virtual void  Main (){}
}
