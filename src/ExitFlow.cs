/*
 * Shows a quit-confirmation panel from a button or the Escape key. Confirming with Yes or Return
 * closes the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitFlow : MonoBehaviour
{
    [SerializeField]
    Button _exitBtn;
    [SerializeField]
    Button _yes;
    [SerializeField]
    Button _no;
    [SerializeField]
    GameObject _exitPanel;

    /// <summary>
    /// OnEnable runs on every enable, so listeners are removed before adding; otherwise each
    /// re-enable would add another handler per button.
    /// </summary>
    private void OnEnable()
    {
        _exitBtn.onClick.RemoveListener(Exit);
        _yes.onClick.RemoveListener(ExitYesBtn);
        _no.onClick.RemoveListener(ExitNoBtn);
        _exitBtn.onClick.AddListener(Exit);
        _yes.onClick.AddListener(ExitYesBtn);
        _no.onClick.AddListener(ExitNoBtn);
    }
    private void Update()
    {
        // Escape both opens and closes the panel.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            _exitPanel.SetActive(!_exitPanel.activeInHierarchy);
        }
        // Return quits only while the panel is visible.
        if(_exitPanel.activeInHierarchy && Input.GetKeyDown(KeyCode.Return))
        {
            Debug.Log("new");
            ExitYesBtn();
        }
    }
    public void Exit()
    {
        _exitPanel.SetActive(true);
    }
    public void ExitYesBtn()
    {
        // Has no effect when running inside the Unity Editor.
        Application.Quit();
    }
    public void ExitNoBtn()
    {
        _exitPanel.SetActive(false);
    }
}
