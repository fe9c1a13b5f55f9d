/*
 * Start may spawn one random prefab from Items at this object's position and rotation, parented to
 * it.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class AlcoveTreasure : MonoBehaviour
{
    public GameObject[] Items;

    public AlcoveTreasure()
    {
    }

    public virtual void Start()
    {
        int roll = UnityEngine.Random.Range(0, 100);
        // Range(0, 100) gives 0 to 99, so values 0 to 79 pass, an 80 in 100 chance; Items then
        // needs at least one entry.
        if (roll < 80)
        {
            int index = UnityEngine.Random.Range(0, Items.Length);
            GameObject item = (GameObject)UnityEngine.Object.Instantiate(Items[index], transform.position, transform.rotation);
            item.transform.parent = transform;
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
