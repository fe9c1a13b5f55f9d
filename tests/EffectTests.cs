using System.Linq;
using UnityEngine;
using Xunit;

// J16 Torches and lights, J22 Final scene, J23 Tutorial text and notes, J24 Wall marks, J25 Grid path finding,
// J26 Surface effects.
public class EffectTests : Scene
{
    /// <summary>
    /// Six children named Flame0 to Flame5, in the order the torch fields take them: three normal
    /// flames, then three monster flames.
    /// </summary>
    static GameObject[] Flames(Transform parent) => Enumerable.Range(0, 6).Select(i => Host.Make("Flame" + i, parent)).ToArray();

    [Fact]
    public void ThePlayersTorchFlickersBobsWithFootstepsAndTurnsToMonsterFlamesNearAnEnemy()
    {
        var player = Player(At(0, 0));
        Transform cam = Camera.main.transform;
        var control = Scene1.AddTorch(player);
        var light = control.light;
        var audio = control.audio;
        var f = new[] { control.flame1, control.flame2, control.flame3, control.flameMonster1, control.flameMonster2, control.flameMonster3 };
        // More than 10 distinct intensities over 20 frames shows the light changes on nearly every
        // frame rather than holding steady.
        var intensities = Enumerable.Range(0, 20).Select(i => { Host.Frame(); return light.intensity; }).Distinct().Count();
        Assert.True(intensities > 10);
        // Standing still the camera sits at local height 1; walking must move it off that height.
        Assert.Equal(1f, cam.localPosition.y);
        Host.Press(KeyCode.W);
        Host.Frame(10);
        Assert.Same(control.FootStep[0], audio.clip);
        Assert.True(audio.isPlaying);
        Assert.NotEqual(1f, cam.localPosition.y);
        // The footstep clip follows the held modifier: W alone gives FootStep[0], with LeftShift
        // FootStep[1], with RightControl FootStep[2].
        Host.Press(KeyCode.LeftShift);
        Host.Frame();
        Assert.Same(control.FootStep[1], audio.clip);
        Host.Release(KeyCode.LeftShift);
        Host.Press(KeyCode.RightControl);
        Host.Frame();
        Assert.Same(control.FootStep[2], audio.clip);
        Host.Release(KeyCode.W);
        // Thirty idle frames must let the last footstep end, because releasing W starts no new
        // clip.
        Host.Frame(30);
        Assert.False(audio.isPlaying);
        Host.Press(KeyCode.W);
        Host.Frame();
        // RightControl is still held here, so this is the crouching volume.
        Assert.Equal(0.4f, audio.volume);
        Host.Release(KeyCode.RightControl);
        Host.Release(KeyCode.W);
        Host.Frame(30);
        Assert.True(f[0].active && !f[3].active);
        Quaternion look = cam.localRotation;
        // The enemy is two cells ahead and has a Rigidbody so that the torch's nearness check can
        // find it within two frames.
        var enemy = Box("Enemy", At(0, 2), new Vector3(0.1f, 0.1f, 0.1f), "Enemy");
        enemy.AddComponent<Rigidbody>();
        Host.Frame(2);
        Assert.True(control.MonsterNear);
        Assert.True(!f[0].active && f[3].active);
        Assert.Contains(control.HeartBeat, Host.Heard);
        Assert.NotEqual(look, cam.localRotation);
        // The next heartbeat is 0.3 s plus distance / 2.5 from now; at distance 1 that is 0.7 s
        // ahead. Only two decimals are compared.
        Assert.Equal(Time.time + 0.3f + control.distancePlayer / 2.5f, control.HeartBeatTimer, 2);
    }

