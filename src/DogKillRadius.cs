/*
 * Reloads the scene named Scene1 as soon as a collider tagged Player stays inside this object's
 * trigger.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class DogKillRadius : MonoBehaviour
{
    public DogKidGridSystem DogScript;

    public DogKillRadius()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            Application.LoadLevel("Scene1");
        }
    }

    public virtual void Main()
    {
    }
}
