/*
 * Forwards every Unity log message, with its type and stack trace, to HFPS.Log from Start until
 * the component is destroyed.
 */
using UnityEngine;

public class TestMode : MonoBehaviour
{
	void Start ()
    {
        Application.logMessageReceived += Application_LogMessageReceived;

        HFPS.Log("Test Mode");
	}

    void OnDestroy()
    {
        Application.logMessageReceived -= Application_LogMessageReceived;
    }

    void Application_LogMessageReceived(string condition, string stackTrace, LogType type)
    {
        HFPS.Log(string.Format("-{0},{1},{2}", type, condition, stackTrace));
    }
}
