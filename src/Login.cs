/*
 * Handles the login panel and the shared Back button: a login copies the typed user name to a
 * label, raises OnLogin and hides the panel, while CloseAction walks back one level through
 * whichever screen is open. Other screens set the public static panel flags when they open panels,
 * and CloseAction reads them in a fixed order to decide whether to step back inside a sub-panel,
 * close a screen, or leave for home. Other screens are reached through their static instance
 * fields.
 */
using TMPro;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class Login : MonoBehaviour
{
    [SerializeField]
    GameObject settingsPanel, homeScreen, homeBtn, profileScreen;

    [SerializeField]
    TMP_InputField userName, password;

    [SerializeField]
    TextMeshProUGUI userNameText, loginTxt;
    public Button BackBtn;
    [SerializeField]
    Button loginBtn, loginMainBtn;

    [SerializeField]
    Color nameColor;

    /// <summary>
    /// Set in Start so other scripts can call into the panel without a scene reference; it holds
    /// whichever Login ran Start last.
    /// </summary>
    public static Login loginInstance;
    /// <summary>
    /// Static, so it keeps its value while this object is disabled; CloseAction reads it to decide
    /// whether the home icons go white.
    /// </summary>
    public static bool loginStatus;
    public delegate void loginDel();
    /// <summary>
    /// Raised by LoginClick; the null-conditional call lets a login complete even when nothing has
    /// subscribed.
    /// </summary>
    public static event loginDel OnLogin;

    [SerializeField ] TextMeshProUGUI statusText;

    /// <summary>
    /// Navigation state shared across screens: a panel flag says which screen owns the Back button,
    /// and a sub-panel flag says Back should step back inside that screen rather than leave it.
    /// </summary>
    public static bool isSettingsPanel, isSettingsSubPanel, isLogsPanel, isProfilePanel, isUserPanel, isCalibrationPanel, isLogsSubPanels, isCalibSubPanel;
    /// <summary>
    /// Runs each time the panel is shown, so after LoginClick or CloseAction hides it, reopening
    /// refills both fields and makes Back usable again.
    /// </summary>
    private void OnEnable()
    {
        userName.text = "Test";
        password.text = "Test";
        BackBtn.interactable = true;
    }
    void Start()
    {
        loginInstance = this;

        // Only the top-level flags and isLogsSubPanels are cleared here; isSettingsSubPanel and
        // isCalibSubPanel keep whatever static value they had.
        isSettingsPanel = false;
        isLogsPanel = false;
        isProfilePanel = false;
        isUserPanel = false;
        isCalibrationPanel = false;
        isLogsSubPanels = false;


        loginBtn.onClick.AddListener(LoginClick);
        BackBtn.onClick.AddListener(CloseAction);
    }

    public void LoginClick()
    {
        // Set before OnLogin fires so handlers already see the logged-in state.
        loginStatus = true;
        userNameText.text = userName.text;
        userNameText.color = nameColor;

        OnLogin?.Invoke();
        loginTxt.text = "Logout";

        loginMainBtn.gameObject.SetActive(true);
        BackBtn.interactable = false;
        HomeScreen.homeInstance.BackColor();
        this.gameObject.SetActive(false);
        HomeScreen.homeInstance.ChangeIconColor();
        Menu.menuInstance.AllButtonsInteraction(true);
        HomeScreen.homeInstance.HomeColor();
        HomeScreen.homeInstance.indicator.SetActive(true);


        Debug.Log("New log in");

    }

    public void CloseAction()
    {
        // Checked in this order, so if two flags are set the earlier screen wins; each branch
        // steps back exactly one level.
        if (isSettingsPanel)
        {
            if (isSettingsSubPanel)
            {
                SettingsScreen.settingsInstance.BackFunction();
                isSettingsSubPanel = false;
            }
            else
            {
                SettingsScreen.settingsInstance.DisablePanels();
                BackBtn.interactable = true;
                isSettingsPanel = false;
                HomeScreen.homeInstance.status.text = "Settings";
            }
        }
        else if(isLogsPanel)
        {
            // isLogsSubPanels is not cleared here; LogsScreen.BackFunction clears it itself,
            // except when leaving the run-review export, where one more Back is needed.
            if (isLogsSubPanels)
            {
                LogsScreen.LogsInstance.BackFunction();
                Debug.Log("1");
            }
            else
            {
                Debug.Log("2");
                LogsScreen.LogsInstance.DisablePanels();
                BackBtn.interactable = true;
                isLogsPanel = false;
                HomeScreen.homeInstance.status.text = "Logs";
            }

        }
        else if (isProfilePanel)
        {
            ProfileScreen.profileInstance.DisablePanels();
            BackBtn.interactable = true;
            // Unlike the other screens, closing a profile panel re-shows profileScreen as the view
            // behind it.
            profileScreen.SetActive(true);
            isProfilePanel = false;
            HomeScreen.homeInstance.status.text = "Profiles";

        }
        else if (isUserPanel)
        {
            UserScreen.userInstance.DisablePanels();
            BackBtn.interactable = true;
            isUserPanel = false;
            HomeScreen.homeInstance.status.text = "Users";
        }
        else if (isCalibrationPanel)
        {
            if (isCalibSubPanel)
            {
                CalibrationScreen.calibrationInstance.BackFunction();
                isCalibSubPanel = false;
                Debug.Log("isCalibSubPanel");
            }
            else
            {
                CalibrationScreen.calibrationInstance.DisablePanels();
                BackBtn.interactable = true;
                isCalibrationPanel = false;
                HomeScreen.homeInstance.status.text = "Probe Calibration";
                Debug.Log("else");
            }
        }
        else
        {
            // No screen flag set: Back leaves the logged-in area, hiding this panel, resetting the
            // theme to slot ONE, closing all menu panels and clearing the top-level flags before
            // showing home.
            BackBtn.interactable = false;
            loginMainBtn.gameObject.SetActive(true);
            this.gameObject.SetActive(false);
            ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.ONE);
            Menu.menuInstance.DisableAllPanels();
            HomeScreen.homeInstance.ChangeIconColor();
            homeScreen.gameObject.SetActive(true);
            isSettingsPanel = false;
            isLogsPanel = false;
            isProfilePanel = false;
            isUserPanel = false;
            isCalibrationPanel = false;
            HomeScreen.homeInstance.HomeColor();

            HomeScreen.homeInstance.status.text = "Idle";
            if (!loginStatus)
            {
                HomeScreen.homeInstance.WhiteColorIcons();
            }
            // Only this one status text is replaced; any other status text stays as it is.
            if(statusText.text == "Enter Run Information")
            {
                statusText.text = "Idle";
            }
        }
        // Runs after every branch, so the back colour and the Menu scroll calls are refreshed
        // whatever level was closed.
        HomeScreen.homeInstance.BackColor();      

        Debug.Log(isSettingsPanel);
        Menu.menuInstance.SettingsScroll();
        Menu.menuInstance.EnterInfoScroll();
        Menu.menuInstance.DisplayScroll();
        Menu.menuInstance.EventScroll();
        Menu.menuInstance.RunLogScroll();
        Menu.menuInstance.ProfilesScroll();
    }
}
