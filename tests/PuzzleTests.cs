/*
 * Tests the gold pickup and two rotating puzzles by clicking with ClickAt. ClickAt first turns the
 * player and camera toward a point, then calls Host.Click. Frames are advanced so that turns can
 * finish. Gold rewards are counted with Host.FindAll, and destroyed objects are detected with
 * Unity's overloaded == null.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J9 Gold, J10 Pillar puzzle, J11 Astronomy puzzle.
public class PuzzleTests : Scene
{
    [Fact]
    public void GoldClickedFromWithinHalfAddsItsValueFromFartherStays()
    {
        Floor();
        var save = Controller();
        var player = Player(At(0, 0));
        var gold = Box("Gold", new Vector3(0, 0.05f, 0.6f), new Vector3(0.1f, 0.1f, 0.1f), "InteractiveObject");
        var g = gold.AddComponent<Gold>();
        g.Value = 5;
        g.PickUp = Clip("coin");
        Host.Frame();
        // From the origin the gold is 0.6 away on z, so the click leaves it in place.
        ClickAt(player, gold.transform.position);
        Assert.True(gold != null);
        // Stepping to z 0.2 brings it to 0.4 away, which is close enough: the gold is destroyed,
        // its Value of 5 goes to the controller's Score, and the coin clip is heard.
        player.transform.position = At(0, 0.2f);
        ClickAt(player, gold.transform.position);
        Assert.True(gold == null);
        Assert.Equal(5, save.Score);
        Assert.Contains(g.PickUp, Host.Heard);
    }

    /// <summary>
    /// Makes three small InteractiveObject boxes at x -0.15, 0 and 0.15 (i from -1 to 1), each with
    /// a "turn" AudioSource. The caller's script delegate adds the component under test.
    /// </summary>
    static Transform[] Row(Transform parent, System.Func<GameObject, Component> script)
    {
        return Enumerable.Range(-1, 3).Select(i =>
        {
            var go = Box("Pillar", new Vector3(0.15f * i, 0.1f, 0), new Vector3(0.08f, 0.08f, 0.08f), "InteractiveObject", parent: parent);
            go.AddComponent<AudioSource>().clip = Clip("turn");
            script(go);
            return go.transform;
        }).ToArray();
    }

    [Fact]
    public void PillarsTurnAQuarterWhenClickedAndPayFourGoldOnceWhenAlike()
    {
        Floor();
        var player = Player(At(0, -0.35f));
        var mother = Host.Make("Puzzle").AddComponent<PillarPuzleMotherScript>();
        mother.Treasure = Host.Prefab("Gold").AddComponent<Gold>();
        mother.Children = Row(mother.transform, go => { go.transform.rotation = Quaternion.Euler(270, 0, 0); return go.AddComponent<PilarPuzle>(); });
        Host.Frame();
        var angles = mother.Children.Select(p => p.eulerAngles.y).ToList();
        // After the first frame each pillar's yaw is a multiple of 90; the fixed seed makes those
        // starting angles repeatable.
        Assert.All(angles, a => Assert.Equal(0, a % 90));
        int Golds() => Host.FindAll<Gold>().Count;
        float target = angles[0];
        // Pillar 0 is left 0.01° short of the target, yet four gold are still expected, so the
        // alike check has to accept that small gap.
        mother.Children[0].rotation = Quaternion.Euler(270, target - 0.01f, 0);
        for (int i = 1; i < 3; i++)
            while (mother.Children[i].eulerAngles.y != target)
            {
                Assert.Equal(0, Golds());
                ClickAt(player, mother.Children[i].position);
                // 55 frames let each quarter turn finish before the loop re-checks the yaw; until
                // all three match, no gold exists.
                Host.Frame(55);
            }
        Assert.Equal(4, Golds());
        // The tuple order sorts by x, then z: the four gold sit 0.2 from the centre along ±x and
        // ±z, at y 0.
        Assert.Equal(new[] { (-0.2f, 0f), (0f, -0.2f), (0f, 0.2f), (0.2f, 0f) },
            Host.FindAll<Gold>().Select(g => (g.transform.position.x, g.transform.position.z)).OrderBy(p => p));
        Assert.All(Host.FindAll<Gold>(), g => Assert.Equal(0, g.transform.position.y));
        // Two quick clicks and 150 frames give one quarter turn only. From 0.01° short, it lands
        // exactly on (target + 90) % 360, e.g. 270 becomes 0. The gold count stays at 4, so the
        // reward is paid once.
        ClickAt(player, mother.Children[0].position);
        ClickAt(player, mother.Children[0].position);
        Host.Frame(150);
        Assert.Equal((target + 90) % 360, mother.Children[0].eulerAngles.y);
        Assert.Equal(4, Golds());
    }

    [Fact]
    public void KnobsTurnTheirRingsATenthAndAlikeRingsRaiseTheController()
    {
        Floor();
        var player = Player(At(0, -0.35f));
        var controller = Host.Make("Astronomy");
        controller.AddComponent<AudioSource>().clip = Clip("rise", 5);
        var astro = controller.AddComponent<Astrology_Controller>();
        var rings = Enumerable.Range(0, 3).Select(i => Host.Make("Ring")).ToArray();
        int n = 0;
        // Each knob gets its own ring in order through n, and all three are also raised as
        // TargetsRaise.
        var knobs = Row(null, go => { var k = go.AddComponent<AstronomyKnob>(); k.Target = rings[n++]; k.sound = new[] { Clip("click") }; return k; });
        astro.Targets = rings;
        astro.TargetsRaise = knobs.Select(k => k.gameObject).ToArray();
        Host.Frame();
        // Rings start on multiples of 36°, a tenth of a turn.
        Assert.All(rings, r => Assert.Equal(0, r.transform.eulerAngles.y % 36));
        // From z -0.8 the middle knob is 0.8 away, too far for the click to set rotate.
        player.transform.position = At(0, -0.8f);
        ClickAt(player, knobs[1].position);
        Assert.False(knobs[1].GetComponent<AstronomyKnob>().rotate);
        player.transform.position = At(0, -0.35f);
        float target = rings[0].transform.eulerAngles.y;
        // Ring 1 is set 0.01° off its step; after a click and 80 frames it is on a multiple of 36
        // again.
        rings[1].transform.localRotation = Quaternion.Euler(0, rings[1].transform.eulerAngles.y - 0.01f, 0);
        ClickAt(player, knobs[1].position);
        Host.Frame(80);
        Assert.Equal(0, rings[1].transform.eulerAngles.y % 36);
        for (int i = 1; i < 3; i++)
            while (rings[i].transform.eulerAngles.y != target)
            {
                Assert.Equal(0, controller.transform.position.y);
                ClickAt(player, knobs[i].position);
                Assert.True(knobs[i].GetComponent<AudioSource>().isPlaying);
                Host.Frame(80);
            }
        // 100 frames after the last match, the controller has risen to about 0.07 * 1.6 = 0.112,
        // and knob 0 has sunk to about 0.1 - 0.0272 = 0.0728. Then the controller and every knob
        // script are destroyed.
        Host.Frame(100);
        Assert.Equal(0.07f * 1.6f, controller.transform.position.y, 1);
        Assert.Equal(0.1f - 0.017f * 1.6f, knobs[0].position.y, 2);
        Assert.True(astro == null);
        Assert.All(knobs, k => Assert.True(k.GetComponent<AstronomyKnob>() == null));
    }
}
