/*
 * Tests the scripts that dress rooms on their first frame: random spawns, deletions, texture picks
 * and wall fitting. The spawn tests make many instances and check that counts fall in wide ranges;
 * the fixed seed from Scene keeps these repeatable. Other tests place colliders tagged wall,
 * Pillar or Roof and check where objects end up, or whether they are destroyed, after a set number
 * of frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// J7 Room dressing, J8 Trap room, J15 Wall fitting.
public class RoomTests : Scene
{
    /// <summary>
    /// Each public GameObject field of LoadTraps gets a prefab named after the field, so a spawned
    /// clone is named "&lt;field&gt;(Clone)" and can be counted by name. The three component fields
    /// are filled separately with prefabs named Spray, SoundScare and Gold.
    /// </summary>
    static LoadTraps Dressing()
    {
        var prefab = Host.Prefab("Room");
        var load = prefab.AddComponent<LoadTraps>();
        load.Spray = Host.Prefab("Spray").AddComponent<SprayTrap>();
        load.SoundScare = Host.Prefab("SoundScare").AddComponent<SoundScare>();
        load.Goldie = Host.Prefab("Gold").AddComponent<Gold>();
        foreach (var f in typeof(LoadTraps).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            f.SetValue(load, Host.Prefab(f.Name));
        load.Murals = new[] { Host.Prefab("Mural") };
        return load;
    }

    [Fact]
    public void ARoomSpawnsItsDressingAsChildrenEachByItsChance()
    {
        var prefab = Dressing();
        // 200 rooms, 2 units apart on x, give enough samples for the chance ranges below.
        var rooms = Enumerable.Range(0, 200).Select(i =>
            (LoadTraps)Object.Instantiate(prefab, new Vector3(i * 2, 0, 0), Quaternion.identity)).ToList();
        Host.Frame();
        // GetComponentsInChildren returns the room's own Transform first, so Skip(1) leaves the
        // spawned objects; each one must be a direct child of its room.
        var children = rooms.SelectMany(r => r.transform.GetComponentsInChildren(typeof(Transform)).Skip(1).Select(c => (room: r, child: c.transform))).ToList();
        Assert.All(children, c => Assert.Same(c.room.transform, c.child.parent));
        int Count(string name) => children.Count(c => c.child.name == name + "(Clone)");
        // For example, 25–55 out of 200 rooms means roughly 12–28 % get a spray or a scare sound.
        Assert.InRange(Count("Spray") + Count("SoundScare"), 25, 55);
        Assert.InRange(Count("Gold"), 10, 30);
        // No clone named "Paper(Clone)" is expected at all.
        Assert.Equal(0, Count("Paper"));
        Assert.InRange(Count("torch"), 25, 55);
        Assert.InRange(new[] { "Pillar", "PillarVines", "SkeletonSpike", "SkeletonSpike2", "AstronomyPuzzle", "PillarPuzle" }.Sum(Count), 80, 120);
        Assert.InRange(Count("pot1") + Count("pot3"), 45, 75);
        // At least one pillar-type child is expected to the +x side of its room's centre.
        Assert.Contains(children, c => c.child.name.StartsWith("Pillar") && c.child.position.x > c.room.transform.position.x);
        Assert.InRange(Count("Skeleton"), 40, 80);
        // Gold and objects whose names start with S must lie within 0.2 of the room centre on x
        // and z. Names starting with Skeleton, which include SkeletonSpike, are exempt.
        Assert.All(children.Where(c => c.child.name.StartsWith("Gold") || c.child.name.StartsWith("S")), c =>
        {
            Vector3 d = c.child.position - c.room.transform.position;
            Assert.True(System.Math.Abs(d.x) <= 0.2f && System.Math.Abs(d.z) <= 0.2f || c.child.name.StartsWith("Skeleton"));
        });
        // Murals are placed at height 0.45 (the rooms sit at y 0).
        Assert.All(children.Where(c => c.child.name == "Mural(Clone)"), c => Assert.Equal(0.45f, c.child.position.y, 4));
    }

    [Fact]
    public void AlcovesPotsDeletersWallsAltarsAndWebsDressThemselves()
    {
        var item = Host.Prefab("Item");
        var alcoves = Enumerable.Range(0, 50).Select(i => Host.Make("Alcove").AddComponent<AlcoveTreasure>()).ToList();
        alcoves.ForEach(a => a.Items = new[] { item });
        var spawners = Enumerable.Range(0, 50).Select(i => Host.Make("PotSpawn").AddComponent<PotSpawn>()).ToList();
        spawners.ForEach(p => { p.Prefabs = new[] { item }; p.randomChance = 30; });
        var deleters = Enumerable.Range(0, 50).Select(i => Host.Make("a").AddComponent<a>()).ToList();
        deleters.ForEach(d => d.deleteChance = 60);
        var wall = Host.Make("Wall").AddComponent<RandomTexture>();
        wall.gameObject.AddComponent<Renderer>().materials = new[] { new Material(), new Material(), new Material() };
        wall.Wall = new[] { new Material(), new Material() };
        var altar = Host.Make("Altar").AddComponent<AltarPieceChangeWall>();
        altar.gameObject.AddComponent<Renderer>().materials = new[] { new Material(), new Material() };
        altar.Variation = new Texture[] { Tex(), Tex() };
        var web = Host.Make("Web").AddComponent<Web>();
        web.x = true;
        var strand = Host.Make("Strand", web.transform);
        strand.AddComponent<SphereCollider>();
        web.Targets = new[] { strand };
        Host.Frame();
        // A Transform count of 2 means the alcove itself plus one spawned item. 32–48 of 50
        // alcoves get an item; for pot spawners with randomChance 30, the range is 8–24.
        Assert.InRange(alcoves.Count(a => a.transform.GetComponentsInChildren(typeof(Transform)).Length == 2), 32, 48);
        Assert.InRange(spawners.Count(p => p.transform.GetComponentsInChildren(typeof(Transform)).Length == 2), 8, 24);
        Assert.InRange(deleters.Count(d => d == null), 20, 40);
        var mats = wall.GetComponent<Renderer>().materials;
        Assert.Contains(mats[0], wall.Wall);
        // All three wall materials are replaced by a single entry from Wall.
        Assert.All(mats, m => Assert.Same(mats[0], m));
        Assert.Contains(altar.GetComponent<Renderer>().materials[1].mainTexture, altar.Variation);
        // The strand is placed within ±0.2 on x, at y 0, with a y scale between 0.9 and 2. It is
        // still active after one frame and inactive after 100 more.
        Assert.InRange(strand.transform.position.x, -0.2f, 0.2f);
        Assert.Equal(0, strand.transform.position.y);
        Assert.InRange(strand.transform.localScale.y, 0.9f, 2f);
        Assert.True(strand.active);
        Host.Frame(100);
        Assert.False(strand.active);
    }

    [Fact]
    public void ATrapRoomLaysSevenBySevenBlocksAndCarvesFromTheCentreToTheEdge()
    {
        var room = Host.Make("TrapRoom").AddComponent<TrapRoomLoading>();
        room.piece = Host.Prefab("Block");
        room.LastPath = new int[49];
        room.transform.position = new Vector3(10, 0, 10);
        Host.Frame();
        // The trap room lays a 7 × 7 grid: 49 slots, and index 24 (row 3, column 3) is the centre,
        // left open.
        Assert.Equal(49, room.Objects.length);
        var blocks = Enumerable.Range(0, 49).Select(i => (GameObject)room.Objects[i]).ToList();
        Assert.True(blocks[24] == null);
        Assert.All(blocks.Where(b => b != null), b => Assert.Same(room.transform, b.transform.parent));
        // With the room at (10, 0, 10), block 0 is at (9.2, 0, 6), an offset of (-0.8, 0, -4).
        Assert.Equal(new Vector3(10 - 0.8f, 0, 10 - 4), blocks[0].transform.position);
        // The path exit is on the first row (0–6) or the last row (42–48), and its slot is open.
        Assert.True(room.path <= 6 || room.path >= 42);
        Assert.True(blocks[room.path] == null);
        Assert.InRange(blocks.Count(b => b == null), 3, 48);
        for (int n = 0; n < 8; n++)
        {
            room = Host.Make("TrapRoom").AddComponent<TrapRoomLoading>();
            (room.piece, room.LastPath) = (Host.Prefab("Block"), new int[49]);
            Host.Frame();
            var open = Enumerable.Range(0, 49).Where(i => (GameObject)room.Objects[i] == null).ToList();
            var joined = new List<int> { 24 };
            // Breadth-first fill from the centre across open slots: ±7 is a row step, and ±1
            // counts only within the same row. For example, 20 and 21 are not joined, since 20 / 7
            // = 2 and 21 / 7 = 3. Every open slot must be reached.
            for (int k = 0; k < joined.Count; k++)
                joined.AddRange(open.Where(i => !joined.Contains(i) && (System.Math.Abs(i - joined[k]) == 7 || System.Math.Abs(i - joined[k]) == 1 && i / 7 == joined[k] / 7)));
            Assert.Equal(open.Count, joined.Count);
            Assert.True(room.path <= 6 || room.path >= 42);
        }
    }

    /// <summary>
    /// A thin 0.8 × 1 × 0.05 wall, tagged "wall" unless stated otherwise.
    /// </summary>
    static GameObject Wall(Vector3 at, string tag = "wall") => Box("Wall", at, new Vector3(0.8f, 1, 0.05f), tag);

    [Fact]
    public void VinesAndPotsFitThemselvesToTheWallBehindThem()
    {
        Floor();
        Wall(new Vector3(0, 0.5f, -0.3f));
        var vine = Host.Make("Vine").AddComponent<Vine>();
        vine.isOther = true;
        Wall(new Vector3(2, 0.5f, -0.3f), "Pillar");
        var lost = Host.Make("Vine").AddComponent<Vine>();
        lost.transform.position = new Vector3(2, 0, 0);
        Wall(new Vector3(4, 0.5f, -0.6f));
        var pot = Box("Pot", new Vector3(4, 0, 0), new Vector3(0.1f, 0.1f, 0.1f));
        pot.AddComponent<Rigidbody>();
        pot.AddComponent<Pots>();
        Wall(new Vector3(6, 0.5f, -0.3f), "Roof");
        var stray = Host.Make("Pot");
        stray.transform.position = new Vector3(6, 0, 0);
        stray.AddComponent<BoxCollider>();
        stray.AddComponent<Pots>();
        Host.Frame(2);
        // The pot behind a "wall" at z -0.6 is moved to z -0.45, that is -0.6 + 0.15. The
        // colliderless pot in front of a Roof-tagged wall is destroyed.
        Assert.Equal(new Vector3(4, 0, -0.6f + 0.15f), pot.transform.position);
        Assert.True(stray == null);
        // The vine does not move in the first 2 frames. By frame 52 it sits at -0.325, the wall
        // centre -0.3 minus half its 0.05 thickness. By then its component is gone but the object
        // remains.
        Assert.Equal(Vector3.zero, vine.transform.position);
        Host.Frame(50);
        Assert.Equal(new Vector3(0, 0, -0.325f), vine.transform.position);
        Assert.True(vine == null && vine.gameObject != null);
        // A vine with only a Pillar-tagged wall behind it is destroyed.
        Assert.True(lost == null);
        Host.Frame(30);
        // 30 frames later the pot has dropped its Pots script and its Rigidbody, and its collider
        // has become a trigger.
        Assert.True(pot.GetComponent<Pots>() == null && pot.GetComponent<Rigidbody>() == null);
        Assert.True(pot.GetComponent<BoxCollider>().isTrigger);
    }

    [Fact]
    public void PillarsRemoveWhatTheyTouchAndDebrisSinks()
    {
        Floor();
        var pillar = Box("Pillar", new Vector3(0, 0.5f, 0), new Vector3(0.2f, 1, 0.2f));
        pillar.AddComponent<Rigidbody>();
        pillar.AddComponent<PillarDeleting>();
        // This box overlaps the pillar, since their x spans are -0.1–0.1 and 0–0.2. Being tagged
        // Pillar, it is removed while the pillar itself stays.
        var other = Box("Other", new Vector3(0.1f, 0.5f, 0), new Vector3(0.2f, 1, 0.2f), "Pillar");
        var thick = Box("Thick", new Vector3(3, 0.5f, 0), new Vector3(0.3f, 1, 0.3f));
        thick.AddComponent<Rigidbody>();
        thick.AddComponent<PillarDeletingThickOne>();
        // The thick pillar spans x 2.85–3.15 and this wall spans 3.1–3.3. Touching it removes the
        // thick pillar.
        Box("Wall", new Vector3(3.2f, 0.5f, 0), new Vector3(0.2f, 1, 0.2f), "wall");
        var kept = Box("Thick", new Vector3(6, 0.5f, 0), new Vector3(0.3f, 1, 0.3f));
        kept.AddComponent<Rigidbody>();
        kept.AddComponent<PillarDeletingThickOne>();
        var debris = Host.Make("Debris").AddComponent<Kill>();
        Host.Frame(4);
        Assert.True(other == null);
        Assert.True(pillar != null);
        Assert.True(thick == null);
        // The debris sinks to y -0.04 within 4 frames and is gone by frame 1004.
        Assert.Equal(-0.04f, debris.transform.position.y, 4);
        Host.Frame(30);
        // A thick pillar that touches nothing keeps its object but loses its Rigidbody and script
        // within 30 frames.
        Assert.True(kept != null && kept.GetComponent<Rigidbody>() == null && kept.GetComponent<PillarDeletingThickOne>() == null);
        Host.Frame(970);
        Assert.True(debris == null);
    }
}
