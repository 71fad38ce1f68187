/*
 * After pauseTime seconds, tweens this object to x = 30 over three seconds.
 */
using UnityEngine;
using System.Collections;

public class fadeOut : MonoBehaviour {
	
	public float pauseTime = 2;
	
	IEnumerator Start() {
		yield return new WaitForSeconds(pauseTime);
		iTween.MoveTo(gameObject, new Hashtable { { "x", 30 }, { "time", 3 } });
	}
	
	void Update () {
	
	}
}
