/*
 * Bobs the object's local height on a sine wave between 0.05 and 0.45. x adds up elapsed seconds
 * as the phase, so one cycle takes about 6.3 seconds.
 */
using UnityEngine;

[System.Serializable]
public class TrapWall : MonoBehaviour {
	
	//
	// class members
	// 
	
	public float x;
	
	// 
	// member functions
	// 
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
		x+=Time.deltaTime*1;
		Vector3 position = transform.localPosition;
		position.y = Mathf.Sin(x)/5+0.25f;
		transform.localPosition = position;
	}
	
	public virtual void Main() {
	}
}
