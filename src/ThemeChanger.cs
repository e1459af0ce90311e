/*
 * Colours every listed top-panel text and image with one of two serialized colours, picked by
 * slot. Slot ONE is applied at start, and other scripts can switch slots through the static
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class ThemeChanger : MonoBehaviour
{
    public enum Slot
    {
        ONE,
        TWO
    }

    [SerializeField]
    TextMeshProUGUI[] TopPanelText;

    [SerializeField]
    Image[] TopPanelImg;

    [SerializeField]
    Color colorOne, colorTwo;

    public static ThemeChanger themeChangerInstance;

    void OnEnable()
    {
        // Set on every enable, so the static always points at the most recently enabled instance.
        themeChangerInstance = this;
    }

    void Start()
    {
        ChangeTheme(Slot.ONE);
    }

    /// <summary>
    /// Each slot writes the same colour to the text and image arrays, so the whole top panel
    /// changes together. An empty array is simply skipped.
    /// </summary>
    public void ChangeTheme(Slot slot)
    {
        switch (slot)
        {
            case Slot.ONE:
                foreach(TextMeshProUGUI t in TopPanelText)
                {
                    t.color = colorOne;
                }

                foreach(Image i in TopPanelImg)
                {
                    i.color = colorOne;
                }
                
                break;
            
            case Slot.TWO:
                foreach (TextMeshProUGUI t in TopPanelText)
                {
                    t.color = colorTwo;
                }

                foreach (Image i in TopPanelImg)
                {
                    i.color = colorTwo;
                }
                break;
        }
    }
}
