/*
 * Controls the first-person player: sprint stamina, crouching, blink and blood-splatter screen
 * overlays, speed penalties, and an OnGUI crosshair. Update resets walk speeds to 0.4, and later
 * blocks override or scale them, so block order sets the result. Sprint raises forward speed to
 * 1.0, crouch sets 0.3, a hit halves it, and MontiSlow multiplies last. The blink and blood
 * effects share ScreenOver and coordinate through BlinkTimer, Blinked and PlayOuch.
 */
using UnityEngine;

public class RunFunction : MonoBehaviour {
    public Texture[] Cursor;
    public float TiredTimer;
    public bool Otherworld;
    public Texture2D blink;
    public bool Blinked;
    public Texture2D TiredRun;
    public float BlinkTimer;
    public bool crouch;
    public float Slow;
    public float YposbeforeCrouch;
    public bool end;
    private CharacterMotor chMotor;
    private CharacterController chController;
    private Transform tr;
    private float dist;
    private MotionBlur MotionB;
    private ScreenOverlay ScreenOver;
    private GrayscaleEffect Grayscale;
    private ColorCorrectionCurves ColorCorrect;
    public bool GoDownBlood;
    public float MontiSlow;


    public AudioClip[] ouch;
    public Texture2D bloodSplater;
    public bool PlayOuch;
    void OnGUI() {
    Transform cam = Camera.main.transform;
    RaycastHit hit;
    // Cursor[0] marks an InteractiveObject hit by the centre ray within 500 units. Cursor[1] is
    // drawn over it when the hit is under 0.5 away, the same click range AstronomyKnob and
    // PilarPuzle check.
    if ( Physics.Raycast ( cam.position, cam.forward, out hit, 500) ){
        if ( hit.transform.tag == "InteractiveObject" ){
        GUI.Box (new Rect (Screen.width * 0.5f - 32, Screen.height * 0.5f - 32, 64, 64), Cursor[0], ""  );
        if ( hit.distance < 0.5f ){
        GUI.Box (new Rect (Screen.width * 0.5f - 32, Screen.height * 0.5f - 32, 64, 64), Cursor[1], ""  );
        }
}
}
}




void Start () {
        MontiSlow = 1;
        chController = (CharacterController)GetComponent(typeof(CharacterController));
        chMotor = (CharacterMotor)GetComponent(typeof(CharacterMotor));
        MotionB = (MotionBlur)GetComponentInChildren(typeof(MotionBlur));
        ScreenOver = (ScreenOverlay)GetComponentInChildren(typeof(ScreenOverlay));
        Grayscale = (GrayscaleEffect)GetComponentInChildren(typeof(GrayscaleEffect));
        ColorCorrect = (ColorCorrectionCurves)GetComponentInChildren(typeof(ColorCorrectionCurves));
        tr = transform;
        dist = chController.height / 2;
        }
	


	
	// Update is called once per frame
	void Update () {  
        
        float setStandingHeight = 3.01f;
        chMotor.movement.maxForwardSpeed = 0.4f;
        chMotor.movement.maxBackwardsSpeed = 0.4f;
        // Breathing volume follows stamina: TiredTimer 2 gives 0.5, and at 4 or more the volume is
        // clamped to full.
        audio.volume = TiredTimer/4;
        // On the first blinking frame (BlinkTimer 0), the blink texture is shown with multiply at
        // intensity 1, then fades by 1 per second while BlinkTimer counts up. Once Blinked is
        // cleared, intensity climbs back to 1, then the overlay is hidden and BlinkTimer reset to
        // 0.
        if(Blinked == true){
            if(BlinkTimer == 0)
            {
                ScreenOver.enabled = true;
                ScreenOver.intensity = 1;
                ScreenOver.texture = blink;
                ScreenOver.blendMode = ScreenOverlay.OverlayBlendMode.Multiply;
                
            }
        
           BlinkTimer += Time.deltaTime * 1;
            if(ScreenOver.intensity > 0)
                ScreenOver.intensity -= 1*Time.deltaTime;
        
        }
        else{ if( BlinkTimer != 0){
            if( ScreenOver.intensity < 1)
                ScreenOver.intensity += 1*Time.deltaTime;
            else
                {
                    ScreenOver.enabled = false;
                    BlinkTimer=0;
            }
            
        }
        }
        
        
       
        // Sprint needs Shift and TiredTimer below 7. Moving raises it by 0.7 per second, so from 0
        // it runs out in about 10 seconds, and resting lowers it by 0.5 per second.
        if ( Input.GetKey(KeyCode.LeftShift) && TiredTimer < 7 )
        {
            chMotor.movement.maxForwardSpeed = 1.0f;
            if ( Input.GetKey (KeyCode.UpArrow) || Input.GetKey (KeyCode.DownArrow) || Input.GetKey (KeyCode.RightArrow) || Input.GetKey (KeyCode.LeftArrow) ||Input.GetKey (KeyCode.W) || Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.S) || Input.GetKey (KeyCode.D) )
            {
                MotionB.enabled = true;
                TiredTimer += 0.7f*Time.deltaTime;
            }
            else {MotionB.enabled=false;}
        }
        else{
            MotionB.enabled=false;
            if (TiredTimer > 0 )
                TiredTimer -=0.5f*Time.deltaTime;
            
        }
        
