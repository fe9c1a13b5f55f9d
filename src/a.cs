/*
 * On start, destroys its own GameObject when deleteChance is greater than a roll of 0 to 99:
 * deleteChance 30 removes it 30 times in 100, and 0 never does.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class a : MonoBehaviour
{
    public int deleteChance;

    public a()
    {
    }

    public virtual void Start()
    {
        int roll = UnityEngine.Random.Range(0, 100);
        if (deleteChance > roll)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
