/*
 * Drives the main menu: it switches which screen panel is visible, recolors the navigation
 * buttons, sets the theme slot and the status text shown by HomeScreen, toggles the info pop-ups
 * and snaps scrollable content back to its starting position. Start publishes the instance, hooks
 * up the buttons, opens the home screen and records each scroll content's starting bottom offset,
 * which the *Scroll methods later restore. Every screen method goes through DisableAllPanels,
 * directly or via SelectScreen, before activating its own panel, and DisableAllPanels also clears
 * the Login popup flags. Other scripts reach this class through menuInstance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    //------- [Fields]-------
    public enum MenuButtonsType
    {
        HOME, SETTINGS, LOGS, POFILES, USER_SCREEN, CALIBRATION
    };
    /// <summary>
    /// Assigned in Start, so it is null for any script that reads it before this component has
    /// started; ProfileScreen and RunInformation call through it.
    /// </summary>
    public static Menu menuInstance;    //instance reference

    [SerializeField] private HomeScreen _homeScreen; //instance reference
    [SerializeField] private Button home, settings, logs, profiles, userScreen, calibration, homeInfo, settingsInfo, logsInfo, profileInfo, userInfo, calibrationInfo,infoCancel; //button references
    [SerializeField] private GameObject homePanel, settingsPanel, logsPanel,profilesPanel, userScreenPanel, calibrationPanel,  EnterRunInfo ; //panel references
    [SerializeField] private GameObject homeInfoPanel, settingsInfoPanel, logsInfoPanel, profileInfoPanel, userInfoPanel, calibrationInfoPanel; //panel references
    [SerializeField] private Color buttonSelectedColor, buttonNormalColor;  //button normal and selected color
    /// <summary>
    /// Content rects of the scrollable panels; their vertical offsets are what the *Scroll methods
    /// reset.
    /// </summary>
    [SerializeField] private RectTransform enterInfo_bar, settings_bar,display_bar,event_bar,run_bar, profiles_bar ,addProfiles_bar, addUser_bar, homeInfo_bar, userInfo_bar; //scroll positions in scrollable panels
    
    /// <summary>
    /// Each holds its bar's offsetMin.y as read once in Start, the bottom edge restored when that
    /// content is reopened.
    /// </summary>
    private float enterInfo_val, settings_val, display_val, event_val, run_val, profiles_val, addProfiles_val, addUser_val, homeInfo_val,userInfo_val; //previous scroll position values
    void Start()
    {
        // While in full screen, switches to the borderless FullScreenWindow mode rather than
        // leaving full screen.
        if(Screen.fullScreen) { Screen.fullScreenMode = FullScreenMode.FullScreenWindow; }
        menuInstance = this;
        // The five section buttons start non-interactable and stay so until
        // AllButtonsInteraction(true) is called; the home button is not affected.
        AllButtonsInteraction(false);
        GoToHome();
        settings.onClick.AddListener(Settings);
        logs.onClick.AddListener(Logs);
        profiles.onClick.AddListener(Profiles);
        userScreen.onClick.AddListener(UsersScreen);
        calibration.onClick.AddListener(Calibrations);
        homeInfo.onClick.AddListener(HomeInfo);
        settingsInfo.onClick.AddListener(SettingsInfo);
        logsInfo.onClick.AddListener(LogsInfo);
        profileInfo.onClick.AddListener(ProfileInfo);
        userInfo.onClick.AddListener(UserInfo);
        calibrationInfo.onClick.AddListener(CalibrationInfo);
        infoCancel.onClick.AddListener(CloseInfo);

        // These are the bottom offsets the layout has at startup; a later call to the matching
        // *Scroll method puts the content back to exactly this value.
        enterInfo_val = enterInfo_bar.offsetMin.y;
        settings_val = settings_bar.offsetMin.y;
        display_val = display_bar.offsetMin.y;
        event_val = event_bar.offsetMin.y;
        run_val = run_bar.offsetMin.y;
        profiles_val = profiles_bar.offsetMin.y;
        addProfiles_val = addProfiles_bar.offsetMin.y;
        addUser_val = addUser_bar.offsetMin.y;
        homeInfo_val = homeInfo_bar.offsetMin.y;
        userInfo_val = userInfo_bar.offsetMin.y;
    }

    //------- [EnableDisable(bool)]-------
    // this method enables or disables all the buttons in the menu screen
    public void AllButtonsInteraction(bool value)
    {
        // The home button is left alone, so it stays usable even when value is false.
        settings.interactable = value;
        logs.interactable = value;
        profiles.interactable = value;
        userScreen.interactable = value;
        calibration.interactable = value;

    }

    //------- [EnableSelectedButton(button)]-------
    // this method makes sures that only one button is selected at a time
    public void EnableSelectedButton(Button selectedButton)
    {
        // All six navigation buttons are reset first so an earlier selection never stays tinted;
        // the button passed in is then colored, whichever one it is.
        home.image.color = buttonNormalColor;
        settings.image.color = buttonNormalColor;
        logs.image.color = buttonNormalColor;
        profiles.image.color = buttonNormalColor;
        userScreen.image.color = buttonNormalColor;
        calibration.image.color = buttonNormalColor;

        selectedButton.image.color = buttonSelectedColor;
    }

    //------- [Go to HomeScreen(button)]-------
    // morph menu to home
    public void GoToHome()
    {
        DisableAllPanels();
        // Theme slot ONE goes with the home screen; every section screen below switches to slot
        // TWO.
        ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.ONE);
        homePanel.SetActive(true);
    }
    public void GoToRunTestInfo()
    {
        DisableAllPanels();
        EnterRunInfo.SetActive(true);
    }
    //------- [DisableAllPanels(button)]-------
    // this method is used to disable all meun panels other than home(default)
    public void DisableAllPanels()
    {
        // homePanel is not hidden here, so the home panel keeps its state; SelectScreen hides it
        // separately.
        settingsPanel.SetActive(false);
        logsPanel.SetActive(false);
        profilesPanel.SetActive(false);
        userScreenPanel.SetActive(false);
        calibrationPanel.SetActive(false);
        EnterRunInfo.SetActive(false);

        // disable all pop up panels
        Login.isSettingsPanel = false;
        // These static Login flags are cleared on every screen change, including the
        // isProfilePanel flag that ProfileScreen.AddProfile sets.
        Login.isLogsPanel = false;
        Login.isProfilePanel = false;
        Login.isUserPanel = false;
        Login.isCalibrationPanel = false;

    }
    public void ShowRunLogs()
    {
        // Goes home through GoToHome, which leaves button colors and status text as they were,
        // then asks the serialized HomeScreen reference to show the run log.
        GoToHome();
        _homeScreen.ShowRunLog();
    }
    /// <summary>
    /// Unlike GoToHome, also refreshes HomeScreen's icons and back color, tints the home button,
    /// disables the Login back button and sets the status to Idle.
    /// </summary>
    public void Home()
    {
        DisableAllPanels();
        ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.ONE);
        homePanel.SetActive(true);

        HomeScreen.homeInstance.ChangeIconColor();
        home.image.color = buttonSelectedColor;
        // Only SelectScreen makes the back button interactable, so it is on for every section
        // screen and off on home.
        Login.loginInstance.BackBtn.interactable = false;
        HomeScreen.homeInstance.BackColor();
        HomeScreen.homeInstance.status.text = "Idle";
    }
    public void Settings()
    {
        ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.TWO);
        // SelectScreen must run before the panel is activated, because its DisableAllPanels would
        // otherwise hide settingsPanel right after it was shown.
        SelectScreen();
        // The scroll is reset before the panel appears, so settings always opens at its starting
        // scroll position.
        SettingsScroll();
        Debug.Log(" scrollbar.value = " + settings_bar.offsetMin);
        settingsPanel.SetActive(true);


        HomeScreen.homeInstance.SettingsColor();
        HomeScreen.homeInstance.status.text = "Settings";
    }
    public void Logs()
    {
        ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.TWO);
        SelectScreen();
        logsPanel.SetActive(true);
        logs.image.color = buttonSelectedColor;
        HomeScreen.homeInstance.status.text = "Logs";
    }
    public void Profiles()
    {
        ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.TWO);
        SelectScreen();
        ProfilesScroll();
        profilesPanel.SetActive(true);
        profiles.image.color = buttonSelectedColor;
        HomeScreen.homeInstance.status.text = "Profiles";
    }
    public void UsersScreen()
    {
        ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.TWO);
        SelectScreen();
        userScreenPanel.SetActive(true);
        userScreen.image.color = buttonSelectedColor;
        HomeScreen.homeInstance.status.text = "Users";
    }
    public void Calibrations()
    {
        ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.TWO);
        SelectScreen();
        calibrationPanel.SetActive(true);
        calibration.image.color = buttonSelectedColor;
        HomeScreen.homeInstance.status.text = "Probe Calibration";
    }
    //------- [Common Method For Select Screen]-------
    public void SelectScreen()
    {
        // Shared opening step for every section screen; callers activate their own panel after it,
        // since it begins by hiding all panels.
        DisableAllPanels();
        Login.loginInstance.BackBtn.interactable = true;
        HomeScreen.homeInstance.BackColor();
        HomeScreen.homeInstance.ChangeIconColor();
        homePanel.SetActive(false);
    }
    public void HomeInfo()
    {
        // The scroll is reset on every press, including the press that hides the info panel.
        HomeInfoScroll();
        // activeInHierarchy is false while any parent is inactive, so under a hidden parent this
        // always sets the panel active instead of toggling it off.
        homeInfoPanel.SetActive(!homeInfoPanel.activeInHierarchy);
    }
    public void SettingsInfo()
    {
        settingsInfoPanel.SetActive(!settingsInfoPanel.activeInHierarchy);
    }
    public void LogsInfo()
    {
        logsInfoPanel.SetActive(!logsInfoPanel.activeInHierarchy);
    }
    public void ProfileInfo()
    {
        profileInfoPanel.SetActive(!profileInfoPanel.activeInHierarchy);
    }
    public void UserInfo()
    {
        UserInfoScroll();
        userInfoPanel.SetActive(!userInfoPanel.activeInHierarchy);
    }
    public void CalibrationInfo()
    {
        calibrationInfoPanel.SetActive(!calibrationInfoPanel.activeInHierarchy);
    }

    public void CloseInfo()
    {
        // Hides all six info panels whichever one is open, so the single cancel button serves them
        // all.
        homeInfoPanel.SetActive(false);
        settingsInfoPanel.SetActive(false);
        logsInfoPanel.SetActive(false);
        profileInfoPanel.SetActive(false);
        userInfoPanel.SetActive(false);
        calibrationInfoPanel.SetActive(false);
    }
    public void SettingsScroll()
    {
        Debug.Log("Called");
        // Top offset goes to 0 and bottom offset back to the Start value; e.g. content scrolled to
        // top 300 and bottom -500, with -800 captured, becomes 0 and -800.
        settings_bar.offsetMax = new Vector2(settings_bar.offsetMax.x, 0);
        settings_bar.offsetMin = new Vector2(settings_bar.offsetMin.x, settings_val);
    }
    public void EnterInfoScroll()
    {
        // Same reset as SettingsScroll; each *Scroll method below repeats it for its own rect and
        // saved value, and they are public so other screens (RunInformation, ProfileScreen) can
        // call them.
        enterInfo_bar.offsetMax = new Vector2(enterInfo_bar.offsetMax.x, 0);
        enterInfo_bar.offsetMin = new Vector2(enterInfo_bar.offsetMin.x, enterInfo_val);
    }
    public void DisplayScroll()
    {
        display_bar.offsetMax = new Vector2(display_bar.offsetMax.x, 0);
        display_bar.offsetMin = new Vector2(display_bar.offsetMin.x, display_val);
    }
    public void EventScroll()
    {
        event_bar.offsetMax = new Vector2(event_bar.offsetMax.x, 0);
        event_bar.offsetMin = new Vector2(event_bar.offsetMin.x, event_val);
    }
    public void RunLogScroll()
    {
        run_bar.offsetMax = new Vector2(run_bar.offsetMax.x, 0);
        run_bar.offsetMin = new Vector2(run_bar.offsetMin.x, run_val);
    }
    public void ProfilesScroll()
    {
        profiles_bar.offsetMax = new Vector2(profiles_bar.offsetMax.x, 0);
        profiles_bar.offsetMin = new Vector2(profiles_bar.offsetMin.x, profiles_val);
    }
    public void AddProfilesScroll()
    {
        addProfiles_bar.offsetMax = new Vector2(addProfiles_bar.offsetMax.x, 0);
        addProfiles_bar.offsetMin = new Vector2(addProfiles_bar.offsetMin.x, addProfiles_val);
    }
    public void AddUserScroll()
    {
        addUser_bar.offsetMax = new Vector2(addUser_bar.offsetMax.x, 0);
        addUser_bar.offsetMin = new Vector2(addUser_bar.offsetMin.x, addUser_val);
    }
    public void HomeInfoScroll()
    {
        homeInfo_bar.offsetMax = new Vector2(homeInfo_bar.offsetMax.x, 0);
        homeInfo_bar.offsetMin = new Vector2(homeInfo_bar.offsetMin.x, homeInfo_val);
    }
    public void UserInfoScroll()
    {
        userInfo_bar.offsetMax = new Vector2(userInfo_bar.offsetMax.x, 0);
        userInfo_bar.offsetMin = new Vector2(userInfo_bar.offsetMin.x, userInfo_val);
    }
}
