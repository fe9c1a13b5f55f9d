/*
 * Plays a crash sound at spawn, keeps yaw-facing the player every frame, then removes itself once
 * its animation ends.
 */
using System;
using UnityEngine;

[Serializable]
public class MonsterScareGold : MonoBehaviour
{
	public AudioClip Crash;

	public int timer;

	public virtual void Start()
	{
		AudioSource.PlayClipAtPoint(Crash, transform.position);
	}

	public virtual void Update()
	{
		timer++;
		GameObject player = GameObject.FindWithTag("Player");
		Vector3 position = player.transform.position;
		position.y = transform.position.y;
		Quaternion rotation = Quaternion.LookRotation(position - transform.position);
		transform.rotation = rotation;
		// timer counts frames. The object stays at least 21 frames before it can be destroyed.
		if (!animation.isPlaying && timer > 20)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
