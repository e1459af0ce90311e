/*
 * A button switches the window between full screen and windowed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullScreen : MonoBehaviour
{
    [SerializeField]
    Button _fullScreenBtn;

    // Start is called before the first frame update
    private void Start()
    {
        _fullScreenBtn.onClick.AddListener(FullScreenMode);
    }
    private void FullScreenMode()
    {
        // Both branches invert the flag, so each click toggles the mode.
        if (Screen.fullScreen)
        {
            Screen.fullScreen = !Screen.fullScreen;
        }
        else
        {
            Screen.fullScreen = !Screen.fullScreen;
        }
    }
}
