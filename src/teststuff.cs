using UnityEngine;

public class teststuff : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Logs the writable per-app data folder, which differs on each platform.
		Debug.Log(Application.persistentDataPath);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
