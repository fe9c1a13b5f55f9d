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
        GameObject RunFunction2 = GameObject.FindWithTag("Player");
        float distanceMonster = Vector3.Distance(transform.position, RunFunction2.transform.position);
        if(distanceMonster < .5f){
        
        
        int x = Random.Range(0,100);
        
        
        if (x < 0) {
            
         if (transform.position.y < 0.2f) {
        
        
        MonsterScareGold GoldPos = (MonsterScareGold)Instantiate(Scare, transform.position, RunFunction2.transform.rotation);
        
        }           
            
            
        }
        
    
            
        
        
        AudioSource.PlayClipAtPoint(PickUp, transform.position);
        Destroy(this.gameObject);
        Controler.Score = Controler.Score + Value;
    
        }
    }
}
