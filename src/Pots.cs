/*
 * Settles a pot against a nearby wall and then freezes it. Each frame it casts a ray backward, 0.1
 * above the pot. A wall under 1 away snaps the pot next to it at y = 0, and any other hit destroys
 * the pot. After 1.5 s the pot becomes a trigger and loses its Rigidbody and this script, which
 * ends all of this behaviour.
 */
using UnityEngine;
[System.Serializable]
public class Pots : MonoBehaviour{
	public float Timer;
	public Pots() {}
	public virtual void Start (){
		Timer = Time.time;
	}
	
	public virtual void Update (){
		RaycastHit hit = new RaycastHit();
		Vector3 direction = transform.TransformDirection(Vector3.back);
		if (Physics.Raycast(transform.position + new Vector3(0,0.1f,0), direction, out hit)){
			Debug.DrawLine((transform.position + new Vector3(0,0.1f,0)), hit.point, Color.blue); 
			if(hit.transform.tag=="wall" && hit.distance <1){
				// The pot is placed relative to the wall object's own position, not the ray's hit
				// point, offset 0.15 against the ray direction.
				transform.position = hit.transform.position - direction *0.15f;
				Vector3 position = transform.position;
				position.y = 0;
				transform.position = position;
			}
			else{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		// isTrigger flips on every frame until the 1.5 s cutoff forces it to true.
		collider.isTrigger = !collider.isTrigger;
		if(Timer  +  1.5f  <  Time.time ){
			collider.isTrigger = true;
			UnityEngine.Object.Destroy(GetComponent(typeof(Rigidbody)));
			UnityEngine.Object.Destroy(GetComponent(typeof(Pots)));
		}
	}
	
	public virtual void OnCollisionStay ( Collision other   ){
		if(other.collider.tag != "Floor"){
			// Contact with anything other than the Floor-tagged collider destroys the pot only
			// once more than 0.75 s have passed since Start.
			if(!(Timer  +  0.75f  >=  Time.time )){
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}
}
