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
		var y = Mathf.Sin(x)/5+0.25f;
		Vector3 temp = transform.localPosition;
		temp.y = y;
		transform.localPosition = temp;
	}
	
	public virtual void Main() {
	}
}
