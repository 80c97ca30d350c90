/*
 * Static helpers that poll Unity input for the Escape key, or any key, going down this frame.
 */
using UnityEngine;

public class BackKey
{
    public static bool IsPressBackKey()
    {
        return Input.GetKeyDown(KeyCode.Escape);
    }

    public static bool IsPressAnyKey()
    {
        return Input.anyKeyDown;
    }
}
