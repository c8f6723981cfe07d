/*
 * Drives the game from typed commands. Start fills the engine's settings (scene names, the
 * scene-building callback and each axis's keys) and then boots a scene, so it must run before Run.
 * Run either clicks a named button, which fires its action and then steps one frame with no keys
 * held, or steps a count of frames holding the same keys in each one, stopping early once Over is
 * true. Both paths end in State, which walks Engine.Objects once and reports players, the altar,
 * pickups, the camera and canvases as text.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the input settings, held keys and clicks from typed commands, frames, and the
/// state a player would see.
/// </summary>
public static class Game
{
    /// <summary>Loading scene 0 or quitting ends the run.</summary>
    public static bool Over => Engine.HasQuit || Application.loadedLevel == 0;

    public static void Start()
    {
        Engine.Scenes = Scenes.Names;
        Engine.Build = Scenes.Build;
        // Each axis is (negative, positive): GetAxis gives +1 for the positive key, -1 for the
        // negative and 0 for both or neither; Cancel has no negative key, so only Escape makes
        // GetButtonDown true.
        Engine.Axes = new()
        {
            ["Horizontal"] = (KeyCode.A, KeyCode.D),
            ["Vertical"] = (KeyCode.S, KeyCode.W),
            ["HorizontalTwo"] = (KeyCode.LeftArrow, KeyCode.RightArrow),
            ["VerticalTwo"] = (KeyCode.DownArrow, KeyCode.UpArrow),
            ["Cancel"] = (KeyCode.None, KeyCode.Escape),
        };
        // Scene 1 rather than 0, because Over is true whenever scene 0 is loaded and the input
        // loop would stop at once.
        Engine.Boot(1);
    }

    /// <summary>`N KEY...` runs N frames holding the keys; `click NAME` clicks a button.</summary>
    public static string Run(string line)
    {
        // Runs of spaces collapse, and a blank line returns an empty string without stepping a
        // frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        if (words[0] == "click")
            return Click(string.Join(' ', words.Skip(1))) ?? State();
        // A count of 0 is accepted and only reports the state.
        if (!int.TryParse(words[0], out int frames) || frames < 0)
            return $"not a command: {line}";
        var keys = new List<KeyCode>();
        foreach (var word in words.Skip(1))
        {
            // TryParse also accepts numbers, so IsDefined turns away values outside the enum such
            // as 99; names are case-sensitive, so space is unknown while Space works.
            if (!Enum.TryParse(word, out KeyCode key) || !Enum.IsDefined(key) || key == KeyCode.None)
                return $"unknown key: {word}";
            keys.Add(key);
        }
        // The same keys stay held in every frame, so GetKeyDown fires only in the first, and not
        // even there if the previous command ended holding that key: 5 Space followed by 5 Space
        // presses Space once.
        for (int i = 0; i < frames && !Over; i++)
            Engine.Step(keys.ToArray());
        return State();
    }

    /// <summary>A click lands in a frame of its own, when the button and its canvas are enabled.</summary>
    static string Click(string name)
    {
        var button = Scenes.Find(name)?.GetComponent<Button>();
        if (button == null)
            return $"no button: {name}";
        // Checks both ways a menu can be hidden: an inactive object or a disabled canvas above the
        // button.
        if (!button.enabled || !button.GetComponentInParent<Canvas>().enabled || !button.gameObject.activeInHierarchy)
            return $"can't click {name}: it or its menu is not shown";
        // The action runs before the frame, so anything it defers to the end of a frame, such as a
        // level load, happens in this Step, which also releases every key held by the previous
        // command.
        button.onClick();
        Engine.Step();
        return null;
    }

    public static string State()
    {
        var s = new StringBuilder($"frame {Engine.Frame} | scene {Application.loadedLevel} {Engine.Scenes[Application.loadedLevel]} | timeScale {Time.timeScale} | cursor {(Cursor.visible ? "visible" : "hidden")} {Cursor.lockState}");
        if (Engine.HasQuit)
            s.Append("\napplication quit");
        var pickups = new List<string>();
        var canvases = new List<string>();
        string view = "";
        foreach (var o in Engine.Objects)
        {
            if (o.GetComponent<PlayerController>() is PlayerController p)
            {
                // The cone is the player's first child with a BoxCollider2D; its shown size is the
                // collider size times the absolute world scale.
                var cone = Engine.Objects.Where(x => x.transform.parent == o.transform).Select(x => x.GetComponent<BoxCollider2D>()).First(c => c != null);
                var eye = o.GetComponent<ConeOfVision>();
                var body = o.GetComponent<Rigidbody2D>();
                // The first of these Animator bools that is set, in this order, or idle when none
                // is.
                var anim = new[] { "isJumping", "isRunning", "isDashing" }.FirstOrDefault(o.GetComponent<Animator>().GetBool) ?? "idle";
                s.Append($"\n{o.name}: at {Show(o.transform.position)} velocity {Show(body.velocity)} speed {p.MovementSpeed:0.##} jump {p.JumpForce:0.##} gravity {body.gravityScale}");
                s.Append($" curses {string.Join(' ', p.CurseElements ?? new int[0])} colour {Show(o.GetComponent<SpriteRenderer>().color)} facing {(o.transform.localScale.x > 0 ? "left" : "right")} {anim}");
                s.Append($" cone {cone.size.x * Mathf.Abs(cone.transform.lossyScale.x):0.##}x{cone.size.y * Mathf.Abs(cone.transform.lossyScale.y):0.##} sees {(eye.isDetected ? eye.DetectedObject.name : "nobody")}");
            }
            if (o.GetComponent<AltarManager>() is AltarManager altar && altar.playerOneItems != null)
            {
                // Slots with a visible sprite are named by which flag is set: p3 true gives index
                // 2, shown as p3; no flag gives -1 + 1, shown as p0.
                var slots = Engine.Objects.Select(x => x.GetComponent<UIAltarElements>()).Where(e => e != null && e.GetComponent<SpriteRenderer>().color.a > 0).Select(e => Array.IndexOf(new[] { e.p1, e.p2, e.p3, e.p4, e.p5, e.p6 }, true) + 1);
                s.Append($"\naltar: player one {string.Join(' ', altar.playerOneItems)}, player two {string.Join(' ', altar.playerTwoItems)}; slots shown: {string.Join(' ', slots.Select(n => "p" + n))}");
            }
            if (o.GetComponent<Respawner>() != null)
            {
                // A respawner's first child is its current pickup.
                var pickup = Engine.Objects.FirstOrDefault(x => x.transform.parent == o.transform);
                pickups.Add($"x {o.transform.position.x} " + (pickup != null ? $"present {pickup.transform.localEulerAngles.z % 360}°" : "gone"));
            }
            if (o.GetComponent<Camera>() is Camera camera)
                view = $"\ncamera at {Show(o.transform.position)} z {o.transform.position.z:0.00} size {camera.orthographicSize:0.00}";
            if (o.GetComponent<Canvas>() is Canvas canvas)
                canvases.Add($"{o.name} {(canvas.enabled && o.activeInHierarchy ? "on" : "off")}");
        }
        if (pickups.Count > 0)
            s.Append("\npickups: " + string.Join(", ", pickups));
        return s.Append(view).Append("\ncanvases: " + string.Join(", ", canvases)).ToString();
    }

    static string Show(Vector2 v) => $"({v.x:0.00}, {v.y:0.00})";

    /// <summary>
    /// Only exact white and green get names; any other colour prints its raw components.
    /// </summary>
    static string Show(Color c) => c.Equals(Color.white) ? "white" : c.Equals(Color.green) ? "green" : $"rgba {c.r} {c.g} {c.b} {c.a}";
}
