/*
 * Keeps a fixed list of three levels, each with a game mode and a coin price, and tracks which
 * level ids the player has unlocked. The unlock list is loaded from storage when the singleton is
 * built, as a comma-separated string that defaults to "0", so level 0 starts unlocked. UnLock adds
 * a new id, raises UnlockHandler, then writes the whole list back. An id that is already present
 * is ignored, with no event and no save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelMananger
{
    public class Make7_LevelData
    {
        public int Id { get; private set; }
        public Make7_GameMode.Make7_GameModeId GameModeId { get; private set; }
        public int Price { get; private set; }
        public string Name { get; private set; }
        public Make7_LevelData(int id, Make7_GameMode.Make7_GameModeId gameModeId, string name, int price)
        {
            Id = id;
            GameModeId = gameModeId;
            Price = price;
            Name = name;
        }
    }

    /// <summary>
    /// Built by the static initializer, so LoadUnlocks reads storage the first time the class is
    /// used.
    /// </summary>
    public static LevelMananger Instance = new LevelMananger();

    private List<Make7_LevelData> _levels = new List<Make7_LevelData>();
    private List<int> _unlocks = new List<int>();

    public List<Make7_LevelData> Levels { get { return _levels; } }

    public event Action<int> UnlockHandler;

    public LevelMananger()
    {
        _levels.Add(new Make7_LevelData(0, Make7_GameMode.Make7_GameModeId.Classic, "Classic Mode", 0));
        _levels.Add(new Make7_LevelData(1, Make7_GameMode.Make7_GameModeId.Bigger, "Bigger Mode", 50));
        _levels.Add(new Make7_LevelData(2, Make7_GameMode.Make7_GameModeId.Bomb, "Bomb Mode", 150));

        LoadUnlocks();
    }
    public void UnLock(int id)
    {
        if (!_unlocks.Contains(id))
        {
            _unlocks.Add(id);
            // The event fires before the save, so handlers already see the new id through
            // HasUnlock.
            OnUnlock(id);
            SaveUnlocks();
        }
    }
    public bool HasUnlock(int id)
    {
        return _unlocks.Contains(id);
    }

    private void LoadUnlocks()
    {
        _unlocks.Clear();

        string data = StorageManager.LoadString(Make7_StaticData.LEVEL_UNLOCKS_KEY, "0");

        var unlocks = data.Split(',');

        for (int i = 0; i < unlocks.Length; i++)
            _unlocks.Add(int.Parse(unlocks[i]));
    }
    private void SaveUnlocks()
    {
        // Indexing the first element needs a non-empty list, which holds because SaveUnlocks runs
        // only after UnLock has added an id; a list of 0 and 2 is saved as "0,2".
        var saveString = _unlocks[0].ToString();
        for (int i = 1; i < _unlocks.Count; i++)
            saveString += "," + _unlocks[i];

        StorageManager.Save(Make7_StaticData.LEVEL_UNLOCKS_KEY, saveString);
    }
    protected virtual void OnUnlock(int id)
    {
        if (UnlockHandler != null)
            UnlockHandler(id);
    }
}
