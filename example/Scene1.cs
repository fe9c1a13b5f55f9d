/*
 * Assembles the whole playable scene in code: the player with camera, image effects and torch, and
 * the save controller with its level-maker, last-level and camera prefabs. It also builds the
 * tutorial room and door, the intro movie and the menu. Build registers itself in Host.Scenes
 * under "Scene1", so a load of that scene runs Build again and replaces the static handles Program
 * reads. The prefab helpers give maze pieces, doors and the dog their colliders and tags such as
 * Floor, wall, Ending and Enemy. Openings sets which walls each maze piece gets.
 */
using UnityEngine;

// The game's one scene, Scene1, built in code as Unity's scene file would hold it, from the game's own classes
// and blank placeholder art: blank textures, silent clips with a length, empty prefabs where models would be.
public static class Scene1
{
    /// <summary>
    /// Set by each Build; Program reads them after Build returns.
    /// </summary>
    public static StartGame Menu;
    public static GameObject Player;
    public static ValdetecSavingLoadingSystem Controller;
    public static Entrance TutorialDoor;

    // Where the tutorial puts the player (ValdetecSavingLoadingSystem.Load uses the same spot).
    public static readonly Vector3 TutorialSpot = new Vector3(3.07621f, -1.68476f, 0.1327702f);

    public static Texture2D Blank() => new Texture2D(4, 4);
    /// <summary>
    /// One channel at 1000 samples a second, so the length in samples is seconds * 1000 cut to a
    /// whole number: 0.1 s gives 100 samples.
    /// </summary>
    public static AudioClip Silence(string name, float seconds = 1) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

