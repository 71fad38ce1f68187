/*
 * On click, sends stopSparkle to objects sparkle1 through sparkle10, then sends sparkle to the one
 * numbered mySparkle.
 */
using UnityEngine;

public class SparkleButton : MonoBehaviour {
	
	public int mySparkle;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnClick() {
		for (int i=1; i<11; i++) {
			GameObject.Find("sparkle" +i).SendMessage("stopSparkle");
		}
		GameObject.Find("sparkle" +mySparkle).SendMessage("sparkle");
		
		
		print("i am being pressed");
	}
}
