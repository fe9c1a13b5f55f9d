/*
 * One-shot tripwire: the player entering it starts the linked Macuahit swing and plays clip at
 * this spot. It then destroys itself, so each trigger fires once.
 */
using UnityEngine;
[System.Serializable]
public class Macuahit_Trigger : MonoBehaviour{
	public Macuahit Trap;
	public AudioClip clip;
	public Macuahit_Trigger() {}
	public virtual void Start (){
	}
	
	public virtual void Update (){
	}
	
	public virtual void OnTriggerEnter ( Collider other   ){
		if(other.tag == "Player"){
			Trap.Triggered = true;
			AudioSource.PlayClipAtPoint(clip,transform.position);
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
