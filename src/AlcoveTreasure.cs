using System;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class AlcoveTreasure : MonoBehaviour
{
    public GameObject[] Items;

    public AlcoveTreasure()
    {
    }

    public virtual void Start()
    {
        int num = default(int);
        num = UnityEngine.Random.Range(0, 100);
        if (num < 80)
        {
            int index = UnityEngine.Random.Range(0, Items.Length);
            GameObject original = null;
            original = (GameObject)UnityEngine.Object.Instantiate(Items[index], transform.position, transform.rotation);
            original.transform.parent = transform;
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
