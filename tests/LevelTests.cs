/*
 * Plays the level frame by frame through Game.Run lines and asserts on the resulting scene,
 * bodies, menus and static engine state. Each test gets a fresh level from the constructor. The
 * static helpers look up the two players, their bodies and cones, canvases, pickups and the camera
 * by name or component. In a line such as "10 A RightArrow", a count is followed by key names,
 * "click" presses a named button, and Game.Run returns a message for refused input.
 */
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is: one level runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the level through play's own commands, as typed input does.</summary>
public class LevelTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each one starts from a freshly started level.
    /// </summary>
    public LevelTests() => Game.Start();

    /// <summary>
    /// Game.Run's reply string is discarded here; tests that check refusals call Game.Run directly.
    /// </summary>
    static void Run(params string[] lines)
    {
        foreach (var line in lines)
            Game.Run(line);
    }

    static PlayerController One => Scenes.Find("Player One").GetComponent<PlayerController>();
    static PlayerController Two => Scenes.Find("Player Two").GetComponent<PlayerController>();
    static Rigidbody2D Body(PlayerController p) => p.GetComponent<Rigidbody2D>();
    /// <summary>
    /// Reads the x scale of the child named "Cone" under the given player. First throws if the
    /// player has no such child.
    /// </summary>
    static float Cone(PlayerController p) => Engine.Objects.First(o => o.name == "Cone" && o.transform.parent == p.transform).transform.localScale.x;
    /// <summary>
    /// A canvas counts as shown only when its Canvas component is enabled and its object is active
    /// in the hierarchy; either alone is not enough.
    /// </summary>
    static bool Shown(string canvas) => Scenes.Find(canvas).GetComponent<Canvas>().enabled && Scenes.Find(canvas).activeInHierarchy;
    /// <summary>
    /// The pickup is matched by its parent's exact x position. Null means nothing is there now, for
    /// example because it was taken.
    /// </summary>
    static GameObject Pickup(float x) => Engine.Objects.FirstOrDefault(o => o.GetComponent<CursePickup>() != null && o.transform.parent.position.x == x);
    static Transform View => Scenes.Find("Main Camera").transform;

    [Fact]
    public void RunAndTurn()
    {
        Run("10 A RightArrow");
        Assert.Equal(-3.9f, One.transform.position.x, 3);
        Assert.Equal(3.9f, Two.transform.position.x, 3);
        // Facing is read from the sign of the x scale: moving left leaves it positive and moving
        // right leaves it negative.
        Assert.True(One.transform.localScale.x > 0 && Two.transform.localScale.x < 0);
        Run("1 D LeftArrow");
        Assert.Equal(5, Body(One).velocity.x);
        Assert.True(One.transform.localScale.x < 0 && Two.transform.localScale.x > 0);
    }

    [Fact]
    public void JumpTwiceThenLandAndJumpAgain()
    {
        Run("1 Space", "5");
        Assert.True(One.transform.position.y > -3.5f);
        Run("1 Space");
        // The second Space in the air leaves vertical velocity at exactly zero.
        Assert.Equal(0, Body(One).velocity.y);
        Run("3");
        float rising = Body(One).velocity.y;
        Run("1 Space");
        // A third press adds nothing. The only change is one frame of gravity: 9.81 × 2 × 0.02 =
        // 0.3924, using the gravity scale of 2 asserted in the dash test.
        Assert.Equal(rising - 0.3924f, Body(One).velocity.y, 3);
        Run("80");
        Assert.Equal(-4, One.transform.position.y, 2);
        Run("1 Space", "1");
        Assert.True(Body(One).velocity.y > 9);
    }

    [Fact]
    public void DashTriplesSpeedForItsDurationAndDownDashFallsFastUntilLanding()
    {
        // The speed is still 15 after ten frames and drops back to 5 on the eleventh.
        Run("1 D LeftShift", "9");
        Assert.Equal(15, One.MovementSpeed);
        Assert.Equal(15, Body(One).velocity.x);
        Run("1");
        Assert.Equal(5, One.MovementSpeed);
        Run("1 Space", "10", "1 S LeftShift");
        Assert.Equal(20, Body(One).gravityScale);
        Run("40");
        Assert.Equal(-4, One.transform.position.y, 2);
        Assert.Equal(2, Body(One).gravityScale);
    }

    [Fact]
    public void ConeOnTheOthersBackPossessesItUntilTurningRound()
    {
        // Player two turns to face right, then player one walks up behind it, so the cone falls on
        // two's back.
        Run("1 RightArrow", "25 D");
        Assert.Same(Two.gameObject, One.GetComponent<ConeOfVision>().DetectedObject);
        Assert.Equal(Color.green, Two.GetComponent<SpriteRenderer>().color);
        // While two is possessed, player one's Space makes player two jump.
        Run("1 Space", "2");
        Assert.True(Body(Two).velocity.y > 9);
        Run("1 RightAlt", "1 LeftShift");
        Assert.Equal(15, Two.MovementSpeed);
        Run("10");
        Assert.Equal(5, Two.MovementSpeed);
        Run("1 S LeftShift");
        Assert.Equal(20, Body(Two).gravityScale);
        // Once player one turns round, detection ends and two's colour returns to white.
        Run("60", "1 A");
        Assert.False(One.GetComponent<ConeOfVision>().isDetected);
        Assert.Equal(Color.white, Two.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void CursesSlowShrinkAndRespawnButAreNotAppliedWhileCarried()
    {
        Run("30 A");
        // One curse takes the speed from 5 to 3.5, a factor of 0.7.
        Assert.Equal(3.5f, One.MovementSpeed, 3);
        Assert.Null(Pickup(-6));
        Run("30 D", "120");
        Assert.NotNull(Pickup(-6));
        // Walking over the respawned pickup removes it again but leaves the speed at 3.5. The
        // final values come from carrying one of each curse: jump 500 × 0.85 = 425 and a cone of
        // 0.5.
        Run("90 A");
        Assert.Null(Pickup(-6));
        Assert.Equal(3.5f, One.MovementSpeed, 3);
        Assert.Equal(425, One.JumpForce, 3);
        Assert.Equal(0.5f, Cone(One));
        Assert.Equal(new[] { 1, 1, 1 }, One.CurseElements);
    }

    [Fact]
    public void AltarTakesCarriedCursesBackAndShowsTheSlots()
    {
        // Player one jumps over curse one, lands on three and picks two up on the way back.
        Run("14 A", "1 A Space", "50 A", "6 D", "1 D Space");
        Assert.Equal(new[] { 0, 1, 1 }, One.CurseElements);
        Run("100 D");
        Assert.Equal(new[] { 0, 0, 0 }, One.CurseElements);
        Assert.Equal((500f, 1f), (One.JumpForce, Cone(One)));
        Run("30 RightArrow", "80 LeftArrow");
        Assert.Equal(5, Two.MovementSpeed);
        // Each flag array holds one entry per curse slot and records which player's curses the
        // altar holds.
        Assert.Equal(new[] { false, true, true }, AltarManager.instance.playerOneItems);
        Assert.Equal(new[] { true, false, false }, AltarManager.instance.playerTwoItems);
        // Only altar elements whose sprite alpha is above zero count as shown. Each of the three
        // must have exactly one of p2, p3 or p4 set.
        var shown = Engine.Objects.Select(o => o.GetComponent<UIAltarElements>()).Where(e => e != null && e.GetComponent<SpriteRenderer>().color.a > 0);
        Assert.Equal(new[] { (false, true, false, false), (false, false, true, false), (false, false, false, true) }, shown.Select(e => (e.p1, e.p2, e.p3, e.p4)));
    }

    [Fact]
    public void ReturningAllThreeWinsAndBackGoesToTheStartMenu()
    {
        // Pausing and resuming first proves that Escape does not block the run. Player one then
        // collects all three curses and returns them, which loads level 3 with a free, visible
        // cursor.
        Run("1 Escape", "1", "1 Escape", "100 A", "200 D");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal((true, CursorLockMode.None), (Cursor.visible, Cursor.lockState));
        Run("click Back");
        Assert.True(Game.Over);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void PlayerTwoWinsOnTheOtherScreen()
    {
        Run("100 RightArrow", "200 LeftArrow");
        // Scenes.Names maps the loaded level index to its scene name.
        Assert.Equal("StartMenu 1", Scenes.Names[Application.loadedLevel]);
    }

    [Fact]
    public void CameraFollowsUpAndDownAndZoomsOutWhenApart()
    {
        Run("150");
        float low = View.position.y;
        Assert.True(low < -3.5f);
        Run("1 Space", "20");
        Assert.True(View.position.y > low + 0.1f);
        Run("100 A");
        // Moving the players apart pushes the orthographic size above 6. Bringing them back
        // together restores 5.4, while z stays at -10.
        Assert.True(Camera.main.orthographicSize > 6);
        Run("100 D", "150");
        Assert.Equal((5.4f, -10f), (Camera.main.orthographicSize, View.position.z));
        // Zoomed out at the right edge, player one behind player two lifts it with doubled jumps:
        // the view tops 10.8 and snaps to y 0, keeping its x and z.
        Game.Start();
        Run("187 D RightArrow", "40 RightArrow", "35 D", "100", "1 Space RightShift", "3", "1 Space RightShift", "70");
        Assert.Equal((0f, 0f, -10f), (View.position.x, View.position.y, View.position.z));
    }

    [Fact]
    public void PauseMenuStopsTimeAndItsButtonsWork()
    {
        Run("1 Escape", "10 A");
        // While paused, ten frames of A leave player one at its start x of -3.
        Assert.Equal((0f, true, -3f), (Time.timeScale, Shown("Pause Menu"), One.transform.position.x));
        Run("1 Escape");
        Assert.Equal((1f, false, false), (Time.timeScale, Shown("Pause Menu"), Cursor.visible));
        Run("1", "1 Escape", "click Resume");
        Assert.Equal((1f, false), (Time.timeScale, Shown("Pause Menu")));
        Run("1 Escape", "click Quit", "click Quit No");
        Assert.Equal((true, false), (Shown("Pause Menu"), Shown("Quit Menu")));
        Run("click Main Menu", "click Main Menu No");
        Assert.Equal((true, false), (Shown("Pause Menu"), Shown("Main Menu Prompt")));
        Run("click Resume", "20 A", "1 Escape", "click Reset");
        // Reset puts player one back at -3, unpauses and hides the menu.
        Assert.Equal((1f, false, -3f), (Time.timeScale, Shown("Pause Menu"), One.transform.position.x));
        Run("1 Escape", "click Main Menu", "click Main Menu Yes");
        // Leaving by the main menu also restores a time scale of 1.
        Assert.Equal((true, 0, 1f), (Game.Over, Application.loadedLevel, Time.timeScale));
        Game.Start();
        Run("1 Escape", "click Quit", "click Quit Yes");
        Assert.True(Engine.HasQuit && Game.Over);
    }

    [Fact]
    public void PickupsSpinTwoDegreesAFrame()
    {
        Run("10");
        float angle = Pickup(6).transform.localEulerAngles.z;
        Run("5");
        // Five frames add ten degrees to the spin, which is two degrees a frame.
        Assert.Equal(angle + 10, Pickup(6).transform.localEulerAngles.z);
    }

    [Fact]
    public void ReturnedCurseIsNotAppliedAgain()
    {
        // Player one picks up curse one, returns it, waits, then walks back over its spot.
        Run("30 A", "80 D", "100", "60 A");
        Assert.Null(Pickup(-6));
        Assert.Equal(5, One.MovementSpeed);
        Assert.Equal(new[] { 0, 0, 0 }, One.CurseElements);
    }

    [Fact]
    public void EscapeInsideThePauseStateAlwaysResumes()
    {
        // Escape pressed while the main-menu prompt is open resumes play instead of leaving it.
        Run("1 Escape", "click Main Menu", "1 Escape");
        Assert.Equal((1f, false, false), (Time.timeScale, Shown("Pause Menu"), Game.Over));
    }

    [Fact]
    public void QuitNoReopensThePauseMenuOnlyWhenThePromptCameFromIt()
    {
        // Escape closes the quit prompt that the pause menu opened. The later No then has to leave
        // play running with both menus hidden.
        Run("1 Escape", "click Quit", "1", "1 Escape", "click Quit No");
        Assert.Equal((1f, false, false), (Time.timeScale, Shown("Pause Menu"), Shown("Quit Menu")));
    }

    [Fact]
    public void HiddenButtonsUnknownKeysAndOtherLinesAreRefused()
    {
        Assert.StartsWith("can't click", Game.Run("click Quit Yes"));
        Assert.StartsWith("unknown key", Game.Run("3 A Foo"));
        Assert.StartsWith("not a command", Game.Run("jump"));
        Run("1 Escape", "click Quit");
        Assert.StartsWith("can't click", Game.Run("click Quit"));
        // The frame count and position show that the refused lines neither advanced frames nor
        // moved player one.
        Assert.Equal((2, -3f), (Engine.Frame, One.transform.position.x));
    }
}
