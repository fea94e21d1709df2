/*
 * Shows a swipeable picture gallery with a Back button. Awake fills pictureArray from the
 * inspector textures through Main. OnGUI draws the picture at picNumber. Update turns each mouse
 * press and release into a swipe through TouchThem and FigureSwipe. A swipe moves picNumber by one
 * and, at set picture numbers, asks the AdManager object to load or show an ad. The screen size is
 * read once in Start and used for all layout.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]


public class Gallery : MonoBehaviour {
	
	/// <summary>
	/// Screen height and width are cached in Start, so a resize after Start is not picked up.
	/// </summary>
	public int _h;
	public int _w;
	/// <summary>
	/// Styles for the picture counter, the swipe hint and the Back button, in that order.
	/// </summary>
	public GUIStyle textStyle = new GUIStyle();
	public GUIStyle textStyle2 = new GUIStyle();
	public GUIStyle textStyle3 = new GUIStyle();
	
	//these are all the gallery pictures
	public Texture image01;
	public Texture image02;
	public Texture image03;
	public Texture image04;
	public Texture image05;
	public Texture image06;
	public Texture image07;
	public Texture image08;
	public Texture image09;
	public Texture image10;
	public Texture image11;
	public Texture image12;
	public Texture image13;
	public Texture image14;
	public Texture image15;
	public Texture image16;
	public Texture image17;
	public Texture image18;
	public Texture image19;
	public Texture image20;
	public Texture image21;
	public Texture image22;
	public Texture image23;
	public Texture image24;
	public Texture image25;
	public Texture image26;
	public Texture image27;
	public Texture image28;
	public Texture image29;
	public Texture image30;
	public Texture image31;
	public Texture image32;
	public Texture image33;
	public Texture image34;
	public Texture image35;
	public Texture image36;
	public Texture image37;
	public Texture image38;
	public Texture image39;
	public Texture image40;
	public Texture image41;
	public Texture image42;
	public Texture image43;
	public Texture image44;
	public Texture image45;
	public Texture image46;
	public Texture image47;
	public Texture image48;
	public Texture image49;
	public Texture image50;
	public Texture image51;
	public Texture image52;
	public Texture image53;
	public Texture image54;
	public Texture image55;
	public Texture image56;
	public Texture image57;
	public Texture image58;
	public Texture image59;
	public Texture image60;
	public Texture image61;
	public Texture image62;
	public Texture image63;
	public Texture image64;
	public Texture image65;
	public Texture image66;
	public Texture image67;
	public Texture image68;
	public Texture image69;
	public Texture image70;
	public Texture image71;
	public Texture image72;
	public Texture image73;
	public Texture image74;
	public Texture image75;
	public Texture image76;
	public Texture image77;
	public Texture image78;
	public Texture image79;
	public Texture image80;
	public Texture image81;
	public Texture image82;
	public Texture image83;
	public Texture image84;
	public Texture image85;
	public Texture image86;
	public Texture image87;
	public Texture image88;
	public Texture image89;
	public Texture image90;
	public Texture image91;
	public Texture image92;
	public Texture image93;
	public Texture image94;
	public Texture image95;
	public Texture image96;
	public Texture image97;
	public Texture image98;
	public Texture image99;
	public Texture image100;
	public Texture image101;
	public Texture image102;
	public Texture image103;
	public Texture image104;
	public Texture image105;
	public Texture image106;
	public Texture image107;
	public Texture image108;
	public Texture image109;
	public Texture image110;
	public Texture image111;
	public Texture image112;
	public Texture image113;
	public Texture image114;
	public Texture image115;
	public Texture image116;
	public Texture image117;
	public Texture image118;
	public Texture image119;
	public Texture image120;
	public Texture image121;
	public Texture image122;
	public Texture image123;
	public Texture image124;
	public Texture image125;
	public Texture image126;
	public Texture image127;
	public Texture image128;
	public Texture image129;
	public Texture image130;
	public Texture image131;
	public Texture image132;
	public Texture image133;
	public Texture image134;
	public Texture image135;
	public Texture image136;
	public Texture image137;
	public Texture image138;
	public Texture image139;
	public Texture image140;
	public Texture image141;
	public Texture image142;
	public Texture image143;
	public Texture image144;
	/// <summary>
	/// Holds the textures in push order, so index 0 is image01. OnGUI casts each element back to
	/// Texture.
	/// </summary>
	public Array pictureArray = new Array();
	
	/// <summary>
	/// Index of the picture on screen. It starts at 0, and FigureSwipe keeps it between 0 and 61,
	/// so only the first 62 pushed textures can be reached.
	/// </summary>
	int picNumber;
	
	/// <summary>
	/// Mouse x at press and release; comparing them decides the swipe direction.
	/// </summary>
	int startX;
	int endX;
	
	/// <summary>
	/// Full mouse positions at press and release, used only for the swipe length.
	/// </summary>
	Vector3 startVector;
	Vector3 endVector;
	
	/// <summary>
	/// Swipe length in whole pixels, truncated from the distance.
	/// </summary>
	int pixelDist;
	
	/// <summary>
	/// Receives the LoadAd and ShowAd messages from FigureSwipe.
	/// </summary>
	GameObject adManager;
	
	/// <summary>
	/// Stays false until the first counted swipe, which keeps the hint label on screen.
	/// </summary>
	bool began;
	
	
	/// <summary>
	/// Looked up in Awake so it is ready before the first swipe; FigureSwipe fails if no
	/// AdManager(Clone) exists. The pictures are filled here, before the first OnGUI.
	/// </summary>
	public virtual void  Awake (){
		// Found by the clone name that Unity gives the copy GameMenus instantiates when none
		// exists.
		adManager = GameObject.Find("AdManager(Clone)");
		Main();
	}
	
	public virtual void  Start (){
		_h = Screen.height;
		_w = Screen.width;
	}
	
	public virtual void  Update (){
		
			// Runs every frame so no press or release is missed, because GetMouseButtonDown and
			// GetMouseButtonUp are true only on the frame the event happens.
			TouchThem();
			
	} //end update
	
	
	
	public virtual void  OnGUI (){
	
		// The picture fills the top five sixths of the screen, scaled to fit with its aspect kept.
		// At 1920 by 1080, _h/6 is 180, so the rect is 1920 by 900.
		Rect PicRect = new Rect(0, 0, _w, _h - _h/6);
		GUI.DrawTexture(PicRect, (Texture)pictureArray[picNumber], ScaleMode.ScaleToFit, true);
		
		// The counter is centred just above the bottom strip; at 1080 high its top is at 1080 -
		// 180 - 10 = 890. It reads 0/61 on the first picture.
		GUI.Label(new Rect(_w/2 - 50, _h - _h/6 - 10, 100, 50), picNumber+"/61", textStyle);
		
		if(!began)
			GUI.Label(new Rect(_w/2 - 125, 30, 250, 50), "Swipe to view More", textStyle2);
		
		//start button
		if(GUI.Button(new Rect(10, _h-50, 110, 40), "Back", textStyle3)){
			// Scene 0 is the first scene in the build settings.
			Application.LoadLevel(0);
		}
	}//end onGUI
	
	
	
	
	public virtual void  TouchThem (){
		
		if(Input.GetMouseButtonDown(0)){
			startVector = Input.mousePosition;
			startX = (int)Input.mousePosition.x;
		}
		
		if(Input.GetMouseButtonUp(0)){
			endVector = Input.mousePosition;
			endX = (int)Input.mousePosition.x;
			
			// Vector3.Distance counts vertical movement too, so a mostly vertical drag can pass
			// the threshold; the direction is then taken from x alone.
			pixelDist = (int)Vector3.Distance(startVector, endVector);
			
			// Drags of 30 pixels or less are ignored. startX stays 0 until a press is recorded, so
			// a release with no recorded press is skipped, as is a press at exactly x 0.
			if(pixelDist > 30 && startX != 0)
				FigureSwipe();
			

		}
	}//end TouchThem
	
	
	
	/// <summary>
	/// Called only after a drag long enough to count as a swipe.
	/// </summary>
	public virtual  void  FigureSwipe (){
		
		
		
		// Set even when picNumber does not change, so any counted swipe hides the hint.
		began = true;		
	
		// Dragging right goes back a picture and dragging left goes forward. The two tests exclude
		// each other, so at most one step is taken. For example, with picNumber 9, a press at x
		// 400 and a release at 200 gives 10.
		if(picNumber > 0 && endX > startX)
		{
			picNumber --;
		}
		
		if(picNumber < 61 && endX < startX)
		{
			picNumber ++;
		}
		
		// The ad checks run on the resulting picNumber, so a swipe that leaves it unchanged, such
		// as a vertical drag, sends the same message again. Moving forward, an ad is loaded at 10,
		// 20, 40 and 50 and shown at 15, 30, 45 and 60.
		if(picNumber == 10)
			adManager.SendMessage("LoadAd");
		
		if(picNumber == 15)	
			adManager.SendMessage("ShowAd");
	
		if(picNumber == 20)
			adManager.SendMessage("LoadAd");
		
		if(picNumber == 30)	
			adManager.SendMessage("ShowAd");
		
		if(picNumber == 40)
			adManager.SendMessage("LoadAd");
		
		if(picNumber == 45)	
			adManager.SendMessage("ShowAd");
	
		if(picNumber == 50)
			adManager.SendMessage("LoadAd");
		
		if(picNumber == 60)	
			adManager.SendMessage("ShowAd");
		
		if(picNumber == 75)	
			adManager.SendMessage("ShowAd");
		
		if(picNumber == 90)	
			adManager.SendMessage("ShowAd");
	}
	
	
	
	/// <summary>
	/// Main is not a Unity callback: Awake calls it.
	/// </summary>
	public virtual void  Main (){
	
		// Push appends, so each extra call to Main adds all 144 entries again. Unassigned slots
		// are pushed as they are, which keeps each index in step with its field's number.
		pictureArray.Push(image01);
		pictureArray.Push(image02);
		pictureArray.Push(image03);
		pictureArray.Push(image04);
		pictureArray.Push(image05);
		pictureArray.Push(image06);
		pictureArray.Push(image07);
		pictureArray.Push(image08);
		pictureArray.Push(image09);
		pictureArray.Push(image10);
		pictureArray.Push(image11);
		pictureArray.Push(image12);
		pictureArray.Push(image13);
		pictureArray.Push(image14);
		pictureArray.Push(image15);
		pictureArray.Push(image16);
		pictureArray.Push(image17);
		pictureArray.Push(image18);
		pictureArray.Push(image19);
		pictureArray.Push(image20);
		pictureArray.Push(image21);
		pictureArray.Push(image22);
		pictureArray.Push(image23);
		pictureArray.Push(image24);
		pictureArray.Push(image25);
		pictureArray.Push(image26);
		pictureArray.Push(image27);
		pictureArray.Push(image28);
		pictureArray.Push(image29);
		pictureArray.Push(image30);
		pictureArray.Push(image31);
		pictureArray.Push(image32);
		pictureArray.Push(image33);
		pictureArray.Push(image34);
		pictureArray.Push(image35);
		pictureArray.Push(image36);
		pictureArray.Push(image37);
		pictureArray.Push(image38);
		pictureArray.Push(image39);
		pictureArray.Push(image40);
		pictureArray.Push(image41);
		pictureArray.Push(image42);
		pictureArray.Push(image43);
		pictureArray.Push(image44);
		pictureArray.Push(image45);
		pictureArray.Push(image46);
		pictureArray.Push(image47);
		pictureArray.Push(image48);
		pictureArray.Push(image49);
		pictureArray.Push(image50);
		pictureArray.Push(image51);
		pictureArray.Push(image52);
		pictureArray.Push(image53);
		pictureArray.Push(image54);
		pictureArray.Push(image55);
		pictureArray.Push(image56);
		pictureArray.Push(image57);
		pictureArray.Push(image58);
		pictureArray.Push(image59);
		pictureArray.Push(image60);
		pictureArray.Push(image61);
		pictureArray.Push(image62);
		pictureArray.Push(image63);
		pictureArray.Push(image64);
		pictureArray.Push(image65);
		pictureArray.Push(image66);
		pictureArray.Push(image67);
		pictureArray.Push(image68);
		pictureArray.Push(image69);
		pictureArray.Push(image70);
		pictureArray.Push(image71);
		pictureArray.Push(image72);
		pictureArray.Push(image73);
		pictureArray.Push(image74);
		pictureArray.Push(image75);
		pictureArray.Push(image76);
		pictureArray.Push(image77);
		pictureArray.Push(image78);
		pictureArray.Push(image79);
		pictureArray.Push(image80);
		pictureArray.Push(image81);
		pictureArray.Push(image82);
		pictureArray.Push(image83);
		pictureArray.Push(image84);
		pictureArray.Push(image85);
		pictureArray.Push(image86);
		pictureArray.Push(image87);
		pictureArray.Push(image88);
		pictureArray.Push(image89);
		pictureArray.Push(image90);
		pictureArray.Push(image91);
		pictureArray.Push(image92);
		pictureArray.Push(image93);
		pictureArray.Push(image94);
		pictureArray.Push(image95);
		pictureArray.Push(image96);
		pictureArray.Push(image97);
		pictureArray.Push(image98);
		pictureArray.Push(image99);
		pictureArray.Push(image100);
		pictureArray.Push(image101);
		pictureArray.Push(image102);
		pictureArray.Push(image103);
		pictureArray.Push(image104);
		pictureArray.Push(image105);
		pictureArray.Push(image106);
		pictureArray.Push(image107);
		pictureArray.Push(image108);
		pictureArray.Push(image109);
		pictureArray.Push(image110);
		pictureArray.Push(image111);
		pictureArray.Push(image112);
		pictureArray.Push(image113);
		pictureArray.Push(image114);
		pictureArray.Push(image115);
		pictureArray.Push(image116);
		pictureArray.Push(image117);
		pictureArray.Push(image118);
		pictureArray.Push(image119);
		pictureArray.Push(image120);
		pictureArray.Push(image121);
		pictureArray.Push(image122);
		pictureArray.Push(image123);
		pictureArray.Push(image124);
		pictureArray.Push(image125);
		pictureArray.Push(image126);
		pictureArray.Push(image127);
		pictureArray.Push(image128);
		pictureArray.Push(image129);
		pictureArray.Push(image130);
		pictureArray.Push(image131);
		pictureArray.Push(image132);
		pictureArray.Push(image133);
		pictureArray.Push(image134);
		pictureArray.Push(image135);
		pictureArray.Push(image136);
		pictureArray.Push(image137);
		pictureArray.Push(image138);
		pictureArray.Push(image139);
		pictureArray.Push(image140);
		pictureArray.Push(image141);
		pictureArray.Push(image142);
		pictureArray.Push(image143);
		// Last entry, at index 143.
		pictureArray.Push(image144);
	
	}//end main
}
