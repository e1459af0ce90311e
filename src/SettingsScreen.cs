/*
 * Runs the settings screen: each menu button hides every panel, shows one, resets that panel's
 * controls to fixed defaults, disables its save button and sets the header text on HomeScreen.
 * checkSave compares the active panel's controls against those same defaults and enables the save
 * button only while something differs. Save turns it off again. The unit name panel works
 * differently: it opens on top of whatever is showing, is tracked by isUnitName and
 * Login.isSettingsSubPanel, and is closed by BackFunction. If you change a default in a switch
 * method, change it in checkSave too, or the save button will be enabled when nothing has been
 * edited.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingsScreen : MonoBehaviour
{
    #region Variable Declaration

    /// <summary>
    /// Set in Start, so other scripts that read it before this object's Start runs see null or an
    /// older instance.
    /// </summary>
    public static SettingsScreen settingsInstance;

    [SerializeField] Button chartBtn, customFieldsBtn, alarmBtn, printerBtn, displayBtn, connectivityBtn, securityBtn, aboutBtn, unitNameBtn, chartSave, customFieldSave, alarmSave, displaySave, securitySave, printerSave, unitNameSaveBtn;

    [SerializeField] GameObject chartPanel, customFieldsPanel, alarmPanel, printerPanel, displayPanel, connectivityPanel, securityPanel, aboutPanel, unitNamePanel;

    [SerializeField] TextMeshProUGUI titleText, simulationTitle;

    [SerializeField] Toggle toggle_1, toggle_2, toggle_3, toggle_4, toggle_5, toggle_6, toggle_7, toggle_8, toggle_9, toggle_0;
    [SerializeField] TMP_InputField inputField_1, inputField_2;

    [SerializeField] Slider slider;
    [SerializeField] TMP_Dropdown dropDown_1, dropDown_2, dropDown_3, dropDown_4, dropDown_5, dropDown_6, dropDown_7, dropDown_8, dropDown_9, dropDown_10;

    /// <summary>
    /// True only while the unit name sub-panel is open. checkSave and BackFunction use it to tell
    /// that panel apart from the main ones.
    /// </summary>
    bool isUnitName;

    #endregion

    void Start()
    {
       
        // The instance is assigned before the listeners are wired, so button handlers that reach
        // other scripts through their statics can also find this one.
        settingsInstance = this;

        // On click for each settings list sub-items
        chartBtn.onClick.AddListener(Chart);
        customFieldsBtn.onClick.AddListener(CustomFields);
        alarmBtn.onClick.AddListener(Alarm);
        printerBtn.onClick.AddListener(Printer);
        displayBtn.onClick.AddListener(Display);
        connectivityBtn.onClick.AddListener(Connectivity);
        securityBtn.onClick.AddListener(Security);
        aboutBtn.onClick.AddListener(About);
        unitNameBtn.onClick.AddListener(UnitName);
    }

    /// <summary>
    /// Hides all nine panels. The Login flags and the header text are left as they are, so callers
    /// set those themselves.
    /// </summary>
    public void DisablePanels()
    {
        chartPanel.SetActive(false);
        customFieldsPanel.SetActive(false);
        alarmPanel.SetActive(false);
        printerPanel.SetActive(false);
        displayPanel.SetActive(false);
        connectivityPanel.SetActive(false);
        securityPanel.SetActive(false);
        aboutPanel.SetActive(false);
        unitNamePanel.SetActive(false);
    }

    /// <summary>
    /// Leaving the screen clears the sub-panel state and hides every panel, so the screen always
    /// reopens with no panel showing.
    /// </summary>
    void OnDisable()
    {
        isUnitName = false;
        Login.isSettingsSubPanel = false;
        DisablePanels();
    }

    /// <summary>
    /// Acts only when the unit name sub-panel is open. The header goes back to "Display Settings",
    /// the title that panel is reached from in the normal flow.
    /// </summary>
    public void BackFunction()
    {
        if(Login.isSettingsSubPanel)
        {
            if(isUnitName)
            {
                unitNamePanel.SetActive(false);
                isUnitName = false;
                Login.isSettingsSubPanel = false;

                Debug.Log("back_1");
                HomeScreen.homeInstance.status.text = "Display Settings";
            }

        }
    }

    #region Switch

    // switching to chart settings 
    public void Chart()
    {
        #region resetting all check points

        // These values are the defaults that checkSave's chart branch compares against: toggles 1
        // to 3 on and dropdowns 4 to 6 at index 0.
        toggle_1.isOn = true;
        toggle_2.isOn = true;
        toggle_3.isOn = true;

        dropDown_4.value = 0;
        dropDown_5.value = 0;
        dropDown_6.value = 0;

        // The controls now match the defaults, so nothing is left to save.
        chartSave.interactable = false;
        #endregion

        // The panel is shown only after the reset, so it never appears with the previous session's
        // values.
        DisablePanels();
        chartPanel.SetActive(true);
        Login.isSettingsPanel = true;

        // changing header to reflect title of the panel
        HomeScreen.homeInstance.status.text = "Chart";

    }

    // switching to custom fields settings 
    public void CustomFields()
    {
        #region resetting all check points

        toggle_4.isOn = true;
        // This literal must match the one in checkSave exactly, because that comparison is
        // case-sensitive.
        inputField_1.text = "Custom Field";

        customFieldSave.interactable = false;
        #endregion

        DisablePanels();
        customFieldsPanel.SetActive(true);
        Login.isSettingsPanel = true;

        // changing header to reflect title of the panel
        HomeScreen.homeInstance.status.text = "Custom Fields";
    }

    // switching to alarm settings 
    public void Alarm()
    {
        #region resetting all check points

        dropDown_7.value = 0;
        dropDown_8.value = 0;

        alarmSave.interactable = false;
        #endregion

        DisablePanels();
        alarmPanel.SetActive(true);
        Login.isSettingsPanel = true;

         // changing header to reflect title of the panel
        HomeScreen.homeInstance.status.text = "Alarm";
    }

    // switching to display settings 
    public void Display()
    {
        #region resetting all check points

        // 0.7 is the display default; checkSave enables saving as soon as the slider leaves this
        // exact value.
        slider.value = 0.7f;
        dropDown_9.value = 0;
        dropDown_10.value = 0;

        displaySave.interactable = false;
        #endregion
        // This is the only switch that also calls Menu's DisplayScroll before showing its panel.
        Menu.menuInstance.DisplayScroll();

        DisablePanels();
        displayPanel.SetActive(true);
        Login.isSettingsPanel = true;
        // changing header to reflect title of the panel
        HomeScreen.homeInstance.status.text = "Display Settings";

    }

    // switching to connectivity settings 
    public void Connectivity()
    {
        // No controls are reset and no header is set, so the header keeps the previous panel's
        // title.
        DisablePanels();
        connectivityPanel.SetActive(true);
        Login.isSettingsPanel = true;
    }

    // switching to security settings 
    public void Security()
    {
        #region resetting all check points

        dropDown_1.value = 0;

        securitySave.interactable = false;
        #endregion

        DisablePanels();
        securityPanel.SetActive(true);
        Login.isSettingsPanel = true;

        // changing header to reflect title of the panel
        HomeScreen.homeInstance.status.text = "Security";
    }

    // switching to about settings 
    public void About()
    {
        // Like Connectivity, this switch resets nothing and leaves the header text unchanged.
        DisablePanels();
        aboutPanel.SetActive(true);
        Login.isSettingsPanel = true;
    }

    // switching to printer settings 
    public void Printer()
    {
        #region resetting all check points

        dropDown_2.value = 0;
        dropDown_3.value = 0;
        // Printer defaults: toggles 8, 9 and 0 on and dropdowns 2 and 3 at index 0.
        toggle_8.isOn = true;
        toggle_9.isOn = true;
        toggle_0.isOn = true;

        printerSave.interactable = false;
        #endregion

        DisablePanels();
        printerPanel.SetActive(true);
        Login.isSettingsPanel = true;

        // changing header to reflect title of the panel
        HomeScreen.homeInstance.status.text = "Printer";
    }

    /// <summary>
    /// DisablePanels is not called here, so this panel opens on top of the current one. The input
    /// starts as a copy of the current title, so CheckName keeps the save button disabled until the
    /// text differs.
    /// </summary>
    public void UnitName()
    {
        unitNameSaveBtn.interactable = false;
        inputField_2.text = titleText.text;

        unitNamePanel.SetActive(true);
        Login.isSettingsSubPanel = true;

        isUnitName = true;

        Login.isSettingsPanel = true;

        // changing header to reflect title of the panel
        HomeScreen.homeInstance.status.text = "Unit Name";

    }
    #endregion

    #region Check whether atleast one setting is configured to save any of the settings

    /// <summary>
    /// Only the first active panel in this if-else chain is checked. The unit name branch is
    /// reached only when none of the six main panels is active. Example: on the chart panel,
    /// setting dropDown_5 to 2 enables chartSave; setting it back to 0 with toggles 1 to 3 on
    /// disables it again.
    /// </summary>
    public void checkSave()
    {
       
        // check whether user configured atleast one setting. If true then save button is enabled for changed settings.
        if (chartPanel.activeInHierarchy)
        {
            if(dropDown_4.value != 0 || dropDown_5.value != 0 || dropDown_6.value != 0 || !toggle_1.isOn || !toggle_2.isOn || !toggle_3.isOn)
            {
                chartSave.interactable = true;
            }
            else
            {
                chartSave.interactable = false;
            }
        }
        else if (customFieldsPanel.activeInHierarchy)
        {
            if (!toggle_4.isOn || inputField_1.text != "Custom Field")
            {
                customFieldSave.interactable = true;
            }
            else
            {
                customFieldSave.interactable = false;
            }
        }
        else if (alarmPanel.activeInHierarchy)
        {
            if (dropDown_7.value != 0 || dropDown_8.value != 0 )
            {
                alarmSave.interactable = true;
            }
            else
            {
                alarmSave.interactable = false;
            }
        }
        else if (displayPanel.activeInHierarchy)
        {
            if (slider.value != 0.7f || dropDown_9.value != 0 || dropDown_10.value != 0)
            {
                displaySave.interactable = true;
            }
            else
            {
                displaySave.interactable = false;
            }
        }
        else if (securityPanel.activeInHierarchy)
        {
            if (dropDown_1.value != 0)
            {
                securitySave.interactable = true;
            }
            else
            {
                securitySave.interactable = false;
            }
        }
        else if (printerPanel.activeInHierarchy)
        {
            if (dropDown_2.value != 0 || dropDown_3.value != 0 || !toggle_8.isOn || !toggle_9.isOn || !toggle_0.isOn)
            {
                printerSave.interactable = true;
            }
            else
            {
                printerSave.interactable = false;
            }
        }
        else if (isUnitName)
        {
            Debug.Log("as");
            unitNameSaveBtn.interactable = true;
        }

    }

    #endregion

    #region On Save Button

    /// <summary>
    /// Only the save button of the first active panel is disabled; this method stores no values.
    /// The unit name panel is not covered here, since SaveName handles it.
    /// </summary>
    public void Save()
    {
        if (chartPanel.activeInHierarchy)
        {
            chartSave.interactable = false;
        }
        else if (customFieldsPanel.activeInHierarchy)
        {
            customFieldSave.interactable = false;
        }
        else if (alarmPanel.activeInHierarchy)
        {
            alarmSave.interactable = false;
        }
        else if (displayPanel.activeInHierarchy)
        {
            displaySave.interactable = false;
        }
        else if (securityPanel.activeInHierarchy)
        {
            securitySave.interactable = false;
        }
        else if (printerPanel.activeInHierarchy)
        {
            printerSave.interactable = false;
        }
    }

    public void CheckName()
    {
        // An exact string comparison, so a case change or a trailing space counts as a new name.
        if (inputField_2.text != titleText.text)
        {
            unitNameSaveBtn.interactable = true;
        }
        else
        {
            unitNameSaveBtn.interactable = false;
        }

    }

    public void SaveName()
    {
        // The same name goes to both the screen title and the simulation title, so the two stay in
        // step.
        titleText.text = inputField_2.text;
        simulationTitle.text = inputField_2.text;

        // The input now equals the title, which is the same state in which CheckName keeps the
        // button disabled.
        unitNameSaveBtn.interactable = false;
    }
    #endregion
}
