/*
 * Runs the level sequence, the player's saved positions and the game's on-screen overlays.
 * Entrance sets save or load, and Update consumes each flag once. save advances lvl and either
 * builds a new level or reshows a visited one. load steps back one level. Objects holds every
 * level object in creation order. lvlSize[k] is the Objects count recorded when level k+1 was
 * first entered, so level k uses indices lvlSize[k-1] up to lvlSize[k], or up to the end for the
 * newest level. PlayerPosition[n-1] keeps the player's last position in level n.
 */
using UnityEngine;
[System.Serializable]
public class ValdetecSavingLoadingSystem : MonoBehaviour{
	public UnityScript.Lang.Array Objects = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array lvlSize = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array PlayerPosition =new UnityScript.Lang.Array();
	public LevelMaker2 lvlMaker;
	public GameObject LastLevel;
	public GameObject PhysCamera;
	public int lvl;
	public int MaxLvl;
	public bool save;
	public bool load;
	public GameObject player;
	public Texture2D[] loading;
	public string[] Tips;
	public Texture2D black ;
	public float showLoadTimer ;
	public bool showLoad ;
	public int Score;
	public int rndomNumber ;
	public int rndomNumber2 ;
	public bool gameOver;
	public bool SpawnCam;
	public AudioClip[] KillAudio;
	public int killSound;
	public GameObject cam;
	public float RestartTimer;
	public GUIStyle customGuiStyle ;
	public bool ending ;
	public float Alpha;
	public Texture2D WhiteScreen ;
	public bool showEscape;
	public bool done;
		public virtual void OnGUI (){
		if(showLoad==true){
			// -1 means no picture or tip chosen yet, so each loading screen picks one at random
			// once and keeps it until the screen hides.
			if(rndomNumber == -1){
				rndomNumber= Random.Range(0,loading.Length);
			}
			if(rndomNumber2 == -1){
				rndomNumber2= Random.Range(0,Tips.Length);
			}
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loading[rndomNumber]);
			GUI.Box(new Rect(Screen.width * 0.33f, Screen.height *0.9f, Screen.width *0.33f, Screen.height * 0.1f), Tips[rndomNumber2],customGuiStyle);
		}
		else{
			rndomNumber = -1;
			rndomNumber2 = -1;
		}
		GUI.Label(new Rect (Screen.width - 150, 10, 100, 20), "Score:" + Score,customGuiStyle);
		GUI.Label(new Rect (Screen.width/2, Screen.height/2, 20, 20), "o");
		if(ending == true){
			GUI.color = new Color(1,1,1,Alpha);
			Alpha += Time.deltaTime *0.5f;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiteScreen);
			GUI.color = new Color(0,0,0,Alpha);
			GUI.Label(new Rect (0, 0, Screen.width, Screen.height), "You Have Escaped!" + "\n\n\n" + "Score: " + Score + "\n\n\n" + "Press Any Key to Exit.",customGuiStyle);
			// Alpha grows by half the deltaTime on each OnGUI call, and a key press only returns
			// to Scene1 once Alpha exceeds 4.
			if (Input.anyKeyDown && !(Alpha <= 4)){
				Application.LoadLevel ("Scene1");
			}
		}
		if(showEscape == true){
			GUI.color = new Color(0,0,0,0.7f);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiteScreen);
			GUI.color = new Color(1,1,1,1);
			GUI.Label(new Rect (0, 0, Screen.width, Screen.height), "Press Y/N to go to back the main menu",customGuiStyle);
			if (Input.GetKey(KeyCode.Y)){
				Application.LoadLevel ("Scene1");
			}
			if (Input.GetKey(KeyCode.N)){
				showEscape = false;
			}
		}
	}
	
	public virtual void Start (){
		rndomNumber = -1;
		rndomNumber2 = -1;
		player = GameObject.FindWithTag ("Player");
	}
	
	public virtual void Update (){
		if (Input.GetKeyUp(KeyCode.Escape)){
			if(showEscape == true){
				showEscape = false;
			}
			else{
				showEscape = true;
			}
		}
		if(gameOver == true){
			// The camera swap, kill sound and hiding of the player happen only on the first
			// game-over frame; SpawnCam blocks repeats.
			if(SpawnCam == false){
				AudioSource.PlayClipAtPoint(KillAudio[killSound], Camera.main.transform.position);
				cam = (GameObject) GameObject.Instantiate(PhysCamera, Camera.main.transform.position, Camera.main.transform.rotation);
				player.SetActive(false);
				((ScreenOverlay) cam.GetComponent(typeof(ScreenOverlay))).enabled =true;
				((ScreenOverlay) cam.GetComponent(typeof(ScreenOverlay))).intensity =1;
				((ScreenOverlay) cam.GetComponent(typeof(ScreenOverlay))).blendMode =ScreenOverlay.OverlayBlendMode.Multiply;
			}
			((ScreenOverlay) cam.GetComponent(typeof(ScreenOverlay))).intensity = ((ScreenOverlay) cam.GetComponent(typeof(ScreenOverlay))).intensity - 0.2f * Time.deltaTime;
			SpawnCam = true;
			// The overlay intensity starts at 1 and falls 0.2 per second, so it reaches 0 at about
			// the same time the 5 s restart fires.
			RestartTimer += Time.deltaTime *1;
			if(RestartTimer > 5){
				Application.LoadLevel ("Scene1");
			}
		}
		else{
			// showLoadTimer counts frames: the loading screen stays up for 60 frames after a save
			// or load, and counting stops at 62.
			if(showLoadTimer <60){
				showLoad = true;
			}
			else{
				showLoad = false;
			}
			if(showLoadTimer <  62){
				showLoadTimer +=1;
			}
			if(save == true){
				lvl++;
				showLoadTimer =0;
				// lvl is raised before Save, so Save sees lvl > MaxLvl only when the level is
				// entered for the first time; MaxLvl catches up afterwards.
				Save();
				save = false;
			}
			if(load == true){
				// With MaxLvl at 0 no level has been entered yet, so a load request is dropped.
				if(MaxLvl != 0){
					showLoadTimer = 0;
					Load();
				}
				load = false;
			}
			if(lvl > MaxLvl){
				MaxLvl = lvl;
			}
			if(lvl !=0){
			// Refreshed every frame so that leaving level lvl by either save or load keeps its
			// latest player position.
			PlayerPosition[lvl - 1] = player.transform.position;
			}
		}
	}
	
	public virtual void Save (){
		if(lvl > MaxLvl){
			for(int i=0;i <  Objects.length;i++){
				if(Objects[i] != null && !Objects[i].Equals(null)){
					GameObject subject = (GameObject) Objects[i];
					subject.SetActive(false);
				}
			} 
			LevelMaker2 old = (LevelMaker2) UnityEngine.Object.FindObjectOfType(typeof(LevelMaker2));
			if(old != null){
				UnityEngine.Object.Destroy(old.gameObject);
			}
			// Level 5 builds LastLevel instead of a normal level and moves the player to this
			// object's position, 0.5 higher.
			if(lvl != 5){
				GameObject.Instantiate(lvlMaker,transform.position,Quaternion.Euler(0, 90, 0));
				Score += 10;
				if(PlayerPosition.length < lvl){
					PlayerPosition.Push(player.transform.position);
				}
			}
			else{
				if(PlayerPosition.length < lvl){
					PlayerPosition.Push(player.transform.position);
				}	
				GameObject.Instantiate(LastLevel,transform.position,Quaternion.Euler(0, 90, 0));
				((RunFunction) player.GetComponent(typeof(RunFunction))).Blinked = false;
				player.transform.position = transform.position;
				Vector3 position = player.transform.position;
				position.y = player.transform.position.y + 0.5f;
				player.transform.position = position;
			}
			// Recorded before the new level adds objects, so this count marks where the new
			// level's objects begin.
			lvlSize.Push(Objects.length);
		}
		else{
		for(int i=0;i <  Objects.length; i++){
    		if(Objects[i] != null && !Objects[i].Equals(null)){
     		   GameObject subject = (GameObject) Objects[i];
     		   subject.SetActive(false);
			}
		}
		int targetV = default(int) ;
		if(lvl == MaxLvl){ 
			targetV = Objects.length;
			
		}
		else{
			// Worked example: with lvlSize = [a, b, c] and MaxLvl 3, returning to lvl 2 shows
			// Objects[b] up to Objects[c-1].
			targetV = (int) lvlSize[lvl];
			}
		int sourceV = default(int) ;
		if(lvl !=0){
		sourceV = (int) lvlSize[(lvl - 1)];
		}
		for(int i=sourceV;i <  targetV; i++){
    		if(Objects[i] != null && !Objects[i].Equals(null)){
     		   GameObject subject = (GameObject) Objects[i];
     		   subject.SetActive(true);
			}
		}
		// At level 1 there is no previous level slot to record, so the write at lvl - 2 is
		// skipped.
		if(lvl !=1){
		PlayerPosition[(lvl - 2)] = player.transform.position;}
		((RunFunction) player.GetComponent(typeof(RunFunction))).Blinked = false;
		player.transform.position = (Vector3) PlayerPosition[lvl - 1];
		}
	}
	
	public virtual void Load (){
			// Stores the position in the level being left before lvl drops, so returning forward
			// with save puts the player back here.
			PlayerPosition[(lvl - 1)] = player.transform.position;
			lvl--;
			for(int i=0;i <  Objects.length; i++){
    		if(Objects[i] != null && !Objects[i].Equals(null)){
     		   GameObject subject = (GameObject) Objects[i];
     		   subject.SetActive(false);
			}
			}
			int targetV = (int) lvlSize[lvl];
			int sourceV = default(int) ;
			if(lvl !=0){
				sourceV = (int) lvlSize[lvl - 1];
			}
			for(int i=sourceV;i <  targetV; i++){
    			if(Objects[i] != null && !Objects[i].Equals(null)){
     			   GameObject subject = (GameObject) Objects[i];
     			   subject.SetActive(true);
				}
			}
			if(lvl !=0){
			((RunFunction) player.GetComponent(typeof(RunFunction))).Blinked = false;
			player.transform.position = (Vector3) PlayerPosition[(lvl - 1)];
			}
			else{
			((RunFunction) player.GetComponent(typeof(RunFunction))).Blinked = false;
				// Level 0 has no PlayerPosition slot, so the player goes to a fixed starting
				// position.
				player.transform.position = new Vector3 (3.07621f,-1.68476f,0.1327702f);
			}
	}
}
