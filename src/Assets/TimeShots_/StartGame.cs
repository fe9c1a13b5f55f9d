/*
 * Main menu drawn with immediate-mode GUI while Movie is not playing, with a root menu and
 * Options, Gallery and Credits pages chosen by Menu 0–3. A cursor texture follows the mouse. Start
 * hides the listed game Objects and loads mouse sensitivities. Start Game or Skip Tutorial only
 * set c. The next Update re-enables the Objects, may move the player, and destroys the menu
 * object.
 */
using UnityEngine;

[System.Serializable]
public class StartGame : MonoBehaviour {
public bool c;
public string Credits;
public GameObject[] Objects;
public Texture2D[] Texts;
public Texture2D[] Art;
public float Scroll;
public GUIStyle customGuiStyle;

public int Menu;
public int Turbo;
public bool SkipTut;
public float Sensitivity;
public float SensitivityY;

public AudioClip Click;

public int Current;

public Movie Movie;

public virtual void OnGUI () {
if (Movie.isPlaying==false){
if (!audio.isPlaying)
audio.Play();
// Texts[0] is the backdrop, Texts[1] the options panel, Texts[2] the cursor and Texts[3] the
// gallery backdrop, so Texts needs four entries.
GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Texts[0]);

	if (Menu==0){
			if (GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.35f,Screen.width*0.2f,Screen.height*0.1f),"Start Game",customGuiStyle))
			{c = true; AudioSource.PlayClipAtPoint(Click,transform.position,1);}
			if (GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.45f,Screen.width*0.2f,Screen.height*0.1f),"Skip Tutorial",customGuiStyle))
			{c = true;  SkipTut = true; AudioSource.PlayClipAtPoint(Click,transform.position,1);}
			if (GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.55f,Screen.width*0.2f,Screen.height*0.1f),"Options",customGuiStyle))
			{Menu = 1; AudioSource.PlayClipAtPoint(Click,transform.position,1);}
			if (GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.65f,Screen.width*0.2f,Screen.height*0.1f),"Gallery",customGuiStyle))
			{Menu = 2; AudioSource.PlayClipAtPoint(Click,transform.position,1);}
			if (GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.75f,Screen.width*0.2f,Screen.height*0.1f),"Credits",customGuiStyle))
			{Menu=3; Scroll=0; Turbo=1; AudioSource.PlayClipAtPoint(Click,transform.position,1);}
			if (GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.9f,Screen.width*0.2f,Screen.height*0.1f),"Quit",customGuiStyle))
			Application.Quit();
	}
	else if (Menu==1){
		GUI.DrawTexture(new Rect(Screen.width*0.5f,0,Screen.width*0.5f,Screen.height),Texts[1]);
		GUI.Box(new Rect(Screen.width*0.01f,Screen.height*0.45f,Screen.width*0.2f,Screen.height*0.1f),"Options:",customGuiStyle);
		
		GUI.Box(new Rect(Screen.width*0.01f,Screen.height*0.55f,Screen.width*0.2f,Screen.height*0.1f),"Sensitivity X axis:",customGuiStyle);
		// The range is 0.1–2, and the value is written to PlayerPrefs on every GUI pass while this
		// page is open, so no save step is needed.
		Sensitivity = GUI.HorizontalSlider(new Rect(Screen.width*0.3f,Screen.height*0.6f,Screen.width*0.2f,Screen.height*0.1f),Sensitivity, 0.1f, 2f);
		PlayerPrefs.SetFloat("MouseSen",Sensitivity);
		
		GUI.Box(new Rect(Screen.width*0.01f,Screen.height*0.65f,Screen.width*0.2f,Screen.height*0.1f),"Sensitivity Y axis:",customGuiStyle);
		SensitivityY = GUI.HorizontalSlider(new Rect(Screen.width*0.3f,Screen.height*0.7f,Screen.width*0.2f,Screen.height*0.1f),SensitivityY, 0.1f, 2f);
		PlayerPrefs.SetFloat("MouseYSen",SensitivityY);

		if (GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.9f,Screen.width*0.2f,Screen.height*0.1f),"Back",customGuiStyle))
			{Menu = 0; AudioSource.PlayClipAtPoint(Click,transform.position,1);}
	}
	else if (Menu==2){
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Texts[3]);
		// Centred alignment applies only to the artwork; it is restored to MiddleLeft so the
		// buttons keep theirs.
		customGuiStyle.alignment=TextAnchor.MiddleCenter;
		GUI.Label(new Rect(Screen.width*0.1f,Screen.height*0.1f,Screen.width*0.8f,Screen.height*0.8f),Art[Current],customGuiStyle);
		customGuiStyle.alignment=TextAnchor.MiddleLeft;
			if (GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.8f,Screen.width*0.2f,Screen.height*0.1f),"Previous",customGuiStyle))
			{Current--; if (Current<0)Current=Art.Length-1; AudioSource.PlayClipAtPoint(Click,transform.position,1);}
			if (GUI.Button(new Rect(Screen.width*0.9f,Screen.height*0.8f,Screen.width*0.2f,Screen.height*0.1f),"Next",customGuiStyle))
			{Current++; if (Current>Art.Length-1)Current=0; AudioSource.PlayClipAtPoint(Click,transform.position,1);}
		if (GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.9f,Screen.width*0.2f,Screen.height*0.1f),"Back",customGuiStyle))
			{Menu = 0; AudioSource.PlayClipAtPoint(Click,transform.position,1);}
	}
	else if (Menu==3){
		customGuiStyle.alignment=TextAnchor.MiddleCenter;
		// Scroll falls 25 px/s, or 250 with Turbo 10, from a start 3.7 screen heights down. At
		// height 1000 the box top reaches the screen top after 3700/25 = 148 s, or 14.8 s on
		// Turbo.
		Scroll-=Time.deltaTime*25*Turbo;		
		GUI.Box(new Rect(Screen.width*0.2f,Screen.height*3.7f+Scroll,Screen.width*0.6f,Screen.height),Credits,customGuiStyle);
		customGuiStyle.alignment=TextAnchor.MiddleLeft;
		if (GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.9f,Screen.width*0.2f,Screen.height*0.1f),"Back",customGuiStyle))
			{Menu = 0; AudioSource.PlayClipAtPoint(Click,transform.position,1);}
		if (GUI.Button(new Rect(Screen.width*0.9f,Screen.height*0.9f,Screen.width*0.2f,Screen.height*0.1f),"Turbo",customGuiStyle))
			{if (Turbo!=10)Turbo=10; else Turbo=1; AudioSource.PlayClipAtPoint(Click,transform.position,1);}
	}
}
	// This sits outside the Movie check, so the cursor draws even during playback. The box is
	// centred on the mouse, and y is flipped because Input.mousePosition counts from the bottom.
	GUI.Box(new Rect(Input.mousePosition.x-16, Screen.height-Input.mousePosition.y-16,32,32),Texts[2],string.Empty);
	Screen.showCursor = false;
}

