/*
 * Chases the Player-tagged object along a trail of the player's past ground-level positions. While
 * a raycast cannot see the player, Update adds a trail point each time the player moves more than
 * 0.1 units and steps CurrentWayPoint forward as points are reached. When the player is seen, the
 * trail shrinks to the player's current spot. FixedUpdate steers the rigidbody toward the current
 * point.
 */
using UnityEngine;
using UnityScript.Lang;
 
[System.Serializable]
public class StatueMonster : MonoBehaviour {
public GameObject player;
/// <summary>
/// Trail points as Vector3, oldest first; CurrentWayPoint indexes the one being steered toward.
/// </summary>
public Array waypoints = new Array(typeof(Vector3));
public int CurrentWayPoint;
public Vector3 positionTolookAt;
public float distance;
public float TimerScare;
public bool positioned;

public virtual void Start () {
player = GameObject.FindWithTag("Player");
waypoints.length=0;
CurrentWayPoint = 0;
	var levelPos = player.transform.position;
	levelPos.y=0;
	waypoints.Push(levelPos);
	positioned = true;
}

public virtual void Update () {
	if (!audio.isPlaying)
		audio.Play();

var levelPos = player.transform.position;
	levelPos.y=0;
if (!CanSeePlayer(new Vector3(0,0,0)))
{
	float newdistance = Vector3.Distance(levelPos, (Vector3)waypoints[waypoints.length-1]);
	if (newdistance > 0.1f || waypoints.length==0)
		waypoints.Push(levelPos);
} else {
	// In line of sight, the trail is discarded so the monster heads straight for the player's
	// present position.
	waypoints.length=0;
	CurrentWayPoint=0;
	waypoints.Push(levelPos);
}
	
if (CanSeePlayer(new Vector3(0,0,0))){

} else {
	// Move on only after coming within 0.1 units, and never past the newest point.
	float distancewaypoint = Vector3.Distance(transform.position, (Vector3)waypoints[CurrentWayPoint]);
	if (distancewaypoint < 0.1f && CurrentWayPoint < waypoints.length - 1)
		CurrentWayPoint++;
}

var dis = Vector3.Distance(player.transform.position,transform.position);
if (dis<0.3f){
}
}

public virtual void FixedUpdate () {
 Vector3 groundPos = transform.position;
 groundPos.y=0;
 transform.position = groundPos;
 positionTolookAt = (Vector3)waypoints[CurrentWayPoint];					
 var heading = positionTolookAt - transform.position;
 rigidbody.AddForce(Vector3.Normalize(heading) * 1);
 // Scaling by 0.95 each step caps speed; with mass 1 and a 0.02 s step it settles near 0.02/0.05 =
 // 0.4 units/s.
 rigidbody.velocity = rigidbody.velocity * 0.95f;
Quaternion levelRotation = Quaternion.LookRotation(positionTolookAt - transform.position);
	transform.rotation = levelRotation;
 
}

public virtual bool CanSeePlayer (Vector3 direction) {
 RaycastHit hit;
     // The ray starts at transform.position + direction and aims at the player; it counts only if
     // the first hit is tagged Player and under 100 units away.
     var fwd = player.transform.position - transform.position - direction;
    if (Physics.Raycast (transform.position + direction, fwd , out hit)){
     Debug.DrawLine (transform.position + direction,hit.point,Color.blue);
    return hit.transform.tag == "Player"&&hit.distance<100;}
    else
    return false;

}
}
