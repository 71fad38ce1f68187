using UnityEngine;

public class removeIOSAdsButton : MonoBehaviour {
	
	static public bool fullFeatures;
	
	void Start() {
		
		// Only Android and iPhone players print anything; every other platform skips both
		// branches.
		if(Application.platform == RuntimePlatform.Android)
		{
			print("Android");
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			print("Ifone");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Called by name through a message, not directly, so renaming it stops it from being reached.
	/// </summary>
	void OnClick() {
		if(Application.platform == RuntimePlatform.Android)//if we are in Android
		{
			print("Android");
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer){ //if we are inside an IfPhone
			print("Ifone");
		}
	}
	
	void restoreIOSPurchases() {
		print ("restore iOS purchases()");
	}
}
