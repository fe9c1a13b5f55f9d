/*
 * On its 60th frame a piece writes itself into the tagged Map's pieces at index pieceN and
 * advances it, so the array needs a free slot. Within 0.8 units of the player the piece is
 * revealed. A piece that isn't special also picks its icon from mapTexture by its parent's yaw.
 */
using UnityEngine;

[System.Serializable]
public class MapPiece : MonoBehaviour {
	
	//
	// class members
	// 
	
	public Map map;
	public bool Revelead;	
	public GameObject player;
	public Texture2D[] mapTexture;	
	public Texture2D texture;
	public int Timer;
	public bool isSpecial;		
	
	// 
	// member functions
	// 
	
	public virtual void Start() {
		player = GameObject.FindWithTag("Player");
	}
	
	public virtual void Update() {
		// Capping the count at 65 keeps it from reaching 60 again, so registration happens once.
		if(Timer < 65) Timer++;
		
		if(Timer == 60) {
			GameObject mapObject = GameObject.FindWithTag("Map");
			map = (Map)mapObject.GetComponent("Map");
			map.pieces[map.pieceN] = (MapPiece)gameObject.GetComponent("MapPiece");
			map.pieceN = map.pieceN+1;
		}
		
		float distance = Vector3.Distance(transform.position, player.transform.position);
		if(distance < 0.8f && !isSpecial) {
			// If the yaw rounds to none of 0, 90, 180 or 270, texture is left unchanged.
			if(Mathf.Round(transform.parent.eulerAngles.y) == 0) texture = mapTexture[0];
			if(Mathf.Round(transform.parent.eulerAngles.y) == 90) texture = mapTexture[1];
			if(Mathf.Round(transform.parent.eulerAngles.y) == 180) texture = mapTexture[2];
			if(Mathf.Round(transform.parent.eulerAngles.y) == 270) texture = mapTexture[3];
			
			Revelead = true;
		}else if(distance < 0.8f) {
			Revelead = true;
		}
	}
	
	public virtual void Main() {
	}
}
