/*
 * Lurks near the player, jumps to a spot behind them on a timer, and reacts once it is seen.
 * Update runs a small state machine on timer and Disengage. The timer triggers Teleport. When the
 * player both faces it and has a clear line to it, a sound plays and the player's view is held on
 * it for a second. Then it is parked far overhead until the next jump. Teleport and CanSeePlayer
 * depend on player, which Start sets from the tagged object.
 */
using System;
using UnityEngine;

[Serializable]
public class Monsters2 : MonoBehaviour
{
	public GameObject player;

	public int AgressionLvL;

	public float timer;

	public AudioClip Found;

	public bool Disengage;

	public virtual void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		timer = 10;
		AgressionLvL = 30;
	}

	public virtual void Update()
	{
		if (timer < Time.time && !Disengage)
		{
			timer = Time.time + AgressionLvL;
			Teleport();
		}
		transform.LookAt(player.transform);
		if (IsPlayerLooking() == true && CanSeePlayer() == true && !Disengage)
		{
			AudioSource.PlayClipAtPoint(Found, transform.position);
			// This time is reused as the length of the one-second reveal that the Disengage block
			// below waits out.
			timer = Time.time + 1;
			Disengage = true;
		}
		if (Disengage == true)
		{
			player.transform.LookAt(transform);
			if (!(timer >= Time.time))
			{
				Disengage = false;
				Vector3 position = transform.position;
				// Parked at y 10000, far out of sight, until the next Teleport brings it back
				// AgressionLvL seconds later.
				position.y = 10000;
				transform.position = position;
				timer = Time.time + AgressionLvL;
			}
		}
	}

	public virtual void OnCollisionEnter(Collision other)
	{
		Teleport();
	}

	public virtual void Teleport()
	{
		transform.localPosition = player.transform.localPosition;
		transform.localRotation = player.transform.localRotation;
		// The offsets are along the player's own axes, copied just before: 0 to 3 units back, up
		// to 3 to either side and ±0.2 vertically.
		transform.Translate(Vector3.back * UnityEngine.Random.Range(0f, 3f));
		transform.Translate(Vector3.right * UnityEngine.Random.Range(-3f, 3f));
		transform.Translate(Vector3.up * UnityEngine.Random.Range(-0.2f, 0.2f));
		if (!CanSeePlayer())
		{
			// Setting timer to 0 makes Update teleport again on the next frame, unless Disengage
			// is set.
			timer = 0;
		}
	}

	public virtual bool IsPlayerLooking()
	{
		float angle = Quaternion.Angle(Camera.main.transform.rotation, transform.rotation);
		return angle > 150f;
	}

	public virtual bool CanSeePlayer()
	{
		RaycastHit hitInfo = default(RaycastHit);
		Vector3 direction = player.transform.position - transform.position;
		return Physics.Raycast(transform.position, direction, out hitInfo) && hitInfo.transform.tag == "Player" && hitInfo.distance < 100f;
	}
}
