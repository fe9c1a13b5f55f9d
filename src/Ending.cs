/*
 * Every method here, the constructor included, has an empty body, so it adds no behaviour.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class Ending : MonoBehaviour
{
    public Ending()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
