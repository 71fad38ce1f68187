/*
 * When sparkle runs, it stops any sound, emits particles and plays myClip, then ends emission;
 * stopSparkle cuts particles and audio at once.
 */
using UnityEngine;
using System.Collections;

public class sparkle2script : MonoBehaviour {
	
	public AudioClip myClip;
	private Vector3 startPos;
	
	void Start () {
		startPos = gameObject.transform.position;
	}
	
	IEnumerator sparkle() {
		audio.Stop();
		((ParticleSystem)gameObject.GetComponent(typeof(ParticleSystem))).enableEmission = true;
		particleSystem.Play();
		audio.PlayOneShot(myClip);
		
		// Particles run for three seconds before the burst is ended.
		yield return new WaitForSeconds(3);
		particleSystem.Stop();
		((ParticleSystem)gameObject.GetComponent(typeof(ParticleSystem))).enableEmission = false;
	}
	
	void stopSparkle() {
		print ("STOP SPARKLE");
		((ParticleSystem)gameObject.GetComponent(typeof(ParticleSystem))).enableEmission = false;
		particleSystem.Stop();
		audio.Stop();
	}
}
