/*
 * Turns this object into a door that sets itself into the nearest wall and, when clicked, asks the
 * save/load controller to change level. After 27 frames, each Update casts rays from 0.7 above the
 * object to the left, right, back and forward. On the first wall found within range, it destroys
 * that wall, moves into the gap and sets its facing. The search range grows each frame until that
 * happens. A click within reach starts a timed sequence that plays the door animation and marks
 * the player as Blinked. If the player is still close at 4.5 s, it sets the controller's load flag
 * (Exit) or save flag, which ValdetecSavingLoadingSystem.Update reads.
 */
using UnityEngine;
[System.Serializable]
public class Entrance : MonoBehaviour{
	public bool Exit;
	public Transform target ;
	public ValdetecSavingLoadingSystem Controler;
	public bool StartGameImi;
	public int timer;
	public bool run;
	public bool Clicked;
	public float TimerToStart;
	public int checkDist;
	public Animation other ;
	public Entrance() {}
	public virtual void Start (){
		// Starting at 1 makes the first search accept walls closer than 0.79 and shift the door by
		// exactly 0.325; each later frame widens both.
		checkDist = 1;
		Controler = (ValdetecSavingLoadingSystem)UnityEngine.Object.FindObjectOfType( typeof(ValdetecSavingLoadingSystem) );
		if(StartGameImi == true){
			Controler.save = true;
		}
	}
	
	public virtual void Update (){
		timer++;
		// Worked example: on the third search frame checkDist is 3, so a wall under 2.37 away
		// counts and the door moves 0.325 + 0.8*2 = 1.925 toward it. checkDist keeps rising every
		// frame while run is false.
		if(timer > 27 && run == false){
			if(run == false && CheckForWall(new Vector3(0,0.7f,0),Vector3.left) == true){
				Vector3 position = transform.position;
				position.x = transform.position.x - (0.325f + 0.8f*(checkDist-1));
				transform.position = position;
				Quaternion rotation = transform.rotation;
				Vector3 angles = rotation.eulerAngles;
				angles.y = 0;
				rotation.eulerAngles = angles;
				transform.rotation = rotation;
				run = true;
			}
			if(run == false && CheckForWall(new Vector3(0,0.7f,0),Vector3.right) == true){
				Vector3 position = transform.position;
				position.x = transform.position.x + (0.325f + 0.8f*(checkDist-1));
				transform.position = position;
				Quaternion rotation = transform.rotation;
				Vector3 angles = rotation.eulerAngles;
				angles.y = 180;
				rotation.eulerAngles = angles;
				transform.rotation = rotation;
				run = true;
			}
			if(run == false && CheckForWall(new Vector3(0,0.7f,0),Vector3.back) == true){
				Vector3 position = transform.position;
				position.z = transform.position.z - (0.325f + 0.8f*(checkDist-1));
				transform.position = position;
				Quaternion rotation = transform.rotation;
				Vector3 angles = rotation.eulerAngles;
				angles.y = 270;
				rotation.eulerAngles = angles;
				transform.rotation = rotation;
				run = true;
			}
			if(run == false && CheckForWall(new Vector3(0,0.7f,0),Vector3.forward) == true){
				Vector3 position = transform.position;
				position.z = transform.position.z + (0.325f + 0.8f*(checkDist-1));
				transform.position = position;
				Quaternion rotation = transform.rotation;
				Vector3 angles = rotation.eulerAngles;
				angles.y = 90;
				rotation.eulerAngles = angles;
				transform.rotation = rotation;
				run = true;
			}
			checkDist++;
		}
		if(Clicked == true){
			GameObject player = null;
			// TimerToStart is 0 only on the first frame after a click, because it is reset to 0
			// when the sequence ends, so the animation starts once per click.
			if(TimerToStart == 0){
				other.Play("Take 001");
			}
			TimerToStart += Time.deltaTime *1;
			if(TimerToStart > 3){
				// player is only looked up once past 3 s; the 4.5 s branch below can use it
				// because TimerToStart > 4.5 also passes this check in the same frame.
				player = GameObject.FindWithTag("Player");
				((RunFunction) player.GetComponent(typeof(RunFunction))).Blinked = true;
			}
			if(TimerToStart > 4.5f){
				float distPlayer = Vector3.Distance(transform.position, player.transform.position);
				// Only a player still within 0.8 of the door goes through; otherwise Blinked is
				// cleared and the animation is rewound and stopped at its first frame.
				if(!(distPlayer >= 0.8f)){
					if(Exit == true){
						other.Rewind("Take 001");
						Controler.load = true;
					}
					else{
						other.Rewind("Take 001");
						Controler.save = true;
					}
				}
				else{
					((RunFunction) player.GetComponent(typeof(RunFunction))).Blinked = false;
					other.Rewind("Take 001");
					other.animation.Sample();
					other.animation["Take 001"].time = 0;
					other.Stop("Take 001");
				}
				// Clearing both values ends the sequence so that a new click can start it again
				// from zero.
				Clicked = false;
				TimerToStart = 0;
			}
		}
	}
	
	public virtual void OnMouseDown (){
		GameObject player = GameObject.FindWithTag("Player");
		float distPlayer = Vector3.Distance(transform.position, player.transform.position);
		// A click counts only when the player stands closer than 0.6, a shorter reach than the 0.8
		// used at the end of the sequence.
		if(!(distPlayer >= 0.6f)){
			Clicked = true;
			if(!audio.isPlaying){
				audio.Play();
			}
		}
	}
	
	public virtual bool CheckForWall (Vector3 offset , Vector3 direction  ){
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(transform.position + offset, direction, out hit))
		{
			Debug.DrawLine((transform.position +offset), hit.point, Color.yellow);
			// A matching wall is destroyed here as a side effect, so each true result also removes
			// the wall it found; the accepted distance scales with checkDist.
			if(hit.transform.tag=="wall" && hit.distance <(0.79f *checkDist)){
				UnityEngine.Object.Destroy(hit.transform.gameObject);
				return true;
			}
			else{
				return false;
			}
		}
		else{
			return false;
		}
	}
}
