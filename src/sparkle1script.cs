/*
 * When sparkle runs, the object dips, bursts particles and plays a sound, then sinks away;
 * stopSparkle halts particles and audio.
 */
using UnityEngine;
using System.Collections;

public class sparkle1script : MonoBehaviour {
	
	public AudioClip myClip;
	private Vector3 startPos;
	
	void Start () {
		// The tweens below are offsets from this rest height.
		startPos = gameObject.transform.position;
	}
	
	IEnumerator sparkle() {
		audio.Stop();
		iTween.MoveTo(gameObject, new Hashtable { { "y", startPos.y - 1 }, { "time", 0.1f } });
		((ParticleSystem)gameObject.GetComponent(typeof(ParticleSystem))).enableEmission = false;
		((ParticleSystem)gameObject.GetComponent(typeof(ParticleSystem))).enableEmission = true;
		particleSystem.Play();
		audio.PlayOneShot(myClip);
		// Delayed 0.1 s so the rise follows the 0.1 s dip.
		iTween.MoveTo(gameObject, new Hashtable { { "y", startPos.y }, { "time", 1 }, { "delay", 0.1f } });
		yield return new WaitForSeconds(3);
		particleSystem.Stop();
		yield return new WaitForSeconds(5);
		// Starts 8 s after sparkle began.
		iTween.MoveTo(gameObject, new Hashtable { { "y", startPos.y - 3 }, { "time", 5 } });
		
	}
	
	void stopSparkle() {
		((ParticleSystem)gameObject.GetComponent(typeof(ParticleSystem))).enableEmission = false;
		particleSystem.Stop();
		audio.Stop();
	}
}
