/*
 * While isON, flickers the light. Intensity and range follow Perlin noise, position wobbles on a
 * sine of controlFlicker and rotation is random each frame. The color warms from bluish to orange
 * as x climbs from 0 to 1 over about a second. An enemy inside the trigger drains x and swaps the
 * normal flames for the monster flames. WallTorchScript sets isON.
 */
using UnityEngine;

[System.Serializable]
public class WallTorch : MonoBehaviour {
	
	//
	// class members
	// 
	
	private float minIntensity = 0.0f;
	private float maxIntensity = 1.5f;
	
	private float minIntensityRange = 0.0f;
	private float maxIntensityRange = 2.5f;
	
	public GameObject flame1;
	public GameObject flame2;
	public GameObject flame3;
	
	public GameObject flameMonster1;
	public GameObject flameMonster2;
	public GameObject flameMonster3;
	
	private float divider;
	
	private int timerSpeedUp;
	
	private Vector3 lastPos;
	
	private float rate;
	
	private float noise;
	private float random;
	
	private float controlFlicker;
	
	public bool MonsterNear;
	
	private float red;
	private float green;
	private float blue;
	
	private float x;
	
	public bool isON;
	
	// 
	// member functions
	// 
	
	public virtual void Start() {
		// A random sample row in the Perlin noise gives each torch its own flicker pattern.
		random = Random.Range(0.0f, 65535.0f);
		lastPos = transform.position;
		divider = 1;
		timerSpeedUp = 1;
	}
	
	public virtual void Update() {
		if(isON == true) {
			 // x is clamped before this frame's increment, so it can sit above 1 by up to one
			 // frame's step. Reaching the top also clears MonsterNear.
			 if(x>1) {
				x = 1;
				MonsterNear = false;
			}else if(x<0) {
				    x = 0;
			}
			
			
			// Integer Random.Range(0,1) always returns 0, so this adds about 50 radians per second
			// plus a small jitter.
			controlFlicker+= (50 + Random.Range(0,1))*Time.deltaTime + Random.Range(-0.05f,0.05f);
			
			x += 1*Time.deltaTime;
			
			// With divider at 1, noise from 0 to 1 sets intensity from 0.7 to 2.2 and range from
			// 1.5 to 4.0.
			noise = Mathf.PerlinNoise(random, Time.time * (2*timerSpeedUp));
			
			// Keeps the light at a fixed local point with a wobble of at most 1/600 unit on each
			// axis.
			transform.localPosition = new Vector3(0.2595263f + Mathf.Sin(controlFlicker)/600,0.4647043f + Mathf.Sin(controlFlicker)/600,Mathf.Sin(controlFlicker)/600);
			
			((Light)GetComponent(typeof(Light))).light.intensity =  0.7f + Mathf.Lerp(minIntensity, maxIntensity / divider, noise);
			((Light)GetComponent(typeof(Light))).light.range = 1.5f + Mathf.Lerp(minIntensityRange, maxIntensityRange / divider, noise);
			
			transform.rotation = Random.rotation;
			
			// At x = 0 the color is (0.5, 0.5, 1); at x = 1 it is (1, 0.6, 0.4).
			red = Mathf.Lerp(0.5f,1, x);
			green = Mathf.Lerp(0.5f,0.6f, x);
			blue = Mathf.Lerp(1,0.4f, x);
			
			((Light)GetComponent(typeof(Light))).light.color = new Color(red, green, blue);
			
			if(MonsterNear == true) {
				flame1.active = false;
				flame2.active = false;
				flame3.active = false;
				flameMonster1.active = true;
				flameMonster2.active = true;
				flameMonster3.active = true;
			}else{
				flame1.active = true;
				flame2.active = true;
				flame3.active = true;
				flameMonster1.active = false;
				flameMonster2.active = false;
				flameMonster3.active = false;
			}
		}
	}
	
	public virtual void OnTriggerStay(Collider other) {
		if(other.tag == "Enemy") {
			// Contact drains 3 per second against the refill of 1 per second in Update, a net fall
			// of about 2 per second.
			x-= 3*Time.deltaTime;
			MonsterNear = true;
		}
	}
	
	public virtual void OnTriggerExit(Collider other) {
		if(other.tag == "Enemy") MonsterNear = false;
	}
	
	public virtual void Main() {
	}
}
