/*
 * Shares plain text or a screenshot through an Android ACTION_SEND intent. Awake stores the latest
 * instance in the static field, which the static screenshot call needs because it has to run a
 * coroutine. The coroutine captures the screen, saves it as a PNG in persistent storage and,
 * outside the editor, sends the file with optional text. The isProcessing flag makes any
 * screenshot request made while a capture is running do nothing.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections;
using UnityEngine.UI;

public class Share : MonoBehaviour
{
    static Share Instance = null;

    static public void ShareScreenshot(string text = "")
    {
        // Nothing happens when no Share component has woken yet or a capture is still in progress.
        if (Instance != null && Instance.isProcessing == false)
            Instance.StartCoroutine(Instance.ThreadShareScreenshot(text));
    }
    static public void ShareText(string text = "")
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        // EXTRA_TEXT is attached only for non-empty text.
        if (!string.IsNullOrEmpty(text))
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    void Awake()
    {
        Instance = this;
    }

    bool isProcessing;
    IEnumerator ThreadShareScreenshot(string text)
    {
        isProcessing = true;

        // ReadPixels must run after the frame has finished rendering, or it would copy an
        // incomplete image.
        yield return new WaitForEndOfFrame();

        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();
        // Only the PNG bytes are needed after encoding, so the texture is released at once.
        Destroy(screenTexture);

        // The file name is fixed, so each share overwrites the previous screenshot.
        string destination = Path.Combine(Application.persistentDataPath, "ShareScores.png");
        File.WriteAllBytes(destination, dataToSave);

        // In the editor the PNG is still written, but no intent is sent.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            if (!string.IsNullOrEmpty(text))
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }

        isProcessing = false;
    }
}
