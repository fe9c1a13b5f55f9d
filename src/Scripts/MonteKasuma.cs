/*
 * Drives a monster that, while the saving/loading system's lvl is nonzero, rerolls every ten
 * seconds between chasing the player, staging a jump scare or idling. Update chooses the mode
 * through ScareToPlay and calls MoveToPlayer or ScarePlayer each frame. FixedUpdate applies the
 * physics forces for the active mode, using the positioned, PlaySoundScare and waypoint state
 * those methods set. A chase rises out of the ground, then follows breadcrumbs of the player's
 * path; a scare teleports into view and lunges. Distance to the player sets the player's slowdown,
 * triggers game over and ends each episode.
 */
using System;
using UnityEngine;
        
[Serializable]
public class MonteKasuma : MonoBehaviour
{
	private GameObject player;
    /// <summary>
    /// Breadcrumb trail of player positions for the chase to steer along. MoveToPlayer clears it
    /// before its first push, and FixedUpdate reads it only once positioned is true.
    /// </summary>
    private UnityScript.Lang.Array waypoints = new UnityScript.Lang.Array( new  object[]{ typeof(Vector3) } );
    private int CurrentWayPoint;
    private Vector3 positionTolookAt;
    public GameObject ParticleTrail;
    public float TimerScare = 0;
    public GameObject Mask;
    public GameObject Acessories;
    public GameObject Acessories2;
    public int ScareToPlay;
    public float TimerForScares = 0;
    /// <summary>
    /// True while a chase is under way. It is set once the monster is placed below the player and
    /// cleared when the player gets more than 3 units away.
    /// </summary>
    private bool positioned;
    private float distanceToPlayer;
    private Renderer graphics;
    public ValdetecSavingLoadingSystem Controler;
    public AudioClip[] Scream;
    float TimerScream = 0;
    bool PlaySoundScare = false;
    public int Nteleports = 0;
    public virtual void Start ()
	{
		player = GameObject.FindWithTag("Player");
		Controler = (ValdetecSavingLoadingSystem)FindObjectOfType(typeof(ValdetecSavingLoadingSystem));
		graphics = (Renderer)GetComponentInChildren(typeof(Renderer));
	}
    public virtual void Update ()
	{
		if (Controler.lvl != 0)
		{
			// Reset each frame, so every scare's teleport retries start again from zero.
			Nteleports = 0;
			TimerForScares += 1 * Time.deltaTime;
			if (!(TimerForScares <= 10))
			{
				animation.Stop();
				// The int overload excludes 50, so values run from 0 to 49. Values 0 to 19 (except
				// 5) chase, 20 to 49 scare, and 5 idles until the next roll.
				ScareToPlay = UnityEngine.Random.Range(0, 50);
				TimerForScares = 0;
			}
			// Measured to a point 0.1 below the player, the same height used for waypoints and
			// teleport targets.
			distanceToPlayer = Vector3.Distance(new Vector3(player.transform.position.x, player.transform.position.y - 0.1f, player.transform.position.z), this.transform.position);
			if (ScareToPlay < 20 && ScareToPlay != 5)
			{
				MoveToPlayer();
			}
			else
			{
				if (ScareToPlay != 5)
				{
					ScarePlayer();
				}
			}
		}
	}
	public virtual void ScarePlayer () 
	{
		// TimerScream is zero only on the first frame of a scare, so the teleport and reveal
		// happen once per scare.
		if(TimerScream == 0)
		{
			Teleport();
			// Recomputed because Update measured the distance before the teleport moved the
			// monster.
			distanceToPlayer = Vector3.Distance(new Vector3(player.transform.position.x, player.transform.position.y - 0.1f, player.transform.position.z), this.transform.position);
			graphics.renderer.enabled = true;
			Mask.active = true;
			ParticleTrail.active = true;
			Acessories2.active = true;
			Acessories.active = true;
		}

		TimerScream += Time.deltaTime * 1;
		
		// Requires the monster to be inside the middle 80 percent of the viewport, in front of the
		// camera (z above 0), and in clear line of sight of the player.
		if(!(Camera.main.WorldToViewportPoint(this.transform.position).x <= 0.1f) && !(Camera.main.WorldToViewportPoint(this.transform.position).x >= 0.9f) && !(Camera.main.WorldToViewportPoint(this.transform.position).y <= 0.1f) && !(Camera.main.WorldToViewportPoint(this.transform.position).y >= 0.9f) && !(Camera.main.WorldToViewportPoint(this.transform.position).z <= 0) && CanSeePlayer(new Vector3(0,0,0)) == true)
		{
			// Scream needs at least one clip, since the index comes from Range(0, Scream.Length).
			int SoundRandomScare = UnityEngine.Random.Range(0,Scream.Length);	
			
			if(!(PlaySoundScare))
			{
				animation.Play("Monte_ScareSTart");
				audio.PlayOneShot(Scream[SoundRandomScare],1);
				// Setting TimerScream to 1 and PlaySoundScare to true makes the scream play once;
				// later visible frames only turn the monster to face the player.
				TimerScream = 1;
				TimerForScares = 1;
				PlaySoundScare = true;
			}
			else
			{
				Quaternion LookToPlayer = UnityEngine.Quaternion.LookRotation(player.transform.position - this.transform.position);	
				transform.rotation = LookToPlayer;
			}
		}
		
		// Getting within 0.2 units hides the monster and sets mode 5, so Update stops calling
		// ScarePlayer until the next roll.
		if(!(distanceToPlayer >= 0.2f))
		{
			graphics.renderer.enabled = false;
			Acessories2.active = false;
			Acessories.active= false;
			Mask.active = false;
			ParticleTrail.active = false;
			ScareToPlay = 5;
			PlaySoundScare = false;
			TimerScream = 0;
			
		}
		
		// After 20 seconds of TimerScream the scare ends even if the player was never reached, and
		// any lunge velocity is zeroed.
		if(!(TimerScream <= 20))
		{
			TimerScream = 0;
			ScareToPlay = 5;
			PlaySoundScare = false;
			rigidbody.velocity = rigidbody.velocity * 0.0f;
		}
	}
     public virtual void FixedUpdate () 
	{
	if (Controler.lvl != 0)
	{
			
		// Chase steering starts only 2 seconds after placement, once the rise in MoveToPlayer is
		// over.
		if(!(TimerScare + 2 >= Time.time) && positioned == true )
		{
			float NewY = player.transform.position.y - 0.1f;
			Vector3 NewPositionMonti = this.transform.position;
			NewPositionMonti.y = NewY;
			this.transform.position = NewPositionMonti;
			
			if(!animation.isPlaying)
			{animation.Play("Monte_Chase");}
			
			positionTolookAt = (Vector3)waypoints[CurrentWayPoint];	
			Vector3 Direction = positionTolookAt - this.transform.position;
			Quaternion LookRotation = UnityEngine.Quaternion.LookRotation(positionTolookAt - this.transform.position);
			transform.rotation = LookRotation;
			
			// A small force of 1.2 toward the current waypoint, with 5 percent velocity damping
			// each step, keeps the chase speed bounded.
			rigidbody.AddForce(Vector3.Normalize(Direction) *1.2f);
			rigidbody.velocity = rigidbody.velocity * 0.95f;
		}
		
		// During a revealed scare, velocity is damped by 35 percent and a force of 30 pushes
		// straight at the player, which produces a fast lunge.
		if(PlaySoundScare == true)
		{
			float NewY = player.transform.position.y - 0.1f;
			Vector3 NewPositionMonti = this.transform.position;
			NewPositionMonti.y = NewY;
			this.transform.position = NewPositionMonti;
			
			if(!animation.isPlaying)
			{animation.Play("Monte_Scare");}
			
			positionTolookAt = new Vector3(player.transform.position.x, player.transform.position.y - 0.1f, player.transform.position.z);	
			Vector3 Direction = positionTolookAt - this.transform.position;
			Quaternion LookRotation = UnityEngine.Quaternion.LookRotation(positionTolookAt - this.transform.position);
			transform.rotation = LookRotation;
			
			rigidbody.velocity = rigidbody.velocity * 0.65f;
			rigidbody.AddForce(Vector3.Normalize(Direction) *30);
			
		}
	}
	}
    public virtual void MoveToPlayer () 
	{
		// Within 2 seconds of placement, the monster rises at 0.5 units per second until it is
		// level with a point 0.1 below the player. Starting 1 unit down, the 0.9-unit climb takes
		// 1.8 seconds.
		if(!(TimerScare + 2 <= Time.time))
		{
			if(!(player.transform.position.y - 0.1f <= this.transform.position.y))
			{
			Quaternion LookToPlayer = UnityEngine.Quaternion.LookRotation(player.transform.position - this.transform.position);	
			transform.rotation = LookToPlayer;	
			
			float NewY = this.transform.position.y + Time.deltaTime * 0.5f;
			Vector3 NewPositionMonti = this.transform.position;
			NewPositionMonti.y = NewY;
			this.transform.position = NewPositionMonti;
		
				if(!animation.isPlaying)
				{
					animation.Play("Monte_Idle");
					
					int SoundRandomScare = UnityEngine.Random.Range(0,Scream.Length);
				
					audio.PlayOneShot(Scream[SoundRandomScare],1);
				}
				
			}	
			
			
			
		}
		
    	// First call of a chase places the monster 1 unit below the player and seeds the trail
    	// with the player's position.
    	if(!positioned)
		{
			graphics.renderer.enabled = true;
			Mask.active = true;
			Acessories2.active = true;
			Acessories.active= true;
			ParticleTrail.active = true;
			TimerScare = Time.time;
			this.transform.position = new Vector3(player.transform.position.x,player.transform.position.y -1,player.transform.position.z);
			waypoints.length = 0;
			CurrentWayPoint = 0;
			
			Vector3 originalVector = new Vector3(player.transform.position.x,player.transform.position.y -0.1f,player.transform.position.z);
	        waypoints.Push(originalVector);
			positioned = true;
		}
		else if(!(TimerScare + 2 >= Time.time))
		{
			if(!audio.isPlaying)
			{
				animation.Play("Monte_ChaseStart");
				audio.Play();
				graphics.renderer.enabled = true;
				Mask.active = true;
				ParticleTrail.active = true;
				
			}
			
			Vector3 newvector = new Vector3(player.transform.position.x,player.transform.position.y - 0.1f,player.transform.position.z);	
			// Without line of sight, a breadcrumb is added whenever the player moves more than 0.1
			// from the last one. The target index advances once the monster is within 0.1 of its
			// current breadcrumb and stops at the newest.
			if(!(CanSeePlayer(new Vector3(0,0,0))))
			{
				
			
            float distance1 = Vector3.Distance(new Vector3(player.transform.position.x,player.transform.position.y - 0.1f,player.transform.position.z), (Vector3)waypoints[waypoints.length -1]);
       		if(distance1 > 0.1f || waypoints.length == 0)
	        waypoints.Push(newvector);            
	        
      		
            float distance = Vector3.Distance(this.transform.position, (Vector3)waypoints[CurrentWayPoint]);
            if(distance < 0.1f && CurrentWayPoint < waypoints.length -1)
            {CurrentWayPoint +=1;}
			}
			else
			{
				// With line of sight the trail collapses to the player's current position, so
				// FixedUpdate steers straight at the player.
				waypoints.length = 0;
				CurrentWayPoint = 0;
				waypoints.Push(newvector);
				
			}
		}
		
		// Held at zero while chasing, so Update never rerolls mid-chase; the chase ends only
		// through the distance checks below.
		TimerForScares = 0;
			
		// && binds before ||, so the kill check runs when very close after 3 seconds or after more
		// than 9 teleports. The kill also needs the unadjusted distance to be under 0.4.
		if(distanceToPlayer < 0.1f && TimerScare + 3 < Time.time || Nteleports > 9)
		{
			float distKill = Vector3.Distance(this.transform.position, player.transform.position);
			if(!(distKill >= 0.4f))
			{
				ValdetecSavingLoadingSystem scrip = (ValdetecSavingLoadingSystem) FindObjectOfType(typeof(ValdetecSavingLoadingSystem));
				scrip.gameOver = true;
				scrip.killSound = 1;
			}			
		}
		
		
		// Beyond 3 units the chase is abandoned: everything hides, positioned resets so the next
		// chase is placed afresh, and mode 5 idles until the next roll.
		if(!(distanceToPlayer <= 3))
		{
			PlaySoundScare = false;
			Acessories2.active = false;
			Acessories.active= false;
			graphics.renderer.enabled = false;
			Mask.active = false;
			ParticleTrail.active = false;
			rigidbody.velocity = rigidbody.velocity * 0.0f;
			positioned = false;
			TimerScare = 0;
			audio.Stop();
			ScareToPlay = 5;
			
		}
		
		// Player slowdown by distance: under 0.3 gives 0.5, under 1 gives 0.7, under 2 gives 0.8,
		// otherwise 1. For example, at 1.5 units the factor is 0.8.
		if(!(distanceToPlayer >= 0.3f))
		{
			((RunFunction)player.GetComponent(typeof(RunFunction))).MontiSlow = 0.5f;
		}
		else if(!(distanceToPlayer >= 1))
		{
			((RunFunction)player.GetComponent(typeof(RunFunction))).MontiSlow = 0.7f;
		}
		else if(!(distanceToPlayer >= 2))
		{
			((RunFunction)player.GetComponent(typeof(RunFunction))).MontiSlow = 0.8f;
		}
		else
		{
			((RunFunction)player.GetComponent(typeof(RunFunction))).MontiSlow = 1;
		}
    }
    public virtual void Teleport () 
	{
		Nteleports += 1;
		this.transform.position =new Vector3(player.transform.position.x,player.transform.position.y - 0.1f,player.transform.position.z);
		this.transform.rotation = player.transform.rotation;
		// Translate uses local axes, which were just copied from the player, so the spot lands
		// within 3 units forward or back and 3 left or right of the player's facing.
		this.transform.Translate((Vector3.back)*UnityEngine.Random.Range(-3f,3f));
		this.transform.Translate((Vector3.right)*UnityEngine.Random.Range(-3f,3f));
		// Each nested call increments Nteleports, so reaching 10 ends the retries even if no spot
		// can see the player.
		while(!CanSeePlayer(new Vector3(0,0,0)) && Nteleports < 10)
		{
			Teleport();
		}
		
		animation.Play("Monte_Idle");
	}
    /// <summary>
    /// Returns true only when a ray from the position plus direction, aimed at the player, first
    /// hits an object tagged Player closer than 100 units. Any obstacle in between gives false.
    /// </summary>
    public virtual bool CanSeePlayer (Vector3 direction) 
	{
		RaycastHit hit;
		Vector3 target = player.transform.position - this.transform.position;
		if(Physics.Raycast(this.transform.position + (direction),target,out hit))
		{
			
			Debug.DrawLine(this.transform.position + (direction), hit.point, Color.blue);
			return (hit.transform.tag == "Player" && !(hit.distance >= 100));
		}
		else
		{
			return false;
		}
	}
}
