/*
 * Plays a final cutscene once start is set; until then the Monte_Final animation is held at its
 * beginning. After start, Timer drives a timeline: at 0.3 seconds the animation plays, at 0.9 the
 * audio starts, and from 1.3 the camera target swings and shakes. After 3 seconds the monster is
 * spawned, the torches are swapped, the player is re-enabled and the scene objects are destroyed.
 */
using System;
using UnityEngine;
        
[Serializable]
public class MontiFinalScene : MonoBehaviour
{
	public GameObject Montekasuma;
	public GameObject Staff;
	public GameObject Torch;
	public GameObject GroundTorch;
	public GameObject NewTorch;
	public bool start;
	public Transform from;
	public Transform to;
	public Transform CamTarget;
	public float Timer;
	public float movement;
	public float random;
	public GameObject player;
    public virtual void Start ()
	{
		player = GameObject.FindWithTag("Player");
		Torch = GameObject.FindWithTag("Torch");
		NewTorch  = GameObject.FindWithTag("Torch2");
		movement = 1;
		random = UnityEngine.Random.Range(0f,65535f);
	}
    public virtual void Update()
	{
		if(!start)
		{
			animation.Rewind("Monte_Final");
			animation.Sample();
			animation["Monte_Final"].time = 0.01f;
			animation.Stop("Monte_Final");
		}
		else
		{
			
			
			Timer += Time.deltaTime;
			
			
			if(!(Timer <= 0.3f))
			{
				animation.Play();
			}
			else
			{
				animation["Monte_Final"].time = 0.01f;
			}
			
			if(!(Timer <= 0.9f))
			{
				if(!audio.isPlaying)
				audio.Play();
			}
			
			if(!(Timer <= 1.3f))
			{
				// movement falls from 1 to 0 over half a second, so the camera swings from the to
				// rotation back to from and stays there, because Slerp clamps t.
				movement -= Time.deltaTime * 2;
				CamTarget.rotation = Quaternion.Slerp(from.rotation,to.rotation,movement);
				// Perlin noise between 0 and 1 maps to a roll between -5 and 5 degrees; the random
				// value picks which row of noise is sampled.
				float noise = Mathf.PerlinNoise(random,Time.time * 10);
				CamTarget.localRotation *= Quaternion.Euler(0,0,Mathf.Lerp(-5,5,noise));
			}
			
			if(!(Timer <= 3))
			{
				GameObject monte = (GameObject)GameObject.Instantiate(Montekasuma, transform.position, transform.rotation); // Instantiate the object at the correct position and with the correct rotation
				Vector3 montePosition = monte.transform.position;
				montePosition.y = -2;
				monte.transform.position = montePosition;
				Torch.active = false;
				NewTorch.active = true;
				Vector3 torchPosition = NewTorch.transform.localPosition;
				torchPosition.y = -0.7117324f;
				NewTorch.transform.localPosition = torchPosition;
				GroundTorch.active = true;
				player.active = true;
				((RunFunction)player.GetComponent(typeof(RunFunction))).Blinked = false;
				CamTarget.active = false;
				// Destroy takes effect at the end of the frame, so this block runs only once.
				Destroy(this.gameObject);
				Destroy(Staff);
			}
			
			
			
			
		}
	}
}
