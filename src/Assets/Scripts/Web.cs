/*
 * Randomizes a web at start. Each target moves up to 0.2 units along every axis whose flag is set.
 * This object and all its children get one shared random y and z scale factor between 0.9 and 2.
 * Every two seconds, every active child with a SphereCollider is deactivated.
 */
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
		for (var i = 0; i < Targets.Length; ++i)
		{
			if (x == true) {
				Vector3 position = Targets[i].transform.position;
				position.x += Random.Range(-0.2f,0.2f);
				Targets[i].transform.position = position;
			}
			
			if (y == true) {
				Vector3 position = Targets[i].transform.position;
				position.y += Random.Range(-0.2f,0.2f);
				Targets[i].transform.position = position;
			}
			
			if (z == true) {
				Vector3 position = Targets[i].transform.position;
				position.z += Random.Range(-0.2f,0.2f);
				Targets[i].transform.position = position;
			}
		}
		
		// The search includes this object's own Transform, so the root is scaled too. Nested
		// children get the factor again on top of their parent's.
		Component[] children = this.GetComponentsInChildren(typeof(Transform));
		float spreads = Random.Range(0.9f,2);
		for (var i2 = 0; i2 < children.Length; ++i2)
		{
			Vector3 scale = children[i2].transform.localScale;
			scale.y *= spreads;
			scale.z *= spreads;
			children[i2].transform.localScale = scale;
		}
	}
	
	public virtual void Update() {
		timer += Time.deltaTime;
		if(timer > 2) {
			timer = 0;
			// By default GetComponentsInChildren skips inactive objects, so each pass finds only
			// spheres that are active again.
			Component[] spheres = this.GetComponentsInChildren(typeof(SphereCollider));
			for (var i = 0; i < spheres.Length; ++i)
			{
				spheres[i].gameObject.active = false;
			}
		}
	}
	
	public virtual void Main() {
	}
}
