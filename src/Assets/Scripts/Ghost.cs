/*
 * Now and then moves the ghost to a spot just in front of the player. If it has a clear line of
 * sight from there, its particles and sound restart. Update times each jump against Time.time in
 * timer, Teleport picks the spot and retries soon when the view is blocked, and a collision also
 * sets off a jump.
 */
using System;
using UnityEngine;

[Serializable]
public class Ghost : MonoBehaviour
{
	public GameObject player;

	public int AgressionLvL;

	public float timer;

	public bool Disengage;

	public ParticleSystem b;

	public ParticleSystem Ghost2;

	public virtual void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		timer = 30;
		AgressionLvL = 30;
	}

	public virtual void Update()
	{
		if (timer < Time.time && !Disengage)
		{
			// The next jump comes 30 to 59 seconds ahead at the default level, because the integer
			// Range excludes its maximum.
			timer = Time.time + UnityEngine.Random.Range(AgressionLvL, AgressionLvL * 2);
			transform.LookAt(player.transform);
			Teleport();
			transform.LookAt(player.transform);
			// Face the player again from the new spot, then pitch 90 degrees back about x.
			Vector3 vector = (transform.rotation.eulerAngles + new Vector3(-90f, 0f, 0f));
			Quaternion rotation = transform.rotation;
			rotation.eulerAngles = vector;
			transform.rotation = rotation;
		}
	}

	public virtual void OnCollisionEnter(Collision other)
	{
		Teleport();
	}

	public virtual void Teleport()
	{
		transform.localPosition = player.transform.localPosition;
		Vector3 localPosition = transform.localPosition;
		localPosition.y = 0.4f;
		transform.localPosition = localPosition;
		transform.localRotation = player.transform.localRotation;
		transform.Translate(Vector3.forward * UnityEngine.Random.Range(0.7f, 1f));
		if (!CanSeePlayer())
		{
			// With the view blocked, the next try comes in 0 or 1 seconds.
			timer = Time.time + UnityEngine.Random.Range(0, 2);
		}
		else
		{
			b.Clear();
			Ghost2.Clear();
			audio.Play();
			b.Play();
			Ghost2.Play();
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
