using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, with the random numbers fixed.
public abstract class Scene
{
    protected Scene()
    {
        // Clears everything before each test, and the fixed seed lets the chance-based ranges come
        // out the same on every run.
        Host.Reset();
        UnityEngine.Random.InitState(7);
    }

    protected static AudioClip Clip(string name, float seconds = 1) => Scene1.Silence(name, seconds);
    protected static Texture2D Tex() => Scene1.Blank();

    // Runs frames on a thread of their own: false if they still run after 5 s, where a loop would hang the test.
    protected static bool FramesEnd(int count = 1)
    {
        // A background thread keeps a hung frame loop from holding the test process open; Join
        // returns false once 5000 ms pass.
        var frames = new System.Threading.Thread(() => Host.Frame(count)) { IsBackground = true };
        frames.Start();
        return frames.Join(5000);
    }

    // A box: solid, or a trigger zone.
    protected static GameObject Box(string name, Vector3 position, Vector3 size, string tag = "Untagged", bool trigger = false, Transform parent = null)
    {
        var go = Host.Make(name, parent, tag);
        go.transform.position = position;
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// The floor's top face is at y = 0, with its centre at -0.05 and a height of 0.1; its 20 by 20
    /// spans -6..14 in both x and z.
    /// </summary>
    protected static GameObject Floor() => Box("Floor", new Vector3(4, -0.05f, 4), new Vector3(20, 0.1f, 20), "Floor");

    // The player as Scene1 has it, without the torch.
    protected static GameObject Player(Vector3 position) => Scene1.MakePlayer(position);

    protected static Vector3 At(float x, float z) => new Vector3(x, 0.25f, z);

    // What the mouse look does: the player turns to the point, the camera pitches to it.
    protected static void Face(GameObject player, Vector3 point)
    {
        Transform cam = Camera.main.transform;
        Vector3 d = point - cam.position;
        // y is zeroed so that the player only turns about the vertical axis.
        player.transform.rotation = Quaternion.LookRotation(new Vector3(d.x, 0, d.z));
        cam.rotation = Quaternion.LookRotation(d);
    }

    protected static void ClickAt(GameObject player, Vector3 point)
    {
        Face(player, point);
        Host.Click();
    }

    // A GUI button clicked where OnGUI drew it (GUI rects have their origin top-left).
    protected static void Button(string text)
    {
        var item = System.Linq.Enumerable.First(Host.Gui, g => g.kind == "Button" && g.text == text);
        // Screen y counts from the bottom, so the GUI rect's centre is flipped.
        Host.MouseAt(item.rect.x + item.rect.width / 2, Screen.height - (item.rect.y + item.rect.height / 2));
        // Press and release fall in separate frames, as a real click would.
        Host.MouseDown(); Host.Frame();
        Host.MouseUp(); Host.Frame();
    }

    // Scene1 with the menu's Start Game taken: the game's objects on.
    protected static void Started()
    {
        Scene1.Build();
        Scene1.Menu.c = true;
        Host.Frame();
    }

    // The game's controller at the origin.
    protected static ValdetecSavingLoadingSystem Controller()
    {
        var go = Host.Make("Controller");
        var save = go.AddComponent<ValdetecSavingLoadingSystem>();
        save.loading = new[] { Tex() };
        save.Tips = new[] { "tip" };
        save.KillAudio = new[] { Clip("dog"), Clip("monte"), Clip("skeleton") };
        var phys = Host.Prefab("PhysCamera");
        phys.AddComponent<ScreenOverlay>();
        save.PhysCamera = phys;
        return save;
    }
}
