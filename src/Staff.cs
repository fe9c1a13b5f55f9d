/*
 * Clicking the staff within 1 unit of the Player starts a blink on the Player's RunFunction and
 * sets start. After 1.1 seconds, Update hides the player, activates cameraFinal and starts Monti's
 * scene. It then removes this component so the handover runs once.
 */
using UnityEngine;

public class Staff : MonoBehaviour {
    public GameObject cameraFinal;
    public MontiFinalScene Monti;
    public bool start;
    public float BlinkTimer;

    // Use this for initialization
    void Start() {
    
    }

    // Update is called once per frame
    void Update() {
    
    if( start == true)
        { 
        GameObject player = GameObject.FindWithTag("Player");
       	    
        BlinkTimer += Time.deltaTime;
            if(BlinkTimer > 1.1f){    
            player.active = false;
                cameraFinal.active = true;
                Monti.start = true;
                Destroy(GetComponent(typeof(Staff)));
            }
        
     }
    
    }
    
    
     void OnMouseDown() {
        GameObject player = GameObject.FindWithTag("Player");
        float distance = Vector3.Distance(transform.position, player.transform.position); 
      if(distance < 1){
            ((RunFunction)player.GetComponent(typeof(RunFunction))).Blinked = true;
            start = true;
      }
    
    }
}
