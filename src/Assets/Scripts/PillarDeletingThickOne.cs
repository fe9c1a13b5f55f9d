/*
 * Removes this object if, during its first frames, it stays in contact with anything not tagged
 * Floor or Roof, then settles as a static piece.
 */
using UnityEngine;

[System.Serializable]
public class PillarDeletingThickOne : MonoBehaviour {
	public int Timer;
	public bool isPuzzle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Timer++;
		// Flipping the trigger flag every frame switches the collider between trigger and solid on
		// alternate frames.
		collider.isTrigger = !collider.isTrigger;
		// Starting from 0, this passes on the 26th Update; removing this script stops the check,
		// and puzzle pieces also lose their collider.
		if (Timer > 25) {
			collider.isTrigger = false;
			Destroy(GetComponent(typeof(Rigidbody)));
			Destroy(GetComponent(typeof(PillarDeletingThickOne)));
			if (isPuzzle == true) {
				Destroy(GetComponent(typeof(Collider)));
			}
		}
	}
	void OnCollisionStay (Collision other) {
		if (other.collider.tag != "Floor" && other.collider.tag != "Roof") {
			Destroy(gameObject);
		}
	}
}
