using UnityEngine;

[System.Serializable]
public class Web : MonoBehaviour {
	
	//
	// class members
	// 
	
	public bool x;
	
	public bool y;
	
	public bool z;
	
	public GameObject[] Targets;
	
	private float timer;
	
	// 
	// member functions
	// 
	
	public virtual void Start() {
		bool boolOn = true;
		for (var i = 0; i < Targets.Length; ++i)
		{
			if (x == boolOn) {
				var _position_x = Targets[i].transform.position.x + Random.Range(-0.2f,0.2f);
				Vector3 temp = Targets[i].transform.position;
				temp.x = _position_x;
				Targets[i].transform.position = temp;
			}
			
			if (y == boolOn) {
				var _position_y = Targets[i].transform.position.y + Random.Range(-0.2f,0.2f);
				Vector3 temp2 = Targets[i].transform.position;
				temp2.y = _position_y;
				Targets[i].transform.position = temp2;
			}
			
			if (z == boolOn) {
				var _position_z = Targets[i].transform.position.z + Random.Range(-0.2f,0.2f);
				Vector3 temp3 = Targets[i].transform.position;
				temp3.z = _position_z;
				Targets[i].transform.position = temp3;
			}
		}
		
		Component[] temp4 = null;
		temp4 = this.GetComponentsInChildren(typeof(Transform));
		float spreads;
		spreads = Random.Range(0.9f,2);
		for (var i2 = 0; i2 < temp4.Length; ++i2)
		{
			var _localScale_y = temp4[i2].transform.localScale.y * spreads;
			Vector3 temp5 = temp4[i2].transform.localScale;
			temp5.y = _localScale_y;
			temp4[i2].transform.localScale = temp5;
			var _localScale_z = temp4[i2].transform.localScale.z * spreads;
			Vector3 temp6 = temp4[i2].transform.localScale;
			temp6.z = _localScale_z;
			temp4[i2].transform.localScale = temp6;
		}
	}
	
	public virtual void Update() {
		timer += Time.deltaTime;
		if(timer > 2) {
			timer = 0;
			Component[] temp = null;
			temp = this.GetComponentsInChildren(typeof(SphereCollider));
			for (var i = 0; i < temp.Length; ++i)
			{
				temp[i].gameObject.active = false;
			}
		}
	}
	
	public virtual void Main() {
	}
}
