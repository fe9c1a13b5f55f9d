/*
 * Picks one material from Wall at random and puts it in every material slot of the renderer.
 */
using UnityEngine;

[System.Serializable]
public class RandomTexture : MonoBehaviour {
	
	//
	// class members
	// 
	
	public Material[] Wall;
	
	private int wallToUse;
	
	// 
	// member functions
	// 
	
	public virtual void Start() {
		Material[] allMats = renderer.materials;
		wallToUse = Random.Range(0, Wall.Length);
		// Renderer.materials hands back a copy, so the array is filled and then assigned back.
		for(var x = 0; x < allMats.Length; ++x) allMats[x] = Wall[wallToUse];
		renderer.materials = allMats;
	}
	
	public virtual void Update() {
	}
	
	public virtual void Main() {
	}
}