    /// <summary>
    /// A child at a local position with a box collider of the given size; its tag defaults to
    /// Untagged.
    /// </summary>
    static GameObject Box(string name, Transform parent, Vector3 local, Vector3 size, string tag = "Untagged")
    {
        var go = Host.Make(name, parent, tag);
        go.transform.localPosition = local;
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    public static void Build()
    {
        // Registered by name, so a later load of Scene1 can call Build again.
        Host.Scenes["Scene1"] = Build;
        var player = MakePlayer(TutorialSpot);
        AddTorch(player);
        var controller = MakeController();
        var tutorial = Host.Make("Tutorial");
        // The floor's centre is 0.3 below the spot and it is 0.1 thick, so its top is 0.25 below
        // the spot, the player's height above a floor.
        Box("TutorialFloor", tutorial.transform, TutorialSpot + new Vector3(0, -0.3f, 0), new Vector3(3, 0.1f, 3), "Floor");
        Vector3 doorAt = TutorialSpot + new Vector3(0.1f, -0.25f, 0);
        // The door sits 0.1 along +x at floor level, with the wall 0.4 beyond it, 0.05 thick in x
        // and 0.8 across in z.
        Box("TutorialWall", tutorial.transform, doorAt + new Vector3(0.4f, 0.5f, 0), new Vector3(0.05f, 1, 0.8f), "wall");
        var door = (GameObject)Object.Instantiate(Door(false), doorAt, Quaternion.identity);
        // TutorialDoor is the Entrance of the placed copy, not of the prefab.
        TutorialDoor = (Entrance)door.GetComponent(typeof(Entrance));

        var movie = Host.Make("Movie");
        movie.AddComponent<AudioSource>();
        var film = movie.AddComponent<Movie>();
        film.movieFile = new MovieTexture { duration = 30 };
        var menu = Host.Make("Menu");
        menu.AddComponent<AudioSource>().clip = Silence("menu music", 60);
        Menu = menu.AddComponent<StartGame>();
        Menu.Movie = film;
        Menu.Texts = new[] { Blank(), Blank(), Blank(), Blank() };
        Menu.Art = new[] { Blank(), Blank(), Blank() };
        Menu.Credits = "Credits";
        Menu.Click = Silence("click", 0.1f);
        Menu.customGuiStyle = new GUIStyle();
        // The menu is handed the player, the controller, the tutorial room and the door.
        Menu.Objects = new[] { player, controller.gameObject, tutorial, door };
        Player = player;
        Controller = controller;
    }

    // The player, standing 0.25 above the floor, with its camera at eye height.
    public static GameObject MakePlayer(Vector3 at)
    {
        var player = Host.Make("Player", null, "Player");
        player.transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
        player.transform.position = at;
        player.AddComponent<CharacterController>().height = 3.01f;
        player.AddComponent<CharacterMotor>();
        player.AddComponent<AudioSource>();
        var run = player.AddComponent<RunFunction>();
        run.Cursor = new Texture[] { Blank(), Blank() };
        run.blink = Blank();
        run.bloodSplater = Blank();
        run.ouch = new[] { Silence("ouch") };
        var cam = Host.Make("Camera", player.transform, "MainCamera");
        cam.transform.localPosition = new Vector3(0, 1, 0);
        cam.AddComponent<Camera>();
        // ScreenOverlay and MotionBlur start disabled; the grayscale and colour-curve effects stay
        // enabled.
        cam.AddComponent<ScreenOverlay>().enabled = false;
        cam.AddComponent<MotionBlur>().enabled = false;
        cam.AddComponent<GrayscaleEffect>();
        cam.AddComponent<ColorCorrectionCurves>();
        return player;
    }

    public static LightControl AddTorch(GameObject player)
    {
        // Parented to the player's camera, so it follows where the camera looks. The reach radius
        // below is set in the player's local units: 2.5 / 0.15 ≈ 16.67, which the player's 0.15
        // scale brings back to 2.5.
        var torch = Host.Make("Torch", player.GetComponentInChildren(typeof(Camera)).transform, "Torch");
        torch.transform.localPosition = new Vector3(0.3f, -0.2f, 0.5f);
        // Its reach for enemies: 2.5 in the world, where the heartbeat fades out.
        var reach = torch.AddComponent<SphereCollider>();
        (reach.radius, reach.isTrigger) = (2.5f / player.transform.localScale.x, true);
        torch.AddComponent<Light>();
        torch.AddComponent<AudioSource>();
        var light = torch.AddComponent<LightControl>();
        light.MainTorch = true;
        // Six empty child objects fill the flame slots.
        light.flame1 = Host.Make("Flame1", torch.transform);
        light.flame2 = Host.Make("Flame2", torch.transform);
        light.flame3 = Host.Make("Flame3", torch.transform);
        light.flameMonster1 = Host.Make("MonsterFlame1", torch.transform);
        light.flameMonster2 = Host.Make("MonsterFlame2", torch.transform);
        light.flameMonster3 = Host.Make("MonsterFlame3", torch.transform);
        light.HeartBeat = Silence("heart beat", 0.3f);
        // Clip order is walk, run, crouch.
        light.FootStep = new[] { Silence("walk"), Silence("run"), Silence("crouch") };
        return light;
    }

    static ValdetecSavingLoadingSystem MakeController()
    {
        var go = Host.Make("Controller");
        var save = go.AddComponent<ValdetecSavingLoadingSystem>();
        // GridPath shares the controller's object, with a grid size of 14.
        go.AddComponent<GridPath>().sizeOfGrid = 14;
        save.lvlMaker = LevelMakerPrefab();
        var last = Host.Prefab("LastLevel");
        Box("Floor", last.transform, new Vector3(0, -0.05f, 0), new Vector3(4, 0.1f, 4), "Floor");
        // The Ending box is a trigger 1 unit along +z and half a unit up on the last level's 4 by
        // 4 floor.
        Box("Ending", last.transform, new Vector3(0, 0.5f, 1), new Vector3(1, 1, 1), "Ending").GetComponent<BoxCollider>().isTrigger = true;
        save.LastLevel = last;
        var phys = Host.Prefab("PhysCamera");
        phys.AddComponent<Camera>();
        // This ScreenOverlay stays enabled, unlike the one on the player's camera.
        phys.AddComponent<ScreenOverlay>();
        save.PhysCamera = phys;
        save.loading = new[] { Blank(), Blank(), Blank() };
        save.Tips = new[] { "Tip: hold Tab to see the map.", "Tip: crouch with Right Ctrl.", "Tip: mark walls with Q, E and R." };
        save.black = Blank();
        save.WhiteScreen = Blank();
        // Clip order is dog, monte, skeleton.
        save.KillAudio = new[] { Silence("dog kill"), Silence("monte kill"), Silence("skeleton kill") };
        save.customGuiStyle = new GUIStyle();
        return save;
    }

    // Walls of a piece prefab at rotation 0, by the sides it is open to (top +z, bottom -z, left -x, right +x).
    static readonly string[] Openings =
    {
        "tb", "tlr", "tblr", "t", "tr", "tb", "tblr", "t", "tlr", "t", "tb", "tb", "tb", "tr", "t", "tb", "t", "tb"
    };

    static LevelMaker2 LevelMakerPrefab()
    {
        var go = Host.Prefab("LevelMaker");
        var maker = go.AddComponent<LevelMaker2>();
        var basic = Host.Prefab("BasicPiece");
        basic.AddComponent<Renderer>();
        maker.basicPiece = basic.AddComponent<Piece>();
        var pieces = new GameObject[Openings.Length];
        // One prefab per Openings entry, in the same index order, so Pieces[i] has the walls that
        // Openings[i] leaves.
        for (int i = 0; i < pieces.Length; i++) pieces[i] = PiecePrefab(i, Openings[i]);
        maker.basicPiece.Pieces = pieces;
        var map = Host.Prefab("Map", "Map");
        map.AddComponent<SaveSystem>();
        var m = map.AddComponent<Map>();
        // 256 slots, every one null at first.
        m.pieces = new MapPiece[256];
        m.d = Blank();
        m.CurrentText = Blank();
        maker.map = m;
        maker.entrance = Door(false);
        maker.exit = Door(true);
        maker.dogKid = Dog();
        return maker;
    }

    static GameObject PiecePrefab(int index, string open)
    {
        var piece = Host.Prefab("Piece" + index);
        piece.AddComponent<SaveSystem>();
        Box("Floor", piece.transform, new Vector3(0, -0.05f, 0), new Vector3(0.8f, 0.1f, 0.8f), "Floor");
        // Each side missing from the open string gets a 1-high wall on that edge of the 0.8 floor:
        // "tr" leaves walls at -z and -x, and "tblr" leaves none.
        if (!open.Contains("t")) Box("Wall", piece.transform, new Vector3(0, 0.5f, 0.4f), new Vector3(0.8f, 1, 0.05f), "wall");
        if (!open.Contains("b")) Box("Wall", piece.transform, new Vector3(0, 0.5f, -0.4f), new Vector3(0.8f, 1, 0.05f), "wall");
        if (!open.Contains("l")) Box("Wall", piece.transform, new Vector3(-0.4f, 0.5f, 0), new Vector3(0.05f, 1, 0.8f), "wall");
        if (!open.Contains("r")) Box("Wall", piece.transform, new Vector3(0.4f, 0.5f, 0), new Vector3(0.05f, 1, 0.8f), "wall");
        var mark = Host.Make("MapPiece", piece.transform).AddComponent<MapPiece>();
        mark.mapTexture = new[] { Blank(), Blank(), Blank(), Blank() };
        return piece;
    }

    public static GameObject Door(bool exit)
    {
        // The collider is 1 high with its centre 0.5 up, so it stands on the door's pivot; it is
        // 0.6 wide in z and 0.1 thick in x.
        var door = Host.Prefab(exit ? "ExitDoor" : "EntranceDoor", "InteractiveObject");
        var box = door.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 0.5f, 0);
        box.size = new Vector3(0.1f, 1, 0.6f);
        var anim = door.AddComponent<Animation>();
        // The opening clip, "Take 001", and the door sound are both 2 s long.
        anim.AddClip("Take 001", 2);
        door.AddComponent<AudioSource>().clip = Silence("door", 2);
        door.AddComponent<SaveSystem>();
        var entrance = door.AddComponent<Entrance>();
        entrance.Exit = exit;
        // other is the door's own Animation.
        entrance.other = anim;
        return door;
    }

    public static GameObject Dog()
    {
        // The AI's graphics, with walk and crouch clips, and its eyes are child objects.
        var dog = Host.Prefab("Dog", "Enemy");
        dog.AddComponent<SphereCollider>().radius = 0.1f;
        dog.AddComponent<Rigidbody>();
        dog.AddComponent<AudioSource>();
        dog.AddComponent<SaveSystem>();
        var ai = dog.AddComponent<DogKidRaycastSystem>();
        ai.Roar = new[] { Silence("roar", 2) };
        ai.Movespeed = 0.3f;
        var graphics = Host.Make("Graphics", dog.transform);
        var anim = graphics.AddComponent<Animation>();
        anim.AddClip("Dog_walk", 1);
        anim.AddClip("Dog_Crouch", 1);
        ai.graphics = graphics.transform;
        var eyes = Host.Make("Eyes", dog.transform);
        // The eyes point their parent field back at the dog's transform.
        eyes.AddComponent<DogRaycastCheckPlayer>().parent = dog.transform;
        return dog;
    }
}