    [Fact]
    public void WallTorchesLeaveWithoutAWallAtTheirRightLightWhenClickedAndFlamesStepTheirSheet()
    {
        Floor();
        var player = Player(At(0, -0.3f));
        WallTorchScript Torch(Vector3 at)
        {
            var holder = Box("WallTorch", at, new Vector3(0.1f, 0.1f, 0.1f), "InteractiveObject");
            holder.AddComponent<AudioSource>().clip = Clip("light");
            var script = holder.AddComponent<WallTorchScript>();
            var fire = Host.Make("Fire", holder.transform);
            fire.AddComponent<Light>();
            script.other = fire.AddComponent<WallTorch>();
            var f = Flames(fire.transform);
            (script.other.flame1, script.other.flame2, script.other.flame3, script.other.flameMonster1, script.other.flameMonster2, script.other.flameMonster3) = (f[0], f[1], f[2], f[3], f[4], f[5]);
            return script;
        }
        // The near torch has a wall 0.3 to its right. The far torch's wall stands a full unit
        // away, so after 34 frames only the far one must have removed itself.
        var near = Torch(new Vector3(0, 0.4f, 0));
        Box("Wall", new Vector3(0.3f, 0.5f, 0), new Vector3(0.05f, 1, 0.8f), "wall");
        var far = Torch(new Vector3(3, 0.4f, 0));
        Box("Wall", new Vector3(4, 0.5f, 0), new Vector3(0.05f, 1, 0.8f), "wall");
        var flame = Host.Make("Flame").AddComponent<FlameController>();
        flame.gameObject.AddComponent<Renderer>();
        Host.Frame(34);
        Assert.True(far == null && near != null);
        Assert.Equal(0, near.other.GetComponent<Light>().intensity);
        // After 34 frames the flame sheet has moved 8 columns of 0.07692 and 2 rows of 0.08333.
        Assert.Equal(new Vector2(0.07692f * 8, 0.08333f * 2), flame.renderer.material.mainTextureOffset);
        ClickAt(player, near.transform.position);
        // The click lights the torch and starts its sound at once; the light reaches at least 0.7
        // and the flames appear only on the next frame.
        Assert.True(near.isON && near.GetComponent<AudioSource>().isPlaying);
        Host.Frame();
        Assert.True(near.other.GetComponent<Light>().intensity >= 0.7f);
        Assert.True(near.other.flame1.active);
    }

    [Fact]
    public void TheStaffsLightsFollowTheirLightsColour()
    {
        var player = Player(At(0, 0));
        var staff = Host.Make("StaffLight");
        var light = staff.AddComponent<Light>();
        staff.AddComponent<AudioSource>();
        var flicker = staff.AddComponent<StaffLight>();
        flicker.MainTorch = true;
        flicker.FootStep = new[] { Clip("walk"), Clip("run"), Clip("crouch") };
        var check = staff.AddComponent<StaffColorChecking>();
        check.EyeLight = Host.Make("Eye").AddComponent<Light>();
        check.MAt = Host.Make("Orb");
        check.MAt.AddComponent<Renderer>();
        Host.Press(KeyCode.W);
        // With W and Space held, the staff plays FootStep[2], the same clip as crouching.
        Host.Press(KeyCode.Space);
        Host.Frame(2);
        Assert.Same(flicker.FootStep[2], staff.GetComponent<AudioSource>().clip);
        Assert.Equal(new Color(0.5f, 0.5f, 1), light.color);
        Assert.Equal(light.color, check.EyeLight.color);
        // The eye light and the orb's emission must both copy the staff light's colour, here (0.5,
        // 0.5, 1).
        Assert.Equal(light.color, check.MAt.renderer.material.GetColor("_Emission"));
    }

    [Fact]
    public void ClickingTheStaffPlaysTheFinalScene()
    {
        Controller();
        var player = Player(At(0, 0));
        Transform cam = Camera.main.transform;
        var torch = Host.Make("Torch", cam, "Torch");
        var newTorch = Host.Make("NewTorch", cam, "Torch2");
        var finalCam = Host.Make("FinalCamera");
        finalCam.SetActive(false);
        var staff = Box("Staff", new Vector3(0, 0.3f, 0.7f), new Vector3(0.1f, 0.1f, 0.1f), "InteractiveObject");
        var staffScript = staff.AddComponent<Staff>();
        var scene = Host.Make("FinalScene");
        scene.AddComponent<Animation>().AddClip("Monte_Final", 3);
        scene.AddComponent<AudioSource>().clip = Clip("monte", 3);
        var final = scene.AddComponent<MontiFinalScene>();
        var monte = Host.Prefab("Monte");
        monte.AddComponent<MonteKasuma>();
        final.Montekasuma = monte;
        final.Staff = staff;
        final.GroundTorch = Host.Make("GroundTorch");
        final.GroundTorch.SetActive(false);
        (final.from, final.to, final.CamTarget) = (Host.Make("From").transform, Host.Make("To").transform, finalCam.transform);
        final.to.rotation = Quaternion.Euler(0, 90, 0);
        (staffScript.cameraFinal, staffScript.Monti) = (finalCam, final);
        Host.Frame();
        // Frames after the click: 55 to the switch to the final camera, 20 more for the animation,
        // 30 more for the music, 25 more for the camera turn, and 90 more until Monte is spawned
        // and the player is back, 220 in all.
        ClickAt(player, staff.transform.position);
        Assert.True(player.GetComponent<RunFunction>().Blinked);
        Host.Frame(55);
        Assert.False(player.active);
        Assert.True(finalCam.active && final.start);
        Assert.True(staffScript == null);
        Host.Frame(20);
        Assert.True(scene.GetComponent<Animation>().isPlaying);
        Host.Frame(30);
        Assert.True(scene.GetComponent<AudioSource>().isPlaying);
        Host.Frame(25);
        Assert.NotEqual(Quaternion.identity, finalCam.transform.rotation);
        Host.Frame(90);
        var spawned = Host.FindAll<MonteKasuma>().Single();
        Assert.Equal(-2, spawned.transform.position.y);
        // At the end the hand torch is swapped for NewTorch, the ground torch is lit, and control
        // goes back to the player.
        Assert.True(!torch.active && newTorch.active && final.GroundTorch.active && player.active && !finalCam.active);
        Assert.Equal(-0.7117324f, newTorch.transform.localPosition.y);
        Assert.False(player.GetComponent<RunFunction>().Blinked);
        Assert.True(scene == null && staff == null);
    }

