/*
 * After a one-second warm-up, once the first three Targets share the same Euler angles, plays
 * audio, sinks the TargetsRaise objects and lifts this one. After about 1.6 s it removes their
 * AstronomyKnob components and then itself.
 */
using UnityEngine;
[System.Serializable]
public class Astrology_Controller : MonoBehaviour {
public GameObject[] Targets;
public GameObject[] TargetsRaise;

public float timer;
public float Wait;

public virtual void Start () {

}

public virtual void Update () {

// Wait stops growing near 2, so the Wait>1 gate stays open.
if (Wait<2)
Wait+=Time.deltaTime*1;

if (Wait>1&&timer<2&&Targets[0].transform.eulerAngles==Targets[1].transform.eulerAngles&&Targets[0].transform.eulerAngles==Targets[2].transform.eulerAngles){
if (!audio.isPlaying)
audio.Play();
for (int i = 0; i < TargetsRaise.Length; i++)
{
Vector3 raisePos = TargetsRaise[i].transform.position;
raisePos.y-=Time.deltaTime*0.017f;
TargetsRaise[i].transform.position = raisePos;
}

Vector3 ownPos = transform.position;
ownPos.y+=Time.deltaTime*0.07f;
transform.position = ownPos;
timer+=Time.deltaTime*1;
}
if (timer>1.6f){
for (int i = 0; i < TargetsRaise.Length; i++)
	Destroy(TargetsRaise[i].GetComponent(typeof(AstronomyKnob)));
Destroy(this.GetComponent(typeof(Astrology_Controller)));
}
}
}
