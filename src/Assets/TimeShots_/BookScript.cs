/*
 * A readable note. Clicking it within 0.55 units of the player opens a full-screen text page and
 * plays its voice clip, and any movement key or Escape closes the page. If the clip finished while
 * the page was open, closing writes 1 to the note's PlayerPrefs key and destroys the note. The
 * child renderer's emission pulses throughout.
 */
using UnityEngine;

[System.Serializable]
public class BookScript : MonoBehaviour {
public Renderer FlashMaterial;
public GUIStyle customGuiStyle;
public string[] TextG;
public AudioClip[] Sounds;
public bool showGUI;
public Texture aTexture;
public Texture black;
public int PaperID;
public bool Listened;
public float Xflash;
public bool IsTut;

public virtual void OnGUI () {
if (showGUI==true){
	      GUI.Box(new Rect(0,0,Screen.width,Screen.height),aTexture);
	      GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),black);
	      GUI.Box(new Rect(Screen.width*0.365f,0,Screen.width*0.28f,Screen.height),TextG[PaperID],customGuiStyle);
	      if (!audio.isPlaying)
	      Listened = true;
		  
		 if (PaperID==0){
		 }
		}
}

public virtual void Start () {
  FlashMaterial = this.GetComponentInChildren(typeof(Renderer)) as Renderer;
  if (!IsTut){
  // The random index picks both the clip and the TextG entry, so TextG needs at least as many
  // entries as Sounds; the key is reset to 0.
  PaperID = Random.Range(0,Sounds.Length);
  PlayerPrefs.SetInt(""+PaperID,0);
  }
  audio.clip = Sounds[PaperID];
}

public virtual void Update () {

if (Input.GetKey(KeyCode.UpArrow)||Input.GetKey(KeyCode.LeftArrow)||Input.GetKey(KeyCode.RightArrow)||Input.GetKey(KeyCode.DownArrow)||(Input.GetKey(KeyCode.W)||Input.GetKey(KeyCode.A)||Input.GetKey(KeyCode.S)||Input.GetKey(KeyCode.D))||Input.GetKey(KeyCode.Escape)){
showGUI=false;
if (Listened==true)
{
PlayerPrefs.SetInt(""+PaperID,1);
Destroy(gameObject);
}
audio.Stop();
}
// The pulse runs between about 0.17 and 0.83 (0.5 ∓ 1/3), six radians per second.
Xflash = 0.5f - Mathf.Sin(Time.time*6)/3;
FlashMaterial.material.SetColor("_Emission",new Color(Xflash,Xflash,Xflash));
}

public virtual void OnMouseUp () {
	var player = GameObject.FindWithTag("Player");
	var dist = Vector3.Distance(transform.position,player.transform.position);
	if (dist<0.55f)
	{
	showGUI=true;
	audio.Play();
	}
}
}
