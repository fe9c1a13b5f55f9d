/*
 * On start, turns the object about its vertical axis by minus Angle degrees, then destroys any
 * object tagged "Pillar" it collides with while deactivate stays false.
 */
using UnityEngine;

[System.Serializable]
public class PillarDeleting : MonoBehaviour {
	public GameObject Pillar;
	public bool deactivate = false;
	public int Angle;
	public int tryChange = 0;
	public int deletedPieces = 0;
	// Use this for initialization
	void Start () {
		// Example: a yaw of 30 with Angle 90 becomes -60.
		var currentRot = (transform.rotation.eulerAngles - new Vector3(0, Angle, 0));
		var rotation = transform.rotation;
		rotation.eulerAngles = currentRot;
		transform.rotation = rotation;
	}
	
	
	// Update is called once per frame
	void Update () {
	}
	void OnCollisionEnter (Collision other) {
		if (other.collider.tag == "Pillar" && deactivate == false) {
			Destroy(other.gameObject);
		}
	}
}
