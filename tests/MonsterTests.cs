/*
 * Xunit tests of the monsters. Each test builds a small world with helpers inherited from Scene
 * (Floor, Box, Player, Controller), assembles a monster from bare objects and components, then
 * steps frames with Host.Frame and asserts on its position, flags, animations and heard clips.
 * Most kills show as the controller's gameOver flag with a killSound index; the grid dog's kill
 * shows as a reload of Scene1. Walls are boxes tagged "wall" and crouch zones are trigger boxes
 * tagged "Crouch". Tests with several phases call Host.Reset between them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J17 Dog, J18 Grid dog, J19 Monte Kasuma, J20 Skeleton and statue, J21 Ghosts.
public class MonsterTests : Scene
{
    // A corridor along z, 0.8 wide, closed at both ends.
    static void Corridor()
    {
        // The side walls at x -0.4 and 0.4 run 7 long around z 3, and the end walls close the
        // corridor at z -0.5 and 6.5.
        Floor();
        Box("Wall", new Vector3(-0.4f, 0.5f, 3), new Vector3(0.05f, 1, 7), "wall");
        Box("Wall", new Vector3(0.4f, 0.5f, 3), new Vector3(0.05f, 1, 7), "wall");
        Box("Wall", new Vector3(0, 0.5f, -0.5f), new Vector3(0.8f, 1, 0.05f), "wall");
        Box("Wall", new Vector3(0, 0.5f, 6.5f), new Vector3(0.8f, 1, 0.05f), "wall");
    }

    static DogKidRaycastSystem Dog()
    {
        // Spawns the dog prefab 0.3 above the origin, at the corridor's near end, and sets lvlSize
        // to 10.
        var dog = (GameObject)Object.Instantiate(Scene1.Dog(), new Vector3(0, 0.3f, 0), Quaternion.identity);
        var ai = dog.GetComponent<DogKidRaycastSystem>();
        ai.lvlSize = 10;
        return ai;
    }

    [Fact]
    public void TheDogFollowsThePlayersTrailAndKillsWithinReach()
    {
        Corridor();
        var save = Controller();
        var player = Player(At(0, 3.3f));
        var dog = Dog();
        Host.Frame(3);
        // Within three frames the dog sets followPlayer to a future time. The loop below then runs
        // until game over or 15 seconds of game time.
        Assert.True(dog.followPlayer > Time.time);
        while (!save.gameOver && Time.time < 15) Host.Frame();
        Assert.True(save.gameOver);
        // The dog's kill uses killSound 0, ends within 0.4 of the player and comes only after 9
        // seconds.
        Assert.Equal(0, save.killSound);
        Assert.True(Vector3.Distance(dog.transform.position, player.transform.position) < 0.4f);
        Assert.True(Time.time > 9);

        // Second phase: with the player only 1.5 ahead, after 280 frames the dog is within 0.1 of
        // them and nothing has logged an error.
        Host.Reset();
        Corridor();
        Controller();
        player = Player(At(0, 1.5f));
        dog = Dog();
        Host.Frame(280);
        Assert.True(Vector3.Distance(dog.transform.position, player.transform.position) < 0.1f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AWallKeepsTheDogFromFollowingANarrowGapMakesItWaitAndACrouchZoneEndsTheChase()
    {
        Corridor();
        var save = Controller();
        var player = Player(At(0.2f, 3.3f));
        // A full-width wall at z 1.5 stands between the dog and the player, so for 100 frames
        // followPlayer stays 0 and the dog stays short of the wall.
        var wall = Box("Wall", new Vector3(0, 0.5f, 1.5f), new Vector3(0.8f, 1, 0.05f), "wall");
        var dog = Dog();
        Host.Frame(100);
        Assert.Equal(0, dog.followPlayer);
        Assert.True(dog.transform.position.z < 1.5f);
        Object.Destroy(wall);
        // The two halves span x -0.4 to -0.1 and 0.1 to 0.4, which leaves a 0.2 gap at the centre.
        Box("Wall", new Vector3(-0.25f, 0.5f, 1.5f), new Vector3(0.3f, 1, 0.05f), "wall");
        Box("Wall", new Vector3(0.25f, 0.5f, 1.5f), new Vector3(0.3f, 1, 0.05f), "wall");
        dog.transform.position = new Vector3(0, 0.3f, 0.3f);
        player.transform.position = At(0, 3.3f);
        // Seeing the player through the gap, the dog stops, keeps followPlayer at 0 and plays
        // Dog_Crouch with a Roar clip. Within 150 more frames it moves forward again.
        Host.Frame(60);
        Assert.True(dog.canSeePlayer && dog.stoped);
        Assert.Equal(0, dog.followPlayer);
        Assert.True(dog.anim.IsPlaying("Dog_Crouch") && dog.GetComponent<AudioSource>().isPlaying);
        Assert.Contains(dog.GetComponent<AudioSource>().clip, dog.Roar);
        float z = dog.transform.position.z;
        Host.Frame(150);
        Assert.True(dog.transform.position.z > z);

        // Third phase: once the dog has turned toward the player at x 0.1, a crouch zone around it
        // sets its rotation back to identity within two frames.
        Host.Reset();
        Corridor();
        Controller();
        Player(At(0.1f, 3.3f));
        dog = Dog();
        Host.Frame(5);
        Assert.NotEqual(Quaternion.identity, dog.transform.rotation);
        Box("Crouch", dog.transform.position, new Vector3(0.6f, 0.6f, 0.6f), "Crouch", trigger: true);
        Host.Frame(2);
        Assert.Equal(Quaternion.identity, dog.transform.rotation);
    }

    static DogKidGridSystem GridDog(Vector3 at)
    {
        // Assembles a grid dog from three parts: a root that the script moves and turns through
        // parent; a body with a 0.2 box collider and a rigidbody that carries DogKidGridSystem;
        // and a child trigger sphere of radius 0.2 whose DogKillRadius points back at the script.
        var root = Host.Make("GridDog");
        root.transform.position = at;
        var body = Host.Make("Body", root.transform);
        body.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
        body.AddComponent<Rigidbody>();
        var grid = body.AddComponent<DogKidGridSystem>();
        grid.parent = root.transform;
        grid.Grownl = Clip("growl");
        grid.ChaseTimeDuration = 5;
        var kill = Host.Make("KillRadius", root.transform, "DogKillRadius");
        var reach = kill.AddComponent<SphereCollider>();
        (reach.radius, reach.isTrigger) = (0.2f, true);
        kill.AddComponent<DogKillRadius>().DogScript = grid;
        return grid;
    }

    [Fact]
    public void TheGridDogWalksCellToCellTurnsWhenBlockedAndChasesAPlayerItSees()
    {
        Floor();
        Player(At(5, 5));
        var dog = GridDog(new Vector3(0, 0.3f, 0));
        // On open floor, after 82 frames movementZ is 0.8 and the root is either about 0.8 along z
        // or has turned.
        Host.Frame(82);
        Assert.Equal(0.8f, dog.movementZ, 4);
        Assert.True(System.Math.Abs(dog.parent.position.z - 0.8f) < 0.03f || dog.parent.eulerAngles.y != 0);

        Host.Reset();
        Floor();
        Player(At(5, 5));
        // A wall 0.3 ahead blocks the first cell. The yaw is sampled every frame for 30 frames and
        // must reach 90 or 270, with isColiding set.
        Box("Wall", new Vector3(0, 0.5f, 0.3f), new Vector3(0.8f, 1, 0.05f), "wall");
        dog = GridDog(new Vector3(0, 0.3f, 0));
        var turns = Enumerable.Range(0, 30).Select(i => { Host.Frame(); return dog.parent.eulerAngles.y; }).ToList();
        Assert.True(dog.isColiding);
        Assert.Contains(turns, y => y == 90 || y == 270);

        Host.Reset();
        Floor();
        // A player 1.5 ahead makes the growl heard within two frames. After 70 more frames the
        // root's z reads exactly 0, and 100 frames later Scene1 has been reloaded.
        Player(At(0, 1.5f));
        dog = GridDog(new Vector3(0, 0.3f, 0));
        Host.Frame(2);
        Assert.Contains(dog.Grownl, Host.Heard);
        Host.Frame(70);
        Assert.Equal(0, dog.parent.position.z);
        Host.Frame(100);
        Assert.Equal(new[] { "Scene1" }, Host.LoadedLevels);
    }

    [Fact]
    public void DogKidTurnsWhileItTouchesSomethingAndPicksANewTurnAfterFifteenBumps()
    {
        var root = Host.Make("DogKid");
        var body = Host.Make("Body", root.transform);
        body.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
        body.AddComponent<Rigidbody>();
        var kid = body.AddComponent<DogKid>();
        kid.parent = root.transform;
        // With direction 1 and a wall 0.5 ahead along z, after 30 frames the kid is rotating and
        // its root's yaw has changed.
        kid.direction = 1;
        var wall = Box("Wall", new Vector3(0, 0, 0.5f), new Vector3(1, 1, 0.1f), "wall");
        Host.Frame(30);
        Assert.True(kid.isRotating);
        float z = root.transform.position.z;
        Assert.NotEqual(0, root.transform.eulerAngles.y);
        // Moving the wall away stops the rotation within 5 frames, counts one collision in
        // timerColision and lets the root move along z.
        wall.transform.position = new Vector3(5, 0, 5);
        Host.Frame(5);
        Assert.False(kid.isRotating);
        Assert.Equal(1, kid.timerColision);
        Assert.NotEqual(z, root.transform.position.z);
        // Above fifteen, timerColision resets to 0 on the next frame and direction is chosen again
        // as -1 or 1.
        kid.timerColision = 16;
        Host.Frame();
        Assert.Equal(0, kid.timerColision);
        Assert.Contains(kid.direction, new[] { -1f, 1f });
    }

    static MonteKasuma Monte()
    {
        // Assembles Monte with a rigidbody, an AudioSource holding a chase clip, the five
        // animations it plays, a hidden body renderer, empty objects for Mask, ParticleTrail and
        // both accessories, and a single scream.
        var monte = Host.Make("Monte", null, "Enemy");
        monte.AddComponent<Rigidbody>();
        monte.AddComponent<AudioSource>().clip = Clip("chase", 5);
        var anim = monte.AddComponent<Animation>();
        foreach (var clip in new[] { "Monte_Idle", "Monte_Chase", "Monte_ChaseStart", "Monte_Scare", "Monte_ScareSTart" }) anim.AddClip(clip, 1);
        var kasuma = monte.AddComponent<MonteKasuma>();
        Host.Make("Body", monte.transform).AddComponent<Renderer>().enabled = false;
        (kasuma.Mask, kasuma.ParticleTrail, kasuma.Acessories, kasuma.Acessories2) = (Host.Make("Mask"), Host.Make("Trail"), Host.Make("Acessories"), Host.Make("Acessories2"));
        kasuma.Scream = new[] { Clip("scream") };
        return kasuma;
    }

    [Fact]
    public void MonteRisesUnderThePlayerSlowsThemAndCatchesThem()
    {
        Floor();
        var save = Controller();
        // Monte acts only from level 1 on; the next test shows it waiting at level 0.
        save.lvl = 1;
        var player = Player(At(0, 0));
        var run = player.GetComponent<RunFunction>();
        var monte = Monte();
        // After 50 frames Monte's body and mask are shown, it stands below 0.15 under the player
        // and slows them to 0.7. After 60 more frames the slow reaches 0.5, and after 50 more the
        // player is caught with killSound 1.
        Host.Frame(50);
        Assert.True(monte.GetComponentInChildren(typeof(Renderer)).renderer.enabled && monte.Mask.active);
        Assert.True(monte.transform.position.y < 0.15f);
        Assert.Equal(0.7f, run.MontiSlow);
        Host.Frame(60);
        Assert.Equal(0.5f, run.MontiSlow);
        Assert.False(save.gameOver);
        Host.Frame(50);
        Assert.True(save.gameOver);
        Assert.Equal(1, save.killSound);
    }

    [Fact]
    public void MonteWaitsAtLevelZeroSlowsByDistanceAndVanishesFartherThanThree()
    {
        Floor();
        var save = Controller();
        var player = Player(At(0, 0));
        var run = player.GetComponent<RunFunction>();
        var monte = Monte();
        monte.transform.position = At(1, 1);
        // At level 0, Monte stays at (1, 1) for 100 frames and the slow stays at 1.
        Host.Frame(100);
        Assert.Equal(At(1, 1), monte.transform.position);
        Assert.Equal(1, run.MontiSlow);
        save.lvl = 1;
        Host.Frame(105);
        // The slow depends on the distance from Monte along x: 0.6 gives 0.7, 1.5 gives 0.8 and
        // 2.5 gives 1.
        foreach (var (x, slow) in new[] { (0.6f, 0.7f), (1.5f, 0.8f), (2.5f, 1f) })
        {
            player.transform.position = At(monte.transform.position.x + x, monte.transform.position.z);
            Host.Frame();
            Assert.Equal(slow, run.MontiSlow);
        }
        // With the player far off at (5, 5), Monte hides its body and mask and ScareToPlay becomes
        // 5.
        player.transform.position = At(5, 5);
        Host.Frame();
        Assert.False(monte.GetComponentInChildren(typeof(Renderer)).renderer.enabled || monte.Mask.active);
        Assert.Equal(5, monte.ScareToPlay);
    }

    [Fact]
    public void MontesOtherScareAppearsNearbyAndScreamsOnceInView()
    {
        Floor();
        var save = Controller();
        save.lvl = 1;
        var player = Player(At(0, 0));
        var monte = Monte();
        Host.Frame();
        // Setting ScareToPlay to 30 starts the other scare: Monte appears within 4.3 of the player
        // with its mask on.
        monte.ScareToPlay = 30;
        Host.Frame();
        Assert.InRange(Vector3.Distance(monte.transform.position, player.transform.position), 0, 4.3f);
        Assert.True(monte.Mask.active);
        // Facing Monte makes it scream, play Monte_ScareSTart and close in over three frames.
        Face(player, monte.transform.position);
        Host.Frame();
        Assert.Contains(monte.Scream[0], Host.Heard);
        Assert.True(monte.animation.IsPlaying("Monte_ScareSTart"));
        float d = Vector3.Distance(monte.transform.position, player.transform.position);
        Host.Frame(3);
        Assert.True(Vector3.Distance(monte.transform.position, player.transform.position) < d);
        // The scare ends when ScareToPlay returns to 5, which hides the mask; setting 30 again
        // shows it once more.
        for (int i = 0; i < 100 && monte.ScareToPlay != 5; i++) Host.Frame();
        Assert.False(monte.Mask.active);
        monte.ScareToPlay = 30;
        Host.Frame();
        Assert.True(monte.Mask.active);
    }

    static SkeletonMonster Skeleton()
    {
        // A 0.6 by 1 by 0.6 trigger box at the origin: the player is inside it at the origin and
        // outside it at (0, 1.2). StatueMonster starts disabled and SkeletonMonster holds it in
        // Script.
        var go = Box("Skeleton", new Vector3(0, 0, 0), new Vector3(0.6f, 1, 0.6f), trigger: true);
        go.AddComponent<Rigidbody>();
        go.AddComponent<AudioSource>();
        var anim = go.AddComponent<Animation>();
        foreach (var clip in new[] { "Skeleton_Birth", "Skeleton_Walk", "Skeleton_Death" }) anim.AddClip(clip, 1);
        var statue = go.AddComponent<StatueMonster>();
        statue.enabled = false;
        var skeleton = go.AddComponent<SkeletonMonster>();
        (skeleton.Script, skeleton.DeathSkele, skeleton.NormalSkele) = (statue, Host.Make("Dead", go.transform), Host.Make("Alive", go.transform));
        skeleton.sounds = new[] { Clip("rise"), Clip("walk", 5), Clip("die") };
        return skeleton;
    }

    static void PassUntilAwake(GameObject player, SkeletonMonster skeleton, int passes)
    {
        for (int i = 0; i < passes && !skeleton.Wakeup; i++)
        {
            // Each pass walks the player into the box and out again over two frames, and the
            // passes stop early once the skeleton is awake.
            player.transform.position = At(0, 0);
            Host.Frame();
            player.transform.position = At(0, 1.2f);
            Host.Frame();
        }
    }

    [Fact]
    public void ASkeletonWakesAfterTenSecondsWalksAfterThePlayerAndKills()
    {
        Floor();
        var save = Controller();
        var player = Player(At(0, 1.2f));
        var skeleton = Skeleton();
        // 200 passes, or 400 frames, are not enough to wake the skeleton. After 130 more frames
        // the passes do wake it, and it plays Skeleton_Birth with AliveTimer 10 to 30 seconds
        // ahead.
        PassUntilAwake(player, skeleton, 200);
        Assert.False(skeleton.Wakeup);
        Host.Frame(130);
        PassUntilAwake(player, skeleton, 100);
        Assert.True(skeleton.Wakeup);
        Assert.True(skeleton.animation.IsPlaying("Skeleton_Birth"));
        Assert.InRange(skeleton.AliveTimer - Time.time, 10, 30);
        // 55 frames later the statue script is enabled, the living model is shown and
        // Skeleton_Walk is playing. Within 400 frames it catches the player with killSound 2.
        Host.Frame(55);
        Assert.True(skeleton.Script.enabled && skeleton.NormalSkele.active && !skeleton.DeathSkele.active);
        Assert.True(skeleton.animation.IsPlaying("Skeleton_Walk"));
        for (int i = 0; i < 400 && !save.gameOver; i++) Host.Frame();
        Assert.True(save.gameOver);
        Assert.Equal(2, save.killSound);
    }

    [Fact]
    public void ACrouchZoneKillsAWalkingSkeleton()
    {
        Floor();
        Controller();
        var player = Player(At(0, 1.2f));
        var skeleton = Skeleton();
        // Waits 520 frames so the passes can wake the skeleton, then moves the player away so it
        // keeps walking.
        Host.Frame(520);
        PassUntilAwake(player, skeleton, 100);
        player.transform.position = At(3, 3);
        Host.Frame(60);
        Assert.True(skeleton.Script.enabled);
        // A crouch zone over the walking skeleton kills it within two frames: Die is set, the dead
        // model replaces the living one, the statue script stops, the rigidbody is removed and
        // Skeleton_Death plays.
        Box("Crouch", skeleton.transform.position, Vector3.one, "Crouch", trigger: true);
        Host.Frame(2);
        Assert.True(skeleton.Die && skeleton.DeathSkele.active && !skeleton.NormalSkele.active);
        Assert.False(skeleton.Script.enabled);
        Assert.True(skeleton.GetComponent<Rigidbody>() == null);
        Assert.True(skeleton.animation.IsPlaying("Skeleton_Death"));
    }

    [Fact]
    public void TheGhostAppearsAheadOfThePlayerWhereItSeesThem()
    {
        Floor();
        var player = Player(At(1, 1));
        var ghost = Host.Make("Ghost");
        ghost.AddComponent<AudioSource>().clip = Clip("wail", 3);
        var g = ghost.AddComponent<Ghost>();
        (g.b, g.Ghost2) = (Host.Make("Mist", ghost.transform).AddComponent<ParticleSystem>(), Host.Make("Face", ghost.transform).AddComponent<ParticleSystem>());
        // Nothing plays for 1499 frames. Two frames later the ghost stands 0.7 to 1 ahead of the
        // player along z at height 0.4, with both particle systems and its wail playing and timer
        // 29 to 60 seconds ahead.
        Host.Frame(1499);
        Assert.False(g.b.isPlaying);
        Host.Frame(2);
        Vector3 ahead = ghost.transform.position - player.transform.position;
        Assert.InRange(ahead.z, 0.7f, 1f);
        Assert.Equal(0.4f, ghost.transform.position.y, 4);
        Assert.True(g.b.isPlaying && g.Ghost2.isPlaying && ghost.GetComponent<AudioSource>().isPlaying);
        Assert.InRange(g.timer - Time.time, 29, 60);
    }

    [Fact]
    public void Monsters2AppearsAroundThePlayerTurnsThemWhenSeenAndLeaves()
    {
        Floor();
        var player = Player(At(0, 0));
        var monster = Host.Make("Monster").AddComponent<Monsters2>();
        monster.Found = Clip("found");
        monster.transform.position = new Vector3(50, 0, 50);
        // Starting far off at (50, 0, 50), after 501 frames Monsters2 stands within 4.3 of the
        // player.
        Host.Frame(501);
        Assert.InRange(Vector3.Distance(monster.transform.position, player.transform.position), 0, 4.3f);
        // Facing it plays Found and sets Disengage. With the player then turned away, the next
        // frame turns them back toward it.
        Face(player, monster.transform.position);
        Host.Frame();
        Assert.Contains(monster.Found, Host.Heard);
        Assert.True(monster.Disengage);
        player.transform.rotation = Quaternion.identity;
        Host.Frame();
        Assert.Equal(Quaternion.LookRotation(monster.transform.position - player.transform.position).eulerAngles.y, player.transform.eulerAngles.y, 2);
        // 50 frames later it is parked at height 10000.
        Host.Frame(50);
        Assert.Equal(10000, monster.transform.position.y);
        // Something that fills the player's place: no spot sees them, and it keeps trying.
        Host.Make("Cloak", player.transform).AddComponent<CharacterController>().height = 3.01f;
        Host.Frame(1900);
        Assert.False(monster.Disengage);
    }

    [Fact]
    public void TheSpiritBombWaitsUnderThePlayerThenLightsAndFliesToThem()
    {
        Floor();
        var player = Player(At(0, 0));
        var bomb = Host.Make("SpiritBomb");
        bomb.AddComponent<Rigidbody>();
        var light = bomb.AddComponent<Light>();
        bomb.AddComponent<AudioSource>().clip = Clip("hum", 200);
        var spirit = bomb.AddComponent<SpiritBomb>();
        // Two frames in, the bomb waits at (0, -1, 0), one below the player, with TimerScare 50 to
        // 100 seconds ahead.
        Host.Frame(2);
        Assert.Equal(new Vector3(0, -1, 0), bomb.transform.position);
        Assert.InRange(spirit.TimerScare, 50, 100);
        // Until just before TimerScare the light stays off; five frames after it, the light and
        // hum are on.
        float wake = spirit.TimerScare;
        while (Time.time < wake - 0.1f) Host.Frame();
        Assert.False(light.enabled);
        Host.Frame(5);
        Assert.True(light.enabled && bomb.GetComponent<AudioSource>().isPlaying);
        // When TimerScare next changes, it moves more than 49 past its old value. The frame after
        // that turns the light off and returns the bomb to height -1.
        for (int i = 0; i < 200 && spirit.TimerScare == wake; i++) Host.Frame();
        Assert.True(spirit.TimerScare > wake + 49);
        Host.Frame();
        Assert.False(light.enabled);
        Assert.Equal(-1, bomb.transform.position.y);
    }
}
