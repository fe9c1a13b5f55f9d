/*
 * Drives a patrolling enemy on a 0.8-unit grid that switches to chasing the player once it sees
 * them. While roaming, the parent creeps forward at 0.5 units per second. CheckGrid snaps it onto
 * the next grid step once it has travelled 0.8 units from its anchor and flags a possible
 * 90-degree turn, and collisions trigger random left or right turns. When CanSeePlayer succeeds,
 * or ChaseTime is still ahead, it growls once, waits 1.5 seconds, then walks toward the player at
 * 0.7 units per second, turning only about the vertical axis. Height is pinned at 0.3 every frame.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class DogKidGridSystem : MonoBehaviour
{
    public Transform parent;
    /// <summary>
    /// Set by collision enter and exit with anything not tagged DogKillRadius; while true, roaming
    /// turns 90 degrees each frame instead of moving.
    /// </summary>
    public bool isColiding;
    public float direction;
    public int timerColision;
    /// <summary>
    /// Grid anchors: the last snapped Z and X coordinates, seeded from the start position;
    /// CheckGrid lets the parent stray at most 0.8 from each.
    /// </summary>
    public float movementZ;
    public float movementX;
    public Transform PlayerTarget;
    public bool KillPlayer;
    public bool tryChangePath;
    public bool reset;
    public GameObject player;
    public bool Grownling;
    /// <summary>
    /// Time until which the chase continues without sight; each chasing frame past the growl delay
    /// pushes it to now plus ChaseTimeDuration.
    /// </summary>
    public float ChaseTime;
    public int ChaseTimeDuration;
    public AudioClip Grownl;
    /// <summary>
    /// Time before which the chase holds still, set to 1.5 seconds after the growl plays.
    /// </summary>
    public float wait;
    public int tryChange;

    public DogKidGridSystem()
    {
    }

    public virtual void Start()
    {
        // Requires an object tagged Player, which CanSeePlayer and the chase use every frame.
        player = GameObject.FindGameObjectWithTag("Player");
        movementZ = parent.position.z;
        movementX = parent.position.x;
    }

    public virtual void Update()
    {
        // The roam branch runs only when the player is not seen and ChaseTime has passed; either
        // condition alone keeps the chase going.
        if (CanSeePlayer() == false && !(ChaseTime >= Time.time))
        {
            // reset makes the switch back to roaming happen once: facing is zeroed to world +Z and
            // Grownling is cleared, so the growl replays on the next sighting.
            if (reset == false)
            {
                Grownling = false;
                Quaternion rotation = parent.rotation;
                rotation.eulerAngles = new Vector3(0, 0, 0);
                parent.rotation = rotation;
                reset = true;
            }
            // Forward motion pauses while a collision is active or a path change is pending.
            if (isColiding == false && tryChangePath == false)
            {
                parent.Translate(UnityEngine.Vector3.forward * Time.deltaTime * 0.5f);
            }
            // CheckGrid runs after the move, so an overshoot in this frame is snapped back before
            // the turn checks below read the flag it sets.
            CheckGrid();
            if (isColiding == true)
            {
                randomDirection();
            }
            if (tryChangePath == true)
            {
                randomDirectionPath();
            }
        }
        else
        {
            // Grid clamping also applies while chasing, and any tryChangePath it sets is consumed
            // by the first roaming frame.
            CheckGrid();
            if (Grownling == false)
            {
                UnityEngine.AudioSource.PlayClipAtPoint(Grownl, parent.position);
                wait = UnityEngine.Time.time + 1.5f;
                Grownling = true;
            }
            // Until wait passes, the enemy only turns to face the player; after that, each frame
            // moves it and refreshes ChaseTime.
            if (!(wait >= UnityEngine.Time.time))
            {
                ChaseTime = Time.time + ChaseTimeDuration;
                parent.Translate(UnityEngine.Vector3.forward * Time.deltaTime * 0.7f);
            }
            // LookAt can tilt toward a player at a different height; zeroing the X and then Z
            // Euler angles keeps only the heading.
            parent.LookAt(player.transform);
            Quaternion rotation = parent.rotation;
            Vector3 eulerAngles = rotation.eulerAngles;
            eulerAngles.x = 0;
            rotation.eulerAngles = eulerAngles;
            parent.rotation = rotation;
            Quaternion rotation2 = parent.rotation;
            Vector3 eulerAngles3 = rotation2.eulerAngles;
            eulerAngles3.z = 0;
            rotation2.eulerAngles = eulerAngles3;
            parent.rotation = rotation2;
            reset = false;
        }
        // Pinned after both branches, so neither translation nor the LookAt turning can change the
        // height.
        Vector3 position = parent.position;
        position.y = 0.3f;
        parent.position = position;
    }

    /// <summary>
    /// Each axis is checked both ways against its anchor; e.g. anchor z 0 and position z 0.83 snaps
    /// z to 0.8, makes 0.8 the new anchor so the next step is at 1.6, and requests a path change.
    /// </summary>
    public virtual void CheckGrid()
    {
        if (!(parent.position.z <= movementZ + 0.8f))
        {
            Vector3 position = parent.position;
            position.z = movementZ + 0.8f;
            parent.position = position;
            movementZ = parent.position.z;
            tryChangePath = true;
        }
        if (!(parent.position.z >= movementZ - 0.8f))
        {
            Vector3 position2 = parent.position;
            position2.z = movementZ - 0.8f;
            parent.position = position2;
            movementZ = parent.position.z;
            tryChangePath = true;
        }
        if (!(parent.position.x <= movementX + 0.8f))
        {
            Vector3 position3 = parent.position;
            position3.x = movementX + 0.8f;
            parent.position = position3;
            movementX = parent.position.x;
            tryChangePath = true;
        }
        if (!(parent.position.x >= movementX - 0.8f))
        {
            Vector3 position4 = parent.position;
            position4.x = movementX - 0.8f;
            parent.position = position4;
            movementX = parent.position.x;
            tryChangePath = true;
        }
    }

    public virtual void OnCollisionExit(Collision other)
    {
        // Colliders tagged DogKillRadius never start or end the obstacle turn.
        if (other.collider.tag != "DogKillRadius")
        {
            isColiding = false;
        }
    }

    public virtual void OnCollisionEnter(Collision other)
    {
        if (other.collider.tag != "DogKillRadius")
        {
            isColiding = true;
        }
    }

    /// <summary>
    /// Makes a quarter turn left or right about world up; it is called every roaming frame while
    /// isColiding stays true, so the parent keeps turning until contact ends.
    /// </summary>
    public virtual void randomDirection()
    {
        direction = UnityEngine.Random.Range(-1, 2);
        while (direction == 0f)
        {
            direction = UnityEngine.Random.Range(-1, 2);
        }
        parent.Rotate(UnityEngine.Vector3.up * 90 * direction, Space.World);
    }

    /// <summary>
    /// The roll is 0 to 99: values 0 to 10 (11 in 100) turn +90 degrees, values 90 to 99 (10 in
    /// 100) turn -90, and the rest keep the heading; the flag is cleared either way.
    /// </summary>
    public virtual void randomDirectionPath()
    {
        tryChange = UnityEngine.Random.Range(0, 100);
        if (tryChange <= 10)
        {
            parent.Rotate(UnityEngine.Vector3.up * 90, Space.World);
        }
        if (tryChange >= 90)
        {
            parent.Rotate(UnityEngine.Vector3.down * 90, Space.World);
        }
        tryChangePath = false;
    }

    /// <summary>
    /// The ray has no length limit, but it counts only if the first thing hit is tagged Player and
    /// is under 2 units away, so walls block sight.
    /// </summary>
    public virtual bool CanSeePlayer()
    {
        RaycastHit hitInfo = default(RaycastHit);
        Vector3 toPlayer = player.transform.position - parent.position;
        if (Physics.Raycast(parent.position, toPlayer, out hitInfo))
        {
            if (hitInfo.transform.tag == "Player")
            {
                if (hitInfo.distance < 2)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public virtual void Main()
    {
    }
}
