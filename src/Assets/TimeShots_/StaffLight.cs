/*
 * Drives a light and, for the main torch, footstep audio and the main camera. Held movement keys
 * choose a footstep clip by Shift and Space, bob the camera and loop the sound, and releasing them
 * fades it out. While inside an Enemy-tagged trigger, x falls, which recolours the light. It also
 * rolls the main torch's camera with noise and plays heartbeats whose volume and pace depend on
 * distance to the enemy.
 */
using UnityEngine;

[System.Serializable]
public class StaffLight : MonoBehaviour {
private float minIntensity = 0.0f;
private float maxIntensity = 0.7f;
 
private float minIntensityRange = 0.0f;
private float maxIntensityRange = 0.7f;
 
public AudioClip HeartBeat;
public AudioClip[] FootStep;
public float LightIntensity;
private float divider;

private int timerSpeedUp;

private Vector3 lastPos;

private float rate;
private float noise;
private float random;

private float posX;
private float posY;
private float posZ;
private float INICamPos;

private float bob;

private float controlFlicker;

private float red;
private float green;
private float blue;

private float x;

private float CameraBob;

public bool MainTorch;

public bool isOn;

private float speedHeart;

public bool MonsterNear;

public float HeartBeatTimer;

public float distancePlayer;

public virtual void Start () {
INICamPos = Camera.mainCamera.transform.localPosition.y;
speedHeart = 1;

random = Random.Range(0.0f, 65535.0f);

lastPos = transform.position;

divider = 1;

posX = transform.localPosition.x;
posY = transform.localPosition.y;
posZ = transform.localPosition.z;
}

// Update is called once per frame
public virtual void Update () {
if (MainTorch==true){
if (Input.GetKey(KeyCode.UpArrow)||Input.GetKey(KeyCode.LeftArrow)||Input.GetKey(KeyCode.RightArrow)||Input.GetKey(KeyCode.DownArrow)||(Input.GetKey(KeyCode.W)||Input.GetKey(KeyCode.A)||Input.GetKey(KeyCode.S)||Input.GetKey(KeyCode.D))){
	   // Shift alone gives FootStep[1] at volume 1, and Space gives FootStep[2] at 0.4. Neither
	   // gives FootStep[0] at 0.4, so FootStep needs three clips; the first two branches skip
	   // reassigning when clip and volume already match.
	   if ((Input.GetKey(KeyCode.LeftShift))&&!(Input.GetKey(KeyCode.Space))&&(audio.clip!=(FootStep[1])||audio.volume<1)){
		audio.volume=1;
		audio.clip=(FootStep[1]);
		}
       else if ((Input.GetKey(KeyCode.Space))&&(audio.clip!=(FootStep[2])||audio.volume<0.4f)){
	    audio.volume=0.4f;
		audio.clip=FootStep[2];
		}
	  else if (!Input.GetKey(KeyCode.Space)&&!Input.GetKey(KeyCode.LeftShift)){
		audio.volume=0.4f;
		audio.clip=(FootStep[0]);
		}

	//Camera Bob
	CameraBob+=7*Time.deltaTime;
	bob+=Mathf.Sin(CameraBob)/80;
	Vector3 camPos = Camera.mainCamera.transform.localPosition;
	// The height is always set relative to the value saved in Start, so bob is the only offset.
	camPos.y=INICamPos+bob;
	Camera.mainCamera.transform.localPosition = camPos;
	if (!audio.isPlaying)
		audio.Play();
		timerSpeedUp=2;
		divider+=2*Time.deltaTime;
		// divider ramps toward 2 at 2 per second while moving and back to 1 when stopped, clamped
		// to that range.
		if (divider>2)
		divider=2;
		}
	else{
	    // The footsteps fade by 0.9 per frame and stop below 0.1; from 0.4 that takes 14 frames
	    // (0.4·0.9^14 ≈ 0.092).
	    audio.volume=audio.volume*0.9f;
	    if (audio.volume<0.1f)
		audio.Stop();
		timerSpeedUp=1;
		divider-=2*Time.deltaTime;
		if (divider<1)
		divider=1;
		}
}
if (x>1)
{
	x=1;
	MonsterNear=false;
}
else if (x<0)
 x=0;
		 
// With x clamped to [0,1], x=1 gives colour (1, 0.6, 0.4) and x=0 gives (0.5, 0.5, 1).
red = Mathf.Lerp(0.5f, 1.0f, x);
green = Mathf.Lerp(0.5f, 0.6f, x);
blue = Mathf.Lerp(1.0f, 0.4f, x);	 
GetComponent(typeof(Light)).light.color = new Color(red,green,blue);	
		
if (MonsterNear==true){



//Camera Shake
float section = Mathf.PerlinNoise(random, Time.time * 10);
if (MainTorch==true){
	// Perlin noise in about 0..1 maps to a roll of −3..3 degrees, multiplied onto the current
	// rotation each frame.
	Camera.mainCamera.transform.localRotation = Camera.mainCamera.transform.localRotation * Quaternion.Euler(0,0,Mathf.Lerp(-3.0f,3.0f,section));
	}
	}

if (!(HeartBeatTimer > Time.time)&&MonsterNear==true)
{

// Volume is 1 − d/2.5 and the gap is 0.3 + d/2.5 s; at d = 1 that gives volume 0.6 and the next
// beat 0.7 s later.
AudioSource.PlayClipAtPoint(HeartBeat,transform.position,1-distancePlayer/2.5f);
HeartBeatTimer = Time.time+0.3f+(distancePlayer/2.5f);
}
else if (!MonsterNear&&!(HeartBeatTimer > Time.time)&&speedHeart<1)
{
AudioSource.PlayClipAtPoint(HeartBeat,transform.position,1-distancePlayer/2.5f);
HeartBeatTimer = Time.time+0.3f+(distancePlayer/2.5f);
}
}
public virtual void OnTriggerStay (Collider other) {
if (other.tag=="Enemy"){
	distancePlayer = Vector3.Distance(transform.position,other.transform.position);

	// From 1, x reaches 0 after about a third of a second inside an enemy trigger.
	x-=3*Time.deltaTime;
	MonsterNear = true;
	}
}

public virtual void OnTriggerExit (Collider other) {
	
	if (other.tag=="Enemy")
	MonsterNear = false;
}

}