        //CROUCH :P
        
        if ( Input.GetKey(KeyCode.RightControl)|| crouch == true )
            {
          
            chMotor.movement.maxForwardSpeed = 0.3f;
            chMotor.movement.maxBackwardsSpeed = 0.3f;
            
            setStandingHeight = 1.3f;
            
        
        }
        
     
        chController.height = Mathf.Lerp(chController.height, 
            setStandingHeight, 
            5* Time.deltaTime);
        
      
        // Applies only while rising (target not 1.3) and still under 3. The lift scales with
        // current height; for example, height 2 at 60 fps lifts about 0.0027 per frame.
        if(chController.height < 3 && setStandingHeight != 1.3f)
        {
            // The Camera isn't exactly the size of the Player, so it has to be slowly adjusted; 0.08 works fine.
            Vector3 position = tr.position;
            position.y += chController.height *0.08f * Time.deltaTime;
            tr.position = position;
        }
                Screen.lockCursor = false;
        Screen.lockCursor=true;
      
        
        
                   
// Slow is compared with Time.time, so it acts as an end time for being hurt. The first frame plays
// a random ouch clip and switches the overlay to the additive blood texture. Intensity then rises
// by 4 per second past 1.3 and falls by 2 per second, while speeds are halved.
if(Slow > Time.time){
        if(PlayOuch == false){
            PlayOuch = true;
                ScreenOver.enabled = true;
                ScreenOver.intensity = 0f;
                ScreenOver.texture = bloodSplater;
                ScreenOver.blendMode = ScreenOverlay.OverlayBlendMode.Additive;
                int randomOuch = Random.Range(0,ouch.Length);
            AudioSource.PlayClipAtPoint(ouch[randomOuch], transform.position);
        
        }
        
        if(GoDownBlood == false){  
        ScreenOver.intensity += 4*Time.deltaTime;}
        if(ScreenOver.intensity > 1.3f){
            GoDownBlood = true;
        }
        
        if(GoDownBlood == true &&  ScreenOver.intensity > 0)
        {
            ScreenOver.intensity -= 2*Time.deltaTime;
        }

        chMotor.movement.maxForwardSpeed = chMotor.movement.maxForwardSpeed/2;
        chMotor.movement.maxBackwardsSpeed =  chMotor.movement.maxBackwardsSpeed/2;    
}
else{
   // Blood state resets only when no blink is running, so a blink that still owns the overlay is
   // left intact.
   if(Blinked == false){ if(BlinkTimer == 0){
   PlayOuch = false;
   GoDownBlood = false;
   ScreenOver.intensity = 0f;}
   }
}

        // MontiSlow, set to 1 in Start, scales whatever the earlier blocks left; for example,
        // crouched 0.3, halved by a hit to 0.15, times 0.5 gives 0.075.
        chMotor.movement.maxForwardSpeed  = chMotor.movement.maxForwardSpeed * MontiSlow;
        chMotor.movement.maxBackwardsSpeed  = chMotor.movement.maxBackwardsSpeed * MontiSlow;
	
	}
	
	
	
	
	
	
	 /// <summary>
	 /// Crouch zones force crouching until OnTriggerExit; an Ending zone sets the saving system's
	 /// ending flag once MaxLvl is at least 5.
	 /// </summary>
	 void OnTriggerStay(Collider other) {
	 
    if (other.gameObject.tag == "Crouch")
        crouch = true;
        if( other.gameObject.tag == "Ending")
        {
        ValdetecSavingLoadingSystem save = (ValdetecSavingLoadingSystem)FindObjectOfType(typeof(ValdetecSavingLoadingSystem));
            if(save.MaxLvl >= 5 )
             save.ending = true; 
        }            
        
    }
    
    void OnTriggerExit(Collider other) {
    if (other.gameObject.tag == "Crouch")
        crouch = false;
}
}
