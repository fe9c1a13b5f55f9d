/*
 * Lets the player stamp a marking on a nearby wall: while Q, E or R is held, a ray is cast
 * straight ahead, and a wall hit within 0.3 units gets its third material swapped for an arrow or
 * exclamation-mark material.
 */
using UnityEngine;
[System.Serializable]
public class Decals : MonoBehaviour {
	public GameObject arrow;
	public float timer;
	public Material Arrow1;
	public Material Arrow2;
	public Material ExclMark;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey(KeyCode.Q) || Input.GetKey(KeyCode.E) || Input.GetKey(KeyCode.R)) {
			RaycastHit hit;
			var fwd = transform.TransformDirection(Vector3.forward);
			// The wall must be tagged "wall" and closer than 0.3 units, and timer gives a
			// one-second cooldown between stamps.
			if (Physics.Raycast(transform.position, fwd, out hit) && hit.transform.tag == "wall" && hit.distance < .3f && timer < Time.time) {
				var obj = hit.transform.gameObject;
				Material[] materials = obj.renderer.materials;
				if (Input.GetKey(KeyCode.Q)) {
					materials[2] = Arrow1;
				}
				if (Input.GetKey(KeyCode.E)) {
					materials[2] = Arrow2;
				}
				// When several keys are held, later checks overwrite earlier ones, so R wins over
				// E and E wins over Q.
				if (Input.GetKey(KeyCode.R)) {
					materials[2] = ExclMark;
				}
				// The edited array is assigned back because changing it alone leaves the renderer
				// unchanged.
				obj.renderer.materials = materials;
				timer = Time.time + 1;
			}
		}
	}
}
