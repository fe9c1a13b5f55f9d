/*
 * Picks one texture from Variation at random when the object starts and puts it on the renderer's
 * second material. The integer form of Random.Range never returns Variation.Length.
 */
using UnityEngine;

[System.Serializable]
public class AltarPieceChangeWall : MonoBehaviour {
	
	//
	// class members
	// 
	
	public Texture[] Variation;
	
	// 
	// member functions
	// 
	
	public virtual void Start() {
		var randomVariationI = Random.Range(0, Variation.Length);
		renderer.materials[1].mainTexture = Variation[randomVariationI];
	}
	
	public virtual void Update() {
	}
	
	public virtual void Main() {
	}
}
