/*
 * Drives a flickering torch light and, on the main torch, the player's footsteps, head bob and
 * heartbeat. A blend value x rises by one per second and falls by three per second while an
 * Enemy-tagged collider stays in the trigger; it shifts the light colour from cold at 0 to warm at
 * 1. MonsterNear is set by that trigger and cleared on exit or once x climbs past 1. While it is
 * set, the normal flame objects are swapped for the monster ones, and the main torch adds camera
 * shake and a heartbeat.
 */
using UnityEngine;

public class LightControl : MonoBehaviour {

    
    float minIntensity;
    float maxIntensity = 0.7f;
    float minIntensityRange;
    float maxIntensityRange = 0.7f;
    public bool isStaff;
    
    
    public GameObject flame1;
    public GameObject flame2;
    public GameObject flame3;
	public GameObject flameMonster1;
    public GameObject flameMonster2;
    public GameObject flameMonster3;
    public  AudioClip HeartBeat;
    public AudioClip[] FootStep;
    
   
    
    public  float LightIntensity;
 
    float divider;
    int timerSpeedUp;
    Vector3 lastPos; 
    float rate;
    float noise;
    float random;
    float posX;
    float posY;
    float posZ;
    float INICamPos;
    float bob;
    float controlFlicker;
float red;
float green;
float blue;
 float x;
 float CameraBob;
 public bool MainTorch;
 public bool isOn;
 float speedHeart;
 public bool MonsterNear = false;
 public float HeartBeatTimer;
 public float distancePlayer;
   
  
    
   void Start(){
   INICamPos = Camera.mainCamera.transform.localPosition.y;
    speedHeart = 1;
    // A random Perlin row, so each light flickers in its own pattern.
    random = Random.Range(0.0F, 65535.0F);
      lastPos = transform.position;
      divider = 1;
      posX = transform.localPosition.x;
      posY = transform.localPosition.y;
      posZ = transform.localPosition.z;
       }

