using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the game the way a player's device would: starts it, then turns each command line into
/// touches, key presses and waiting. Each method returns the text it has to say ("" when nothing).
/// </summary>
public class Host
{
    /// <summary>
    /// Frames a drag takes from its start to its end point.
    /// </summary>
    private const int DragSteps = 10;

    /// <summary>
    /// Make7_GroupCell.OnDrag lifts a dragged piece this many UI units above the finger.
    /// </summary>
    private const float DragLift = 120f;

    /// <summary>
    /// Registers the scenes and loads the first one, as the player does when the app opens. To
    /// start again in the same process, call Engine.Reset() first.
    /// </summary>
    public void Start()
    {
        Scenes.Register();
        Engine.LoadFirstScene();
    }

    /// <summary>
    /// Runs one command line, then frames for one second of game time. Everything printed meanwhile
    /// (the command's answer and the stand-ins' lines) goes to the console and is returned.
    /// </summary>
    public string Run(string line)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            string answer;
            try
            {
                answer = Execute(line);
            }
            catch (Exception e)
            {
                answer = "error: " + e.Message;
            }
            if (answer.Length > 0) Console.Out.WriteLine(answer);
            Engine.RunSeconds(1f);
        }
        finally
        {
            Console.SetOut(console);
        }
        console.Write(output.ToString());
        return output.ToString();
    }

    public string Execute(string line)
    {
        string[] words = line.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "click" when words.Length == 2: return Click(words[1]);
            case "tap" when words.Length == 2: return Tap(words[1]);
            case "drag" when words.Length == 4: return Drag(words[1], Number(words[2]), Number(words[3]));
            case "place" when words.Length == 3: return Place((int) Number(words[1]), (int) Number(words[2]));
            case "key" when words.Length == 2: return Key(words[1]);
            case "wait" when words.Length == 2: return Wait(Number(words[1]));
            case "show" when words.Length == 1: return Show();
        }
        return "unknown command: " + line.Trim() + " (click NAME, tap NAME, drag NAME SX SY, place X Y, key back, wait SECONDS, show)";
    }

    /// <summary>
    /// Clicks the active Button named NAME, so every listener on it runs.
    /// </summary>
    public string Click(string name)
    {
        GameObject target = Find(name, go => go.GetComponent<Button>() != null);
        if (target == null) return "no active button " + name;
        EventSystemHost.Click(target, ScreenPoint(target));
        return "";
    }

    /// <summary>
    /// A pointer click (down, up, click) on the active object NAME.
    /// </summary>
    public string Tap(string name)
    {
        GameObject target = Find(name, go => true);
        if (target == null) return "no active object " + name;
        EventSystemHost.Click(target, ScreenPoint(target));
        return "";
    }

    /// <summary>
    /// Drags the active object NAME from where it is to the screen point (x, y).
    /// </summary>
    public string Drag(string name, float x, float y)
    {
        GameObject target = Find(name, go => true);
        if (target == null) return "no active object " + name;
        DragTo(target, new Vector2(x, y));
        return "";
    }

    /// <summary>
    /// Drags the piece on offer so that its first tile lands on board slot (x, y).
    /// </summary>
    public string Place(int x, int y)
    {
        Make7_GroupCell piece = Piece();
        if (piece == null) return "no piece on offer";
        Make7_Place slot = Make7_GroupView.Instance.FindPlaceByPoint(new Make7_Matrix.PointMatrix(x, y));
        if (slot == null || !slot.Available) return "no slot " + x + " " + y;

        // Where the piece must end so that its first tile is on the slot, and where the finger
        // must be for the piece to end there.
        Transform parent = piece.transform.parent;
        Vector3 firstTile = piece.GetCells()[0].transform.position - piece.transform.position;
        Vector3 local = parent.InverseTransformPoint(slot.transform.position - firstTile);
        local.y -= DragLift;
        DragTo(piece.gameObject, Camera.main.WorldToScreenPoint(parent.TransformPoint(local)));
        Engine.Frame();
        return piece == null ? "" : "the piece went back to the tray";
    }

    /// <summary>
    /// Presses a key for one frame; "back" is the phone's back key.
    /// </summary>
    public string Key(string key)
    {
        if (key != "back") return "unknown key " + key + " (key back)";
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        return "";
    }

    public string Wait(float seconds)
    {
        Engine.RunSeconds(seconds);
        return "";
    }

    /// <summary>
    /// The screen as text: the scene, the open popups, the coins, every active Text, the buttons
    /// that can be clicked, and in a game the piece on offer and the board.
    /// </summary>
    public string Show()
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine("scene: " + SceneManager.GetActiveScene().name);
        List<string> popups = new List<string>();
        if (PopupManager.Instance != null)
        {
            foreach (Transform child in PopupManager.Instance.transform)
            {
                BasePopup popup = child.GetComponent<BasePopup>();
                if (popup != null && IsOpen(popup)) popups.Add(popup.PopupName);
            }
        }
        text.AppendLine("popups: " + string.Join(", ", popups));
        text.AppendLine("coins: " + CoinManager.Instance.Coin);

        List<GameObject> buttons = new List<GameObject>();
        foreach (GameObject go in Engine.SceneObjects)
        {
            if (!go.activeInHierarchy) continue;
            Text label = go.GetComponent<Text>();
            if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) text.AppendLine("  " + go.name + ": " + label.text);
            if (go.GetComponent<Button>() != null) buttons.Add(go);
        }
        text.AppendLine("buttons: " + string.Join(", ", ButtonNames(buttons)));

        if (Make7_Game.Instance != null && Make7_GroupView.Instance != null)
        {
            Make7_GroupCell piece = Piece();
            if (piece != null)
            {
                List<string> values = new List<string>();
                foreach (Make7_Cell cell in piece.GetCells()) values.Add(cell.Value.ToString());
                text.AppendLine("piece: " + string.Join(" ", values) + " (turned " + piece.RotateType * 60 + " degrees)");
            }
            text.AppendLine("board:");
            text.Append(Board());
        }
        return text.ToString().TrimEnd();
    }

    /// <summary>
    /// The board as Make7_Matrix.PrintDebug writes it.
    /// </summary>
    private static string Board()
    {
        TextWriter console = Console.Out;
        StringWriter board = new StringWriter();
        Console.SetOut(board);
        try
        {
            Make7_Game.Instance.Matrix.PrintDebug();
        }
        finally
        {
            Console.SetOut(console);
        }
        string result = board.ToString();
        return result.StartsWith("[log] ") ? result.Substring(6) : result;
    }

    /// <summary>
    /// A popup is open while it and its panel are shown; a hidden one waits a moment to be
    /// destroyed.
    /// </summary>
    private static bool IsOpen(BasePopup popup)
    {
        if (!popup.gameObject.activeInHierarchy) return false;
        foreach (Transform child in popup.transform)
        {
            if (child.gameObject.activeSelf) return true;
        }
        return false;
    }

    /// <summary>
    /// Names as commands take them: NAME, or NAME#N when several active buttons share a name.
    /// </summary>
    private static List<string> ButtonNames(List<GameObject> buttons)
    {
        List<string> names = new List<string>();
        foreach (GameObject go in buttons)
        {
            string name = BaseName(go.name);
            int count = 0, index = 0;
            foreach (GameObject other in buttons)
            {
                if (BaseName(other.name) != name) continue;
                count++;
                if (other == go) index = count;
            }
            names.Add(count > 1 ? name + "#" + index : name);
        }
        return names;
    }

    private static bool Named(GameObject go, string name)
    {
        return go.name == name || go.name == name + "(Clone)";
    }

    private static string BaseName(string name)
    {
        return name.EndsWith("(Clone)") ? name.Substring(0, name.Length - 7) : name;
    }

    /// <summary>
    /// The active object named NAME (or NAME(Clone)) that passes the test. NAME may be
    /// PARENT/NAME to pick the one under a parent of that name, and may end in #N to take the Nth
    /// of several.
    /// </summary>
    public static GameObject Find(string name, Func<GameObject, bool> test)
    {
        int number = 1;
        int hash = name.LastIndexOf('#');
        if (hash >= 0)
        {
            if (!int.TryParse(name.Substring(hash + 1), out number)) return null;
            name = name.Substring(0, hash);
        }
        string parent = null;
        int slash = name.LastIndexOf('/');
        if (slash >= 0)
        {
            parent = name.Substring(0, slash);
            name = name.Substring(slash + 1);
        }
        foreach (GameObject go in Engine.SceneObjects)
        {
            if (!go.activeInHierarchy || !Named(go, name) || !test(go)) continue;
            if (parent != null && (go.transform.parent == null || !Named(go.transform.parent.gameObject, parent))) continue;
            if (--number == 0) return go;
        }
        return null;
    }

    /// <summary>
    /// The piece waiting at the tray (the newest one, not one on its way to the trash).
    /// </summary>
    private static Make7_GroupCell Piece()
    {
        Make7_GroupCell piece = null;
        foreach (GameObject go in Engine.SceneObjects)
        {
            Make7_GroupCell found = go.activeInHierarchy ? go.GetComponent<Make7_GroupCell>() : null;
            if (found != null && found.GetCells().Count > 0) piece = found;
        }
        return piece;
    }

    private static Vector2 ScreenPoint(GameObject target)
    {
        Camera camera = Camera.main;
        if (camera == null) return new Vector2(Screen.width / 2f, Screen.height / 2f);
        return camera.WorldToScreenPoint(target.transform.position);
    }

    /// <summary>
    /// Begins a drag where the object is, moves over several frames to the end point, waits for
    /// the object to settle there, and ends the drag.
    /// </summary>
    private static void DragTo(GameObject target, Vector2 end)
    {
        Vector2 start = ScreenPoint(target);
        EventSystemHost.BeginDrag(target, start);
        Engine.Frame();
        for (int i = 1; i <= DragSteps; i++)
        {
            EventSystemHost.Drag(target, Vector2.Lerp(start, end, i / (float) DragSteps));
            Engine.Frame();
        }
        Engine.RunSeconds(0.5f);
        EventSystemHost.EndDrag(target, end);
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
