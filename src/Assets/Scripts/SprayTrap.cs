/*
 * On the player's first entry into the trigger, plays the attached audio and particle system once,
 * then destroys the object about 4.5 seconds later.
 */
using UnityEngine;

[System.Serializable]
public class SprayTrap : MonoBehaviour {
	
	//
	// class members
	// 
	
	public bool TrapPlayed;
	
	public float timer;
	
	// 
	// member functions
	// 
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
		// This countdown starts at once, whether or not the sound is still playing.
		if(TrapPlayed == true) {
			timer += 1* Time.deltaTime;
			if(timer > 4.5f) Destroy(gameObject);
		}
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		if(other.tag == "Player" && !TrapPlayed) {
			TrapPlayed = true;
			audio.Play();
			ParticleSystem ps = (ParticleSystem)GetComponent(typeof(ParticleSystem));
			ps.Play();
		}
	}
	
	public virtual void Main() {
	}
}