    void Update() {
        
        if (MainTorch == true) {
          if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.DownArrow) || Input.GetKey (KeyCode.W) || Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.S) || Input.GetKey (KeyCode.D)) {
              
              // LeftShift alone selects FootStep[1] at full volume, RightControl selects
              // FootStep[2] at 0.4, and neither selects FootStep[0] at 0.4. The first two reassign
              // only when the clip differs or the volume is below its target.
              if (Input.GetKey (KeyCode.LeftShift) && !Input.GetKey (KeyCode.RightControl) && (audio.clip != FootStep[1] || audio.volume < 1)) {
              
              audio.volume = 1;
              audio.clip = FootStep[1];
              
              }
              
              if (Input.GetKey (KeyCode.RightControl) && (audio.clip != FootStep[2] || audio.volume < 0.4f)) {
              
              audio.volume = 0.4f;
              audio.clip = FootStep[2];
              
              }
              
               if (!Input.GetKey (KeyCode.RightControl) && !Input.GetKey (KeyCode.LeftShift)) {
              
              audio.volume = 0.4f;
              audio.clip = FootStep[0];
              
              }
              
              
              
               
               CameraBob = CameraBob + 7 * Time.deltaTime;
              
              
               
              // CameraBob is a phase that grows by 7 radians per second, and bob adds up its sine
              // over frames, so the camera height swings up and down relative to INICamPos.
              bob = bob + Mathf.Sin(CameraBob) / 80;
              
              
            Vector3 camPos = Camera.mainCamera.transform.localPosition;
           camPos.y = INICamPos + bob;
           Camera.mainCamera.transform.localPosition = camPos;
              
             
               
             if (!audio.isPlaying) audio.Play();
              timerSpeedUp = 2;
              // While moving, divider rises at 2 per second to at most 2, which lowers the flicker
              // peaks; when the player is still it falls back to 1.
              divider = divider + 2 * Time.deltaTime;
              
              if (divider > 2) {
              divider = 2;
              }
              
          }else {
            // Footsteps fade by 10 percent per frame and stop once the volume drops below 0.1.
            audio.volume = audio.volume * 0.9f;
            if (audio.volume < 0.1f) audio.Stop();
              
              timerSpeedUp = 1;
              divider = divider - 2 * Time.deltaTime;
              if (divider < 1) {
              
               divider = 1;  
              }
          }
      
        
          
       }
      
        // x is clamped before this frame's increase, so it can exceed 1 by one frame's delta;
        // Mathf.Lerp clamps its factor, so the colours stay in range.
        if (x > 1) {
        x = 1;
        MonsterNear = false;
        }
        else if (x < 0) {
        x = 0;
        }
        controlFlicker += 5 * Time.deltaTime + Random.Range(-0.5f,0.5f);
        
        
      x += 1 * Time.deltaTime;
        
        
        // On the main torch the Perlin sample moves along time twice as fast while the player is
        // moving (timerSpeedUp 2 rather than 1).
        noise = Mathf.PerlinNoise(random, Time.time * (2 * timerSpeedUp));
        
        
        if (!isStaff) {
        // Jitters the light up to 0.05 units around its starting local position. With minIntensity
        // 0, intensity is LightIntensity plus 0 to 0.7/divider, so at most 0.35 is added while
        // moving.
        transform.localPosition = new Vector3((posX + Mathf.Sin(controlFlicker)/20), (posY + Mathf.Cos(controlFlicker)/20), (posZ + Mathf.Sin(controlFlicker)/20));
        ((Light)GetComponent(typeof(Light))).light.intensity = LightIntensity + Mathf.Lerp(minIntensity, maxIntensity/divider, noise);
        ((Light)GetComponent(typeof(Light))).light.range =  1.5f + Mathf.Lerp(minIntensityRange, maxIntensityRange/divider, noise);
        
        
        transform.rotation = Random.rotation;
        }
        
        
        if (!isStaff) {
    // At x 0 the torch colour is (0.5, 0.5, 1) and at x 1 it is (1, 0.6, 0.4); the staff instead
    // ends at (0.6, 0.2, 0.2).
    red = Mathf.Lerp( 0.5f , 1, x);
    green = Mathf.Lerp(0.5f, 0.6f, x);
    blue = Mathf.Lerp(1.0f, 0.4f, x);
        } else
        {
        
         red = Mathf.Lerp( 0.5f , 0.6f, x);
    green = Mathf.Lerp( 0.5f, 0.2f, x);
    blue = Mathf.Lerp(1f, 0.2f, x);}
    
    ((Light)GetComponent(typeof(Light))).light.color = new Color(red, green, blue);
    
     if (MonsterNear == true) {
        var shake = Mathf.PerlinNoise(random, Time.time * 10);
        
        // The roll is multiplied into the current rotation, so each frame adds between -3 and 3
        // degrees on top of the previous rotation.
        if (MainTorch == true) Camera.mainCamera.transform.localRotation *= Quaternion.Euler(0, 0, (Mathf.Lerp(-3f, 3f, shake)));
        
        
        if (!isStaff) {
        
        flame1.active = false;
        flame2.active = false;
        flame3.active = false;
        flameMonster1.active = true;
        flameMonster2.active = true;
        flameMonster3.active = true;
        }
    
    } else 
    if (!isStaff){
      flame1.active = true;
        flame2.active = true;
        flame3.active = true;
        flameMonster1.active = false;
        flameMonster2.active = false;
        flameMonster3.active = false;
        }
   
   
   // Volume and interval follow distance: at 1 unit the beat plays at 0.6 volume, and the next one
   // is due 0.7 s later.
   if (HeartBeatTimer <= Time.time && MonsterNear == true) {
   		AudioSource.PlayClipAtPoint(HeartBeat, transform.position ,  1 - distancePlayer / 2.5f);
   		HeartBeatTimer = Time.time + 0.3f + distancePlayer / 2.5f;
   		
   	} else 
   	if (MonsterNear == false && HeartBeatTimer <= Time.time && speedHeart < 1) {
   	
   	AudioSource.PlayClipAtPoint(HeartBeat, transform.position ,  1 - distancePlayer / 2.5f);
   		HeartBeatTimer = Time.time + 0.3f + distancePlayer / 2.5f;
   	}
   		
   	
   	
   }
   
   
   
   
   void OnTriggerStay(Collider other) {
   
   	if (other.tag == "Enemy") {
   		distancePlayer = Vector3.Distance(transform.position, other.transform.position);
   		// The net change is about -2 per second while the enemy stays, because Update still adds
   		// one per second.
   		x -= 3*Time.deltaTime;
   		MonsterNear = true;
   	}
   	
   	
   }
   
    void OnTriggerExit(Collider other) {
   
   	if (other.tag == "Enemy") {
   		MonsterNear = false;
   	}
   	
   	
   }
}
