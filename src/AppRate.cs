/*
 * Holds the app's store bundle id in a persistent scene object and exposes static helpers that
 * open store and social pages or build a shareable store link. The members that need the bundle id
 * throw an ApplicationException until an instance has run Awake; the developer and fan page
 * openers use fixed addresses and work without one.
 */
using UnityEngine;

[System.Serializable]
public class AppRate : MonoBehaviour
{
    private static AppRate _instance;

    [SerializeField]
    private string _bundleIndentifier;
    public static string BundleIndentifier
    {
        get
        {
            if (_instance != null)
            {
                return _instance._bundleIndentifier;
            }
            else
            {
                throw new System.ApplicationException("Bring AppRate prefab to Scene");
            }
        }
    }

    public static void OpenRating()
    {
        if (_instance != null)
        {
            // The market scheme opens the listing in the store app, while LinkApp builds the web
            // form of the same listing for sharing.
            Application.OpenURL(string.Format("market://details?id={0}", _instance._bundleIndentifier));
        }
        else
        {
            throw new System.ApplicationException("Bring AppRate prefab to Scene");
        }
    }

    public static void OpenDevelopPage()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }

    public static void OpenFanPage()
    {
        Application.OpenURL("fb://page/FAN_PAGE_ID");
    }

    public static string LinkApp()
    {
        if (_instance != null)
        {
            return string.Format("https://play.google.com/store/apps/details?id={0}", _instance._bundleIndentifier);
        }
        else
        {
            throw new System.ApplicationException("Bring AppRate prefab to Scene");
        }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(_instance);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
