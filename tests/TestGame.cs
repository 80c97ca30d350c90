using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's singletons are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example program does, from empty saved data, and drives it with the
/// program's own commands.
/// </summary>
public class TestGame
{
    public readonly Host Host = new Host();
    public readonly string DataFolder;

    /// <summary>
    /// A fresh data folder, a reset engine and fresh game singletons, then the Loading scene runs
    /// until Home is up. A seed makes the pieces known.
    /// </summary>
    public TestGame(int seed = 1, bool toHome = true)
    {
        DataFolder = Path.Combine(Path.GetTempPath(), "make7-test-" + Guid.NewGuid().ToString("N"));
        Boot(seed, toHome);
    }

    private void Boot(int seed, bool toHome)
    {
        Environment.SetEnvironmentVariable("MAKE7_DATA", DataFolder);
        Engine.Reset();
        ResetStatics();
        UnityEngine.Random.InitState(seed);
        Host.Start();
        if (toHome) Host.Wait(5f);
    }

    public string Run(string line)
    {
        return Host.Run(line);
    }

    public string Scene
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
    }

    public bool IsOpen(string popupName)
    {
        return Line("popups: ").Contains(popupName);
    }

    /// <summary>
    /// The line of the screen text that starts with the given words, or "".
    /// </summary>
    public string Line(string start)
    {
        foreach (string line in Host.Show().Split('\n'))
        {
            if (line.TrimStart().StartsWith(start)) return line.Trim();
        }
        return "";
    }

    public int Value(int x, int y)
    {
        return Make7_Game.Instance.Matrix.GetValue(new Make7_Matrix.PointMatrix(x, y));
    }

    public static object GetField(object target, string name)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null) return field.GetValue(target);
        }
        throw new MissingFieldException(name);
    }

    /// <summary>
    /// What a new process would have: the static events cleared and the data singletons made again
    /// from the saved data.
    /// </summary>
    private static void ResetStatics()
    {
        foreach (Type type in typeof(Make7_Game).Assembly.GetTypes())
        {
            if (type.Namespace != null || type.ContainsGenericParameters) continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsLiteral || field.IsInitOnly) continue;
                if (typeof(Delegate).IsAssignableFrom(field.FieldType) || typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(null, null);
                }
            }
        }
        typeof(Make7_Model).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        BaseModel.ParentInstance = null;
        CoinManager.Instance = new CoinManager();
        LevelMananger.Instance = new LevelMananger();
        Make7_GameManager.Instance = new Make7_GameManager();
    }

    /// <summary>
    /// Runs the example program as its own process over a data folder, with the given commands as
    /// its input, and returns what it printed.
    /// </summary>
    public static string RunProgram(string dataFolder, string input)
    {
        string program = Path.Combine(AppContext.BaseDirectory, "Make7.Example.dll");
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + program + "\"");
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        start.Environment["MAKE7_DATA"] = dataFolder;
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write(input);
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    /// <summary>
    /// Closes the game and starts it again over the same data folder, as a new process would (a
    /// reset engine and fresh statics), until Home is up. Returns what the start printed.
    /// </summary>
    public string Restart()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Boot(1, true);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// The values of the piece on offer, as the screen lists them.
    /// </summary>
    public int[] Piece()
    {
        string line = Line("piece:");
        return Array.ConvertAll(line.Substring(6, line.IndexOf('(') - 6).Trim().Split(' '), int.Parse);
    }

    /// <summary>
    /// From Home, with the tutorial done and every mode unlocked, plays the mode from the level list.
    /// </summary>
    public void Play(Make7_GameMode.Make7_GameModeId mode)
    {
        Make7_Model.Instance.SetShowTutorial();
        LevelMananger.Instance.UnLock(1);
        LevelMananger.Instance.UnLock(2);
        Run("click PlayButton");
        Run("click PlayModeButton#" + ((int) mode + 1));
    }

    /// <summary>
    /// Puts a tile on an empty board slot, as the game puts its tutorial tiles.
    /// </summary>
    public static void SetTile(int x, int y, int value)
    {
        Make7_Matrix.PointMatrix point = new Make7_Matrix.PointMatrix(x, y);
        Make7_Game.Instance.Matrix.AddValue(point, value);
        Make7_GroupView.Instance.AddCell(Make7_GroupView.Instance.FindPlaceByPoint(point), value);
    }

    /// <summary>
    /// The first empty slot where the piece on offer would touch no tile.
    /// </summary>
    private Make7_Matrix.PointMatrix ApartSpot()
    {
        Make7_Matrix matrix = Make7_Game.Instance.Matrix;
        int tiles = Piece().Length;
        return matrix.FindAllEmpty().Find(p =>
        {
            for (int i = 0; i < tiles; i++)
            {
                Make7_Matrix.PointMatrix slot = new Make7_Matrix.PointMatrix(p.x + i, p.y);
                if (!matrix.EmptyCell(slot) || matrix.FindRound(slot).Exists(n => matrix.ValidCell(n) && !matrix.EmptyCell(n))) return false;
            }
            return true;
        });
    }

    /// <summary>
    /// Places the piece on offer where it touches no tile; with fill, every other empty slot is
    /// first filled with 4, 5 and 6, no two neighbours equal (a three-colouring of the hex grid),
    /// so the board is full and the game ends. Returns what the drop printed.
    /// </summary>
    public string PlaceApart(bool fill = false)
    {
        Make7_Matrix.PointMatrix spot = ApartSpot();
        int tiles = Piece().Length;
        foreach (Make7_Matrix.PointMatrix p in Make7_Game.Instance.Matrix.FindAllEmpty())
        {
            if (!fill || (p.y == spot.y && p.x >= spot.x && p.x < spot.x + tiles)) continue;
            int q = p.x - (p.y - (p.y & 1)) / 2;
            SetTile(p.x, p.y, 4 + ((q - p.y) % 3 + 3) % 3);
        }
        return Run("place " + spot.x + " " + spot.y);
    }
}
