/*
 * Exposes two public methods that show or hide one outline object assigned in the inspector.
 */
using UnityEngine;

public class InputFieldHighlighter : MonoBehaviour
{
    [SerializeField] private GameObject outline;

    void Start()
    {
        
    }

    public void OutLineEnable()
    {
        outline.SetActive(true);
    }

    public void OutLineDisable()
    {
        outline.SetActive(false);
    }
}
