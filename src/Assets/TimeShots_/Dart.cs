/*
 * Once activated, plays its sound after half a random 0.1–0.5 s delay. It slides along local x at
 * 2 units/s after the full delay and is destroyed 1.5 s after activation.
 */
using UnityEngine;
[System.Serializable]
public class Dart : MonoBehaviour {
public bool activated;
float timer;
float timer2;

public virtual void Start () {
timer = Random.Range(0.1f,0.5f);
}

public virtual void Update () {
	if (activated==true){
	// Zero marks the start time as not yet recorded.
	if (timer2==0)
	timer2 = Time.time;
	if (timer2+timer/2<Time.time)
	if (!audio.isPlaying)
	audio.Play();
	
	if (timer2+timer<Time.time)
	{
	Vector3 dartPos = transform.localPosition;
	dartPos.x+=Time.deltaTime*2;
	transform.localPosition = dartPos;
	}
	
	if (timer2+1.5f<Time.time)
	Destroy(gameObject);
	}
}
}
