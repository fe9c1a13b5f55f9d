/*
 * Xunit tests that drive the level flow through helpers inherited from Scene and a simulated Host,
 * stepping frames with Host.Frame and then asserting on game objects, GUI output, sounds and
 * loaded scenes. They cover the maze built by LevelMaker2, doors that lead to the next level,
 * saving and loading through the controller's save and load flags, the fifth and last level, game
 * over, the escape prompt and the ending zone. A test that needs a fresh world part way through
 * calls Host.Reset and rebuilds it, so nothing from the first phase carries over.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J2 Maze generation, J3 Doors and levels, J4 Game over, escape menu, ending.
public class LevelTests : Scene
{
    /// <summary>
    /// Names the side of a piece that an offset from its centre points to: "t" when z is above 0.3,
    /// "b" when z is below -0.3, otherwise "l" when x is below -0.3, and "r" for everything else;
    /// for example (0.4, 0, 0.1) gives "r" and (0, 0, -0.35) gives "b".
    /// </summary>
    static string Side(Vector3 d) => d.z > 0.3f ? "t" : d.z < -0.3f ? "b" : d.x < -0.3f ? "l" : "r";

    [Fact]
    public void ALevelMakerLaysAMazeOfFittingPiecesAndPutsThePlayerAtItsStart()
    {
        Started();
        // The maker is spawned turned 90 degrees about y, yet the piece positions checked below
        // still lie on the unturned 0.8 grid.
        var maker = (LevelMaker2)Object.Instantiate(Scene1.Controller.lvlMaker, Vector3.zero, Quaternion.Euler(0, 90, 0));
        Host.Frame(2);
        // The size is read only after two frames, once the maker has chosen it; any value from 10
        // to 14 passes.
        int size = maker.levelSize;
        Assert.InRange(size, 10, 14);
        while (maker.timer < maker.deletePieces + 5) Host.Frame();
        // The loop above waits until the maker's timer is five past deletePieces. The pieces are
        // copied out here so the array keeps references to check after they are destroyed one
        // frame later.
        var pieces = maker.pieces.ToArray();
        // Pieces are stored x-major: index x * size + y holds the piece at (0.8x, 0, 0.8y), so
        // with size 10 index 23 is x 2, y 3 at (1.6, 0, 2.4).
        for (int x = 0; x < size; x++)
            for (int y = 0; y < size; y++)
                Assert.Equal(new Vector3(0.8f * x, 0, 0.8f * y), pieces[x * size + y].pos);
        Piece start = pieces.Single(p => p.isStartPiece), end = pieces.Single(p => p.isEndPiece);
        // The end piece must lie in the last size entries, the column where x is size - 1, and
        // must be part of the maze.
        Assert.True(System.Array.IndexOf(pieces, end) >= size * size - size && end.isPartOfMaze);
        Host.Frame();
        // Unity objects compare equal to null once destroyed, so this checks that every piece is
        // gone after the extra frame.
        Assert.All(pieces, p => Assert.True(p == null));
        // The player stands 0.5 above the start piece and has not blinked.
        Assert.Equal(start.pos + new Vector3(0, 0.5f, 0), Scene1.Player.transform.position);
        Assert.False(Scene1.Player.GetComponent<RunFunction>().Blinked);
        var doors = Host.FindAll<Entrance>();
        // An exit door sits on the start piece and a non-exit door on the end piece, and every dog
        // is given the same size.
        Assert.Contains(doors, d => d.Exit && d.transform.position == start.pos);
        Assert.Contains(doors, d => !d.Exit && d.transform.position == end.pos);
        Assert.All(Host.FindAll<DogKidRaycastSystem>(), dog => Assert.Equal(size, dog.lvlSize));
        foreach (var p in pieces.Where(p => p.isPath))
        {
            // Each path piece must have exactly one spawned object named Piece… with a SaveSystem
            // at its position.
            var spawned = Host.FindAll<SaveSystem>().Where(s => s.name.StartsWith("Piece") && s.transform.position == p.pos).ToList();
            Assert.Single(spawned);
            string walls = string.Concat(spawned[0].transform.GetComponentsInChildren(typeof(BoxCollider))
                .Where(c => c.tag == "wall").Select(c => Side(c.transform.position - p.pos)).OrderBy(s => s));
            // closed lists the sides that have no touching neighbour in b, l, r, t order, which is
            // already alphabetical, so it can match the sorted wall letters; a piece that touches
            // only its top and left neighbours needs walls "br".
            string closed = (p.bottomTouching ? "" : "b") + (p.leftTouching ? "" : "l") + (p.rightTouching ? "" : "r") + (p.topTouching ? "" : "t");
            Assert.Equal(closed, walls);
        }
        // Second phase on a fresh scene: with every piece except the first taken off the path,
        // FramesEnd must report true and that first piece must become the start.
        Host.Reset();
        Started();
        maker = (LevelMaker2)Object.Instantiate(Scene1.Controller.lvlMaker, Vector3.zero, Quaternion.identity);
        Host.Frame();
        foreach (var p in maker.pieces) p.isPath = p == maker.pieces[0];
        Assert.True(FramesEnd(), "a last row of walls holds the start's pick");
        Assert.True(maker.pieces[0].isStartPiece);
    }

    [Fact]
    public void TheTutorialsDoorOpensTheFirstLevel()
    {
        Started();
        // After 28 frames the tutorial door stands 0.425 along x from TutorialSpot, turned 180
        // degrees about y.
        Host.Frame(28);
        var door = Scene1.TutorialDoor;
        Assert.Equal(Scene1.TutorialSpot.x + 0.1f + 0.325f, door.transform.position.x, 4);
        Assert.Equal(180f, door.transform.eulerAngles.y);
        // Clicking 0.5 above the door's base starts the "Take 001" animation on door.other.
        ClickAt(Scene1.Player, door.transform.position + new Vector3(0, 0.5f, 0));
        Assert.True(door.other.IsPlaying("Take 001"));
        // The player blinks by 150 frames. By 75 frames more, the controller is on level 1 with a
        // score of 10 and the door is switched off.
        Host.Frame(150);
        Assert.True(Scene1.Player.GetComponent<RunFunction>().Blinked);
        Host.Frame(75);
        var save = Scene1.Controller;
        Assert.Equal(1, save.lvl);
        Assert.Equal(10, save.Score);
        Assert.False(door.gameObject.activeInHierarchy);
        // One frame later a LevelMaker2 exists while a loading texture and a tip are drawn. Sixty
        // frames after that the loading screen is gone and the score and an "o" label show.
        Host.Frame();
        Assert.NotNull(Object.FindObjectOfType(typeof(LevelMaker2)));
        Assert.Contains(Host.Gui, g => g.kind == "DrawTexture" && save.loading.Contains(g.texture));
        Assert.Contains("tip", Host.ScreenText().ToLower());
        Host.Frame(60);
        Assert.DoesNotContain(Host.Gui, g => save.loading.Contains(g.texture));
        Assert.Contains("Score:10", Host.ScreenText());
        Assert.Contains(Host.Gui, g => g.text == "o");
        var dogs = Host.FindAll<DogKidRaycastSystem>();
        Assert.NotEmpty(dogs);
        // Raising the save flag switches off every dog that was found before it.
        save.save = true;
        Host.Frame();
        Assert.All(dogs, dog => Assert.False(dog.gameObject.activeInHierarchy));
    }

    [Fact]
    public void ADoorClickedFromTooFarClosesAgain()
    {
        Started();
        Host.Frame(28);
        var door = Scene1.TutorialDoor;
        // Moved 0.4 to the left, the player is too far away and the click does not register; back
        // in place, the same click does.
        Scene1.Player.transform.position += new Vector3(-0.4f, 0, 0);
        ClickAt(Scene1.Player, door.transform.position + new Vector3(0, 0.5f, 0));
        Assert.False(door.Clicked);
        Scene1.Player.transform.position += new Vector3(0.4f, 0, 0);
        ClickAt(Scene1.Player, door.transform.position + new Vector3(0, 0.5f, 0));
        Assert.True(door.Clicked);
        // Walking 0.6 away while the door is clicked makes it drop the click within 230 frames,
        // with no blink and the level still 0.
        Scene1.Player.transform.position += new Vector3(-0.6f, 0, 0);
        Host.Frame(230);
        Assert.False(door.Clicked);
        Assert.False(Scene1.Player.GetComponent<RunFunction>().Blinked);
        Assert.Equal(0, Scene1.Controller.lvl);
    }

    [Fact]
    public void ADoorMarkedStartGameImiStartsTheNextLevelAtOnce()
    {
        Started();
        // With StartGameImi set, two frames are enough to reach level 1 without any click.
        var door = (GameObject)Object.Instantiate(Scene1.Door(false), new Vector3(1, 0, 1), Quaternion.identity);
        door.GetComponent<Entrance>().StartGameImi = true;
        Host.Frame(2);
        Assert.Equal(1, Scene1.Controller.lvl);
    }

    /// <summary>
    /// Builds a named object that carries SaveSystem and runs one frame so that component starts
    /// before the test goes on.
    /// </summary>
    static GameObject Thing(string name)
    {
        var go = Host.Make(name);
        go.AddComponent<SaveSystem>();
        Host.Frame();
        return go;
    }

    [Fact]
    public void SavingAndLoadingSwitchOnOnlyTheLevelsOwnObjectsAndPutThePlayerWhereTheyLeftIt()
    {
        var save = Controller();
        var maker = Host.Prefab("LevelMaker").AddComponent<LevelMaker2>();
        // The maker is disabled so saving and loading run without building a maze.
        maker.enabled = false;
        save.lvlMaker = maker;
        var player = Player(At(0, 0));
        Host.Frame();
        save.load = true;
        Host.Frame();
        Assert.Equal(0, save.lvl);
        // Each object is made while its level is current: tutorial on level 0, one on level 1 and
        // two on level 2. Each save forward adds 10 to the score, which gives (2, 20).
        var tutorial = Thing("tutorial");
        save.save = true;
        Host.Frame();
        var one = Thing("one");
        // Positions are recorded as levels change. Loading back to level 1 puts the player at (1,
        // 1), where they stood when saving from it. Saving forward again returns them to (2, 2),
        // where they stood when loading.
        player.transform.position = At(1, 1);
        Host.Frame();
        save.save = true;
        Host.Frame();
        var two = Thing("two");
        player.transform.position = At(2, 2);
        Host.Frame();
        Assert.Equal((2, 20), (save.lvl, save.Score));
        save.load = true;
        Host.Frame();
        Assert.Equal(1, save.lvl);
        Assert.Equal((false, true, false), (tutorial.active, one.active, two.active));
        Assert.Equal(At(1, 1), player.transform.position);
        // Saving forward into level 2 again leaves the score at 20 and switches on only two.
        save.save = true;
        Host.Frame();
        Assert.Equal((2, 20), (save.lvl, save.Score));
        Assert.Equal((false, false, true), (tutorial.active, one.active, two.active));
        Assert.Equal(At(2, 2), player.transform.position);
        // Two loads from level 2 reach level 0, which shows the tutorial objects again and places
        // the player at TutorialSpot.
        save.load = true; Host.Frame();
        save.load = true; Host.Frame();
        Assert.Equal((true, false, false), (tutorial.active, one.active, two.active));
        Assert.Equal(Scene1.TutorialSpot, player.transform.position);
    }

    [Fact]
    public void LevelFiveIsTheLastLevel()
    {
        var save = Controller();
        var player = Player(At(3, 3));
        save.LastLevel = Host.Prefab("LastLevel");
        Host.Frame();
        // Four remembered positions are pushed and lvl and MaxLvl are set to 4, so that one save
        // reaches level 5.
        for (int i = 0; i < 4; i++) save.PlayerPosition.Push(At(i, i));
        save.lvl = save.MaxLvl = 4;
        save.save = true;
        Host.Frame();
        // Level 5 spawns exactly one LastLevel clone, moves the player to (0, 0.5, 0) and leaves
        // the score at 0.
        Assert.Equal(5, save.lvl);
        Assert.Single(Host.FindAll<Transform>(), t => t.name == "LastLevel(Clone)");
        Assert.Equal(new Vector3(0, 0.5f, 0), player.transform.position);
        Assert.Equal(0, save.Score);
    }

    [Fact]
    public void GameOverPlaysTheKillSoundFadesThePhysicsCameraAndReloadsScene1()
    {
        var save = Controller();
        var player = Player(At(0, 0));
        Host.Frame();
        // killSound picks the clip from KillAudio, here index 2.
        save.killSound = 2;
        save.gameOver = true;
        Host.Frame();
        Assert.Contains(save.KillAudio[2], Host.Heard);
        Assert.False(player.active);
        // Game over enables a Multiply screen overlay on the controller's camera. After 100 frames
        // its intensity is below 0.7 and no scene has loaded yet; Scene1 loads once within 151
        // frames more.
        var overlay = save.cam.GetComponent<ScreenOverlay>();
        Assert.True(overlay.enabled);
        Assert.Equal(ScreenOverlay.OverlayBlendMode.Multiply, overlay.blendMode);
        Host.Frame(100);
        Assert.True(overlay.intensity < 0.7f);
        Assert.Empty(Host.LoadedLevels);
        Host.Frame(151);
        Assert.Equal(new[] { "Scene1" }, Host.LoadedLevels);
    }

    [Fact]
    public void EscapeAsksYesOrNo()
    {
        Controller();
        Player(At(0, 0));
        Host.Frame();
        // Escape shows the "Press Y/N" prompt and N closes it.
        Host.Tap(KeyCode.Escape);
        Host.Frame();
        Assert.Contains("Press Y/N", Host.ScreenText());
        Host.Tap(KeyCode.N);
        Host.Frame();
        Assert.DoesNotContain("Press Y/N", Host.ScreenText());
        // Two Escape taps before a single frame leave the prompt closed.
        Host.Tap(KeyCode.Escape);
        Host.Tap(KeyCode.Escape);
        Host.Frame();
        Assert.DoesNotContain("Press Y/N", Host.ScreenText());
        // Escape followed by Y loads Scene1 with no further Host.Frame call.
        Host.Tap(KeyCode.Escape);
        Host.Tap(KeyCode.Y);
        Assert.Equal(new[] { "Scene1" }, Host.LoadedLevels);
    }

    [Fact]
    public void TheEndingZoneNeedsMaxLevelFiveThenAnyKeyLeaves()
    {
        var save = Controller();
        Player(At(0, 0));
        // A trigger box tagged Ending sits where the player stands.
        Box("Ending", At(0, 0), Vector3.one, "Ending", trigger: true);
        // With MaxLvl at 4 the ending never starts; raising it to 5 starts it within two frames.
        save.MaxLvl = 4;
        Host.Frame(3);
        Assert.False(save.ending);
        save.MaxLvl = 5;
        Host.Frame(2);
        Assert.True(save.ending);
        Assert.Contains("You Have Escaped!", Host.ScreenText());
        Assert.Contains("Score: 0", Host.ScreenText());
        // Space pressed at once does not leave; after 400 frames it loads Scene1.
        Host.Tap(KeyCode.Space);
        Assert.Empty(Host.LoadedLevels);
        Host.Frame(400);
        Host.Tap(KeyCode.Space);
        Assert.Equal(new[] { "Scene1" }, Host.LoadedLevels);
    }
}
