/*
 * The first time the player enters the trigger, plays one clip picked at random from sounds. Once
 * the clip has stopped, the object is destroyed after 4.5 more seconds.
 */
using UnityEngine;

[System.Serializable]
public class SoundScare : MonoBehaviour {
	
	//
	// class members
	// 
	
	public bool TrapPlayed;
	
	public AudioClip[] sounds;
	
	public float timer;
	
	// 
	// member functions
	// 
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
		// Time while the clip is still playing is not counted.
		if(TrapPlayed == true && !audio.isPlaying) {
			timer += 1* Time.deltaTime;
			if(timer > 4.5f) Destroy(gameObject);
		}
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		if(other.tag == "Player" && !TrapPlayed) {
			TrapPlayed = true;
			var NewSound = Random.Range(0, sounds.Length);
			audio.clip = sounds[NewSound];
			audio.Play();
		}
	}
	
	public virtual void Main() {
	}
}
