/*
 * Moves the parent transform forward at one unit per second, and while a collision persists it
 * turns in place instead; after more than 15 collision exits it picks a new turn side.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class DogKid : MonoBehaviour
{
    public Transform parent;
    public bool isRotating;
    public float direction;
    public int timerColision;

    public DogKid()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (!isRotating)
        {
            parent.Translate(UnityEngine.Vector3.forward * UnityEngine.Time.deltaTime);
        }
        else
        {
            // 3 * 90 gives 270 degrees per second about world up, with the sign taken from
            // direction.
            parent.Rotate(UnityEngine.Vector3.up * 3 * UnityEngine.Time.deltaTime * 90 * direction, Space.World);
        }
        if (timerColision > 15)
        {
            // Range(-1, 2) yields -1, 0 or 1, and zero is rerolled so the turn always has a side.
            direction = UnityEngine.Random.Range(-1, 2);
            while (direction == 0f)
            {
                direction = UnityEngine.Random.Range(-1, 2);
            }
            timerColision = 0;
        }
    }

    public virtual void OnCollisionExit(Collision other)
    {
        isRotating = false;
        timerColision++;
    }

    public virtual void OnCollisionStay(Collision other)
    {
        isRotating = true;
    }

    public virtual void Main()
    {
    }
}
