using UnityEngine;

public class PotSpawn : MonoBehaviour {
    public GameObject[] Prefabs;
    public int randomChance;
    // Use this for initialization
    void Start() {
                    int random = Random.Range(0,100);
        if (random < randomChance){
            int random2 = Random.Range(0,Prefabs.Length);
            GameObject item = null;
                  item = (GameObject)Instantiate(Prefabs[random2], transform.position, transform.rotation);
                  item.transform.parent = transform;
        
        }

    }

}
