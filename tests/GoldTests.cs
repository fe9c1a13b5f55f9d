using UnityEngine;
using Xunit;

public class GoldTests : Scene
{
    [Fact]
    public void ClickedGoldAddsItsValue()
    {
        Floor();
        var save = Controller();
        var player = Player(At(0, 0));
        var gold = Box("Gold", new Vector3(0, 0.05f, 0.4f), new Vector3(0.1f, 0.1f, 0.1f), "InteractiveObject");
        var g = gold.AddComponent<Gold>();
        g.Value = 5;
        g.PickUp = Clip("coin");
        Host.Frame(2);
        ClickAt(player, gold.transform.position);
        Assert.True(gold == null);
        Assert.Equal(5, save.Score);
        Assert.Contains(g.PickUp, Host.Heard);
    }
}
