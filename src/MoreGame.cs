/*
 * Downloads an XML list of other games once, when the shared instance is created, and serves a
 * random entry from it while skipping one excluded id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoreGame
{
    public static MoreGame Instance = new MoreGame();

    private List<MoreGameItemData> _moreGames = new List<MoreGameItemData>();
    /// <summary>
    /// Entries with this id are dropped both while loading and when ExceptId is called, so
    /// exclusion works whether it comes before or after the download finishes.
    /// </summary>
    private string _exceptId = "-1";

    public MoreGame()
    {
        TimerManager.RunThread(LoadXml("https://games.example/more-games.xml"));
    }

    public IEnumerator LoadXml(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // A failed download has nothing to parse, so the list stays empty.
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            string text = www.text;
            XmlNode rootNode = XmlParser.Parse(text);
            for (int i = 0; i < rootNode.ChildNodes.Count; i++)
            {
                MoreGameItemData gameData = MoreGameItemData.Parse(rootNode.ChildNodes[i]);
                if (gameData.Id != _exceptId)
                {
                    _moreGames.Add(gameData);
                }
            }
        }
    }

    public MoreGameItemData GetRandomGame()
    {
        // Returns null while the list is empty, such as before the download completes; the integer
        // Random.Range excludes its upper bound.
        if (_moreGames.Count > 0)
        {
            int index = Random.Range(0, _moreGames.Count);
            return _moreGames[index];
        }
        return null;
    }

    public void ExceptId(string id)
    {
        _exceptId = id;
        for (int i = 0; i < _moreGames.Count; i++)
        {
            if (_moreGames[i].Id == id)
            {
                _moreGames.RemoveAt(i);
                break;
            }
        }
    }
}
