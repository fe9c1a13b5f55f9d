/*
 * Shows Text in Target when the Player enters this trigger, fades it in and out, and destroys this
 * object after two seconds.
 */
using UnityEngine;

public class TutorialText : MonoBehaviour {
    public string Text;
    public float opc;
    public GUIText Target;
    public bool ShowText;
    public float Timer;


    void OnGUI() {
    
        }
    void Start() {
    
        }




	// Update is called once per frame
	void Update () {
	

       if(ShowText == true){
            Timer += Time.deltaTime;
            
      // Alpha sin(1.7t) peaks at 1 near t 0.92 and returns to 0 near t 1.85, shortly before
      // destruction at t 2.
      opc = Mathf.Sin(Timer *1.7f);
      Target.material.color = new Color(1,1,1,opc);
      
          if(Timer > 2){
          Destroy(this.gameObject);    
          }
          }
    
    }
    
    void OnTriggerEnter(Collider other) {
    if (other.tag == "Player") {
        Target.text = Text; 
        ShowText = true;
        Target.gameObject.active = true;
        Target.material.color = new Color(1,1,1,0);
    }
    }
}
