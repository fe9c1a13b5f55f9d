/*
 * Hides below the player, records the path they walk as waypoints, and after a random 50 to 99
 * second delay lights up and follows that trail with physics forces. Update resets the object and
 * collects waypoints. FixedUpdate pushes toward waypoints[CurrentWayPoint]. Reaching the player
 * restarts the cycle.
 */
using System;
using UnityEngine;

[Serializable]
public class SpiritBomb : MonoBehaviour
{
	public GameObject player;

	public UnityScript.Lang.Array waypoints = new UnityScript.Lang.Array(new object[1] { typeof(Vector3) });

	public int CurrentWayPoint;

	public Vector3 positionTolookAt;

	public float distance;

	public float TimerScare;

	public bool positioned;

	public virtual void Start()
	{
		player = GameObject.FindWithTag("Player");
		TimerScare = UnityEngine.Random.Range(50, 100) + Time.time;
		audio.Stop();
	}

	public virtual void Update()
	{
		if (!positioned)
		{
			rigidbody.velocity *= 0f;
			light.enabled = false;
			transform.position = player.transform.position;
			Vector3 position = transform.position;
			position.y = -1;
			transform.position = position;
			// Clears the trail, then seeds it with the player's current spot, so indexing the last
			// element in the positioned branch always has an entry.
			waypoints.length = 0;
			CurrentWayPoint = 0;
			Vector3 position2 = player.transform.position;
			waypoints.Push(position2);
			positioned = true;
		}
		else
		{
			if (!(Time.time <= 5f))
			{
				Vector3 position3 = player.transform.position;
				float moved = Vector3.Distance(player.transform.position, (Vector3)waypoints[waypoints.length - 1]);
				// A new waypoint is added only after the player moves more than 0.3 units from the
				// last one. Small shuffles do not add points.
				if (moved > 0.3f || waypoints.length == 0)
				{
					waypoints.Push(position3);
				}
				if (!(TimerScare >= Time.time))
				{
					light.enabled = true;
					if (!audio.isPlaying)
					{
						audio.Play();
					}
					float distanceToWaypoint = Vector3.Distance(transform.position, (Vector3)waypoints[CurrentWayPoint]);
					// It steps to the next point once within 0.4 units, but never past the newest
					// one.
					if (!(distanceToWaypoint >= 0.4f) && CurrentWayPoint < waypoints.length - 1)
					{
						CurrentWayPoint++;
					}
				}
				float distanceToPlayer = Vector3.Distance(player.transform.position, transform.position);
				// Catching the player after the delay schedules a new 50 to 99 second wait, and
				// the following frame re-hides it under the player with an empty trail.
				if (!(distanceToPlayer >= 0.3f) && !(TimerScare >= Time.time))
				{
					TimerScare = UnityEngine.Random.Range(50, 100) + Time.time;
					light.enabled = false;
					positioned = false;
					audio.volume = audio.volume - Time.deltaTime * 1f;
				}
				else
				{
					audio.volume = audio.volume + Time.deltaTime * 1f;
				}
			}
		}
	}

	public virtual void FixedUpdate()
	{
		// Force starts one second after the delay ends. Each physics step adds 400 along the unit
		// direction to the current waypoint, then keeps 70% of the velocity to damp drift.
		if (!(TimerScare + 1f >= Time.time))
		{
			positionTolookAt = (Vector3)waypoints[CurrentWayPoint];
			Vector3 vector = positionTolookAt - transform.position;
			rigidbody.AddForce(Vector3.Normalize(vector) * 400f);
			rigidbody.velocity = rigidbody.velocity * 0.7f;
		}
	}
}