public virtual void Start () {
Screen.showCursor = false;
Sensitivity = PlayerPrefs.GetFloat("MouseSen", 1);
SensitivityY = PlayerPrefs.GetFloat("MouseYSen", 1);
for (int i=0; i<Objects.Length; i++)
	Objects[i].SetActive(false);
}

public virtual void Update () {
if (c==true)
{
for (int i=0; i<Objects.Length; i++)
	Objects[i].SetActive(true);
if (SkipTut==true){
GameObject player = GameObject.FindWithTag("Player");
Vector3 playerPos = player.transform.position;
// Skipping the tutorial only moves the player to this fixed height.
playerPos.y=-1.81854f;
player.transform.position = playerPos;
}
// Destroying the menu object stops its OnGUI and Update.
Destroy(gameObject);
}
// A zero, which is also what GetFloat returns for a missing key, is replaced by 1.
if (PlayerPrefs.GetFloat("MouseSen")==null||PlayerPrefs.GetFloat("MouseSen")==0)
PlayerPrefs.SetFloat("MouseSen",1);
if (PlayerPrefs.GetFloat("MouseYSen")==null||PlayerPrefs.GetFloat("MouseYSen")==0)
PlayerPrefs.SetFloat("MouseYSen",1);
Screen.showCursor = false;
Screen.lockCursor = false;
}
}
