/*
 * Swinging trap blade. While Triggered, it rotates about the left axis at 500 degrees per second
 * for about 0.36 s, roughly 180 degrees, then rearms. A player touching it mid-swing gets PlayOuch
 * cleared and Slow set to five seconds ahead.
 */
using UnityEngine;
[System.Serializable]
public class Macuahit : MonoBehaviour{
	public bool Triggered;
	public float Timer;
	public Macuahit() {}
	public virtual void Start (){
	}
	
	public virtual void Update (){
		if(Triggered==true){
			transform.Rotate(Vector3.left *Time.deltaTime *500);
			Timer+=Time.deltaTime;
			if(Timer >0.36f){
				Triggered = false;
				Timer = 0;
			}
		}
	}
	
	public virtual void OnTriggerEnter ( Collider other   ){
		if(other.tag == "Player" && Triggered==true){
			RunFunction PS= (RunFunction)other.GetComponent(typeof(RunFunction)) ;
			PS.PlayOuch = false;
			PS.Slow =  Time.time +  5;
		}
	}
}
