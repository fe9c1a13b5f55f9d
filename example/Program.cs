/*
 * Plays Scene1 through Host from a fixed seed, feeding it frames, key taps, mouse clicks and
 * player moves. After each step it prints the screen's text and the exceptions the game's scripts
 * threw since the step before. Main runs the intro, the menu and Levels in order and returns 0,
 * while a background timer exits with code 2 once frames stop advancing. NextLevel has to run
 * before Walk, since it fills the shared maker, size and cells that Walk and Find read; the timer
 * also reads maker. When Levels finds Caught true it returns false, and Main then waits for the
 * game-over reload instead of pressing Esc and Y.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The start: plays Scene1 on the stand-in engine, doing Unity's part and no more, and prints what the screen shows.
public static class Program
{
    public static int Main(string[] args)
    {
        // A first argument that is not a number makes int.Parse throw before anything runs.
        // InitState below restarts UnityEngine.Random from this seed, so a given seed replays the
        // same random sequence.
        int seed = args.Length > 0 ? int.Parse(args[0]) : 2024;
        Host.Reset();
        UnityEngine.Random.InitState(seed);
        Scene1.Build();
        Console.WriteLine($"Scene1, seed {seed}");
        Watch();

        Host.Frame(10);
        Step("1. The intro plays");
        Host.Tap(KeyCode.Space);
        Host.Frame();
        Step("   a key skips it: the menu");

        Button("Start Game");
        Step($"2. Start Game: player {(Scene1.Player.activeInHierarchy ? "on" : "off")}, menu {(Scene1.Menu == null ? "gone" : "still there")}");

        if (Levels())
        {
            Host.Tap(KeyCode.Escape);
            Host.Frame();
            Step("6. Esc");
            Host.Press(KeyCode.Y);
            Host.Frame();
            Host.Release(KeyCode.Y);
            Host.Frame(2);
            Step($"   Y: loaded {string.Join(", ", Host.LoadedLevels)}; the intro plays again");
        }
        else
        {
            for (int i = 0; i < 300 && Host.LoadedLevels.Count == 0; i++) Host.Frame();
            Host.Frame();
            Step($"   game over: a monster caught the player; after 5 s {string.Join(", ", Host.LoadedLevels)} loads again and the intro plays");
        }
        Host.Tap(KeyCode.Space);
        Host.Frame();
        Step("   a key skips it: the menu");
        return 0;
    }

    // Some of the game's loops end only when their scene lets them (LevelMaker2 picking its end piece waits for a
    // piece on the last row that is joined to the start). Where a seed's maze has none, say so and stop.
    static System.Threading.Timer watchdog;

    static void Watch()
    {
        int seen = -1;
        // The static field keeps the timer referenced, so the garbage collector cannot drop it.
        // Each tick comes every 10 s from 10 s on, on a thread-pool thread. The first tick only
        // records FrameCount, since seen starts at -1. A later tick that finds FrameCount
        // unchanged exits, so a stalled frame is reported after 10 to 20 s.
        watchdog = new System.Threading.Timer(_ =>
        {
            if (Host.FrameCount != seen) { seen = Host.FrameCount; return; }
            // Before the first NextLevel, maker is null, so any live LevelMaker2 is used instead;
            // with none, m is null and its values print empty.
            var m = maker ?? Host.FindAll<LevelMaker2>().FirstOrDefault();
            Console.WriteLine($"\nA frame has not ended in 10 s: the level maker (timer {m?.timer}, start chosen {m?.StartCHosen}, end chosen {m?.BotCHosen}) " +
                "waits for an end piece on the last row that is joined to the start, which this seed's maze does not have. Try another seed.");
            Environment.Exit(2);
        }, null, 10000, 10000);
    }

    // Steps 3 to 5; false where a monster caught the player on the way (the game's own rules, as in Unity).
    static bool Levels()
    {
        Host.Frame(30);
        Click(Scene1.TutorialDoor);
        var maze = NextLevel();
        if (maze == null) return false;
        Step($"3. The tutorial's door: level {Scene1.Controller.lvl}, Score {Scene1.Controller.Score}", maze);

        Walk(maze);
        if (Caught) return false;
        Click(Door(false));
        maze = NextLevel();
        if (maze == null) return false;
        Step($"4. The end's door: level {Scene1.Controller.lvl}, Score {Scene1.Controller.Score}", maze);

        Host.Frame(30);
        if (Caught) return false;
        Vector3 left = (Vector3)Scene1.Controller.PlayerPosition[0];
        Click(Door(true));
        Host.Frame(240);
        if (Caught) return false;
        Step($"5. The exit door: level {Scene1.Controller.lvl}, player at {At(Scene1.Player.transform.position)}, left level 1 at {At(left)}");
        return true;
    }

    static bool Caught => Scene1.Controller.gameOver || Host.LoadedLevels.Count > 0;

    static string Where(Exception e)
    {
        // Takes the innermost stack frame whose method belongs to the assembly that defines Piece;
        // an exception with no such frame is put down to the engine.
        var game = new System.Diagnostics.StackTrace(e).GetFrames().Select(f => f.GetMethod())
            .FirstOrDefault(m => m?.DeclaringType?.Assembly == typeof(Piece).Assembly);
        return game == null ? "the engine" : game.DeclaringType.Name + "." + game.Name;
    }

    static string At(Vector3 v) => $"({v.x:0.00}, {v.y:0.00}, {v.z:0.00})";

    static void Step(string what, string maze = null)
    {
        Console.WriteLine();
        Console.WriteLine(what);
        if (maze != null) Console.Write(maze);
        var text = Host.ScreenText().Trim();
        Console.WriteLine("   screen: " + (text.Length == 0 ? "(no text)" : text.Replace("\n", " | ")));
        // Errors are grouped by type and throwing method with a count, and cleared at the end, so
        // each step reports only what was thrown since the previous Step. Setting TRACE to
        // anything prints the first one in full.
        foreach (var e in Host.Errors.GroupBy(e => e.GetType().Name + " in " + Where(e)))
            Console.WriteLine($"   the game's scripts threw (Unity would log it): {e.Key} x{e.Count()}");
        if (Environment.GetEnvironmentVariable("TRACE") != null) foreach (var e in Host.Errors.Take(1)) Console.WriteLine(e);
        Host.Errors.Clear();
    }

    // A GUI button clicked where OnGUI drew it (GUI rects have their origin top-left).
    static void Button(string text)
    {
        var item = Host.Gui.First(g => g.kind == "Button" && g.text == text);
        // GUI y runs down from the top and the mouse's y runs up from the bottom. A button at y
        // 100, height 40, on a 600-high screen is pressed at y 600 - 120 = 480. First throws if no
        // drawn button has this text.
        Host.MouseAt(item.rect.x + item.rect.width / 2, Screen.height - (item.rect.y + item.rect.height / 2));
        Host.MouseDown(); Host.Frame();
        Host.MouseUp(); Host.Frame();
    }

    // The player turns to a door and clicks it.
    static void Click(Entrance door)
    {
        Transform cam = Camera.main.transform, player = Scene1.Player.transform;
        // Aims 0.5 above the door's pivot, the middle of the 1-high collider that Scene1.Door
        // centres at y 0.5. The player only turns about y, while the camera takes the full
        // direction.
        Vector3 d = door.transform.position + new Vector3(0, 0.5f, 0) - cam.position;
        player.rotation = Quaternion.LookRotation(new Vector3(d.x, 0, d.z));
        cam.rotation = Quaternion.LookRotation(d);
        Host.Click();
    }

    static Entrance Door(bool exit)
    {
        Vector3 at = Scene1.Player.transform.position;
        return Host.FindAll<Entrance>().Where(e => e.Exit == exit)
            .OrderBy(e => Vector3.Distance(e.transform.position, at)).First();
    }

    static LevelMaker2 maker;
    static int size;
    static char[,] cells;

    // Runs the door's 4.5 s and the level maker's frames; returns the maze that it laid, one character a cell.
    static string NextLevel()
    {
        int level = Scene1.Controller.lvl;
        // Waits up to 400 frames for the level number to change. The level maker's timer must then
        // pass deletePieces + 5 before the pieces are read, and the watchdog reports a wait that
        // never ends.
        for (int i = 0; i < 400 && Scene1.Controller.lvl == level && !Caught; i++) Host.Frame();
        if (Caught) return null;
        maker = (LevelMaker2)UnityEngine.Object.FindObjectOfType(typeof(LevelMaker2));
        while (maker.timer < maker.deletePieces + 5 && !Caught) Host.Frame();
        if (Caught) return null;
        size = maker.levelSize;
        cells = new char[size, size];
        for (int x = 0; x < size; x++)
            for (int y = 0; y < size; y++)
            {
                // Pieces run column by column: with size 14, cell (2, 3) is pieces[2 * 14 + 3] =
                // pieces[31]. A start piece shows S even if it is also marked as the end or a
                // path.
                Piece p = maker.pieces[x * size + y];
                cells[x, y] = p.isStartPiece ? 'S' : p.isEndPiece ? 'E' : p.isPath ? '.' : '#';
            }
        Host.Frame(30);
        var rows = new List<string>();
        for (int y = size - 1; y >= 0; y--)
            rows.Add("   " + new string(Enumerable.Range(0, size).Select(x => cells[x, y]).ToArray()));
        return string.Join("\n", rows) + "\n";
    }

    // The player walks the maze from the start to the end, cell by cell.
    static void Walk(string maze)
    {
        // Breadth-first search over every cell that is not # from S. from holds each reached
        // cell's predecessor, and the start maps to itself to mark it seen. If E is never reached,
        // from[c] throws KeyNotFoundException when the path is traced back.
        var from = new Dictionary<(int, int), (int, int)>();
        (int, int) start = Find('S'), end = Find('E');
        var queue = new Queue<(int, int)>(new[] { start });
        from[start] = start;
        while (queue.Count > 0)
        {
            var (x, y) = queue.Dequeue();
            foreach (var (nx, ny) in new[] { (x + 1, y), (x - 1, y), (x, y + 1), (x, y - 1) })
                if (nx >= 0 && ny >= 0 && nx < size && ny < size && cells[nx, ny] != '#' && !from.ContainsKey((nx, ny)))
                {
                    from[(nx, ny)] = (x, y);
                    queue.Enqueue((nx, ny));
                }
        }
        var path = new List<(int, int)>();
        for (var c = end; c != start; c = from[c]) path.Add(c);
        path.Reverse();
        foreach (var (x, y) in path)
        {
            // Each cell maps to (x * 0.8, y * 0.8), 0.8 being the width of a piece floor in
            // Scene1, at 0.25 above that floor's top at 0. The start is not in path, so the first
            // move is to its neighbour.
            Scene1.Player.transform.position = new Vector3(x * 0.8f, 0.25f, y * 0.8f);
            Host.Frame(2);
        }
    }

    static (int, int) Find(char c)
    {
        for (int x = 0; x < size; x++)
            for (int y = 0; y < size; y++)
                if (cells[x, y] == c) return (x, y);
        throw new InvalidOperationException("no " + c);
    }
}
