/*
 * Drives the user screen's add-user form. The first button clears all six inputs and the dropdown
 * and opens the panel. AddUser enables the second button only while at least one input is filled
 * or the dropdown has left index 0. Disabling the screen hides the panel.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;

public class UserScreen : MonoBehaviour
{
    #region Variable Declaration

    public static UserScreen userInstance;

    [SerializeField]
    Button addUserBtn_1, addUserBtn_2;

    [SerializeField]
    GameObject addUserPanel;

    [SerializeField]
    TMP_InputField inputField_1, inputField_2, inputField_3, inputField_4, inputField_5, inputField_6;

    [SerializeField]
    TMP_Dropdown dropDown_1;

    #endregion

    void Start()
    {
        userInstance = this;

        addUserBtn_1.onClick.AddListener(AddUserOne);
        addUserBtn_2.onClick.AddListener(AddUser);

    }

    public void DisablePanels()
    {
        addUserPanel.SetActive(false);
    }

    void OnDisable()
    {
        DisablePanels();
    }

    void AddUserOne()
    {
        // Clearing everything returns the form to the state that AddUser treats as empty.
        inputField_1.text = inputField_2.text = inputField_3.text = inputField_4.text = inputField_5.text = inputField_6.text = "";
        dropDown_1.value = 0;

        Menu.menuInstance.AddUserScroll();
        addUserPanel.SetActive(true);
        Login.isUserPanel = true;

        // changing header to reflect title of the panel
        HomeScreen.homeInstance.status.text = "Add User";
    }

    /// <summary>
    /// Also the click listener of addUserBtn_2, so clicking it only re-runs this check. Example:
    /// with every input empty and the dropdown at 0, the button is disabled; typing one character
    /// into any input enables it.
    /// </summary>
    public void AddUser()
    {
        if(inputField_1.text != "" || inputField_2.text != "" || inputField_3.text != "" || inputField_4.text != "" || inputField_5.text != "" || inputField_6.text != "" || dropDown_1.value != 0)
        {
            addUserBtn_2.interactable = true;
        }
        else
        {
            addUserBtn_2.interactable = false;

            Debug.Log(addUserBtn_2.interactable);
        }
    }
}
