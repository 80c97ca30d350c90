/*
 * Plain singleton that holds one Make7_GameMode object per mode id and tracks the current mode and
 * a tutorial flag. StartGame sets the flag, switches the current mode, resets its data and loads
 * that mode's scene in Single mode, which replaces the open scene. SetMode switches and resets
 * without loading a scene. ResetGame restarts the current mode with the tutorial turned off, and
 * OutGame loads the Home scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Make7_GameManager
{
    public static Make7_GameManager Instance = new Make7_GameManager();

    public Make7_GameMode ClassicMode;
    public Make7_GameMode BiggerMode;
    public Make7_GameMode BoomMode;
    public Make7_GameMode CurrentMode;

    public Make7_GameManager()
    {
        ClassicMode = new Make7_GameMode(Make7_GameMode.Make7_GameModeId.Classic);
        BiggerMode = new Make7_GameMode(Make7_GameMode.Make7_GameModeId.Bigger);
        BoomMode = new Make7_GameMode(Make7_GameMode.Make7_GameModeId.Bomb);

        CurrentMode = ClassicMode;

        IsTutorial = false;
    }

    /// <summary>
    /// Depends on the scene name that LoadSceneManager has recorded.
    /// </summary>
    public bool IsHome { get { return LoadSceneManager.CurrentScene == "Home"; } }
    public bool IsTutorial { get; private set; }
    public void DisableTutorial()
    {
        IsTutorial = false;
    }

    /// <summary>
    /// Maps each of the three ids to its stored mode object and returns null for any other id.
    /// </summary>
    public Make7_GameMode GetGameMode(Make7_GameMode.Make7_GameModeId id)
    {
        switch (id)
        {
            case Make7_GameMode.Make7_GameModeId.Classic:
                return ClassicMode;
            case Make7_GameMode.Make7_GameModeId.Bigger:
                return BiggerMode;
            case Make7_GameMode.Make7_GameModeId.Bomb:
                return BoomMode;
            default:
                return null;
        }
    }
    /// <summary>
    /// The tutorial flag defaults to true, so a call that passes only an id starts in tutorial.
    /// </summary>
    public void StartGame(Make7_GameMode.Make7_GameModeId id, bool tutorial = true)
    {
        IsTutorial = tutorial;
        CurrentMode = GetGameMode(id);
        // The reset runs before the scene load is requested.
        CurrentMode.ResetData();
        switch (id)
        {
            case Make7_GameMode.Make7_GameModeId.Classic:
                LoadSceneManager.Load("Make7_Classic", LoadSceneMode.Single, null);
                break;
            case Make7_GameMode.Make7_GameModeId.Bigger:
                LoadSceneManager.Load("Make7_Bigger", LoadSceneMode.Single, null);
                break;
            case Make7_GameMode.Make7_GameModeId.Bomb:
                LoadSceneManager.Load("Make7_Boom", LoadSceneMode.Single, null);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Same switch and reset as StartGame, but it leaves the tutorial flag and the loaded scene
    /// unchanged.
    /// </summary>
    public void SetMode(Make7_GameMode.Make7_GameModeId id)
    {
        CurrentMode = GetGameMode(id);
        CurrentMode.ResetData();
    }
    public void OutGame()
    {
        LoadSceneManager.Load("Home", LoadSceneMode.Single, null);
    }
    public void ResetGame()
    {
        // ResetData runs here and again inside StartGame, which also turns the tutorial off.
        CurrentMode.ResetData();
        StartGame(CurrentMode.Id, false);
    }

}
