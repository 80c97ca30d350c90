using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for static code on one hidden object, made on first use and kept across scene
/// loads.
/// </summary>
public class TimerManager : MonoBehaviour
{
    private static TimerManager _instance;

    public static Coroutine RunThread(IEnumerator routine)
    {
        if (_instance == null)
        {
            GameObject obj = new GameObject("TimerManager");
            DontDestroyOnLoad(obj);
            _instance = obj.AddComponent<TimerManager>();
        }

        return _instance.StartCoroutine(routine);
    }
}
