/*
 * Draws a map overlay while Tab is held. It draws the background texture, then every revealed
 * MapPiece at a point scaled from its world x and z, then the player's marker turned to the
 * player's heading. MapPiece objects register themselves into pieces, using pieceN as the next
 * free slot.
 */
using UnityEngine;

[System.Serializable]
public class Map : MonoBehaviour {
	
	//
	// class members
	// 
	
	public MapPiece[] pieces;
	public int pieceN;
	public GameObject player;	
	public Texture2D CurrentText;		
	public Texture2D d;		
	
	// 
	// member functions
	// 
	
	public virtual void Start() {
		player = GameObject.FindWithTag( "Player" );
	}
	
	public virtual void OnGUI() {
		if(Input.GetKey(KeyCode.Tab)) {
			GUI.DrawTexture(new Rect(Screen.width*0.1f,Screen.height*0.1f,Screen.width*0.8f,Screen.height*0.8f), d);
			
			player = GameObject.FindWithTag( "Player");
			
			for(int i=0;i<pieces.Length;i++) {
				if(pieces[i] != null && pieces[i].Revelead == true) {
				// World x and z map to the screen at 0.0185 screen widths per unit, offset to 40%
				// of the width and a quarter of the height. Each icon is 0.015 widths square.
				GUI.DrawTexture(new Rect(pieces[i].transform.position.x*Screen.width*0.0185f + Screen.width*0.4f, pieces[i].transform.position.z*Screen.width*0.0185f + Screen.height/4, Screen.width*0.015f, Screen.width*0.015f), pieces[i].texture);
				}
			}
			
			// Adding half an icon (0.0075 widths) puts the pivot at the marker's center, not its
			// corner.
			var SizeAndposX = player.transform.position.x * Screen.width*0.0185f + Screen.width*0.4f + Screen.width*0.0075f;
			var SizeAndposY = player.transform.position.z * Screen.width*0.0185f + Screen.height/4 + Screen.width*0.0075f;
			Vector2 pivot = new Vector2(SizeAndposX , SizeAndposY);
			
			float angle = player.transform.eulerAngles.y;
			// RotateAroundPivot changes the GUI matrix, so the marker drawn next comes out
			// rotated.
			GUIUtility.RotateAroundPivot( -angle, pivot );
			GUI.DrawTexture(new Rect(player.transform.position.x*Screen.width*0.0185f + Screen.width*0.4f, player.transform.position.z*Screen.width*0.0185f + Screen.height/4, Screen.width*0.015f, Screen.width*0.015f), CurrentText);
		}
	}
	
	public virtual void Update() {
	}
	
	public virtual void Main() {
	}
}
