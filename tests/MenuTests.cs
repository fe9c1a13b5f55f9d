/*
 * Xunit tests of the main menu that build Scene1 and press its GUI buttons through Scene's Button
 * helper. They check that the intro holds the menu back until a key is pressed, that Start Game
 * and Skip Tutorial switch the player on and remove the menu, and that the submenus return with
 * Back.
 */
using UnityEngine;
using Xunit;

// J1 Menu and intro.
public class MenuTests : Scene
{
    [Fact]
    public void TheIntroPlaysUntilAKeyThenStartGameSwitchesTheGameOn()
    {
        Scene1.Build();
        // For five frames the intro hides "Start Game" and the player stays inactive.
        Host.Frame(5);
        Assert.DoesNotContain("Start Game", Host.ScreenText());
        Assert.False(Scene1.Player.activeInHierarchy);
        Host.Tap(KeyCode.Space);
        Host.Frame();
        Assert.Contains("Start Game", Host.ScreenText());
        Button("Start Game");
        Assert.True(Scene1.Player.activeInHierarchy);
        Assert.True(Scene1.Controller.gameObject.activeInHierarchy);
        Assert.True(Scene1.Menu == null);
    }

    [Fact]
    public void SkipTutorialPutsThePlayerBelowTheTutorial()
    {
        Scene1.Build();
        Host.Tap(KeyCode.Space);
        Host.Frame();
        Button("Skip Tutorial");
        Assert.True(Scene1.Menu == null);
        // Skip Tutorial places the player at height -1.81854.
        Assert.Equal(-1.81854f, Scene1.Player.transform.position.y);
    }

    [Fact]
    public void OptionsGalleryAndCreditsStepAndComeBack()
    {
        Scene1.Build();
        Host.Tap(KeyCode.Space);
        Host.Frame();
        Button("Options");
        // The X slider spans 0.1 to 2 over its rect; the mouse is held three quarters along it.
        Host.MouseAt(Screen.width * (0.3f + 0.2f * 0.75f), Screen.height * (1 - 0.65f));
        Host.MouseDown(); Host.Frame(); Host.MouseUp(); Host.Frame();
        // Three quarters of the 0.1 to 2 range gives 0.1 + 1.9 * 0.75 = 1.525; Y sensitivity stays
        // 1.
        Assert.Equal(0.1f + 1.9f * 0.75f, PlayerPrefs.GetFloat("MouseSen"), 3);
        Assert.Equal(1f, PlayerPrefs.GetFloat("MouseYSen"));
        Button("Back");
        Button("Gallery");
        // Previous from the first picture goes to index 2, and Next wraps back to 0.
        Button("Previous");
        Assert.Equal(2, Scene1.Menu.Current);
        Button("Next");
        Assert.Equal(0, Scene1.Menu.Current);
        Button("Back");
        Button("Credits");
        float slow = Scene1.Menu.Scroll;
        Host.Frame(10);
        // Ten frames of 0.02 s at 25 lower Scroll by 5; Turbo at 250 lowers it by 50.
        Assert.Equal(slow - 10 * 0.02f * 25, Scene1.Menu.Scroll, 3);
        Button("Turbo");
        slow = Scene1.Menu.Scroll;
        Host.Frame(10);
        Assert.Equal(slow - 10 * 0.02f * 250, Scene1.Menu.Scroll, 3);
        Button("Back");
        Button("Quit");
        Assert.True(Host.QuitRequested);
    }
}
