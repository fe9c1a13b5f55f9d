/*
 * Copies its isON onto the linked WallTorch every frame. While off, it also hides all six flame
 * objects and sets the light's intensity to 0. A click within 0.5 units of the player turns it on
 * with a sound, and nothing here turns it off again. On the 33rd frame, a ray along its local
 * right destroys it if the ray hits something not tagged wall or over 0.5 units away.
 */
using UnityEngine;

[System.Serializable]
public class WallTorchScript : MonoBehaviour {
	
	//
	// class members
	// 
	
	public bool isON;
	
	public GameObject graficos;
	public GameObject graficos2;
	
	public float timer;
	
	public WallTorch other;
	
	// 
	// member functions
	// 
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
		// timer counts frames, not seconds, so the wall check runs once, on the 33rd Update.
		timer += 1;
		
		if(isON) {
			other.isON = true;
		}else{
			other.isON = false;
			other.flame1.active = false;
			other.flame2.active = false;
			other.flame3.active = false;
			other.flameMonster1.active = false;
			other.flameMonster2.active = false;
			other.flameMonster3.active = false;
			((Light)other.GetComponent(typeof(Light))).light.intensity = 0;
		}
		if(timer == 33) {
			RaycastHit hit;
			var fwd = transform.TransformDirection(Vector3.right);
			if(Physics.Raycast(transform.position + new Vector3(0,0.1f,0), fwd, out hit)) {
				Debug.DrawLine(transform.position + new Vector3(0,0.1f,0), hit.point, Color.blue);
				if(hit.transform.tag != "wall" || hit.distance > 0.5f) Destroy(gameObject);
			}
		}
	}
	
	public virtual void OnMouseDown() {
		GameObject player = GameObject.FindWithTag("Player");
		float distance = Vector3.Distance(transform.position, player.transform.position);
		
		if(distance < 0.5f && isON == false) {
			audio.Play();
			isON = true;
		}
	}
	
	public virtual void Main() {
	}
}
