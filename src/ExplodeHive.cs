/*
 * On its first collision with Terrain or an object whose name starts with "Anansi", hides the
 * mesh, plays the particles and sound, then deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class ExplodeHive : MonoBehaviour {

	ParticleSystem ps;
	bool exploded;
	AudioSource aud;

	// Use this for initialization
	void Start () {
		ps = this.GetComponent<ParticleSystem> (); 
		aud = this.GetComponent<AudioSource> ();
	}

	void OnCollisionEnter(Collision other){
		if (!exploded && (other.transform.name.StartsWith ("Anansi") || other.transform.name == "Terrain")) {
			StartCoroutine (Explode ());
		}
	}

	IEnumerator Explode() {
        exploded = true;
		ps.Play ();
        aud.Play();
        this.GetComponent<MeshRenderer>().enabled = false;
		// Waits one particle lifetime past the emission duration so the last emitted particles can
		// finish first.
		yield return new WaitForSeconds (ps.startLifetime  + ps.duration);
		this.gameObject.SetActive (false);
	}
}
