/*
 * Turns a four-faced cube with swipe gestures, cycles a larger set of loaded images across its
 * faces, shows the shown face's name in two GUIText objects and plays a matching sound clip. Start
 * loads textures and sounds from Resources, builds an index list of the images, places the first
 * images and runs a timed intro before the hide/show loop begins. Swipe callbacks go through
 * beginBoxDrag, whileBoxDrag and endBoxDrag: dragging turns the cube and tilts its parent, and
 * every 90 accumulated degrees shifts the image window with a push method. Release snaps to the
 * nearest quarter turn, updates and fades in the caption, and announces it. Every push must be
 * followed by applyTextures before the new window appears, and all the cube and gesture work
 * depends on imEnabled, which Update and the drag methods check.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class cubeRotatorProgram : MonoBehaviour
{
	/// <summary>
	/// Duration of the snap rotation in endBoxDrag; the caption fade-in uses half of it and the
	/// fade-out in beginBoxDrag an eighth, so 1 gives 0.5 and 0.125 seconds.
	/// </summary>
	public float tweenSeconds = 1f;
	
	/// <summary>
	/// Drag positions are kept as fractions of screen width or height (0 to 1); firstHit is the
	/// drag start, lastDown the previous sample, and a lastDown of 0 marks that no sample has been
	/// taken since endBoxDrag.
	/// </summary>
	float firstHitX;
	float secondHitX;
	float lastDownX;
	/// <summary>
	/// Total normalized horizontal travel since the drag began; the Y field holds the same for
	/// vertical travel.
	/// </summary>
	float travelDistanceDuring;
	float travelDistanceDuringY;
	
	float firstHitY;
	float secondHitY;
	float lastDownY;
	
	/// <summary>
	/// Drag rotation summed since the last push or drag start; whileBoxDrag pushes and resets it at
	/// plus or minus 90.
	/// </summary>
	double grabbedRotationDegrees;
	
	public GameObject parent;
	
	public object parentStartRotation;
	
	public bool deactivateMouseEvents;
	public GameObject myCubeObject;
	
	public bool sparklePuncherEnabled;
	
	Array listOfImages;
	Array TestImagesArray = new Array();
	/// <summary>
	/// Face ids 0 to 3 in slot order; applyTextures gives slot i's texture to the material of the
	/// face id held in slot i, and the push methods rotate this list.
	/// </summary>
	Array cubeFacesIndexs = new Array(0,1,2,3);
	/// <summary>
	/// Image index shown in each of the four slots, rebuilt by the push methods from the start
	/// index below.
	/// </summary>
	int[] cubeFacesTextureIndexs = {0,1,2,3};
	/// <summary>
	/// Offset into the image list, kept between 0 and image count minus 1 by the wrap checks in the
	/// push methods.
	/// </summary>
	int cubeFacesTextursIndexesStartIndex;
	
	
	GameObject myTextDisplayObject1;
	GameObject myTextDisplayObject2;
	
	/// <summary>
	/// Face id the camera sees (0 front, 1 right, 2 back, 3 left), set from the cube's yaw.
	/// </summary>
	double currentlyShownSide = 2;
	
	string frontFileName;
	string backFileName;
	string leftFileName;
	string rightFileName;
	
	object[] textures;
	object[] sounds;
	
	float lastEulerY;
	
	Vector3 startPos;
	
	int mouseDownFlag;
	
	int soundIndex;
	
	/// <summary>
	/// Stays 1 until the first beginBoxDrag straightens the parent, then 0.
	/// </summary>
	int firstPunchHax = 1;
	
	int lastAnnounce = 0;
	
	int myTry = 0;
	
	int mySparkle = 0;
	
	public AudioClip peekaboo;
	
	public AudioClip thereitis;
	
	public AudioClip wherediditgo;
	
	public AudioClip swiper;
	
	public bool imEnabled = false;
	
	/// <summary>
	/// Counted in Update frames, not seconds, so the real delay depends on frame rate.
	/// </summary>
	public int peekAbooDelayFrames = 400;
	
	int peekAbooCurrFrame = 0;
	
	double myStartY;
	
	bool peekAbooSoundBool = true;
	
	bool donePeekAboo = true;
	
	
	double yLagger;
	
	bool yRotateBlock;
	
	
	/// <summary>
	/// Order matters here: the image index list must exist before pushBoxTexturesLeft reads it, and
	/// applyTextures must run before the captions read backFileName. With at least four images the
	/// first push turns the face list into 1,2,3,0 and the slots into images 0,1,2,3, so the back
	/// face shows image 1. The index reads assume at least one image was loaded.
	/// </summary>
	public IEnumerator Start ()
	{

		Debug.Log ("Application.persistentDataPath  " + Application.persistentDataPath);
		textures = Resources.LoadAll("images_group_1", typeof(Texture2D));
		sounds = Resources.LoadAll("sound_group_1", typeof(AudioClip));
		
		startPos = parent.transform.position;
		parentStartRotation = parent.transform.rotation;
		
		for (int i = 0; i < textures.Length; i++) 
		{
			TestImagesArray.push(i);
		}
	    
		
		pushBoxTexturesLeft();
		applyTextures();
	    
		myTextDisplayObject1 = GameObject.Find("GUI Text shadow");
		myTextDisplayObject2 = GameObject.Find("GUI Text");

		myTextDisplayObject1.GetComponent<GUIText>().text = showSecondString(backFileName);
		myTextDisplayObject2.GetComponent<GUIText>().text = showSecondString(backFileName);
		
		myStartY = transform.position.y;
		
		// Intro timeline: after 2.5 s the cube turns to 180 over 2 s, then to 360 over 3 s, the
		// swiper clip plays 5 s later, and 7 s after that the hide/show countdown in Update is
		// switched on.
		yield return new WaitForSeconds(2.5f);
		
//screen1
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0,180,0), "time", 2, "transition", "easeInOutExpo"));
		yield return new WaitForSeconds(2);
//screen2		
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0,360,0), "time", 3, "transition", "easeInOutExpo"));
		yield return new WaitForSeconds(5);
//screen3		
		audio.PlayOneShot(swiper);
		
		yield return new WaitForSeconds(7);
//screen4
		donePeekAboo=false;
	}
	
	
	/// <summary>
	/// Returns the index of the first item whose text, cut at the first "(", equals myString, since
	/// containing it at the same length means equal; returns -1 when nothing matches.
	/// </summary>
	public double myIndexArrayIndexOf(Array theList, string myString)
	{
		bool containsString = false;
		string itemString = null;
		bool lengthCheck;
		
		for (int i = 0; i < theList.length; i++) 
		{
			itemString = stripObjectsDetailsFromString(theList[i].ToString());
			lengthCheck = itemString.Length == myString.Length;
			containsString = itemString.Contains(myString);
			if(containsString == true) 
			{
				if(lengthCheck == true)
				{
					return i;
				}
			}
		}
		return -1;
	}   
	
	
	
	
	/// <summary>
	/// Moves the last face id to the front, so 0,1,2,3 becomes 3,0,1,2, and steps the image window
	/// back by one.
	/// </summary>
	public void pushBoxTexturesRight ()
	{
		object a = cubeFacesIndexs[3];
		cubeFacesIndexs.pop();
		cubeFacesIndexs.unshift(a);
		
	   	cubeFacesTextursIndexesStartIndex--;
		// The start index wraps by one full image count once it drops below 0, so the lowest read
		// stays at least length-1 inside the tripled list.
		if(cubeFacesTextursIndexesStartIndex < 0)
		{
			cubeFacesTextursIndexesStartIndex+= TestImagesArray.length;
		}
		
		Array fullTextureList = TestImagesArray.concat( TestImagesArray, TestImagesArray);
		for (uint item = 0; item < cubeFacesTextureIndexs.Length; item++) 
		{
	   	 	// Index math example with 5 images and start index 0: item 0 reads concat position
	   	 	// 4+0+0 = 4, which is image 4 in the first copy. The tripled list keeps the read in
	   	 	// range while the start index stays between 0 and length-1.
	   	 	cubeFacesTextureIndexs[item] = (int)fullTextureList[(int)((TestImagesArray.length-1)+item+cubeFacesTextursIndexesStartIndex)];
	   	} 
	   // Refreshes currentlyShownSide from the current yaw so Update's end-slot checks see the
	   // present side.
	   getCubeOrientationToCamera();
	  }
	
	
	/// <summary>
	/// Inverse of pushBoxTexturesRight: the first face id moves to the end and the image window
	/// steps forward by one.
	/// </summary>
	public void pushBoxTexturesLeft ()
	{
		object a = cubeFacesIndexs.shift();
		cubeFacesIndexs.push(a);

	   	cubeFacesTextursIndexesStartIndex++;
		// The start index wraps back by one image count once it reaches length, so the highest
		// read, 2*length+1, stays inside the tripled list.
		if(cubeFacesTextursIndexesStartIndex >= TestImagesArray.length)
		{
			cubeFacesTextursIndexesStartIndex-= TestImagesArray.length;
		}
		
		Array fullTextureList = TestImagesArray.concat( TestImagesArray, TestImagesArray);
		for (uint item = 0; item < cubeFacesTextureIndexs.Length; item++) 
		{
	   	 	cubeFacesTextureIndexs[item] = (int)fullTextureList[(int)((TestImagesArray.length-1)+item+cubeFacesTextursIndexesStartIndex)];
	   	} 
		
		getCubeOrientationToCamera();
	  }
	
	/// <summary>
	/// Material index is face id plus 1, so materials 1 to 4 take the images and material 0 is left
	/// alone; the renderer needs at least five materials.
	/// </summary>
	public void applyTextures ()
	{
		for (int item = 0; item < 4; item++) 
		{
	   	 int face = (int)cubeFacesIndexs[item];
	   	 
	   	 if(face == 0)
	   	 {
	   	 	frontFileName = getImageName(textures[cubeFacesTextureIndexs[item]].ToString());
	     	gameObject.renderer.materials[1].mainTexture = (Texture)textures[cubeFacesTextureIndexs[item]]; 
	   	 }
	   	 
	   	 if(face == 1)
	   	 {
	   	 	rightFileName = getImageName(textures[cubeFacesTextureIndexs[item]].ToString());
	     	gameObject.renderer.materials[2].mainTexture = (Texture)textures[cubeFacesTextureIndexs[item]]; 
	   	 }
	   	 
	   	 if(face == 2)
	   	 {
	   	 	backFileName = getImageName(textures[cubeFacesTextureIndexs[item]].ToString());
	     	gameObject.renderer.materials[3].mainTexture = (Texture)textures[cubeFacesTextureIndexs[item]]; 
	   	 }
	   	 
	   	  if(face == 3)
	   	 {
	   	 	leftFileName = getImageName(textures[cubeFacesTextureIndexs[item]].ToString());
	     	gameObject.renderer.materials[4].mainTexture = (Texture)textures[cubeFacesTextureIndexs[item]]; 
	   	 }
	  }
	}
	
	/// <summary>
	/// Text before the first "(", or the whole input when there is none.
	/// </summary>
	public string getImageName(string input)
	{
		string[] inputArray = input.Split( "("[0] ); 
		return inputArray[0];
	}
	/// <summary>
	/// Fractional part with the input's sign, found by splitting the invariant-culture text at the
	/// point: 1.5 gives 0.5, -0.6 gives -0.6, and a whole number gives 0.
	/// </summary>
	public double getTenthsDecimal(double input)
	{
		
		string inputTester = input.ToString(System.Globalization.CultureInfo.InvariantCulture);
		Array spliced = inputTester.Split( "."[0] );
		if(spliced.length > 1)
		{
			double mySpliceDecimal = UnityBuiltins.parseFloat("." + spliced[1]);
			
			return (input >= 0) ? (mySpliceDecimal) : mySpliceDecimal*-1; 
		}
		else
		{
			return 0;
		}
		
	}
	/// <summary>
	/// Takes the segment after the last backslash and then drops everything from its first point.
	/// </summary>
	public string stripPath (string input)
	{
		string[] inputArray = input.Split( "\\"[0] ); 
		return stripExtension(inputArray[inputArray.Length-1]);
	}
	
	/// <summary>
	/// Cuts at the first point, so "a.b.png" gives "a".
	/// </summary>
	public string stripExtension (string input)
	{
		string[] inputArray = input.Split( "."[0] ); 
		return inputArray[0];
	}
	
	public string stripObjectsDetailsFromString (string input)
	{
		string[] inputArray = input.Split( "("[0] ); 
		return inputArray[0];
	}
	/// <summary>
	/// Returns the part between the first and second underscore, so "img_cat_1" gives "cat"; the
	/// input needs at least one underscore or the index read fails.
	/// </summary>
	public string showSecondString (string input)
	{
		string[] inputArray = input.Split( "_"[0] ); 
		return inputArray[1];
	}
	
	
	
	/// <summary>
	/// iTween calls this when the hide move ends; it brings the cube back to its start height and
	/// the caption shadow up, and its own completion calls peekAboo2.
	/// </summary>
	public void peekAboo1 ()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y",myStartY, "time",2,"oncomplete","peekAboo2"));
		iTween.MoveTo(GameObject.Find("GUI Text shadow"), iTween.Hash("y",0.08f, "time",1));
		audio.PlayOneShot(peekaboo);
	}
	
	/// <summary>
	/// Restarts the countdown, closing the loop Update hide, peekAboo1, peekAboo2, Update.
	/// </summary>
	public void peekAboo2 ()
	{
		peekAbooCurrFrame = 0;
		peekAbooSoundBool = true;
		donePeekAboo = false;
	}
	
	public void Update ()
	{
		//2 back
		//0 front
		//3 left
		//1 right
		
		if(imEnabled == false){return;}
	   
		// Whenever the shown face's id sits in the last slot it is pushed toward the middle, and
		// from the first slot likewise, so checked every frame the shown face stays in slot 1 or
		// 2.
		if(currentlyShownSide == (int)cubeFacesIndexs[3])
		{
			pushBoxTexturesLeft();
	     	applyTextures();
		}
		
		
	   if(currentlyShownSide == (int)cubeFacesIndexs[0])
		{
			pushBoxTexturesRight();
	     	applyTextures();
		}
		
		
		
		// Counts frames only while donePeekAboo is false; on reaching the delay it hides the cube
		// and caption shadow and sets donePeekAboo so counting stops until peekAboo2. endBoxDrag
		// zeroes the counter, so a swipe postpones the hide.
		if(donePeekAboo == false)
		{
			peekAbooCurrFrame++;
			
			if(peekAbooCurrFrame == peekAbooDelayFrames)
			{
				iTween.MoveTo(GameObject.Find("GUI Text shadow"), iTween.Hash("y",-0.08f, "time",1));
				iTween.MoveTo(gameObject, iTween.Hash("y",-1, "time",2,"oncomplete","peekAboo1"));
				
				peekAbooSoundBool = true;
				
				donePeekAboo = true;
				
				audio.PlayOneShot(wherediditgo);
			}
		}
		
		// Pressing Fire1 pushes the parent 0.1 toward negative z; a release in the middle half of
		// the screen width moves it back and announces the face.
		if(Input.GetButtonDown("Fire1"))
		{
			iTween.MoveTo(parent, iTween.Hash("z", startPos.z+(-0.1f), "time", 0.2f) );
		}
		
		if(Input.GetButtonUp("Fire1"))
		{
			if(Input.mousePosition.x < (0.75f*Screen.width))
			{
				if(Input.mousePosition.x > (0.25f*Screen.width))
				{
			    //do not push on the button if you pressed on the lift up button
					if(mouseDownFlag == 0)
					{
						mouseDownFlag = 1;
						
						announceCubeFace();
					}
				
					iTween.MoveTo(parent, iTween.Hash("z", startPos.z, "time", 0.2f) );
				}
			}
		}
	}
	
	//whileBoxDrag
	
	public void whileBoxDrag (double mouseY, double mouseX)
	{
		if(imEnabled == false){return;}

		// Parameters arrive y first; both are turned into fractions of the screen size.
		double hitX = (mouseX / Screen.width);
		double hitY = (mouseY / Screen.height);
	
		travelDistanceDuring = (float)(hitX - firstHitX);
		travelDistanceDuringY = (float)(hitY - firstHitY);
		
		float xDiff = (float)(hitX - lastDownX);
		float yDiff = (float)(hitY - lastDownY);
		
		// The parent tilts about x at 120 degrees per full screen height of movement, but only
		// while total vertical travel stays under 0.4 of the screen height.
		if(Mathf.Abs(travelDistanceDuringY) < 0.4f)
		{
			if(lastDownY != 0)
			{
			    parent.transform.Rotate(new Vector3(-yDiff*120,0,0));
			}
		}
		
		if(travelDistanceDuring > -1)
		{
			if(travelDistanceDuring < 1)
			{
				if(lastDownX != 0)
				{
					// 600 degrees per full screen width: a 0.05 move right gives -30, so three
					// such samples reach -90, push right, reset the sum, and the cube still turns
					// by that sample's -30.
					float rotationMetric = -xDiff*600;
					
					grabbedRotationDegrees += rotationMetric;
					
					//pull and push switcheroo
					
					if(grabbedRotationDegrees <= -90)
					{
						pushBoxTexturesRight();
						grabbedRotationDegrees=0;
						xDiff=0;
						applyTextures();
					}
					
					if(grabbedRotationDegrees >= 90)
					{
						pushBoxTexturesLeft();
						grabbedRotationDegrees=0;
						xDiff=0;
						applyTextures();
					}
					//pull and push switcheroo
					
					transform.Rotate(new Vector3(0,rotationMetric,0));
				}
				lastDownX = (float)hitX;
			}
		}
		
		lastDownY = (float)hitY;
		mouseDownFlag = 1;
	}
	
	
	public void OnClick ()
	{
	}
	
	
	/// <summary>
	/// Wraps into 0 to 360 by repeated steps of 360: 370 gives 10, -30 gives 330, and 360 itself is
	/// kept.
	/// </summary>
	public double convertStupidAnglesIntoSmartAngles(double input)
	{
		
		if(input <= 360 && input >= 0)
		{
			return input;
		}
		else
		{
			double tempNumber = input;
			if(input > 360){while(tempNumber > 360){tempNumber -= 360;}}
			if(input < 0){while(tempNumber < 0){tempNumber += 360;}}
			return tempNumber;
		}
	}
	
	
	/// <summary>
	/// Hands the gesture's screen position to whileBoxDrag, y first.
	/// </summary>
	public void On_Swipe (Gesture gesture)
	{
		Debug.Log("On_Swipe");
		
		double mouseX = gesture.position.x; 
		double mouseY = gesture.position.y; 
		
		whileBoxDrag(mouseY, mouseX);
	}
	
	//_endBoxMove
	
	public IEnumerator endBoxDrag (double mouseY, double mouseX)
	{
		// Clearing lastDown makes the next drag's first sample skip rotation, and zeroing the
		// frame counter delays the hide.
		if(imEnabled == false){yield break;}
		
		double hitX = (mouseX / Screen.width);
		double hitY = (mouseY / Screen.height);
		
		secondHitX = (float)hitX;
		secondHitY = (float)hitY;
		
		lastDownX = 0;
		lastDownY = 0;
		
		peekAbooCurrFrame = 0;
		
		// Yaw ranges pick the face: 0 to 45 and 315 to 360 snap to 0 (back), 45 to 135 to 90
		// (left), 135 to 230 to 180 (front), 230 to 315 to 270 (right). A yaw exactly on a bound
		// such as 45 or 90 matches no branch and leaves side, caption and rotation as they were.
		if(gameObject.transform.eulerAngles.y > 45 && gameObject.transform.eulerAngles.y < 90)
		{
			currentlyShownSide = 3;
			
			straightenOutCube ();
			
			myTextDisplayObject1.GetComponent<GUIText>().text = showSecondString(leftFileName);
			myTextDisplayObject2.GetComponent<GUIText>().text = showSecondString(leftFileName);
			
			iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(transform.eulerAngles.x, 90, transform.eulerAngles.z), "time", tweenSeconds, "transition", "easeInOutExpo") );
			
			lastEulerY = 90;
		}
		
		if(gameObject.transform.eulerAngles.y > 90 && gameObject.transform.eulerAngles.y < 135)
		{
			currentlyShownSide = 3;
			
			straightenOutCube ();
			
			myTextDisplayObject1.GetComponent<GUIText>().text = showSecondString(leftFileName);
			myTextDisplayObject2.GetComponent<GUIText>().text = showSecondString(leftFileName);
			
			iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(transform.eulerAngles.x, 90, transform.eulerAngles.z), "time", tweenSeconds, "transition", "easeInOutExpo") );
			
			lastEulerY = 90;
		}
		
		if(gameObject.transform.eulerAngles.y > 0 && gameObject.transform.eulerAngles.y < 45)
		{
			currentlyShownSide = 2;
			
			straightenOutCube ();
			
			myTextDisplayObject1.GetComponent<GUIText>().text = showSecondString(backFileName);
			myTextDisplayObject2.GetComponent<GUIText>().text = showSecondString(backFileName);
			
			iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(transform.eulerAngles.x, 0, transform.eulerAngles.z), "time", tweenSeconds, "transition", "easeInOutExpo") );
			
			lastEulerY = 0;
		}
		
		if(gameObject.transform.eulerAngles.y > 315 && gameObject.transform.eulerAngles.y < 359.999f)
		{
			currentlyShownSide = 2;
			
			straightenOutCube ();
			
			myTextDisplayObject1.GetComponent<GUIText>().text = showSecondString(backFileName);
			myTextDisplayObject2.GetComponent<GUIText>().text = showSecondString(backFileName);

			iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(transform.eulerAngles.x, 0, transform.eulerAngles.z), "time", tweenSeconds, "transition", "easeInOutExpo") );
			
			lastEulerY = 0;
		}
		
		if(gameObject.transform.eulerAngles.y > 230 && gameObject.transform.eulerAngles.y < 315)
		{
			currentlyShownSide = 1;
			
			straightenOutCube ();
			
			myTextDisplayObject1.GetComponent<GUIText>().text = showSecondString(rightFileName);
			myTextDisplayObject2.GetComponent<GUIText>().text = showSecondString(rightFileName);
			
			iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(transform.eulerAngles.x, 270, transform.eulerAngles.z), "time", tweenSeconds, "transition", "easeInOutExpo") );
			
			lastEulerY = 270;
		}
		
		if(gameObject.transform.eulerAngles.y > 275 && gameObject.transform.eulerAngles.y < 230)
		{
			currentlyShownSide = 1;
			
			straightenOutCube ();
			
			myTextDisplayObject1.GetComponent<GUIText>().text = showSecondString(rightFileName);
			myTextDisplayObject2.GetComponent<GUIText>().text = showSecondString(rightFileName);
			
			iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(transform.eulerAngles.x, 270, transform.eulerAngles.z), "time", tweenSeconds, "transition", "easeInOutExpo") );
			
			lastEulerY = 270;
		}

		if(gameObject.transform.eulerAngles.y > 135 && gameObject.transform.eulerAngles.y < 230)
		{
			currentlyShownSide = 0;
			
			straightenOutCube ();
			
			myTextDisplayObject1.GetComponent<GUIText>().text = showSecondString(frontFileName);
			myTextDisplayObject2.GetComponent<GUIText>().text = showSecondString(frontFileName);
			
			iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(transform.eulerAngles.x, 180, transform.eulerAngles.z), "time", tweenSeconds, "transition", "easeInOutExpo") );
			
			lastEulerY = 180;
		}

		if(gameObject.transform.eulerAngles.y > 180 && gameObject.transform.eulerAngles.y < 135)
		{
			currentlyShownSide = 0;
			
			straightenOutCube ();
			
			myTextDisplayObject1.GetComponent<GUIText>().text = showSecondString(frontFileName);
			myTextDisplayObject2.GetComponent<GUIText>().text = showSecondString(frontFileName);
			
			iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(transform.eulerAngles.x, 180, transform.eulerAngles.z), "time", tweenSeconds, "transition", "easeInOutExpo") );
			
			lastEulerY = 180;
		}
		
		// The fraction of a quarter turn left over decides a last push: 50 degrees gives 0.555, at
		// least 0.45, so push left; -45 gives -0.5, so push right.
		double toPushTest = getTenthsDecimal(
		grabbedRotationDegrees/90
		);
		
		if(toPushTest >= 0.45f)
		{

		pushBoxTexturesLeft();
		applyTextures();

		}
		
		if(toPushTest <= (-0.45f))
		{
		
	    pushBoxTexturesRight();
		applyTextures();
		}

		
		// Fades the captions from their current alpha to 1 over half the tween time, and the
		// announcement waits that same half.
		Hashtable ht = new Hashtable ();
		ht.Add ("from", myTextDisplayObject1.GetComponent<GUIText>().material.color.a);
		ht.Add ("to", 1);
		ht.Add ("time", tweenSeconds/2);
		ht.Add ("onupdate", "guiTextFadeOnUpdate");

		iTween.ValueTo (gameObject, ht);
		

		yield return new WaitForSeconds(tweenSeconds/2);
		
		announceCubeFace();
		
	}
	
	//guiText fade
	
	public void guiTextFadeOnUpdate(double alphaValue)
	{
		Color myMat = myTextDisplayObject1.GetComponent<GUIText>().material.color;
	    myMat.a = (float)alphaValue;
     	myTextDisplayObject1.GetComponent<GUIText>().material.color = myMat;

     	
		Color myMatLasty = myTextDisplayObject2.GetComponent<GUIText>().material.color;
	    myMatLasty.a = (float)alphaValue;
     	myTextDisplayObject2.GetComponent<GUIText>().material.color = myMatLasty;
	}
	
	
	/// <summary>
	/// Same yaw ranges as endBoxDrag without tweening; a yaw on a bound leaves the side unchanged.
	/// </summary>
	public void getCubeOrientationToCamera()
	{
		if(gameObject.transform.eulerAngles.y > 45 && gameObject.transform.eulerAngles.y < 90)
		{
			currentlyShownSide = 3;
		}
		if(gameObject.transform.eulerAngles.y > 90 && gameObject.transform.eulerAngles.y < 135)
		{
			currentlyShownSide = 3;
		}
		if(gameObject.transform.eulerAngles.y > 0 && gameObject.transform.eulerAngles.y < 45)
		{
			currentlyShownSide = 2;
		}
		if(gameObject.transform.eulerAngles.y > 315 && gameObject.transform.eulerAngles.y < 359.999f)
		{
			currentlyShownSide = 2;
		}
		if(gameObject.transform.eulerAngles.y > 230 && gameObject.transform.eulerAngles.y < 315)
		{
			currentlyShownSide = 1;
		}
		if(gameObject.transform.eulerAngles.y > 275 && gameObject.transform.eulerAngles.y < 230)
		{
			currentlyShownSide = 1;
		}
		if(gameObject.transform.eulerAngles.y > 135 && gameObject.transform.eulerAngles.y < 230)
		{
			currentlyShownSide = 0;
		}
		if(gameObject.transform.eulerAngles.y > 180 && gameObject.transform.eulerAngles.y < 135)
		{
			currentlyShownSide = 0;
		}
	}
	
	public void On_SwipeEnd(Gesture gesture)
	{
		Debug.Log("On_SwipeEnd");
		
		double mouseX = gesture.position.x; 
		double mouseY = gesture.position.y; 
		
		// Runs as a coroutine because endBoxDrag waits before announcing.
		StartCoroutine(endBoxDrag(mouseY, mouseX));
	}
	
	//_startBoxMove
	
	public void beginBoxDrag (double mouseY, double mouseX)
	{
		// Clears the drag sums and records the start point; the first drag ever also straightens
		// the parent, and the captions fade out over an eighth of the tween time.
		yLagger = 0;

		grabbedRotationDegrees=0;
		travelDistanceDuring = 0;
		travelDistanceDuringY = 0;
		
		firstHitX = (float)(mouseX / Screen.width);
		firstHitY = (float)(mouseY / Screen.height);
		
		if(firstPunchHax == 1)
		{
			straightenOutCube();
			firstPunchHax = 0;
		}

		Hashtable ht = new Hashtable ();
		ht.Add ("from", myTextDisplayObject1.GetComponent<GUIText>().material.color.a);
		ht.Add ("to", 0);
		ht.Add ("time", tweenSeconds/8);
		ht.Add ("onupdate", "guiTextFadeOnUpdate");

		iTween.ValueTo (gameObject, ht);
	}
	
	//_startBoxMove
	
	public void On_SwipeStart (Gesture gesture)
	{
	   if(imEnabled == false){return;}
	   
		Debug.Log("On_SwipeStart");
		
		double mouseX = gesture.position.x; 
		double mouseY = gesture.position.y; 
		
		beginBoxDrag(mouseY, mouseX);
	}
	
	

	/// <summary>
	/// Same match rule as myIndexArrayIndexOf, but prints the matching strings, or the last item
	/// checked and the query when none matches; with an empty list the item text printed is null.
	/// </summary>
	public double GetIndexSearcher(Array theList, string myString)
	{
		bool containsString;
		string itemString = null;
		
		for (int i = 0; i < theList.length; i++) 
		{
			itemString = stripObjectsDetailsFromString(theList[i].ToString());
			bool lengthCheck = itemString.Length == myString.Length;
			containsString = itemString.Contains(myString);
			if(containsString == true) 
			{
				if(lengthCheck == true)
				{
					print("itemString " + itemString);
					print("myString " + myString);
					return i;
				}
			}
		}
		print("itemString " + itemString);
		print("myString " + myString);
		return -1;
	}   
	
	public void onCompleteText()
	{
	}
	
	//movementBlockFunctions
	
	public void startYmovementBlock ()
	{
	}
	
	/// <summary>
	/// Named as the oncomplete target of straightenOutCube's tween, as startYmovementBlock is its
	/// onupdate target.
	/// </summary>
	public void stopYmovementBlock ()
	{
	}
	//movementBlockFunctions
	
	
	public void straightenOutCube ()
	{
		// Turns the parent back to zero rotation over 0.5 s and, after a 0.2 s delay, moves it
		// back to its start z, undoing the drag tilt and the Fire1 press offset.
		iTween.RotateTo(parent, iTween.Hash("rotation", new Vector3(0,0,0), "time", 0.5f, "transition", "easeInOutExpo", "onupdate","startYmovementBlock", "onupdatetarget",gameObject, "oncomplete","stopYmovementBlock","oncompletetarget",gameObject) );
		mouseDownFlag = 0;
		
		iTween.MoveTo(parent, iTween.Hash("z", startPos.z, "time", 0.5f, "delay", 0.2f) );
	}
	
	
	public void announceCubeFace()
	{
		mouseDownFlag = 0;
		
		// Finds the sound whose name matches the caption text; -1 means no match, and then no clip
		// plays.
		double soundIndex = myIndexArrayIndexOf(sounds, myTextDisplayObject1.GetComponent<GUIText>().text);
		
		// With sparkles on, repeating one face counts up: the 1st and 2nd announce play its sound,
		// the 3rd fires a sparkle instead and resets the count, and after that every second repeat
		// sparkles.
		if(sparklePuncherEnabled == true)
		{
			if(lastAnnounce == soundIndex)
			{
				myTry++;
			}
			else
			{
				myTry = 0;
			}
			
				if(myTry == 2)
				{
					// Stops sparkle1 to sparkle10, then starts the next one in turn, wrapping from
					// 10 back to 1.
					for(int item=1;item<11;item++)
					{
						
						GameObject.Find("sparkle"+item).SendMessage("stopSparkle");
						
					}
					
					mySparkle++;
					
					if(mySparkle > 10){mySparkle = 1;}
					GameObject.Find("sparkle"+mySparkle).SendMessage("sparkle");
					
					myTry = 0;
				}
				else
				{
			
					if(soundIndex >= 0 && sounds.Length > soundIndex)
					{
					audio.PlayOneShot((AudioClip)sounds[(int)soundIndex]);
					
					lastAnnounce = (int)soundIndex;
					}
				}
		}
		else
		{
			if(soundIndex >= 0 && sounds.Length > soundIndex)
			{
				audio.PlayOneShot((AudioClip)sounds[(int)soundIndex]);
				
				lastAnnounce = (int)soundIndex;
			}
		}
		
		peekAbooSoundBool = false;
	}

}
