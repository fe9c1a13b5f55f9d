/*
 * One second after start, the vine shifts once and then removes this component, which leaves the
 * object in place. A ray cast backward from just above it destroys the object if it hits something
 * not tagged wall or more than 0.5 units away. The object then steps back 0.325 units, or 0.28
 * when IsSkelly. Unless isOther is set, it also moves sideways by up to 0.2 either way.
 */
using UnityEngine;

[System.Serializable]
public class Vine : MonoBehaviour {
	
	//
	// class members
	// 
	
	public float timer;
	public bool isOther;
	public bool IsSkelly;
	
	// 
	// member functions
	// 
	
	public virtual void Start() {
		timer = Time.time;
	}
	
	public virtual void Update() {
		if(timer+1 < Time.time) {
			RaycastHit hit;
			// Vector3.back turned into world space points behind the object, so fwd is its rear.
			Vector3 fwd = transform.TransformDirection(Vector3.back);
			
			if(!IsSkelly) {
				if(Physics.Raycast(transform.position + new Vector3(0,0.1f,0), fwd, out hit)) {
					Debug.DrawLine(transform.position + new Vector3(0,0.1f,0), hit.point, Color.blue);
					if(hit.transform.tag != "wall" || hit.distance > 0.5f) Destroy(gameObject);
				}
				transform.position += (fwd*0.325f);
			}else{
				if(Physics.Raycast(transform.position + new Vector3(0,0.1f,0), fwd, out hit)) {
					Debug.DrawLine(transform.position + new Vector3(0,0.1f,0), hit.point, Color.blue);
					if(hit.transform.tag != "wall" || hit.distance > 0.5f) Destroy(gameObject);
				}
				transform.position += (fwd*0.28f);
			}
			
			Vector3 right = transform.TransformDirection(Vector3.right);
			if(!isOther) transform.position += (right*Random.Range(-0.2f,0.2f));
			
			Destroy(this.GetComponent(typeof(Vine)));
		}
	}
	
	public virtual void Main() {
	}
}
