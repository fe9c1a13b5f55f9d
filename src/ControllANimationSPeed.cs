/*
 * Every frame copies animationSpeed onto each state of the Animation component on this object, so
 * that one value sets the playback rate of all its clips.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class ControllANimationSPeed : MonoBehaviour
{
    public float animationSpeed;

    public ControllANimationSPeed()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        foreach (AnimationState animationState in animation)
        {
            animationState.speed = animationSpeed;
        }
    }

    public virtual void Main()
    {
    }
}
