/*
 * Hides its own GameObject when the close button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Info : MonoBehaviour
{
    [SerializeField] private Button close;

    void Start()
    {
        close.onClick.AddListener(CloseAction);
    }

    public void CloseAction()
    {
        gameObject.SetActive(false);
    }
}
