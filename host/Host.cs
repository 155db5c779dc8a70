// The engine's part of the game: it loads the scenes, runs frames of 0.02 s, turns typed commands
// into the taps the game's buttons receive, and prints what the game logs and what changed on
// screen: active labels with text, sprites not full or not opaque, toggles that are on, sliders;
// a widget that drops out of that is printed as it is now, and one that left the screen as gone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Returned for empty input and for any command whose word count or argument matches no case in
    /// Do; Run adds the newline.
    /// </summary>
    public const string Usage = "commands: shop, myship, ship ID, upgrade 1-4, buy, battleship, left, right, close, play LEVEL, guide, "
        + "fire, follow, torpedo, invincible, press, release, pause, end, win, key NAME, drag DX, report, screen W H, wait SECONDS, quit";
    /// <summary>
    /// Filled both by Debug.output and by Frames, and emptied only at the end of Frames, so log
    /// lines written while a refused command runs come out with the next print.
    /// </summary>
    private static readonly StringBuilder s_out = new StringBuilder();
    /// <summary>
    /// The shown (key, line) pairs of the last print; Frames compares whole pairs, so a widget
    /// whose line changed is printed again.
    /// </summary>
    private static List<(string key, string line)> s_screen = new List<(string, string)>();

    /// <summary>Loads the menu scene, saving into dataPath when one is given.</summary>
    public static string Start(string dataPath = null)
    {
        // With the invariant culture, parsing and the "0.##" formats use a dot on every machine,
        // so a half-filled sprite prints "fill 0.5", not "fill 0,5".
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (dataPath != null)
            Application.persistentDataPath = dataPath;
        // Set before the scene load so that what the menu scene logs as it starts is captured too.
        Debug.output = line => s_out.AppendLine("log: " + line);
        // Registration must come before LoadLevel, or the engine has no builder for the menu
        // scene.
        Scenes.Register();
        Application.LoadLevel(Scenes.Menu);
        // s_screen is still empty, so this first print lists every shown widget.
        return Frames(1);
    }

    /// <summary>Does one command, runs a frame, and tells what followed.</summary>
    public static string Run(string command)
    {
        // Runs of spaces collapse: "  ship   7 " gives ["ship", "7"].
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        string refused;
        // Any exception while the command runs becomes an "error:" reply, and then no frame runs.
        try { refused = words.Length == 0 ? Usage : Do(words, ref frames); }
        catch (Exception e) { refused = "error: " + e.Message; }
        if (refused != null)
            return refused + Environment.NewLine;
        // Only wait paces its frames to real time; after drag, the avatar's turn is read once the
        // frames have run.
        return Frames(frames, words[0] == "wait") + (words[0] == "drag" ? "avatar turn: " + Turn() + Environment.NewLine : "");
    }

    private static string Do(string[] words, ref int frames)
    {
        // Each window is null while it is not up; Tap turns that into a "not in the shop" or "not
        // in the battle" reply.
        UIShopWindow shop = UIShop.Instance.ui;
        UIPlayWindow hud = UIPlay.Instance.ui;
        int n = 0, h = 0;
        // True only for exactly two words with an integer second word, so "ship 3 4" falls through
        // to Usage.
        bool number = words.Length == 2 && int.TryParse(words[1], out n);
        switch (words[0])
        {
            case "shop" when words.Length == 1:
                UIShop.Instance.Show();
                return null;
            case "myship" when words.Length == 1:
                UIShop.Instance.ShowMyShip();
                return null;
            case "ship" when number:
                // Item children are named with three digits, so "ship 7" looks for "007"; a
                // missing child gives null, which Tap reports as not on screen. ChangeItem
                // receives the pressed object.
                return Tap(shop, "shop", () => shop.m_itemparent.transform.FindChild(n.ToString("000"))?.gameObject, "ChangeItem", true);
            case "upgrade" when number && n >= 1 && n <= 4:
                // Rows "1" to "4" are built by Scenes.ShopWindow for armor, speed, damage and
                // reload, in that order.
                return Tap(shop, "shop", () => shop.transform.FindChild(n.ToString()).FindChild("bt").gameObject, "ShipItemLevelUp", true);
            case "buy" when words.Length == 1:
                return Tap(shop, "shop", () => shop.m_btbuyship, "BuyShip");
            case "battleship" when words.Length == 1:
                return Tap(shop, "shop", () => shop.m_btbattleship, "ChangeBattleShip");
            case "left" when words.Length == 1:
                // With no button there is no visibility or cover check; only the shop window has
                // to be up.
                return Tap(shop, "shop", null, "MoveLeft");
            case "right" when words.Length == 1:
                return Tap(shop, "shop", null, "MoveRight");
            case "close" when words.Length == 1:
                return Tap(shop, "shop", null, "Closed");
            case "play" when number:
                return Play(Scenes.Battle, n);
            case "guide" when words.Length == 1:
                return Play(Scenes.Guide, 1);
            case "fire" when words.Length == 1:
                // The fire button is the parent of its cooldown sprite. That sprite is a child of
                // the button, so Covered inspects it, and Scenes builds it with its collider off.
                return Tap(hud, "battle", () => hud.m_spfire.transform.parent.gameObject, "Fire");
            case "follow" when words.Length == 1:
                return Tap(hud, "battle", () => hud.FollowFireButton, "FireFollow");
            case "torpedo" when words.Length == 1:
                return Tap(hud, "battle", () => hud.mTorpedoButton, "Torpedo");
            case "invincible" when words.Length == 1:
                return Tap(hud, "battle", () => hud.mInvincibleButtom, "Invincible");
            case "press" when words.Length == 1:
                return Tap(hud, "battle", null, "BtPress");
            case "release" when words.Length == 1:
                return Tap(hud, "battle", null, "BtRelease");
            case "pause" when words.Length == 1:
                return Tap(hud, "battle", null, "Pause");
            case "end" when words.Length == 1:
                return Tap(hud, "battle", null, "EndGame");
            case "win" when words.Length == 1:
                // Checked here because win does not go through Tap.
                if (hud == null)
                    return "not in the battle";
                UIWin.Instance.Show();
                return null;
            // Case-sensitive: the word must match a KeyCode member name exactly, such as "Escape".
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                Engine.Press(key);
                return null;
            case "drag" when number:
                // A purely sideways delta: "drag -30" sends (-30, 0).
                return Send("Avatar", "OnDrag", new Vector2(n, 0));
            case "report" when words.Length == 1:
                return Send("HttpManager", "SendInfo", null);
            // Both sizes are parsed into n and h; a zero or negative size falls through to Usage.
            case "screen" when words.Length == 3 && int.TryParse(words[1], out n) && int.TryParse(words[2], out h) && n > 0 && h > 0:
                Screen.width = n;
                Screen.height = h;
                return null;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0:
                // Rounded to whole frames at 0.02 s each: 1 s gives 50 frames, 0.03 s gives 2 (1.5
                // rounds to even) and 0.01 s gives 0 (0.5 rounds to even), which still prints the
                // screen.
                frames = (int)Math.Round(seconds / Time.deltaTime);
                return null;
        }
        return Usage;
    }

    /// <summary>A tap reaches the target only through a button that is shown, whose collider is on and that
    /// no active child with its collider on covers.</summary>
    private static string Tap(MonoBehaviour target, string where, Func<GameObject> button, string method, bool sendButton = false)
    {
        if (target == null)
            return "not in the " + where;
        GameObject pressed = button?.Invoke();
        // A button that exists and is active but has no collider still passes; only a collider
        // that is present and disabled refuses the tap.
        if (button != null && (pressed == null || !pressed.activeInHierarchy || pressed.GetComponent<Collider>() is Collider c && !c.enabled))
            return "that button is not on screen";
        if (pressed != null && Covered(pressed.transform))
            return "that button is covered";
        // The message goes to the window's own object, never to the button; the button is the
        // argument only when sendButton is set.
        target.gameObject.SendMessage(method, sendButton ? pressed : null);
        return null;
    }

    /// <summary>
    /// Recursive. A child covers when it is active itself and has an enabled collider or a covering
    /// descendant. Descendants of an inactive child are never visited, because the activeSelf test
    /// short-circuits.
    /// </summary>
    private static bool Covered(Transform button) => button.Cast<Transform>().Any(t => t.gameObject.activeSelf
        && (t.gameObject.GetComponent<Collider>() is Collider c && c.enabled || Covered(t)));

    private static string Send(string objectName, string method, object value)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null)
            return "no " + objectName + " in this scene";
        target.SendMessage(method, value);
        return null;
    }

    /// <summary>The level window's part: an open level loads in the given scene.</summary>
    private static string Play(string scene, int level)
    {
        if (UILevel.Instance.ui == null)
            return "the level window is not on screen; choose a battle ship in the shop first";
        DB_Level row = UILevelData.GetLevelById(level);
        // A missing row and a negative Finish are both refused.
        if (row == null || row.Finish < 0)
            return "level " + level + " is not open";
        // Set before the load, so the new scene's code, such as EnemyData.InitDayRefrensh, reads
        // this level.
        EnemyData.Level = level;
        Application.LoadLevel(scene);
        return null;
    }

    /// <summary>The avatar model's turn about the vertical axis, in degrees.</summary>
    private static int Turn()
    {
        Quaternion q = GameObject.Find("AvatarModel").transform.rotation;
        // For a turn θ about y alone, q = (0, sin θ/2, 0, cos θ/2), so 2·atan2(y, w) = θ; at 90°,
        // y = w ≈ 0.707, atan2 gives 45°, doubled to 90.
        return (int)Math.Round(2 * Math.Atan2(q.y, q.w) * 180 / Math.PI);
    }

    /// <summary>Runs the frames, and one more after each scene load so the new scene has started; in real
    /// time, each frame takes its 0.02 s.</summary>
    private static string Frames(int frames, bool realTime = false)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; i < frames; i++)
        {
            // Frame returns true while another frame is owed, such as the one after a scene load.
            while (Engine.Frame()) { }
            if (realTime)
                Thread.Sleep(Math.Max(0, (int)((i + 1) * Time.deltaTime * 1000 - clock.ElapsedMilliseconds)));
        }
        // Listed once, so both passes below see the same snapshot.
        List<(string key, string line, bool shown)> widgets = Widgets().ToList();
        List<(string key, string line)> now = widgets.Where(w => w.shown).Select(w => (w.key, w.line)).ToList();
        // Prints both new keys and keys whose line changed.
        foreach ((string key, string line) in now.Where(l => !s_screen.Contains(l)))
            s_out.AppendLine(line);
        var gone = new List<string>();
        // A key shown last time but not now is printed with its current line when its widget is
        // still active, such as a label just cleared ("key: "). Otherwise the default tuple has a
        // null line and the key is listed as gone.
        foreach (string key in s_screen.Select(l => l.key).Except(now.Select(l => l.key)))
        {
            string line = widgets.FirstOrDefault(w => w.key == key).line;
            if (line == null)
                gone.Add(key);
            else
                s_out.AppendLine(line);
        }
        if (gone.Count > 0)
            s_out.AppendLine("gone: " + string.Join(", ", gone));
        s_screen = now;
        string result = s_out.ToString();
        s_out.Clear();
        return result;
    }

    /// <summary>Each active widget's line, and whether the screen print shows it.</summary>
    private static IEnumerable<(string key, string line, bool shown)> Widgets()
    {
        foreach (GameObject g in Engine.Active())
        {
            // Only one parent level goes into the key, so two widgets with the same parent and
            // object names share a key.
            string key = (g.transform.parent == null ? "" : g.transform.parent.name + "/") + g.name;
            UILabel label = g.GetComponent<UILabel>();
            UISprite sprite = g.GetComponent<UISprite>();
            UIToggle toggle = g.GetComponent<UIToggle>();
            UISlider slider = g.GetComponent<UISlider>();
            if (label != null)
                yield return (key, key + ": " + label.text, label.text != "");
            if (sprite != null)
                yield return (key, key + " fill " + sprite.fillAmount.ToString("0.##") + " alpha " + sprite.alpha.ToString("0.##"), sprite.fillAmount < 1 || sprite.alpha < 1);
            if (toggle != null)
                yield return (key, key + (toggle.value ? " on" : " off"), toggle.value);
            if (slider != null)
                yield return (key, key + " " + slider.value.ToString("0.##"), true);
        }
    }
}
