/*
 * On the first Player trigger entry, activates every listed Dart; run blocks any later triggering.
 */
using UnityEngine;
[System.Serializable]
public class Dart_Activate : MonoBehaviour {
public Dart[] Darts;
bool run;

public virtual void Start () {
}

public virtual void Update () {
}

public virtual void OnTriggerEnter (Collider other) {
if (other.tag=="Player"&&run==false){
		for (int i = 0; i < Darts.Length; i++)
		Darts[i].activated = true;
		run = true;
		}
}
}
