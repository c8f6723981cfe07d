/*
 * Builds a scene's objects when Engine.Load calls Build with its index: the level for 1, a canvas
 * with one Back button wired to a UI script for 2 and 3, and nothing for 0. Make creates each
 * object, which enters the scene as it is constructed, with an optional parent, tag and local
 * position; Box, Player and Menu add colliders and assemble the players and menus. Find searches
 * the whole current scene by name for both the level's wiring and Game's clicks, so the names it
 * looks up must be unique and already built.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build settings' scenes, made as the editor's scene files would make them, with the values
/// their inspectors hold.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Indexed by scene number; Application.LoadLevel with a name looks its index up here through
    /// Engine.Scenes.
    /// </summary>
    public static readonly string[] Names = { "StartMenu", "Level", "StartMenu 1", "StartMenu 2" };

    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    /// <summary>Scene 0 has no script of the project; 2 and 3 are the win screens.</summary>
    public static void Build(int index)
    {
        if (index == 1)
            Level();
        else if (index > 1)
            Menu("Canvas", ("Back", Make("UI", 0, 0).AddComponent<UI>().goBack));
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // Parent comes first so x and y end up local to it; the parent setter keeps the world
        // position, which the next line then overwrites.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static void Box(GameObject go, float width, float height, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    static void Level()
    {
        var camera = Make("Main Camera", 0, 0, tag: "MainCamera");
        // Make always puts z at 0, so the camera's -10 is set afterwards.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 5.4f;
        var follow = camera.AddComponent<CameraBehaviour>();
        // The ground's top is at -5 + 0.5 = -4.5, where the 1-high players placed at y -4 have
        // their bottom edge.
        Box(Make("Ground", 0, -5), 40, 1);
        follow.Player1 = Player("Player One", "Player", -3, true);
        follow.Player2 = Player("Player Two", "Player2", 3, false);
        Box(Make("Altar", 0, -4, tag: "Altar"), 1, 1, true);
        Make("AltarManager", 0, 0).AddComponent<AltarManager>();
        // Six slots, each with exactly one of p1 to p6 set, which is how Game.State numbers them.
        for (int i = 0; i < 6; i++)
        {
            var slot = Make("Altar Slot", 0, 0);
            slot.AddComponent<SpriteRenderer>();
            var element = slot.AddComponent<UIAltarElements>();
            (element.p1, element.p2, element.p3, element.p4, element.p5, element.p6) = (i == 0, i == 1, i == 2, i == 3, i == 4, i == 5);
        }
        for (int i = 0; i < 6; i++)
        {
            // x is -6, -8, -10 for i from 0 to 2 and 6, 8, 10 for i from 3 to 5, so each side gets
            // one curse of each kind, picked by i % 3.
            var respawner = Make("Respawner", (i < 3 ? -1 : 1) * (6 + 2 * (i % 3)), -4.25f).AddComponent<Respawner>();
            respawner.respawnTime = 3;
            var curse = new GameObject("Curse");
            var pickup = curse.AddComponent<CursePickup>();
            (pickup.CurseOne, pickup.CurseTwo, pickup.CurseThree) = (i % 3 == 0, i % 3 == 1, i % 3 == 2);
            Box(curse, 0.5f, 0.5f);
            curse.AddComponent<SpriteRenderer>();
            curse.AddComponent<rotate>();
            // Prefab takes the curse out of the scene along with its behaviours waiting to start,
            // so it never runs itself and only Respawner's clones do.
            respawner.respawnItem = Engine.Prefab(curse);
        }
        var pause = Make("Pause", 0, 0).AddComponent<PauseScript>();
        pause.pauseMenu = Menu("Pause Menu", ("Resume", pause.resume_Game), ("Quit", pause.Quit_From_Pause), ("Main Menu", pause.BacktoMainMenu), ("Reset", pause.reset_Game));
        pause.popupMenu = Menu("Quit Menu", ("Quit Yes", pause.Exit_Game), ("Quit No", pause.No_Press));
        pause.popupMmMenu = Menu("Main Menu Prompt", ("Main Menu Yes", pause.Exit_Mm), ("Main Menu No", pause.No_Press_Mm));
        (pause.Pause_Menu, pause.Quit_Menu, pause.Quit_MM_Menu) = (pause.pauseMenu.gameObject, pause.popupMenu.gameObject, pause.popupMmMenu.gameObject);
        // Hidden in the scene until PauseScript.Start shows them and hides their canvases instead.
        foreach (var menu in new[] { pause.Pause_Menu, pause.Quit_Menu, pause.Quit_MM_Menu })
            menu.SetActive(false);
        (pause.resume, pause.quitFromPause, pause.quitMM, pause.reset) = (Find("Resume").GetComponent<Button>(), Find("Quit").GetComponent<Button>(), Find("Main Menu").GetComponent<Button>(), Find("Reset").GetComponent<Button>());
    }

    static Transform Player(string name, string tag, float x, bool one)
    {
        var player = Make(name, x, -4, tag: tag);
        player.AddComponent<Rigidbody2D>().gravityScale = 2;
        Box(player, 1, 1);
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        var controller = player.AddComponent<PlayerController>();
        (controller.PlayerOne, controller.PlayerTwo) = (one, !one);
        (controller.MovementSpeed, controller.JumpForce, controller.DashDuration) = (5, 500, 0.2f);
        // Local y -0.45 sits just inside the player's 1-high box, whose bottom edge is at -0.5.
        controller.BottomObject = Make("Bottom", 0, -0.45f, player);
        player.AddComponent<ConeOfVision>();
        player.AddComponent<AltarCheck>();
        // At local x -2 the 3-wide trigger spans from 3.5 to 0.5 units to the player's left at
        // scale 1, and as a child it follows the player's scale.
        var cone = Make("Cone", -2, 0, player);
        Box(cone, 3, 1, true);
        cone.AddComponent<torchLight>();
        cone.AddComponent<VisionCurseCheck>();
        return player.transform;
    }

    /// <summary>A canvas with its buttons as children, each wired to its click.</summary>
    static Canvas Menu(string name, params (string name, Action click)[] buttons)
    {
        var canvas = Make(name, 0, 0).AddComponent<Canvas>();
        foreach (var (label, click) in buttons)
            Make(label, 0, 0, canvas.gameObject).AddComponent<Button>().onClick = click;
        return canvas;
    }
}
