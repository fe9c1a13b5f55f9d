/*
 * Scrolls this renderer's material texture horizontally by 0.05 per second; after 10 seconds the
 * offset is 0.5, and x keeps growing after that.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class LighShaft : MonoBehaviour
{
    public float x;

    public LighShaft()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        x += 0.05f * Time.deltaTime;
        renderer.material.mainTextureOffset = new UnityEngine.Vector2(x, 0);
    }

    public virtual void Main()
    {
    }
}
