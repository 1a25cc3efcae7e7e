// The start: what the Unity player does here. It registers the game's scenes, loads Logo, then reads
// one command a line from standard input; each command runs, then one frame passes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    // The last target walked to: the player leaves its trigger when walking on.
    static GameObject walkedTo;

    /// <summary>
    /// Each input line goes through Run and its output is written; a failing command prints only
    /// its exception message, and the loop goes on to the next line.
    /// </summary>
    public static void Main()
    {
        Start("PlayerPrefs.txt");
        string line;
        // The quit flag is tested before reading, so the loop ends at end of input or right after
        // a command sets Engine.QuitRequested.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try { Console.Write(Run(line)); }
            catch (Exception e) { Console.WriteLine(e.Message); }
        }
    }

    public static void Start(string playerPrefsFile)
    {
        Engine.Reset(playerPrefsFile);
        Scenes.Register();
        Engine.Load("Logo");
    }

    public static string Run(string line)
    {
        // Only the first space splits: "type 2 my name" gives arg "2 my name". A blank line gives
        // an empty command and an empty arg.
        var words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : string.Empty;
        string output = string.Empty;
        switch (words[0])
        {
            case "show": output = Show(); break;
            case "click": Click(Find(arg)); break;
            case "key": Key(arg); break;
            case "gui": Engine.Click(Engine.DrawList.Last(i => i.Text == arg).Rect.center); break;
            case "mouse":
                // Parsing uses the invariant culture, so "mouse 120.5 40" clicks (120.5, 40) in
                // any locale; fewer than two numbers make xy[1] throw.
                var xy = arg.Split(' ').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                Engine.Click(new Vector2(xy[0], xy[1]));
                break;
            case "type":
                var field = arg.Split(' ', 2);
                Engine.Type(int.Parse(field[0]), field.Length > 1 ? field[1] : string.Empty);
                break;
            case "walk":
                var target = Find(arg);
                // Exit is sent with the offset from the old target to the new one, so the player
                // already stands on the new target. With the old target at (10,1,10) and the new
                // one at (60,0,0), the offset is (50,-1,-10) and the position is (60,0,0).
                if (walkedTo) Walk(walkedTo, "OnTriggerExit", target.transform.position - walkedTo.transform.position);
                Walk(walkedTo = target, "OnTriggerEnter", Vector3.zero);
                break;
            case "leave":
                // Clearing walkedTo means the next walk sends no second exit to this target.
                Walk(Find(arg), "OnTriggerExit", new Vector3(50, 0, 0));
                walkedTo = null;
                break;
            case "kill":
                UnityEngine.Object.Destroy(Find(arg));
                GameManager.Manager.EnemiesKilledcount++;
                break;
            case "hit":
                var shot = arg.Split(' ');
                // No lower bound applies: "hit Enemy1 25" takes 60 hit points to 35, and a further
                // "hit Enemy1 50" leaves -15.
                Find(shot[0]).GetComponent<CharacterDamage>().hitPoints -= float.Parse(shot[1], CultureInfo.InvariantCulture);
                break;
            case "die":
                GameObject.FindGameObjectWithTag("MainPlayer").GetComponent<FPSPlayer>().hitPoints = 0;
                // The panel is looked up by name over all objects, not with Find, because it is
                // inactive until this line activates it.
                Engine.Objects.First(g => g.name == "GameOverPanel").SetActive(true);
                break;
            case "wait":
                // Seconds are divided by 0.02 and rounded, so "wait 1" gives 50. The loop runs 49
                // frames and the frame at the end of Run makes 50; "wait 0" still passes that one
                // frame.
                int frames = (int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) / 0.02);
                for (int i = 1; i < frames; i++) Engine.Frame();
                break;
            case "quit": Application.Quit(); break;
            case "": break;
            default: throw new ArgumentException("unknown command: " + line);
        }
        // Every command that does not throw, show and the blank line included, ends with exactly
        // one frame, after show's text is built.
        Engine.Frame();
        return output;
    }

    /// <summary>
    /// Inactive objects are skipped, so of two same-named objects the first active one wins.
    /// </summary>
    static GameObject Find(string name) =>
        Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? throw new ArgumentException("no active object " + name);

    // A pointer press and click, as the event system sends them; a toggle flips.
    static void Click(GameObject target)
    {
        // One event object serves both calls, and every down handler runs before any click
        // handler. The toggle flips only after them, so a handler reading isOn sees the value from
        // before the click.
        var data = new PointerEventData();
        foreach (var handler in target.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(data);
        foreach (var handler in target.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(data);
        var toggle = target.GetComponent<Toggle>();
        if (toggle != null) toggle.isOn = !toggle.isOn;
    }

    static void Key(string keys)
    {
        // "Ctrl+Shift+S" becomes ["ctrl","shift","s"]: the last part parses as KeyCode.S, and each
        // modifier counts if it appears anywhere. An unknown key name makes Enum.Parse throw.
        var parts = keys.ToLowerInvariant().Split('+');
        Engine.Press(Enum.Parse<KeyCode>(parts.Last(), true), parts.Contains("shift"), parts.Contains("ctrl"), parts.Contains("alt"), parts.Contains("cmd"));
    }

    // The player stands at (or away from) the target, which gets the trigger message for each of the player's colliders.
    static void Walk(GameObject target, string message, Vector3 offset)
    {
        var player = GameObject.FindGameObjectWithTag("MainPlayer");
        player.transform.position = target.transform.position + offset;
        // In a scene built by Scenes.Rig, this finds the colliders of MainPlayer and
        // PlayerCollider, so the target gets the message twice.
        var colliders = Engine.Objects.Where(g => g.transform.root == player.transform).SelectMany(g => g.GetComponents<Collider>()).ToList();
        foreach (var collider in colliders) target.SendMessage(message, collider);
    }

    /// <summary>
    /// An enemy from Scenes.Mission appears as "  Enemy1: at 62.00 0.00 0.00, hp 60". Objects with
    /// no listed part are left out, and draw-list lines follow the objects.
    /// </summary>
    static string Show()
    {
        var screen = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy && !UnderDisabledCanvas(g)))
        {
            var parts = new List<string>();
            var text = g.GetComponent<TextMeshProUGUI>()?.text ?? g.GetComponent<Text>()?.text;
            if (text != null) parts.Add("\"" + text + "\"");
            var image = g.GetComponent<Image>();
            // A missing sprite leaves the name blank, and fill drops trailing zeros: 1 prints "1"
            // and 0.333 prints "0.33".
            if (image != null) parts.Add("image " + image.sprite?.name + " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
            var toggle = g.GetComponent<Toggle>();
            if (toggle != null) parts.Add(toggle.isOn ? "on" : "off");
            if (g.GetComponent<IPointerClickHandler>() != null || g.GetComponent<IPointerDownHandler>() != null) parts.Add("button");
            var p = g.transform.position;
            if (g.GetComponent<Collider>() != null) parts.Add(FormattableString.Invariant($"at {p.x:0.00} {p.y:0.00} {p.z:0.00}"));
            var player = g.GetComponent<FPSPlayer>();
            if (player != null) parts.Add(FormattableString.Invariant($"hp {player.hitPoints}/{player.maximumHitPoints}"));
            var damage = g.GetComponent<CharacterDamage>();
            if (damage != null) parts.Add(FormattableString.Invariant($"hp {damage.hitPoints}"));
            if (parts.Count > 0) screen.AppendLine("  " + g.name + ": " + string.Join(", ", parts));
        }
        foreach (var item in Engine.DrawList)
        {
            var r = item.Rect;
            screen.AppendLine(FormattableString.Invariant($"  gui {item.Kind}{(item.Field > 0 ? " " + item.Field : "")} ({r.x:0},{r.y:0} {r.width:0}x{r.height:0}) \"{item.Text}\"{(item.Enabled ? "" : " disabled")}"));
        }
        return screen.ToString();
    }

    // A disabled Canvas draws nothing of itself or what lies under it.
    static bool UnderDisabledCanvas(GameObject g)
    {
        // The walk starts at the object itself, so a disabled Canvas on the object or on any
        // ancestor hides it.
        for (var t = g.transform; t != null; t = t.parent)
            if (t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled) return true;
        return false;
    }
}
