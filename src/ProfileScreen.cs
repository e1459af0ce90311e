/*
 * Controls the profile screen: the add-profile form, the preset popup and the save button's
 * enabled state. Start publishes the instance and wires the add and view buttons. Opening the form
 * resets its fields and sets Login.isProfilePanel, which Menu.DisableAllPanels clears on the next
 * screen change.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class ProfileScreen : MonoBehaviour
{
    //------- [Fields]-------
    public static ProfileScreen profileInstance;
    [SerializeField] private Button addProfileBtn, viewBtn, saveBtn;
    [SerializeField] private GameObject addProfilePanel, presetPanel, presetPopupPanel,radioBtns;
    [SerializeField] private TMP_Dropdown dropDown_1;
    [SerializeField] private TMP_InputField profileName, setPoint;
    [SerializeField] private Toggle toggle_1, toggle_2;
    void Start()
    {
        profileInstance = this;
        addProfileBtn.onClick.AddListener(AddProfile);
        viewBtn.onClick.AddListener(Popup);
    }

    public void DisablePanels()
    {
        addProfilePanel.SetActive(false);
        presetPanel.SetActive(false);
    }
    /// <summary>
    /// Leaving the screen hides the form and preset panel, so the screen reopens without either of
    /// them showing.
    /// </summary>
    private void OnDisable()
    {
        DisablePanels();
    }

    //------- [AddProfile]-------
    // this method is used to show add profile window when called
    private void AddProfile()
    {
        // The form goes back to these defaults on every open; they are the same values checkSave
        // treats as nothing entered.
        dropDown_1.value = 0;
        profileName.text = "";
        setPoint.text= "";
        // change profile scroll
        Debug.Log("back");
        Menu.menuInstance.AddProfilesScroll();
        addProfilePanel.SetActive(true);
        Login.isProfilePanel = true;
        HomeScreen.homeInstance.status.text = "Add Profile";
        toggle_1.isOn = true;
        toggle_2.isOn = false;
    }

    //------- [Popup]-------
    // this method is used to show preset when called
    private void Popup()
    {
        presetPopupPanel.SetActive(true);
        
    }

    //------- [Close]-------
    // this method is used to close preset when called
    public void Close()
    {
        presetPopupPanel.SetActive(false);
    }

    public void PresetRun()
    {
        HomeScreen.homeInstance.RunPreset();
        presetPopupPanel.SetActive(false);
    }

    public void DropDown()
    {
        // Only option index 1 shows the radio buttons; every other index hides them.
        if(dropDown_1.value == 1){
            // sets
            radioBtns.SetActive(true);
        } else {
            // runs
            radioBtns.SetActive(false);
        }
    }

    public void checkSave()
    {
        // Save stays disabled only while all three are untouched; any one change enables it, e.g.
        // name "A" with dropdown 0 and an empty set point enables save.
        if (dropDown_1.value == 0 && profileName.text == "" && setPoint.text == "")
        {
            // save disabled
            saveBtn.interactable = false;
        }
        else
        {
            // save enable
            saveBtn.interactable = true;
        }
    }
    public void Save()
    {
        // The button stays disabled until checkSave runs again.
        saveBtn.interactable = false;
    }
}
