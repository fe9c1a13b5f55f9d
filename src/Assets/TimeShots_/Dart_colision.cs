/*
 * When the player enters this trigger, sets its RunFunction Slow field to five seconds past now.
 */
using UnityEngine;
[System.Serializable]
public class Dart_colision : MonoBehaviour {

public virtual void Start () {
}

public virtual void Update () {
}

public virtual void OnTriggerEnter (Collider other) {
	if (other.tag=="Player")
	{
	RunFunction player = other.GetComponent(typeof(RunFunction)) as RunFunction;
	player.Slow=Time.time+5;
	}
}
}
