/*
 * Runs a skeleton that may wake when the Player enters its trigger. Until woken it holds the birth
 * animation at its start pose. Once woken it plays birth, enables Script, walks, and ends the game
 * if the Player comes within 0.4. When SetupTimer passes AliveTimer, it dies: the rigidbody is
 * removed, the models swap and the death animation plays.
 */
using UnityEngine;

public class SkeletonMonster : MonoBehaviour {
    public float SetupTimer;
    public GameObject DeathSkele;
    public GameObject NormalSkele;
    public bool Wakeup;
    public float AliveTimer;
    public bool Die;
    public StatueMonster Script;
    public AudioClip[] sounds;
    public bool setup;

    // Use this for initialization
    void Start() {
        player = GameObject.FindWithTag("Player");
    
        }



    public GameObject player;	
    	// Update is called once per frame
	void Update () {
	if(setup == false){
                animation["Skeleton_Birth"].time = 0.1f;
          SetupTimer = Time.time - 1;
	DeathSkele.active = false;
	NormalSkele.active = true;
	        animation.Rewind("Skeleton_Birth");
            animation.Sample();
            animation["Skeleton_Birth"].time = 0.01f;
            animation.Stop("Skeleton_Birth");
}
	
	
	if(Wakeup == true && Die == false){
	    
	    if(animation.isPlaying == false){
	    Script.enabled = true;
	        if(audio.isPlaying == false || audio.clip != sounds[1])
	            {
	                audio.clip = sounds[1];
	    audio.Play();
	}
	    animation.Play("Skeleton_Walk");
	    }
            // SetupTimer starts at Time.time on waking and gains deltaTime each frame, tracking
            // the clock toward AliveTimer, 10 to 29 seconds ahead.
            SetupTimer = SetupTimer + Time.deltaTime;
  float distance = Vector3.Distance(transform.position, player.transform.position); 
            if(distance < 0.4f){
                ValdetecSavingLoadingSystem save = (ValdetecSavingLoadingSystem)FindObjectOfType(typeof(ValdetecSavingLoadingSystem));
                save.gameOver = true;
                save.killSound = 2;
            }
	}
	if(AliveTimer < SetupTimer && Wakeup == true && Die == false){
	Script.enabled = false;
	 Destroy(gameObject.GetComponent(typeof(Rigidbody)));
DeathSkele.active = true;
NormalSkele.active = false;
Die = true;
            audio.clip = sounds[2];
                    audio.Play();
	    animation.Play("Skeleton_Death");

	}

	// waitTime stops growing near 11, and wakeups need it above 10, so none happen in roughly the
	// first 10 seconds.
	if(waitTime < 11){
	waitTime += Time.deltaTime;
	}

	}
	
    void OnTriggerEnter(Collider other) {
    int random = Random.Range(0,100);
        // Each Player entry has a 20 percent chance (random 0 to 99 below 20) to wake the
        // skeleton.
        if (other.tag == "Player" && Wakeup == false && random < 20 && waitTime > 10){
            setup = true;
            AliveTimer = Time.time + Random.Range(10,30);
            SetupTimer = Time.time;
            Wakeup = true;
            animation.Play("Skeleton_Birth");
            audio.clip = sounds[0];
            audio.Play();
        }
    }
    
    void OnTriggerStay(Collider other) {
	 // Setting AliveTimer to 0 puts it below SetupTimer, so an awake skeleton dies on the next
	 // Update.
	 if (other.gameObject.tag == "Crouch")
	 AliveTimer = 0;
	 }
	 public float waitTime;
}
