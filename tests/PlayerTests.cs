/*
 * Tests the player's movement effects and the map by driving the shared Host. Each test builds a
 * player with the Scene helpers, then presses keys or sets fields on the player's components. It
 * advances frames with Host.Frame and asserts on motor speeds, enabled camera effects, recorded
 * GUI draws and heard clips. The Scene constructor resets Host and seeds Random with 7 before each
 * test, so every test starts from an empty scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J5 Player, J6 Map.
public class PlayerTests : Scene
{
    [Fact]
    public void ShiftRunsWithMotionBlurUntilTiredThenRecovers()
    {
        var player = Player(At(0, 0));
        var motor = player.GetComponent<CharacterMotor>();
        var run = player.GetComponent<RunFunction>();
        var blur = (MotionBlur)player.GetComponentInChildren(typeof(MotionBlur));
        // One idle frame settles the walking speed: 0.4 both ways.
        Host.Frame();
        Assert.Equal((0.4f, 0.4f), (motor.movement.maxForwardSpeed, motor.movement.maxBackwardsSpeed));
        // Shift together with W is what starts running: forward speed 1.0 and motion blur on.
        Host.Press(KeyCode.LeftShift);
        Host.Press(KeyCode.W);
        Host.Frame();
        Assert.Equal(1.0f, motor.movement.maxForwardSpeed);
        Assert.True(blur.enabled);
        // 490 more frames are still not enough to tire, so the run must last longer than that.
        Host.Frame(490);
        Assert.Equal(1.0f, motor.movement.maxForwardSpeed);
        while (run.TiredTimer < 7) Host.Frame();
        Host.Frame();
        Assert.Equal(0.4f, motor.movement.maxForwardSpeed);
        Assert.False(blur.enabled);
        Host.Release(KeyCode.LeftShift);
        // With Shift released, 50 frames are enough for TiredTimer to fall below 7 again.
        Host.Frame(50);
        Assert.True(run.TiredTimer < 7);
    }

    [Fact]
    public void CrouchingBlinkingAndSlowingChangeSpeedHeightAndOverlay()
    {
        var player = Player(At(0, 0));
        var motor = player.GetComponent<CharacterMotor>();
        var run = player.GetComponent<RunFunction>();
        var controller = player.GetComponent<CharacterController>();
        var overlay = (ScreenOverlay)player.GetComponentInChildren(typeof(ScreenOverlay));
        // Holding RightControl for 100 frames gives crouch speed 0.3 and a controller height
        // between 1.3 and 1.35.
        Host.Press(KeyCode.RightControl);
        Host.Frame(100);
        Assert.Equal(0.3f, motor.movement.maxForwardSpeed);
        Assert.InRange(controller.height, 1.3f, 1.35f);
        Host.Release(KeyCode.RightControl);
        // A trigger zone tagged Crouch at the player's spot forces crouching with no key held, and
        // also lowers the backward speed to 0.3.
        var zone = Box("Crouch", At(0, 0), Vector3.one, "Crouch", trigger: true);
        Host.Frame(2);
        Assert.True(run.crouch);
        Assert.Equal(0.3f, motor.movement.maxBackwardsSpeed);
        // Moving the zone to (5, 0.25, 5) puts the player outside it, so crouch ends and speed is
        // back to 0.4.
        zone.transform.position = At(5, 5);
        Host.Frame(2);
        Assert.False(run.crouch);
        Assert.Equal(0.4f, motor.movement.maxForwardSpeed);

        // Blinked gives a Multiply overlay at about half intensity after 25 frames; clearing it
        // turns the overlay off within 30 frames.
        run.Blinked = true;
        Host.Frame(25);
        Assert.True(overlay.enabled);
        Assert.Equal(ScreenOverlay.OverlayBlendMode.Multiply, overlay.blendMode);
        Assert.InRange(overlay.intensity, 0.45f, 0.55f);
        run.Blinked = false;
        Host.Frame(30);
        Assert.False(overlay.enabled);

        // A slow that lasts until 5 s from now, with MontiSlow 0.5, gives 0.4 / 2 * 0.5 = 0.1 to
        // five decimals. It also gives an Additive overlay, and ouch[0] is heard exactly once.
        run.Slow = Time.time + 5;
        run.MontiSlow = 0.5f;
        Host.Frame(10);
        Assert.Equal(0.4f / 2 * 0.5f, motor.movement.maxForwardSpeed, 5);
        Assert.True(overlay.enabled);
        Assert.Equal(ScreenOverlay.OverlayBlendMode.Additive, overlay.blendMode);
        Assert.Single(Host.Heard, run.ouch[0]);
        // With MontiSlow back at 1, 250 frames are expected to outlast the 5 s slow, leaving speed
        // 0.4 and overlay intensity 0.
        run.MontiSlow = 1;
        Host.Frame(250);
        Assert.Equal(0.4f, motor.movement.maxForwardSpeed);
        Assert.Equal(0, overlay.intensity);
    }

    [Fact]
    public void TheCursorShowsOverAnInteractiveObjectAndTheNearOneWithinHalf()
    {
        var player = Player(At(0, 0));
        var run = player.GetComponent<RunFunction>();
        // The box starts 2 units ahead on z: only the plain cursor, Cursor[0], is drawn.
        var thing = Box("Thing", new Vector3(0, 0.4f, 2), new Vector3(0.2f, 0.2f, 0.2f), "InteractiveObject");
        Host.Frame();
        // Host.Gui records each OnGUI draw in order; only the Box draws carry the cursor textures.
        var cursors = Host.Gui.Where(g => g.kind == "Box").Select(g => g.texture).ToList();
        Assert.Equal(new[] { run.Cursor[0] }, cursors);
        // At z 0.4 the box is nearer than the half unit in the test name, so Cursor[1] is drawn
        // after Cursor[0].
        thing.transform.position = new Vector3(0, 0.4f, 0.4f);
        Host.Frame();
        cursors = Host.Gui.Where(g => g.kind == "Box").Select(g => g.texture).ToList();
        Assert.Equal(new[] { run.Cursor[0], run.Cursor[1] }, cursors);
    }

    /// <summary>
    /// Builds a MapPiece as a child of a parent that sits at x and is turned turn degrees about y.
    /// The tests expect the chosen texture to follow that turn: 90° gives mapTexture[1] and 180°
    /// gives mapTexture[2].
    /// </summary>
    static MapPiece Piece(float x, float turn)
    {
        var parent = Host.Make("Piece");
        parent.transform.position = new Vector3(x, 0, 0);
        parent.transform.rotation = Quaternion.Euler(0, turn, 0);
        var piece = Host.Make("MapPiece", parent.transform).AddComponent<MapPiece>();
        piece.mapTexture = new Texture2D[] { Tex(), Tex(), Tex(), Tex() };
        return piece;
    }

    [Fact]
    public void MapPiecesJoinTheMapAreRevealedNearbyAndDrawnWhileTabIsHeld()
    {
        var player = Player(At(0, 0));
        var map = Host.Make("Map", null, "Map").AddComponent<Map>();
        map.pieces = new MapPiece[8];
        map.d = Tex();
        map.CurrentText = Tex();
        MapPiece near = Piece(0.5f, 90), far = Piece(3, 180);
        var special = Host.Make("Special").AddComponent<SpecialMapPiece>();
        // Pieces are registered only on the 60th frame: pieceN is still 0 after 59 frames and 2
        // after one more.
        Host.Frame(59);
        Assert.Equal(0, map.pieceN);
        Host.Frame();
        Assert.Equal(2, map.pieceN);
        // The near piece (x 0.5) and the special piece are revealed; the far one (x 3) is not yet.
        Assert.True(near.Revelead && special.Revelead);
        Assert.False(far.Revelead);
        Assert.Same(near.mapTexture[1], near.texture);
        Host.Press(KeyCode.Tab);
        Host.Frame();
        // With Tab held, the draws come in this order: map.d, then the revealed piece's texture,
        // then CurrentText; the unrevealed far piece is not drawn.
        Assert.Equal(new Texture[] { map.d, near.texture, map.CurrentText }, Host.Gui.Where(g => g.kind == "DrawTexture").Select(g => g.texture));
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Host.Frame();
        var drawn = Host.Gui.Where(g => g.kind == "DrawTexture").ToList();
        // The last draw is the arrow: a player turned 90° gives -90°, rotated about the centre of
        // its rect, while the first draw stays unrotated.
        GuiItem arrow = drawn.Last();
        Assert.Equal(-90f, arrow.angle);
        Assert.Equal(arrow.rect.x + arrow.rect.width / 2, arrow.pivot.x, 3);
        Assert.Equal(arrow.rect.y + arrow.rect.height / 2, arrow.pivot.y, 3);
        Assert.Equal(0f, drawn[0].angle);
        // Walking to x 3 reveals the far piece with mapTexture[2], which brings the draw count to
        // four.
        player.transform.position = At(3, 0);
        Host.Frame();
        Assert.Same(far.mapTexture[2], far.texture);
        Assert.Equal(4, Host.Gui.Count(g => g.kind == "DrawTexture"));
    }
}