    [Fact]
    public void ATutorialZoneShowsItsTextFadingAndGoes()
    {
        Player(At(0, 0));
        var label = Host.Make("Label").AddComponent<GUIText>();
        label.gameObject.SetActive(false);
        var zone = Box("Tutorial", At(1, 0), Vector3.one, trigger: true).AddComponent<TutorialText>();
        zone.Text = "Press W to walk";
        zone.Target = label;
        Host.Frame();
        // The text shows only once the player stands inside the trigger at At(1, 0).
        Assert.DoesNotContain("Press W", Host.ScreenText());
        GameObject.FindWithTag("Player").transform.position = At(1, 0);
        Host.Frame();
        Assert.Contains("Press W to walk", Host.ScreenText());
        Host.Frame(45);
        // Alpha is still 0.9 to 1 after 45 frames; the zone is gone 100 frames after entry.
        Assert.InRange(label.material.color.a, 0.9f, 1f);
        Host.Frame(55);
        Assert.True(zone == null);
    }

    [Fact]
    public void ANoteReadOutIsMarkedAndRemovedOneClosedEarlierStays()
    {
        var player = Player(At(0, 0));
        var note = Box("Note", new Vector3(0, 0.3f, 0.4f), new Vector3(0.1f, 0.02f, 0.1f), "InteractiveObject");
        note.AddComponent<Renderer>();
        note.AddComponent<AudioSource>();
        var book = note.AddComponent<BookScript>();
        book.IsTut = true;
        book.TextG = new[] { "Dear diary" };
        book.Sounds = new[] { Clip("reading", 1) };
        Host.Frame(3);
        // A tutorial note glows by itself: its emission has moved off white within 3 frames.
        Assert.NotEqual(Color.white, note.renderer.material.GetColor("_Emission"));
        ClickAt(player, note.transform.position);
        Assert.Contains("Dear diary", Host.ScreenText());
        Assert.True(note.GetComponent<AudioSource>().isPlaying);
        // Leaving with W before the reading ends hides the text but keeps the note, and
        // PlayerPrefs "0" stays 0.
        Host.Tap(KeyCode.W);
        Host.Frame();
        Assert.DoesNotContain("Dear diary", Host.ScreenText());
        Assert.True(note != null);
        Assert.Equal(0, PlayerPrefs.GetInt("0"));
        ClickAt(player, note.transform.position);
        // Sixty frames let the 1-second reading clip finish, so Listened is set and Escape then
        // writes 1 and removes the note.
        Host.Frame(60);
        Assert.True(book.Listened);
        Host.Tap(KeyCode.Escape);
        Assert.Equal(1, PlayerPrefs.GetInt("0"));
        Assert.True(note == null);
    }

    [Fact]
    public void QERMarkTheWallAheadAtMostOnceASecond()
    {
        var marker = Host.Make("Marker").AddComponent<Decals>();
        (marker.Arrow1, marker.Arrow2, marker.ExclMark) = (new Material(), new Material(), new Material());
        var wall = Box("Wall", new Vector3(0, 0, 0.25f), new Vector3(0.8f, 1, 0.05f), "wall");
        wall.AddComponent<Renderer>().materials = new[] { new Material(), new Material(), new Material() };
        var pillar = Box("Pillar", new Vector3(3, 0, 0.25f), new Vector3(0.8f, 1, 0.05f), "Pillar");
        pillar.AddComponent<Renderer>().materials = new[] { new Material(), new Material(), new Material() };
        Host.Press(KeyCode.Q);
        Host.Frame();
        Assert.Same(marker.Arrow1, wall.renderer.materials[2]);
        Host.Release(KeyCode.Q);
        Host.Press(KeyCode.E);
        // E is held from here. At the stub's default 0.02 s per frame, 40 frames is still under
        // the one-second wait after Q, and 52 frames is past it.
        Host.Frame(40);
        Assert.Same(marker.Arrow1, wall.renderer.materials[2]);
        Host.Frame(12);
        Assert.Same(marker.Arrow2, wall.renderer.materials[2]);
        Host.Release(KeyCode.E);
        marker.transform.position = new Vector3(3, 0, 0);
        Host.Press(KeyCode.R);
        Host.Frame(60);
        // Things tagged Pillar take no mark, even with R held for 60 frames.
        Assert.DoesNotContain(marker.ExclMark, pillar.renderer.materials);
        marker.transform.position = new Vector3(0, 0, -0.2f);
        Host.Frame(2);
        Assert.Same(marker.Arrow2, wall.renderer.materials[2]);
    }

