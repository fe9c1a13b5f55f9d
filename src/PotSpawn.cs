/*
 * On start, spawns one random prefab parented to this object with a chance of randomChance
 * percent; roll runs from 0 to 99, so 30 gives 30 percent.
 */
using UnityEngine;

public class PotSpawn : MonoBehaviour {
    public GameObject[] Prefabs;
    public int randomChance;
    // Use this for initialization
    void Start() {
                    int roll = Random.Range(0,100);
        if (roll < randomChance){
            int index = Random.Range(0,Prefabs.Length);
            GameObject item = (GameObject)Instantiate(Prefabs[index], transform.position, transform.rotation);
                  item.transform.parent = transform;
        
        }

    }

}
