/*
 * Locks the screen to portrait or landscape-left in Awake and allows auto-rotation only to the two
 * matching directions, then switches to auto-rotation in Start.
 */
using UnityEngine;

public class OrientationDevice : MonoBehaviour
{
    [SerializeField]
    private bool _isPortrait = true;

    private void Awake()
    {
        if (_isPortrait)
        {
            if (Screen.orientation != ScreenOrientation.Portrait)
            {
                Screen.orientation = ScreenOrientation.Portrait;
            }

            // These flags pick the directions AutoRotation may use: both portrait ones here, both
            // landscape ones in the other branch.
            Screen.autorotateToPortraitUpsideDown = true;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToLandscapeLeft = false;
        }
        else
        {
            if (Screen.orientation != ScreenOrientation.LandscapeLeft)
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }

            Screen.autorotateToPortraitUpsideDown = false;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToLandscapeLeft = true;
        }
    }

    private void Start()
    {
        // Setting AutoRotation after the Awake lock lets the device turn, but only between the
        // directions enabled there.
        Screen.orientation = ScreenOrientation.AutoRotation;
    }
}