    [Fact]
    public void AFinderNumbersWalkableCellsOutwardAndLaysWaypointsBackFromItsTarget()
    {
        var grid = Controller().gameObject.AddComponent<GridPath>();
        grid.sizeOfGrid = 6;
        // Cells are numbered i * 6 + j. Column i = 2 has a tile only at j = 5, so the only way
        // across is along the far edge.
        for (int i = 0; i < 6; i++)
            for (int j = 0; j < 6; j++)
                if (i != 2 || j == 5) Box("Tile", new Vector3(i * 0.8f, -0.05f, j * 0.8f), new Vector3(0.6f, 0.1f, 0.6f), "Floor");
        var finder = Host.Make("Finder").AddComponent<GridPathFind>();
        finder.transform.position = new Vector3(0.8f, 0, 0.1f);
        finder.TargetPos = Host.Make("Target").transform;
        finder.TargetPos.position = new Vector3(5 * 0.8f + 0.1f, 0, 0.1f);
        Assert.True(FramesEnd(), "the finder's frame never ends");
        Assert.Equal(36, grid.Grid.length);
        Assert.Equal(new Vector3(-1, -1, -1), grid.Grid[2 * 6 + 1]);
        // The start cell (1,0) is index 6 and the target (5,0) is index 30. Going up to (1,5),
        // across to (3,5) and down to (5,0) takes 5 + 2 + 7 = 14 steps.
        Assert.Equal(14, finder.PathWay[finder.TargetNode]);
        Assert.Equal(0, finder.PathWay[6]);
        Assert.Equal(1, finder.PathWay[0]);
        // Missing tiles in column 2 (indices 12 to 16) are never numbered.
        Assert.All(Enumerable.Range(0, 5), j => Assert.Null(finder.PathWay[2 * 6 + j]));
        while (!finder.Done && Host.FrameCount < 40) Host.Frame();
        Assert.True(finder.Done);
        Assert.Equal(14, finder.Waypoints.length);
        // Waypoints are laid back from the target, so the first is the centre of cell (5,0).
        Assert.Equal(new Vector3(5 * 0.8f, 0, 0), finder.Waypoints[0]);
        var lost = Host.Make("Finder").AddComponent<GridPathFind>();
        lost.TargetPos = Host.Make("Target").transform;
        lost.TargetPos.position = new Vector3(20, 0, 20);
        // An unreachable target must neither hang the frame nor finish the path.
        Assert.True(FramesEnd(2), "an unreachable target holds the frame");
        Assert.False(lost.Done);
    }

    [Fact]
    public void SurfacesScrollFadeAndBreathe()
    {
        GameObject Surface(string name) { var go = Host.Make(name); go.AddComponent<Renderer>(); return go; }
        var shaft = Surface("Shaft").AddComponent<LighShaft>();
        var orb = Surface("Orb").AddComponent<OffsetOrbTexture>();
        var gem = Surface("Gem").AddComponent<GemStuff>();
        var terrain = Host.Make("Terrain").AddComponent<TerrainController>();
        terrain.gameObject.AddComponent<MeshFilter>();
        terrain.newVertices = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 0), new Vector3(1, 0, 1) };
        terrain.newUV = new Vector2[4];
        terrain.newTriangles = new[] { 0, 1, 2, 2, 1, 3 };
        var speed = Host.Make("Animated").AddComponent<ControllANimationSPeed>();
        var anim = speed.gameObject.AddComponent<Animation>();
        anim.AddClip("Idle", 1);
        anim.AddClip("Walk", 1);
        speed.animationSpeed = 2;
        Host.Frame(10);
        // Vertex 3 at (1,0,1) rises with sin(time); each surface scrolls at its own rate per
        // second: 0.05, 0.5 and 0.25.
        Assert.Equal(Mathf.Sin(Time.time), terrain.GetComponent<MeshFilter>().mesh.vertices[3].y, 5);
        Assert.Equal(0.05f * Time.time, shaft.renderer.material.mainTextureOffset.x, 4);
        Assert.Equal(0.5f * Time.time, orb.renderer.material.mainTextureOffset.x, 4);
        Assert.Equal(0.25f * Time.time, gem.renderer.material.GetTextureOffset("_BumpMap").x, 4);
        Assert.True(anim["Idle"].speed == 2 && anim["Walk"].speed == 2);
        Color first = gem.color1;
        Host.Frame(45);
        // After 45 frames the gem's colour has reached color1, and a new color1 has been picked.
        Assert.True(first == gem.color);
        Assert.NotEqual(first, gem.color1);
    }
}
