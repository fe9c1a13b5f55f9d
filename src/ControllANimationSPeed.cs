using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using UnityEngine;
using Boo.Lang;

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
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(animation);
        while (enumerator.MoveNext())
        {
            AnimationState animationState;
            object obj = enumerator.Current;
            if (!(obj is AnimationState))
            {
                obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(AnimationState));
            }
            animationState = (AnimationState)obj;
            animationState.speed = animationSpeed;
            UnityRuntimeServices.Update(enumerator, animationState);
        }
    }

    public virtual void Main()
    {
    }
}
