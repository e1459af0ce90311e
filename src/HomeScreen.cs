/*
 * Drives the home screen and top-level navigation of a Unity UI. Click listeners added in Start
 * call methods here that show or hide panels, switch ThemeChanger slots, recolour and enable
 * navigation buttons, and call into Menu and Login. The shown text of status and loginText doubles
 * as the screen's state, so methods branch on exact strings such as "Idle", "Warming" or "Login".
 * Login state is also read from Login.loginStatus, and the Login.OnLogin event, subscribed in
 * OnEnable, returns the screen to Idle after sign-in. Update redraws the clock and user name every
 * frame and decides whether wifiIcon is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using System;

public class HomeScreen : MonoBehaviour
{
    [SerializeField] private Button runLast, warming, warmCancel, warmYes, info, login, warmingOne, warmingTwo, runLogOut;
    [SerializeField] private Button homeBtn, profilesBtn, settingsBtn, logBtn, userBtn, calBtn;
    [SerializeField] private Button stopBtn, cancelBtn, yesBtn;
    [SerializeField] private Button viewProfile, closeProfile;
    [SerializeField] private Button enterBtn;
    /// <summary>
    /// Shown on screen and also read back as the run state; the branches below compare its exact
    /// text, so changing a state string means changing every test of it.
    /// </summary>
    public TextMeshProUGUI status;
    /// <summary>
    /// Status shown during a run; Stop stores its text in tempStatus so Cancel can put it back.
    /// </summary>
    public TextMeshProUGUI simulationStatus;

    [SerializeField] private TextMeshProUGUI runTest;
    [SerializeField] private TextMeshProUGUI userNameText;
    /// <summary>
    /// Its text, "Login" or anything else, is what RunLast, LoginBtn, LoginAction and
    /// PriorRunReview test to decide which path to take.
    /// </summary>
    [SerializeField] private TextMeshProUGUI loginText;
    [SerializeField] private TextMeshProUGUI simulationUserName;
    [SerializeField] private GameObject userName, loginTxtBtn, openScreen, warmWarning, priorBtn;
    [SerializeField] private GameObject homeScreen, loginScreen, infoPanel;
    [SerializeField] private GameObject mainScreen, profilePanel, showRunLog, outline, leftPanel, topPanel, entryPanel;
    [SerializeField] private GameObject wifiIcon, runLastImage, stopPanel, coolOutlineOne,coolOutlineTwo,warmOutline,ProfilePanel, runLogsPanel, runReviewPanel;
    [SerializeField] private Color userColor, whiteColor, disabledColor;

    /// <summary>
    /// Assigned in Start, so it is null for any code that reads it before this component's Start
    /// has run.
    /// </summary>
    public static HomeScreen homeInstance;

    [SerializeField] private Button backBtn, cooling_1Btn, cooling_2Btn, warmingBtn;

    [SerializeField] private TextMeshProUGUI username;
    [SerializeField] private TextMeshProUGUI password;
    [SerializeField] private GameObject[] TextFields;

    [SerializeField] private TMP_InputField dataTagName, runfileName, note, customField;
    [SerializeField] private TextMeshProUGUI userNameTxt, dateTimeTxt, dataTagTxt, runfileNameTxt, noteTxt, customFieldTxt;

    public GameObject indicator;
    /// <summary>
    /// Raised by the login-opening paths and PriorRunReview, set to zero on logout, and otherwise
    /// only written to the debug log.
    /// </summary>
    private int pressCount;
    /// <summary>
    /// Holds simulationStatus text between Stop and Cancel.
    /// </summary>
    private string tempStatus;
    private void OnEnable()
    {
        // Each time this component is enabled, OnLogin is added to the Login event, so a sign-in
        // resets this screen to Idle.
        Login.OnLogin += OnLogin;
    }

    // Start is called before the first frame update
    void Start()
    {
        homeInstance = this;
        status.text = "Idle";

        pressCount = 0;
        
        // The user name stays hidden until OnLogin shows it.
        userName.gameObject.SetActive(false);

        runLast.onClick.AddListener(RunLast);
        info.onClick.AddListener(Info);
        login.onClick.AddListener(LoginAction);
        warming.onClick.AddListener(Warming);
        warmingOne.onClick.AddListener(WarmingOne);
        warmingTwo.onClick.AddListener(WarmingTwo);
        runLogOut.onClick.AddListener(ShowRunLogOut);

        stopBtn.onClick.AddListener(Stop);
        cancelBtn.onClick.AddListener(Cancel);
        yesBtn.onClick.AddListener(Yes);

        cooling_1Btn.onClick.AddListener(CoolingOne);
        cooling_2Btn.onClick.AddListener(CoolingTwo);
        warmingBtn.onClick.AddListener(WarmingGraph);

        viewProfile.onClick.AddListener(ViewProfile);
        closeProfile.onClick.AddListener(CloseProfile);

        enterBtn.onClick.AddListener(OpeningScreen);

        warmCancel.onClick.AddListener(WarmingCancel);
        warmYes.onClick.AddListener(WarmingYes);
    }
    
    void Update()
    {
        // The icon shows only while the main screen is up and none of the login, entry or profile
        // panels are; since this runs every frame, setting its active state elsewhere lasts at
        // most one frame.
        if (mainScreen.activeInHierarchy && !loginScreen.activeInHierarchy && !entryPanel.activeInHierarchy && !profilePanel.activeInHierarchy)
        {
            wifiIcon.SetActive(true);
        }
        else
        {
            wifiIcon.SetActive(false);
        }

        // The quoted slashes stay literal whatever the culture's date separator, and "hh" with
        // "tt" gives a 12-hour clock with an AM or PM designator.
        dateTimeTxt.text = DateTime.Now.ToString("MM'/'dd'/'yyyy") + " " + DateTime.Now.ToString("hh:mm:ss tt");
        // Mirrors the login label into the run-information user field every frame.
        userNameTxt.text = username.text;
    }

    public void RunLast()
    {
        // Three outcomes: not signed in opens login, signed in with the label still reading
        // "Login" only opens run info, and any other label text also sets the run state and
        // colours.
        if (loginText.text == "Login")
        {
            // Not signed in: the login screen opens instead and the run is not started.
            if (!Login.loginStatus)
            {
                LoginAction();
                backBtn.image.color = userColor;
                Debug.Log("Runast");
                pressCount++;
                return;
            }
            else if (Login.loginStatus)
            {
                // Navigation is enabled and Menu moves to run test info, but status and navigation
                // colours are left unchanged.
                Menu.menuInstance.AllButtonsInteraction(true);
                ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.TWO);
                mainScreen.SetActive(true);
                Menu.menuInstance.GoToRunTestInfo();
                Debug.Log("Runast1");
                return;
            }
        }
        else
        {
            // Sets status to "Enter Run Information", which LoginBtn checks on logout so it can
            // close the entry panel.
            ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.TWO);
            mainScreen.SetActive(true);

            Menu.menuInstance.GoToRunTestInfo();
            status.text = "Enter Run Information";
            backBtn.interactable = true;
            backBtn.image.color = userColor;
            userNameText.color = userColor;
            indicator.SetActive(false);
            Debug.Log("Runast2");
            homeBtn.image.color = userColor;
            profilesBtn.image.color = whiteColor;
        }
    }
    public void LoginBtn()
    {
        // Acts as a toggle: with the label at "Login" it opens the login screen, otherwise it logs
        // the user out.
        if (loginText.text == "Login")
        {
            ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.TWO);
            loginScreen.SetActive(true);
            backBtn.image.color = userColor;
            status.text = "Login";
            loginTxtBtn.SetActive(false);
            Debug.Log("login");
            pressCount++;
            
        }
        else
        {
            // Logout clears the label and login flag, hides the user name, re-enables the
            // prior-run and run-last buttons, and disables Menu's buttons.
            loginText.text = "Login";
            Login.loginStatus = false;
            userName.gameObject.SetActive(false);
            runLastImage.GetComponent<Image>().color = userColor;
            pressCount = 0;
            priorBtn.SetActive(true);
            runLast.interactable = true;
            Debug.Log("logout new");
            Menu.menuInstance.AllButtonsInteraction(false);
            
            // Logging out from the run-information step also closes the entry panel.
            if (status.text == "Enter Run Information")
            {
                status.text = "Idle";
                ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.ONE);
                entryPanel.SetActive(false);
                Debug.Log("real logout");
            }

            ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.ONE);
            Menu.menuInstance.DisableAllPanels();
            ResetTexts();
            homeScreen.SetActive(true);
            WhiteColorIcons();
            Debug.Log("asas");

            // After logout the back button is disabled and white, and status ends at "Idle"
            // whatever it held before.
            backBtn.interactable = false;
            backBtn.image.color = Color.white;
            status.text = "Idle";
        }
    }

    /// <summary>
    /// Restores the display labels to fixed default text and empties the input field under each
    /// TextFields entry; every entry needs a TMP_InputField on itself or a child, otherwise the
    /// lookup gives null and the assignment throws.
    /// </summary>
    private void ResetTexts()
    {
        username.text = "Test";
        password.text = "****";

        foreach(GameObject textField in TextFields)
        {
            textField.GetComponentInChildren<TMP_InputField>().text = "";
        }
    }

    /// <summary>
    /// Swaps the main screen for the run log view, hiding the side and top panels and copying the
    /// user name into the run log label.
    /// </summary>
    public void ShowRunLog()
    {
        mainScreen.SetActive(false);
        showRunLog.SetActive(true);
        simulationUserName.text = userNameText.text;
        leftPanel.SetActive(false);
        topPanel.SetActive(false);
        ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.ONE);

    }

    /// <summary>
    /// Logs out from the run log view: it returns to the main screen with side and top panels,
    /// clears login state and inputs, and whitens every navigation icon.
    /// </summary>
    public void ShowRunLogOut()
    {
        userName.gameObject.SetActive(false);
        showRunLog.SetActive(false);
        mainScreen.SetActive(true);
        simulationUserName.text = userNameText.text;
        loginText.text = "Login";
        Menu.menuInstance.AllButtonsInteraction(false);
        status.text = "Idle";
        Login.loginStatus = false;
        ResetTexts();
        backBtn.interactable = false;
        backBtn.image.color = Color.white;
        leftPanel.SetActive(true);
        topPanel.SetActive(true);
        homeBtn.image.color = whiteColor;
        settingsBtn.image.color = whiteColor;
        logBtn.image.color = whiteColor;
        userBtn.image.color = whiteColor;
        calBtn.image.color = whiteColor;
        profilesBtn.image.color = whiteColor;
        ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.ONE);
    }

    public void Warming()
    {
        // Warming needs a signed-in user; without one the login screen opens.
        if (!Login.loginStatus)
        {
            LoginAction();
            backBtn.image.color = userColor;
            return;
        }
        // Idle moves to Warming and locks navigation; a second press while Warming asks for
        // confirmation through warmWarning, and any other status does nothing.
        if(status.text == "Idle")
        {
            status.text = "Warming";
            // The icon moves to x = 120 while warming, and WarmingYes puts it back at x = 70.
            wifiIcon.GetComponent<RectTransform>().anchoredPosition = new Vector2(120, 0);
            runLastImage.GetComponent<Image>().color = disabledColor;
            runLast.interactable = false;
            profilesBtn.interactable = false;
            settingsBtn.interactable = false;
            logBtn.interactable = false;
            userBtn.interactable = false;
            calBtn.interactable = false;
            settingsBtn.image.color = whiteColor;
            logBtn.image.color = whiteColor;
            userBtn.image.color = whiteColor;
            calBtn.image.color = whiteColor;
            profilesBtn.image.color = whiteColor;
            priorBtn.SetActive(false);
            outline.SetActive(true);
        }
        else if(status.text == "Warming")
        {
            warmWarning.SetActive(true);
        }
    }

    public void WarmingCancel()
    {
        warmWarning.SetActive(false);
    }

    /// <summary>
    /// Confirms the warning: status returns to Idle and navigation is unlocked, with the icons set
    /// to the user colour rather than to what they were before warming.
    /// </summary>
    public void WarmingYes()
    {
        warmWarning.SetActive(false);
        status.text = "Idle";
        wifiIcon.GetComponent<RectTransform>().anchoredPosition = new Vector2(70, 0);
        runLastImage.GetComponent<Image>().color = userColor;
        runLast.interactable = true;
        profilesBtn.interactable = true;
        settingsBtn.interactable = true;
        logBtn.interactable = true;
        userBtn.interactable = true;
        calBtn.interactable = true;
        settingsBtn.image.color = userColor;
        logBtn.image.color = userColor;
        userBtn.image.color = userColor;
        calBtn.image.color = userColor;
        profilesBtn.image.color = userColor;
        priorBtn.SetActive(true);
        outline.SetActive(false);
    }
    public void Info()
    {
        infoPanel.SetActive(true);
    }

    /// <summary>
    /// Opens the login screen with status at "Idle"; the login button is made interactable only
    /// while the label reads "Login".
    /// </summary>
    public void LoginAction()
    {
        loginScreen.SetActive(true);
        loginTxtBtn.SetActive(true);
        status.text = "Idle";

        ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.TWO);

        Debug.Log("LoginAction");

        loginTxtBtn.gameObject.SetActive(false);
        if (loginText.text == "Login")
        {
            login.interactable = true;
            indicator.SetActive(false);
            Debug.Log("LoginAction interactable");
            pressCount++;
        }
    }

    /// <summary>
    /// The six navigation icons end in the user colour.
    /// </summary>
    public void ChangeIconColor()
    {
        if (Login.loginInstance.BackBtn.interactable == false)
        {
            WhiteColorIcons();
        }
        homeBtn.image.color = userColor;
        settingsBtn.image.color = userColor;
        logBtn.image.color = userColor;
        userBtn.image.color = userColor;
        calBtn.image.color = userColor;
        profilesBtn.image.color = userColor;
    }

    public void WhiteColorIcons()
    {
        homeBtn.image.color = whiteColor;
        settingsBtn.image.color = whiteColor;
        logBtn.image.color = whiteColor;
        userBtn.image.color = whiteColor;
        calBtn.image.color = whiteColor;
        profilesBtn.image.color = whiteColor;
    }

    /// <summary>
    /// The home icon is user-coloured only while Login.isSettingsPanel is true, otherwise white.
    /// </summary>
    public void HomeColor()
    {
        if(Login.isSettingsPanel == false)
        {
            homeBtn.image.color = whiteColor;
            return;
        }
        homeBtn.image.color = userColor;
    }

    public void SettingsColor()
    {
        settingsBtn.image.color = whiteColor;
    }

    /// <summary>
    /// Colours Login's back button to match its interactable state: white when disabled, user
    /// colour when enabled.
    /// </summary>
    public void BackColor()
    {
        if (Login.loginInstance.BackBtn.interactable == false)
        {
            Login.loginInstance.BackBtn.image.color = whiteColor;
            return;
        }
        Login.loginInstance.BackBtn.image.color = userColor;
    }
    public void WarmingOne()
    {
        
    }

    public void WarmingTwo()
    {
        
    }

    /// <summary>
    /// This is raised by the Login event subscribed in OnEnable. It reveals the user name in the
    /// user colour, and returns the run state to "Idle" from the "Login" that LoginBtn and
    /// PriorRunReview set.
    /// </summary>
    public void OnLogin()
    {
        ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.ONE);
        status.text = "Idle";
        userNameText.color = userColor;
        userName.gameObject.SetActive(true);
    }

    /// <summary>
    /// Opens the stop confirmation and shows "Idle" at once, saving the previous text so Cancel can
    /// restore it; Cancel needs Stop to have run first.
    /// </summary>
    public void Stop()
    {
        stopPanel.SetActive(true);
        tempStatus = simulationStatus.text;
        simulationStatus.text = "Idle";
    }

    public void Cancel()
    {
        stopPanel.SetActive(false);
        simulationStatus.text = tempStatus;
    }

    public void Yes()
    {
        stopPanel.SetActive(false);
        showRunLog.SetActive(false);
        mainScreen.SetActive(true);
        leftPanel.SetActive(true);
        topPanel.SetActive(true);
        // HomeColor runs after ChangeIconColor so its choice for the home icon is the one that
        // stays.
        ChangeIconColor();
        HomeColor();
        backBtn.interactable = false;
        backBtn.image.color = whiteColor;
        status.text = "Idle";
        ResetTexts();
    }

    /// <summary>
    /// Each graph segment button shows its own outline and hides the other two.
    /// </summary>
    public void CoolingOne()
    {
        coolOutlineOne.SetActive(true);
        coolOutlineTwo.SetActive(false);
        warmOutline.SetActive(false);
    }

    public void CoolingTwo()
    {
        coolOutlineOne.SetActive(false);
        coolOutlineTwo.SetActive(true);
        warmOutline.SetActive(false);
    }

    public void WarmingGraph()
    {
        coolOutlineOne.SetActive(false);
        coolOutlineTwo.SetActive(false);
        warmOutline.SetActive(true);
    }

    private void ViewProfile()
    {
        ProfilePanel.SetActive(true);
    }

    public void CloseProfile()
    {
        ProfilePanel.SetActive(false);
    }

    /// <summary>
    /// Opens the run review when the label reads "Logout" and the login screen when it reads
    /// "Login".
    /// </summary>
    public void PriorRunReview()
    {
        if (loginText.text == "Logout")
        {
            Menu.menuInstance.Logs();
            runLogsPanel.SetActive(true);
            runReviewPanel.SetActive(true);
            status.text = "Run Review: MyRun";
            Debug.Log("pressCount" + pressCount);
            pressCount++;

           
        }
        // A separate test rather than else, so on the "Logout" path pressCount rises by two per
        // call.
        if (loginText.text == "Login")
        {
            ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.TWO);
            loginScreen.SetActive(true);
            backBtn.image.color = userColor;
            status.text = "Login";
            loginTxtBtn.SetActive(false);
            Debug.Log("Page login");
            Debug.Log(pressCount);
        }
        pressCount++;
    }

    /// <summary>
    /// Same run-information entry as RunLast's last branch, but it also activates the home screen
    /// and sets Login.isProfilePanel.
    /// </summary>
    public void RunPreset()
    {
        homeScreen.SetActive(true);
        ThemeChanger.themeChangerInstance.ChangeTheme(ThemeChanger.Slot.TWO);
        mainScreen.SetActive(true);

        Menu.menuInstance.GoToRunTestInfo();
        status.text = "Enter Run Information";
        backBtn.interactable = true;
        backBtn.image.color = userColor;
        userNameText.color = userColor;
        indicator.SetActive(false);
        Debug.Log("RunPreset");
        homeBtn.image.color = userColor;
        profilesBtn.image.color = whiteColor;
        Login.isProfilePanel = true;
    }

    void OpeningScreen()
    {
        openScreen.SetActive(false);
    }

    /// <summary>
    /// Copies each run-information input into its matching display label.
    /// </summary>
    public void InfoFieldEntries()
    {
        dataTagTxt.text = dataTagName.text;
        runfileNameTxt.text = runfileName.text;
        noteTxt.text = note.text;
        customFieldTxt.text = customField.text;
    }
}
