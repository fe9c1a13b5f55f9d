/*
 * Tests trap triggers by moving the player into trigger zones and advancing frames. The tests
 * check slow-downs through RunFunction.Slow, which the asserts compare with Time.time, a game over
 * through the controller, and sounds through Host.Heard or an AudioSource that is playing.
 * Destruction is checked with Unity's null equality.
 */
using UnityEngine;
using Xunit;

// J12 Blade and dart traps, J13 Crushing wall, J14 Scares.
public class TrapTests : Scene
{
    /// <summary>
    /// A 0.6 × 1 × 0.6 trigger zone the player can step into.
    /// </summary>
    static GameObject Zone(string name, Vector3 at) => Box(name, at, new Vector3(0.6f, 1, 0.6f), trigger: true);

    [Fact]
    public void TheBladeSwingsWhenThePlayerStepsInAndSlowsOnlyWhileSwinging()
    {
        Floor();
        var player = Player(At(0, 0));
        var run = player.GetComponent<RunFunction>();
        var blade = Zone("Blade", At(0, 2)).AddComponent<Macuahit>();
        var trigger = Zone("BladeTrigger", At(0, 1)).AddComponent<Macuahit_Trigger>();
        trigger.Trap = blade;
        trigger.clip = Clip("swing");
        Host.Frame();
        // Entering the blade zone before the trigger has fired does not slow the player.
        player.transform.position = At(0, 2);
        Host.Frame(2);
        Assert.Equal(0, run.Slow);
        player.transform.position = At(0, 0);
        Host.Frame(2);
        player.transform.position = At(0, 1);
        // Stepping on the trigger starts the blade, plays the swing clip and destroys the trigger
        // script.
        Host.Frame();
        Assert.True(blade.Triggered);
        Assert.True(trigger == null);
        Assert.Contains(trigger.clip, Host.Heard);
        Quaternion before = blade.transform.rotation;
        player.transform.position = At(0, 2);
        Host.Frame();
        // Inside the swinging blade, Slow becomes Time.time + 5 (within 3 decimals) and the blade
        // has rotated. 18 frames later the swing is over.
        Assert.Equal(Time.time + 5, run.Slow, 3);
        Assert.NotEqual(before, blade.transform.rotation);
        Host.Frame(18);
        Assert.False(blade.Triggered);
    }

    [Fact]
    public void SteppingIntoTheDartTriggerFiresTheDartsWhichSlowThePlayer()
    {
        Floor();
        var player = Player(At(0, 0));
        var run = player.GetComponent<RunFunction>();
        var dart = Box("Dart", At(2.4f, 0), new Vector3(0.1f, 0.02f, 0.02f), trigger: true);
        dart.AddComponent<AudioSource>().clip = Clip("whoosh");
        dart.AddComponent<Dart_colision>();
        var darts = Zone("DartTrigger", At(3, 0)).AddComponent<Dart_Activate>();
        darts.Darts = new[] { dart.AddComponent<Dart>() };
        // The dart stays at x 2.4 for 30 frames until the zone at x 3 is entered.
        Host.Frame(30);
        Assert.Equal(At(2.4f, 0), dart.transform.position);
        player.transform.position = At(3, 0);
        Host.Frame(10);
        Assert.True(darts.Darts[0].activated);
        // 10 frames after entry the dart is active but has not slowed the player yet. 30 frames
        // later Slow lies in the future and the whoosh is playing. The dart is gone 40 frames
        // after that.
        Assert.Equal(0, run.Slow);
        Host.Frame(30);
        Assert.True(run.Slow > Time.time);
        Assert.True(dart.GetComponent<AudioSource>().isPlaying);
        Host.Frame(40);
        Assert.True(dart == null);
    }

    [Fact]
    public void TheWallBobsAndCrushesThePlayerInsideWhileItMovesDown()
    {
        // The controller is needed because a crushing kill is reported through its gameOver.
        var save = Controller();
        var player = Player(At(5, 5));
        var wall = Box("TrapWall", At(0, 0), new Vector3(0.8f, 0.5f, 0.8f), trigger: true);
        var bob = wall.AddComponent<TrapWall>();
        wall.AddComponent<TrapWallKill>();
        Host.Frame(60);
        // The wall's height follows a sine with amplitude 0.2 around 0.25.
        Assert.Equal(Mathf.Sin(bob.x) / 5 + 0.25f, wall.transform.position.y);
        player.transform.position = At(0, 0);
        // Frames 61–70 inside the wall, and 30 frames away, leave the game running. Re-entering
        // after frame 100 ends it within 2 frames, so the kill depends on the phase of the bob.
        Host.Frame(10);
        Assert.False(save.gameOver);
        player.transform.position = At(5, 5);
        Host.Frame(30);
        Assert.False(save.gameOver);
        player.transform.position = At(0, 0);
        Host.Frame(2);
        Assert.True(save.gameOver);
    }

    [Fact]
    public void StepsStartTheSprayTheScareSoundAndTheRadioAndTheGoldScareLooksAtThePlayer()
    {
        Floor();
        var player = Player(At(0, 0));
        var spray = Zone("Spray", At(1, 0));
        spray.AddComponent<AudioSource>().clip = Clip("hiss", 3);
        var particles = spray.AddComponent<ParticleSystem>();
        spray.AddComponent<SprayTrap>();
        var sound = Zone("Sound", At(2, 0));
        sound.AddComponent<AudioSource>();
        var scare = sound.AddComponent<SoundScare>();
        scare.sounds = new[] { Clip("scream", 1) };
        var radio = Zone("Radio", At(3, 0));
        radio.AddComponent<AudioSource>().clip = Clip("radio", 30);
        radio.AddComponent<Radio>();
        Host.Frame();
        // One frame in each zone, from x 1 to x 3, starts all three.
        foreach (var x in new[] { 1, 2, 3 }) { player.transform.position = At(x, 0); Host.Frame(); }
        Assert.True(spray.GetComponent<AudioSource>().isPlaying && particles.isPlaying);
        // The scare swaps its AudioSource clip for one of its sounds before playing it.
        Assert.Same(scare.sounds[0], sound.GetComponent<AudioSource>().clip);
        Assert.True(sound.GetComponent<AudioSource>().isPlaying);
        Assert.True(radio.GetComponent<AudioSource>().isPlaying);
        Host.Frame(225);
        // The spray is destroyed within 225 frames, but the sound scare lasts longer: it is gone
        // 50 frames later.
        Assert.True(spray == null);
        Assert.True(sound != null);
        Host.Frame(50);
        Assert.True(sound == null);

        var gold = Host.Make("GoldScare");
        gold.transform.position = At(3, 2);
        var anim = gold.AddComponent<Animation>();
        anim.AddClip("Scare", 1);
        anim.Play();
        var monster = gold.AddComponent<MonsterScareGold>();
        monster.Crash = Clip("crash");
        Host.Frame();
        Assert.Contains(monster.Crash, Host.Heard);
        // From (3, 0.25, 2) it turns toward the player at (3, 0.25, 0), which means facing -z: yaw
        // 180. Its crash is heard on the first frame.
        Assert.Equal(180, gold.transform.eulerAngles.y, 3);
        Host.Frame(45);
        // It is destroyed between 46 and 56 frames after it appears.
        Assert.True(gold != null);
        Host.Frame(10);
        Assert.True(gold == null);
    }
}
