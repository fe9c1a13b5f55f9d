/*
 * Serves as the enemy's sight check: each frame it aims at the player and tells the
 * DogKidRaycastSystem on parent whether to follow. When the player is in sight and both side rays
 * reach past the player, it starts an 8-second follow and resets the trail to the player's current
 * position. With sight alone it only sets canSeePlayer, and without sight it clears that flag.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class DogRaycastCheckPlayer : MonoBehaviour
{
    public GameObject player;
    public Transform parent;
    private float hitDistance;

    public DogRaycastCheckPlayer()
    {
    }

    public virtual void Start()
    {
        player = GameObject.FindWithTag("Player");
    }

    public virtual void Update()
    {
        // LookAt runs first so the forward direction used by the side rays points at the player.
        transform.LookAt(player.transform);
        Vector3 direction = transform.TransformDirection(UnityEngine.Vector3.forward);
        // parent must carry DogKidRaycastSystem; it is looked up every frame.
        DogKidRaycastSystem dogKidRaycastSystem = (DogKidRaycastSystem)parent.GetComponent(typeof(DogKidRaycastSystem));
        Vector3 playerPosition = player.transform.position;
        // CanSeePlayer must run first in the && chain because it stores hitDistance, the distance
        // the side rays are compared against; both rays, offset 0.2 world units along X, must
        // travel farther than the player, so a miss returning 0 fails.
        if (CanSeePlayer(Vector3.zero) == true && !(CheckSide(direction, UnityEngine.Vector3.left / 5) <= hitDistance) && !(CheckSide(direction, UnityEngine.Vector3.right / 5) <= hitDistance))
        {
            // canSeePlayer is left unchanged here; ChasePlayer's follow branch takes over while
            // followPlayer is ahead.
            dogKidRaycastSystem.followPlayer = UnityEngine.Time.time + 8;
            dogKidRaycastSystem.waypoints.length = (0);
            dogKidRaycastSystem.waypoints.Push(playerPosition);
            dogKidRaycastSystem.CurrentWayPoint = 0;
        }
        else if (CanSeePlayer(Vector3.zero) == true)
        {
            dogKidRaycastSystem.canSeePlayer = true;
        }
        else
        {
            dogKidRaycastSystem.canSeePlayer = false;
        }
    }

    /// <summary>
    /// Casts from position + direction toward the player and stores the hit distance; it returns
    /// true only when the first hit is tagged Player and under 100 units away.
    /// </summary>
    public virtual bool CanSeePlayer(Vector3 direction)
    {
        RaycastHit hitInfo = default(RaycastHit);
        Vector3 normalized = UnityEngine.Vector3.Normalize(player.transform.position - transform.position - direction);
        if (Physics.Raycast(transform.position + direction, normalized, out hitInfo))
        {
            hitDistance = hitInfo.distance;
            UnityEngine.Debug.DrawLine(transform.position + direction, hitInfo.point, Color.blue);
            if (hitInfo.transform.tag == "Player")
            {
                if (hitInfo.distance < 100)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the hit distance along direction from position + direction2, or 0 on a miss.
    /// </summary>
    public virtual float CheckSide(Vector3 direction, Vector3 direction2)
    {
        RaycastHit hitInfo = default(RaycastHit);
        if (Physics.Raycast(transform.position + direction2, direction, out hitInfo))
        {
            UnityEngine.Debug.DrawLine(transform.position + direction2, hitInfo.point, Color.red);
            return hitInfo.distance;
        }
        return 0;
    }

    public virtual void Main()
    {
    }
}
