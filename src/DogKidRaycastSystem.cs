/*
 * Runs a maze enemy that wanders along world axes, stalks the player in a crouch when it can see
 * them, and follows a trail of player positions while a follow timer is active.
 * DogRaycastCheckPlayer writes followPlayer, canSeePlayer and the waypoints list, and Update reads
 * them each frame. Update relocates the enemy when it lacks ground or sits unseen near the player,
 * then calls ChasePlayer and handles the crouch-and-stalk state. Movement and CheckSides cast rays
 * through CheckSide to test clearance before walking or turning. Getting within 0.4 units of the
 * player after an 8-unit grace past TimeSinceCreated sets kill, which the next Update reports to
 * ValdetecSavingLoadingSystem as game over.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class DogKidRaycastSystem : MonoBehaviour
{
    /// <summary>
    /// Movement reads 0 as -X, 1 as +X, 2 as -Z and 3 as +Z, setting graphics yaw to 270, 90, 180
    /// and 0 respectively.
    /// </summary>
    public int directionToMove;
    /// <summary>
    /// Holds the previous direction; random re-picks avoid it, and CheckSides turns only onto the
    /// axis it does not lie on.
    /// </summary>
    public int lastDirection;
    /// <summary>
    /// Cleared before Movement and set by it when a step is taken; false afterwards means
    /// directionToMove was blocked or crouch was playing.
    /// </summary>
    public bool isMoving;
    public AudioClip[] Roar;
    private float hitDistance;
    /// <summary>
    /// Overwritten every Update from showLoadTimer / 60; the relocation loop and the kill check add
    /// 8 to it and compare the sum with Time.time.
    /// </summary>
    public float TimeSinceCreated;
    /// <summary>
    /// ChangeDirectTimer and the Went flags stop CheckSides from taking the same side twice until
    /// the timer passes.
    /// </summary>
    private float ChangeDirectTimer;
    private bool WentLeft;
    private bool WentRight;
    private bool WentBack;
    private bool WentForward;
    /// <summary>
    /// Time of the last side turn; CheckSides is skipped until more than one second after it.
    /// </summary>
    private float Cooldown;
    /// <summary>
    /// True while in the crouch-and-stalk state handled in Update; ChasePlayer's wander branch does
    /// nothing while it holds.
    /// </summary>
    public bool stoped;
    /// <summary>
    /// Seconds counted while stalking: above 1 the stalk starts, below 3 the enemy crouches, above
    /// 3 it moves, and above 10 it leaves the stalk.
    /// </summary>
    public float waitTimer;
    /// <summary>
    /// Set by DogRaycastCheckPlayer when the player is visible but its corridor test fails.
    /// </summary>
    public bool canSeePlayer;
    public GameObject player;
    /// <summary>
    /// Grid cells per axis used when relocating; cells are 0.8 apart, so lvlSize 10 gives x and z
    /// in 0, 0.8, ... 7.2.
    /// </summary>
    public int lvlSize;
    public Transform graphics;
    /// <summary>
    /// Time until which ChasePlayer follows waypoints; DogRaycastCheckPlayer sets it 8 seconds
    /// ahead, and a Crouch trigger zeroes it.
    /// </summary>
    public float followPlayer;
    public GameObject tracker;
    public float Movespeed;
    /// <summary>
    /// Trail of player positions, walked in order through CurrentWayPoint, which must index an
    /// existing entry while following.
    /// </summary>
    public UnityScript.Lang.Array waypoints;
    public int CurrentWayPoint;
    public Animation anim;
    public bool kill;
    /// <summary>
    /// Grows by a random 0 to 2 per second while stalking; above 1 it forces a new axis choice.
    /// </summary>
    public float ChangeDirection;
    public bool TryX;
    public bool TryZ;
    public Transform killTarget;
    public Transform KillCam;
    public bool isRotating;
    public float xRotate;
    public Transform InitialRotation;
    public Transform[] Rotations;

    public DogKidRaycastSystem()
    {
        waypoints = new UnityScript.Lang.Array(new object[] { typeof(Vector3) });
    }

    public virtual void Start()
    {
        TimeSinceCreated = UnityEngine.Time.time;
        player = GameObject.FindWithTag("Player");
        // Range(0, 4) gives 0 to 3, one of the four directions.
        directionToMove = UnityEngine.Random.Range(0, 4);
        CurrentWayPoint = 1;
        InitialRotation = graphics.transform;
        // Searched on this object and its children; every later anim call requires one to exist.
        anim = (Animation)gameObject.GetComponentInChildren(typeof(Animation));
    }

    /// <summary>
    /// When the downward ray finds nothing beneath, the enemy hops to random grid cells until it is
    /// at least 4 units from the player; with ground under it, or already that far away, nothing
    /// changes.
    /// </summary>
    public virtual void MoveDog()
    {
        RaycastHit hitInfo = default(RaycastHit);
        float distance = UnityEngine.Vector3.Distance(transform.position, player.transform.position);
        if (!Physics.Raycast(transform.position, UnityEngine.Vector3.down, out hitInfo))
        {
            while (!(distance >= 4))
            {
                Vector3 position = transform.position;
                position.x = UnityEngine.Random.Range(0, lvlSize) * 0.8f;
                transform.position = position;
                Vector3 position2 = transform.position;
                position2.z = UnityEngine.Random.Range(0, lvlSize) * 0.8f;
                transform.position = position2;
                distance = UnityEngine.Vector3.Distance(transform.position, player.transform.position);
            }
        }
    }

    public virtual void Update()
    {
        // Looked up by type every frame and required to exist, since TimeSinceCreated and the
        // game-over flags go through it.
        ValdetecSavingLoadingSystem valdetecSavingLoadingSystem = (ValdetecSavingLoadingSystem)UnityEngine.Object.FindObjectOfType(typeof(ValdetecSavingLoadingSystem));
        TimeSinceCreated = valdetecSavingLoadingSystem.showLoadTimer / 60;
        float distance = UnityEngine.Vector3.Distance(transform.position, player.transform.position);
        // kill is set at the end of an earlier frame, so game over is reported one frame after
        // contact.
        if (kill == true)
        {
            valdetecSavingLoadingSystem.gameOver = true;
            valdetecSavingLoadingSystem.killSound = 0;
        }
        else
        {
            MoveDog();
            // After the grace period, while the enemy is under 4 units from the player and has no
            // line of sight to them, it keeps hopping to random cells; the loop ends once it is 4
            // or more away or the player is visible from the new cell.
            while ((!(distance >= 4) && TimeSinceCreated + 8 <= UnityEngine.Time.time) && CanSeePlayer(UnityEngine.Vector3.zero) == false)
            {
                Vector3 position = transform.position;
                position.x = UnityEngine.Random.Range(0, lvlSize) * 0.8f;
                transform.position = position;
                Vector3 position2 = transform.position;
                position2.z = UnityEngine.Random.Range(0, lvlSize) * 0.8f;
                transform.position = position2;
                distance = UnityEngine.Vector3.Distance(transform.position, player.transform.position);
            }
            ChasePlayer();
            float distanceToPlayer = UnityEngine.Vector3.Distance(transform.position, player.transform.position);
            // A stalk begins when the checker reports sight without a clear corridor and no follow
            // is active; after more than a second of that, stoped is set.
            if (canSeePlayer == true && !(followPlayer >= UnityEngine.Time.time))
            {
                waitTimer += (1 * UnityEngine.Time.deltaTime);
                if (!(waitTimer <= 1))
                {
                    if (!stoped)
                    {
                        stoped = true;
                    }
                }
            }
            if (stoped == true)
            {
                // Crouch plays while waitTimer is under 3, with a roar if audio is idle; once no
                // clip is playing, walk resumes and waitTimer jumps to 3 to end the crouch phase.
                if (anim.animation.IsPlaying("Dog_Crouch") == false && !(waitTimer >= 3))
                {
                    anim.animation.Play("Dog_Crouch");
                    if (!audio.isPlaying)
                    {
                        // Roar must be non-empty; the index runs from 0 to Length - 1.
                        int num7 = UnityEngine.Random.Range(0, Roar.Length);
                        audio.clip = Roar[num7];
                        audio.Play();
                    }
                }
                else if (!anim.animation.isPlaying)
                {
                    anim.animation.Play("Dog_walk");
                    waitTimer = 3;
                }
                waitTimer += (1 * UnityEngine.Time.deltaTime);
                // Range(0, 3) is an int from 0 to 2, so each frame adds 0, 1 or 2 times deltaTime.
                ChangeDirection += (UnityEngine.Random.Range(0, 3) * UnityEngine.Time.deltaTime);
                if (!(waitTimer <= 3))
                {
                    // Points from the player to the enemy; its signs pick the direction below.
                    Vector3 normalized = UnityEngine.Vector3.Normalize(transform.position - player.transform.position);
                    // Cleared so Movement's result shows whether the current direction is open.
                    isMoving = false;
                    Movement();
                    if (ChangeDirection > 1 || isMoving == false)
                    {
                        ChangeDirection = 0;
                        // Both flags flip together, so if they start equal they stay equal; when
                        // both are true the Z choice, assigned second, wins, and when both are
                        // false directionToMove is kept.
                        TryZ = !TryZ;
                        TryX = !TryX;
                        if (TryX == true)
                        {
                            // An enemy at lower X than the player (x < 0) picks 0 (-X); otherwise
                            // it picks 1 (+X).
                            if (normalized.x < 0)
                            {
                                directionToMove = 0;
                            }
                            else
                            {
                                directionToMove = 1;
                            }
                        }
                        if (TryZ == true)
                        {
                            // An enemy at lower Z than the player picks 3 (+Z); otherwise it picks
                            // 2 (-Z).
                            if (normalized.z < 0)
                            {
                                directionToMove = 3;
                            }
                            else
                            {
                                directionToMove = 2;
                            }
                        }
                        // The stalk ends after 10 seconds on waitTimer or once a follow has
                        // started.
                        if (waitTimer > 10 || !(followPlayer <= UnityEngine.Time.time))
                        {
                            waitTimer = 0;
                            stoped = false;
                        }
                    }
                }
            }
            // Together the two tests mean a kill happens only when closer than 0.4 and more than 8
            // past TimeSinceCreated; e.g. TimeSinceCreated 2 and Time.time 9 gives no kill even at
            // contact, while Time.time 11 does.
            if (distanceToPlayer >= 0.4f || !(TimeSinceCreated + 8 >= UnityEngine.Time.time))
            {
                if (distanceToPlayer < 0.4f)
                {
                    kill = true;
                }
            }
        }
    }

    public virtual void ChasePlayer()
    {
        // The follow branch is active while followPlayer is still ahead of Time.time.
        if (!(followPlayer <= UnityEngine.Time.time))
        {
            stoped = false;
            if (!anim.animation.isPlaying)
            {
                anim.animation.Play("Dog_walk");
            }
            Vector3 position = player.transform.position;
            // An empty trail is seeded with the player's position and announced with a roar.
            if (waypoints.length == 0)
            {
                if (!audio.isPlaying)
                {
                    int num = UnityEngine.Random.Range(0, Roar.Length);
                    audio.clip = Roar[num];
                    audio.Play();
                }
                waypoints.Push(position);
            }
            // A waypoint is appended only when the player has moved more than 0.05 from the last
            // one, so the trail grows with player movement rather than every frame.
            float num2 = UnityEngine.Vector3.Distance(player.transform.position, (Vector3)waypoints[waypoints.length - 1]);
            if (!(num2 <= 0.05f))
            {
                waypoints.Push(position);
            }
            // Faces the current waypoint and walks straight at it; walking pauses while crouch
            // plays, but the facing still updates.
            Vector3 waypoint = (Vector3)waypoints[CurrentWayPoint];
            Quaternion quaternion = Quaternion.LookRotation(waypoint - transform.position);
            transform.rotation = quaternion;
            if (!anim.animation.IsPlaying("Dog_Crouch"))
            {
                transform.Translate(UnityEngine.Vector3.forward * Time.deltaTime * Movespeed);
            }
            graphics.rotation = quaternion;
            float num3 = UnityEngine.Vector3.Distance(transform.position, (Vector3)waypoints[CurrentWayPoint]);
            // Advances within 0.1 units but never past the last entry, so the enemy waits on the
            // newest point until the player moves on.
            if (!(num3 >= 0.1f) && CurrentWayPoint < waypoints.length - 1)
            {
                CurrentWayPoint++;
            }
            // Pinning the height and zeroing pitch stop LookRotation toward a waypoint at another
            // height from lifting or tilting the enemy.
            Vector3 position2 = transform.position;
            position2.y = 0.3f;
            transform.position = position2;
            Quaternion rotation = transform.rotation;
            Vector3 eulerAngles = rotation.eulerAngles;
            eulerAngles.x = 0;
            rotation.eulerAngles = eulerAngles;
            transform.rotation = rotation;
        }
        else if (!(followPlayer >= UnityEngine.Time.time))
        {
            if (!stoped)
            {
                // Clearing the trail and zeroing rotation makes Movement's self-space Translate
                // move along the world axes that directionToMove names.
                waypoints.length = (0);
                CurrentWayPoint = 0;
                Quaternion rotation = transform.rotation;
                rotation.eulerAngles = UnityEngine.Vector3.zero;
                transform.rotation = rotation;
                Movement();
                // CheckSides is allowed only more than 1 second after the last side turn recorded
                // in Cooldown.
                if (!(Cooldown + 1 >= UnityEngine.Time.time))
                {
                    CheckSides();
                }
                // A blocked step picks a new random direction that differs from the blocked one;
                // e.g. a blocked 2 is rerolled until it gives 0, 1 or 3.
                if (!isMoving)
                {
                    lastDirection = directionToMove;
                    directionToMove = UnityEngine.Random.Range(0, 4);
                    while (directionToMove == lastDirection)
                    {
                        directionToMove = UnityEngine.Random.Range(0, 4);
                    }
                }
                // Reset so the next frame's Movement has to set it again.
                isMoving = false;
            }
        }
    }

    /// <summary>
    /// Casts from position + direction toward the player and stores hitDistance whenever anything
    /// is hit; it returns true only when the first hit is tagged Player and under 100 units away.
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
    /// Returns the distance to the first hit along direction from position + direction2, or 0 on a
    /// miss, so a miss fails the callers' greater-than tests just as a wall at the origin would.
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

    /// <summary>
    /// Each direction needs two parallel rays 0.2 units apart on either side, both seeing more than
    /// 0.3 units; only the block matching directionToMove then steps at Movespeed and sets the
    /// graphics yaw.
    /// </summary>
    public virtual void Movement()
    {
        // Vector3.back / 5 is an offset of 0.2 units.
        if (!(CheckSide(UnityEngine.Vector3.left, UnityEngine.Vector3.back / 5) <= 0.3f))
        {
            if (!(CheckSide(UnityEngine.Vector3.left, UnityEngine.Vector3.forward / 5) <= 0.3f))
            {
                if (directionToMove == 0)
                {
                    if (!anim.animation.IsPlaying("Dog_Crouch"))
                    {
                        transform.Translate(UnityEngine.Vector3.left * Time.deltaTime * Movespeed);
                        isMoving = true;
                        var rotation = graphics.rotation;
                        rotation.eulerAngles = new Vector3(0, 270, 0);
                        graphics.rotation = rotation;
                    }
                }
            }
        }
        if (!(CheckSide(UnityEngine.Vector3.right, UnityEngine.Vector3.back / 5) <= 0.3f))
        {
            if (!(CheckSide(UnityEngine.Vector3.right, UnityEngine.Vector3.forward / 5) <= 0.3f))
            {
                if (directionToMove == 1)
                {
                    if (!anim.animation.IsPlaying("Dog_Crouch"))
                    {
                        transform.Translate(UnityEngine.Vector3.right * Time.deltaTime * Movespeed);
                        isMoving = true;
                        var rotation2 = graphics.rotation;
                        rotation2.eulerAngles = new Vector3(0, 90, 0);
                        graphics.rotation = rotation2;
                    }
                }
            }
        }
        if (!(CheckSide(UnityEngine.Vector3.back, UnityEngine.Vector3.left / 5) <= 0.3f))
        {
            if (!(CheckSide(UnityEngine.Vector3.back, UnityEngine.Vector3.right / 5) <= 0.3f))
            {
                if (directionToMove == 2)
                {
                    if (!anim.animation.IsPlaying("Dog_Crouch"))
                    {
                        transform.Translate(UnityEngine.Vector3.back * Time.deltaTime * Movespeed);
                        isMoving = true;
                        var rotation3 = graphics.rotation;
                        rotation3.eulerAngles = new Vector3(0, 180, 0);
                        graphics.rotation = rotation3;
                    }
                }
            }
        }
        if (!(CheckSide(UnityEngine.Vector3.forward, UnityEngine.Vector3.left / 5) <= 0.3f))
        {
            if (!(CheckSide(UnityEngine.Vector3.forward, UnityEngine.Vector3.right / 5) <= 0.3f))
            {
                if (directionToMove == 3)
                {
                    if (!anim.animation.IsPlaying("Dog_Crouch"))
                    {
                        transform.Translate(UnityEngine.Vector3.forward * Time.deltaTime * Movespeed);
                        isMoving = true;
                        var rotation4 = graphics.rotation;
                        rotation4.eulerAngles = new Vector3(0, 0, 0);
                        graphics.rotation = rotation4;
                    }
                }
            }
        }
        // Outside crouch, walk is played on every call, and a roar starts on a 10 in 100 roll when
        // audio is idle.
        if (!anim.animation.IsPlaying("Dog_Crouch"))
        {
            anim.animation.Play("Dog_walk");
            int num = UnityEngine.Random.Range(0, 100);
            if (!audio.isPlaying && num < 10)
            {
                int num2 = UnityEngine.Random.Range(0, Roar.Length);
                audio.clip = Roar[num2];
                audio.Play();
            }
        }
    }

    /// <summary>
    /// A side qualifies when three rays (offsets -0.2, 0 and +0.2) all see more than 1.5 units, a
    /// 10 in 100 roll passes, that side is not barred, and lastDirection lies on the other axis.
    /// </summary>
    public virtual void CheckSides()
    {
        if (!(CheckSide(UnityEngine.Vector3.left, UnityEngine.Vector3.back / 5) <= 1.5f))
        {
            if (!(CheckSide(UnityEngine.Vector3.left, Vector3.zero) <= 1.5f))
            {
                if (!(CheckSide(UnityEngine.Vector3.left, UnityEngine.Vector3.forward / 5) <= 1.5f))
                {
                    int num = UnityEngine.Random.Range(0, 100);
                    // 0 and 1 share the X axis, so a left turn is taken only when coming off a
                    // Z-axis direction.
                    if (num < 10 && !WentLeft && lastDirection != 0 && lastDirection != 1)
                    {
                        lastDirection = directionToMove;
                        // Several sides may qualify in one call; a later block overwrites
                        // directionToMove, and lastDirection then holds the earlier block's pick.
                        directionToMove = 0;
                        WentLeft = true;
                        // Each turn bars its side and pushes the end of the bar to 10 seconds
                        // ahead, and Cooldown blocks further CheckSides calls for one second.
                        ChangeDirectTimer = UnityEngine.Time.time + 10;
                        Cooldown = Time.time;
                    }
                }
            }
        }
        if (!(CheckSide(UnityEngine.Vector3.right, UnityEngine.Vector3.back / 5) <= 1.5f))
        {
            if (!(CheckSide(UnityEngine.Vector3.right, Vector3.zero) <= 1.5f))
            {
                if (!(CheckSide(UnityEngine.Vector3.right, UnityEngine.Vector3.forward / 5) <= 1.5f))
                {
                    int num2 = UnityEngine.Random.Range(0, 100);
                    if (num2 < 10 && !WentRight && lastDirection != 1 && lastDirection != 0)
                    {
                        lastDirection = directionToMove;
                        directionToMove = 1;
                        WentRight = true;
                        ChangeDirectTimer = UnityEngine.Time.time + 10;
                        Cooldown = Time.time;
                    }
                }
            }
        }
        if (!(CheckSide(UnityEngine.Vector3.back, UnityEngine.Vector3.left / 5) <= 1.5f))
        {
            if (!(CheckSide(UnityEngine.Vector3.back, Vector3.zero) <= 1.5f))
            {
                if (!(CheckSide(UnityEngine.Vector3.back, UnityEngine.Vector3.right / 5) <= 1.5f))
                {
                    int num3 = UnityEngine.Random.Range(0, 100);
                    if (num3 < 10 && !WentBack && lastDirection != 2 && lastDirection != 3)
                    {
                        lastDirection = directionToMove;
                        directionToMove = 2;
                        WentBack = true;
                        ChangeDirectTimer = UnityEngine.Time.time + 10;
                        Cooldown = Time.time;
                    }
                }
            }
        }
        if (!(CheckSide(UnityEngine.Vector3.forward, UnityEngine.Vector3.left / 5) <= 1.5f))
        {
            if (!(CheckSide(UnityEngine.Vector3.forward, Vector3.zero) <= 1.5f))
            {
                if (!(CheckSide(UnityEngine.Vector3.forward, UnityEngine.Vector3.right / 5) <= 1.5f))
                {
                    int num4 = UnityEngine.Random.Range(0, 100);
                    if (num4 < 10 && !WentForward && lastDirection != 3 && lastDirection != 2)
                    {
                        lastDirection = directionToMove;
                        directionToMove = 3;
                        WentForward = true;
                        ChangeDirectTimer = UnityEngine.Time.time + 10;
                        Cooldown = Time.time;
                    }
                }
            }
        }
        // Once ChangeDirectTimer passes, all four sides are open again.
        if (!(ChangeDirectTimer >= UnityEngine.Time.time))
        {
            WentForward = false;
            WentBack = false;
            WentRight = false;
            WentLeft = false;
        }
        InitialRotation = graphics.transform;
    }

    /// <summary>
    /// Staying in a collider tagged Crouch ends any follow at once by zeroing followPlayer, with a
    /// roar if audio is idle.
    /// </summary>
    public virtual void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Crouch")
        {
            followPlayer = 0;
            if (!audio.isPlaying)
            {
                int num = UnityEngine.Random.Range(0, Roar.Length);
                audio.clip = Roar[num];
                audio.Play();
            }
        }
    }

    public virtual void Main()
    {
    }
}
