/*
 * Rewards the pillar puzzle. Each frame it compares the world Y angles of Children 0, 1 and 2. The
 * first time all three agree, it spawns four Treasure copies around this object and sets Done.
 */
using UnityEngine;

public class PillarPuzleMotherScript : MonoBehaviour {
    public Transform[] Children;

    public Gold Treasure;

    public bool Done;
    
    
    // Use this for initialization
    void Start() {
    
    }

    // Update is called once per frame
    void Update() {
        // DeltaAngle gives the shortest wrap-around difference, so 359.5 and 0.2 differ by 0.7 and
        // count as aligned; pairs 0-1 and 1-2 are checked.
        if (Mathf.Abs(Mathf.DeltaAngle(Children[0].transform.rotation.eulerAngles.y, Children[1].transform.rotation.eulerAngles.y)) < 1)
            if (Mathf.Abs(Mathf.DeltaAngle(Children[1].transform.rotation.eulerAngles.y, Children[2].transform.rotation.eulerAngles.y)) < 1  &&  Done == false) {
            
            // Each copy is pushed 0.2 units along +X, -X, +Z or -Z by its index, then dropped to
            // world Y 0.
            for(int i = 0; i < 4; i++ ){
            Gold item = (Gold)Instantiate(Treasure, transform.position, Quaternion.Euler(0,0,0));
            Vector3 position;

                if(i == 0){
               position = item.transform.position;
               position.x = item.transform.position.x+ 0.2f;
               item.transform.position = position;
                }
                
                if(i == 1){
               position = item.transform.position;
               position.x =item.transform.position.x- 0.2f;
               item.transform.position = position;
                }
                
                if(i == 2){
               position = item.transform.position;
               position.z = item.transform.position.z +0.2f;    
               item.transform.position = position;
                }
                if(i == 3)
                {
                position = item.transform.position;
                position.z = item.transform.position.z -0.2f;    
                item.transform.position = position;
                }
                position = item.transform.position;
                position.y = 0;
                item.transform.position = position;
                
                
                }
              // Without this flag the aligned check would spawn four more items every frame.
              Done = true;
                }
        
    }
        



}
