/*
 * Gold pickup: a click within 0.5 units of the object tagged Player plays PickUp at the gold's
 * position, destroys the gold and adds Value to the Score of the ValdetecSavingLoadingSystem found
 * once in Start.
 */
using UnityEngine;

public class Gold : MonoBehaviour {

    public int Value;
    public ValdetecSavingLoadingSystem Controler;
    public MonsterScareGold Scare;
    public AudioClip PickUp;
	// Use this for initialization
	void Start () {
        Controler = (ValdetecSavingLoadingSystem)FindObjectOfType(typeof(ValdetecSavingLoadingSystem));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnMouseDown()
    {
        GameObject player = GameObject.FindWithTag("Player");
        float distance = Vector3.Distance(transform.position, player.transform.position);
        if(distance < .5f){
        
        
        int roll = Random.Range(0,100);
        
        
        if (roll < 0) {
            
         if (transform.position.y < 0.2f) {
        
        
        Instantiate(Scare, transform.position, player.transform.rotation);
        
        }           
            
            
        }
        
    
            
        
        
        AudioSource.PlayClipAtPoint(PickUp, transform.position);
        Destroy(this.gameObject);
        // Destroy is deferred to the end of the frame, so this score update still runs after it.
        Controler.Score = Controler.Score + Value;
    
        }
    }
}
