/*
 * Drives the Logs screen: two log lists (events and runs), their export panels, a run review and
 * four date-picker calendars. Buttons wired in Start open panels and set Login's static
 * isLogsPanel and isLogsSubPanels flags, together with this class's isExport and
 * isRunReviewExport, so that Login.CloseAction can route the shared Back button either to
 * BackFunction or to DisablePanels. Start also fills the date buttons and event labels with dates
 * counted back from today, and Update closes any open calendar when a click lands elsewhere on the
 * UI.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
public class LogsScreen : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start; Login and the Logs buttons reach BackFunction and DisablePanels through
    /// it.
    /// </summary>
    public static LogsScreen LogsInstance;

    [SerializeField]
    Button eventLogsBtn, runsLogsBtn, runStartDateBtn, runEndDateBtn, eventStartDateBtn, eventEndDateBtn, exportBtn, reviewExportBtn;

    [SerializeField]
    GameObject
        eventsPanel,
        runLogsPanel, exportPanel, runReviewPanel,reviewExportPanel, log_1, log_1a, content;

    [SerializeField]
    TextMeshProUGUI eventTxt_0, eventTxt_1 , eventTxt_2 , eventTxt_3 , eventTxt_4 , eventTxt_5 , eventTxt_6 
        , eventTxt_7 , eventTxt_8 , eventTxt_9 , eventTxt_10 , infoFieldText;

    [SerializeField] TMP_InputField filter_1, filter_2;
    [SerializeField] Toggle toggle_1, toggle_2, toggle_3, toggle_4 ,toggle_5;
    /// <summary>
    /// isStartDate and isEndDate are shared by the event and run pickers, so they record which end
    /// of a range was last opened, not which list it belongs to.
    /// </summary>
    public bool isEvent,isStartDate,isEndDate, isExport, isRunReview, isRunReviewExport;
    public GameObject eventStartDateCalendar , eventEndDateCalendar, runStartDateCalendar, runEndDateCalendar;

    int dateNow;
    void Start()
    {
        LogsInstance = this;
       
        eventLogsBtn.onClick.AddListener(EventLogs);
        runsLogsBtn.onClick.AddListener(RunLogs);
        exportBtn.onClick.AddListener(Export);
        
        eventStartDateBtn.onClick.AddListener(EventStartDate);
        eventEndDateBtn.onClick.AddListener(EventEndDate);

        runStartDateBtn.onClick.AddListener(RunStartDate);
        runEndDateBtn.onClick.AddListener(RunEndDate);

        reviewExportBtn.onClick.AddListener(ReviewExport);

        isStartDate = false;
        isEndDate = false;
        isRunReview = false;
        isExport = false;

        // The quoted slash in MM'/'dd'/'yyyy prints a literal '/' whatever the culture's date
        // separator; the event range starts three days before today and the run range seven, both
        // ending today.
        eventStartDateBtn.GetComponentInChildren<TextMeshProUGUI>().text = DateTime.Today.AddDays(-3).ToString("MM'/'dd'/'yyyy");
        eventEndDateBtn.GetComponentInChildren<TextMeshProUGUI>().text = DateTime.Now.ToString("MM'/'dd'/'yyyy");

        runStartDateBtn.GetComponentInChildren<TextMeshProUGUI>().text = DateTime.Today.AddDays(-7).ToString("MM'/'dd'/'yyyy");
        runEndDateBtn.GetComponentInChildren<TextMeshProUGUI>().text = DateTime.Now.ToString("MM'/'dd'/'yyyy");

        // Each event label is today minus a fixed number of days followed by a fixed time of day,
        // so the entries always fall within the last week.
        eventTxt_0.text = DateTime.Today.AddDays(-1).ToString("MM'/'dd'/'yyyy 05:45 ");
        eventTxt_1.text = DateTime.Today.AddDays(-1).ToString("MM'/'dd'/'yyyy 05:45 ");
        eventTxt_2.text = DateTime.Today.AddDays(-1).ToString("MM'/'dd'/'yyyy 02:15 ");
        eventTxt_3.text = DateTime.Today.AddDays(-2).ToString("MM'/'dd'/'yyyy 11:00 ");
        eventTxt_4.text = DateTime.Today.AddDays(-2).ToString("MM'/'dd'/'yyyy 04:30 ");
        eventTxt_5.text = DateTime.Today.AddDays(-3).ToString("MM'/'dd'/'yyyy 10:45 ");
        eventTxt_6.text = DateTime.Today.AddDays(-1).ToString("MM'/'dd'/'yyyy 04:30 ");
        eventTxt_7.text = DateTime.Today.AddDays(-2).ToString("MM'/'dd'/'yyyy 10:45 ");

        eventTxt_8.text = DateTime.Today.AddDays(-3).ToString("MM'/'dd'/'yyyy 05:45 ");
        eventTxt_9.text = DateTime.Today.AddDays(-5).ToString("MM'/'dd'/'yyyy 02:15 ");
        eventTxt_10.text = DateTime.Today.AddDays(-6).ToString("MM'/'dd'/'yyyy 11:00 ");

        infoFieldText.text = "Date/Time : " + DateTime.Today.AddDays(-1).ToString("MM'/'dd'/'yyyy") + " 04:30 PM" + "\n" + "User: Test" + "\n" + "Data Tag: MyTag"
            + "\n" + "Profile name: Profile_1.prg" + "\n" + "Run Filename: MyRun.run" + "\n" + "Note : MyNote";
       
    }

    private void Update()
    {
        // Click-away closing: on a left press, while any calendar is open and the pointer is over
        // UI, every calendar closes unless the selected object is named Left_btn or Right_btn. A
        // press that is not over UI leaves the calendars open.
        if(Input.GetMouseButtonDown(0))
        {
            if(eventStartDateCalendar.activeInHierarchy || eventEndDateCalendar.activeInHierarchy || runStartDateCalendar.activeInHierarchy || runEndDateCalendar.activeInHierarchy)
            {
                if(EventSystem.current.IsPointerOverGameObject())
                {

                    // When nothing is selected the calendars also close; the null check has to
                    // come before the name is read.
                    if(EventSystem.current.currentSelectedGameObject != null)
                    {
                        
                    if (EventSystem.current.currentSelectedGameObject.name == "Left_btn" || EventSystem.current.currentSelectedGameObject.name == "Right_btn")
                    {
                        return;
                    }
                    
                    eventStartDateCalendar.SetActive(false);
                        eventEndDateCalendar.SetActive(false);
                        runStartDateCalendar.SetActive(false);
                        runEndDateCalendar.SetActive(false);

                    }

                    else
                    {
                        eventStartDateCalendar.SetActive(false);
                        eventEndDateCalendar.SetActive(false);
                        runStartDateCalendar.SetActive(false);
                        runEndDateCalendar.SetActive(false);
                    }
                }   
            }
        }
    }
    /// <summary>
    /// Hides every sub-panel but leaves the flags alone; Login.CloseAction clears Login.isLogsPanel
    /// itself after calling this.
    /// </summary>
    public void DisablePanels()
    {
        eventsPanel.SetActive(false);
        runLogsPanel.SetActive(false);
        exportPanel.SetActive(false);
        runReviewPanel.SetActive(false);
        reviewExportPanel.SetActive(false);
       
    }

    /// <summary>
    /// However the Logs screen is left, its sub-panels are hidden, so it reopens on its base view.
    /// </summary>
    private void OnDisable()
    {
        DisablePanels();
    }

    /// <summary>
    /// One step back within the Logs screen, acting only while Login.isLogsSubPanels is set. Event
    /// export is checked first, then run-review export, then run review. Closing the review export
    /// returns to run review and leaves isLogsSubPanels true, so the next Back takes the last
    /// branch and closes run review.
    /// </summary>
    public void BackFunction()
    {
        if(Login.isLogsSubPanels)
        {
            if (isExport)
            {
                exportPanel.SetActive(false);
                isExport = false;
                Debug.Log("back_1");
                filter_1.text = "";
                log_1.SetActive(true);
                log_1a.SetActive(false);
                Login.isLogsSubPanels = false;
                // Same content offset EventLogs applies: the bottom edge sits 55 units below its
                // anchor, undoing any LogChange.
                content.GetComponent<RectTransform>().offsetMin = new Vector2(0, -55f);
                HomeScreen.homeInstance.status.text = "Event Log";
            }
            else if(isRunReviewExport)
            {
                runReviewPanel.SetActive(true);
                reviewExportPanel.SetActive(false);
                isRunReviewExport = false;
                Debug.Log("back_2");
                HomeScreen.homeInstance.status.text = "Run Review: MyRun";
            }
            else
            {
                runReviewPanel.SetActive(false);
                Debug.Log("back_3");
                filter_2.text = "";
                Login.isLogsSubPanels = false;
                HomeScreen.homeInstance.status.text = "Run Log";
            }
        }
    }

    /// <summary>
    /// Resets the filter, shows log_1 rather than log_1a and restores the -55 content offset before
    /// opening the panel, so the event list always opens in the same layout.
    /// </summary>
    public void EventLogs()
    {
        filter_1.text = "";
        log_1.SetActive(true);
        log_1a.SetActive(false);
        content.GetComponent<RectTransform>().offsetMin = new Vector2(0, -55f);
        Menu.menuInstance.EventScroll();
        eventsPanel.SetActive(true);
        
        Login.isLogsPanel = true;
        isEvent = true;
        HomeScreen.homeInstance.status.text = "Event Log";
    }
    public void RunLogs()
    {
        filter_2.text = "";
        Menu.menuInstance.RunLogScroll();
        runLogsPanel.SetActive(true);
        
        Login.isLogsPanel = true;
        isEvent = false;
        HomeScreen.homeInstance.status.text = "Run Log";
    }
    /// <summary>
    /// Opens the export over the event log as a sub-panel with the first option toggle on and the
    /// second off; isExport sends the next Back to the first branch of BackFunction.
    /// </summary>
    public void Export()
    {
        toggle_1.isOn = true;
        toggle_2.isOn = false;
        exportPanel.SetActive(true);
        Login.isLogsPanel = true;
        isExport = true;
        Login.isLogsSubPanels = true;
        HomeScreen.homeInstance.status.text = "Export Events";
    }


    /// <summary>
    /// Marks run review as a sub-panel without any export flag, so Back takes the last branch of
    /// BackFunction and closes it.
    /// </summary>
    public void UserLog()
    {
        runReviewPanel.SetActive(true);
        Login.isLogsPanel = true;
        Login.isLogsSubPanels = true;
        HomeScreen.homeInstance.status.text = "Run Review: MyRun";
    }
    /// <summary>
    /// Swaps run review for its export panel; isRunReviewExport makes Back return to run review
    /// instead of to the run log.
    /// </summary>
    public void ReviewExport()
    {
        toggle_3.isOn = true;
        toggle_4.isOn = false;
        toggle_5.isOn = false;
        runReviewPanel.SetActive(false);

        reviewExportPanel.SetActive(true);
        Login.isLogsPanel = true;
        isRunReviewExport = true;
        Login.isLogsSubPanels = true;
        HomeScreen.homeInstance.status.text = "Export Run File";
    }

    /// <summary>
    /// Opening one end of a range closes the other end's calendar when the shared flag says that
    /// end was last opened, so only one picker of the pair is shown.
    /// </summary>
    public void EventStartDate()
    {
        if (isEndDate)
        {
            eventEndDateCalendar.SetActive(false);
        }

        Debug.Log("Sart Date");
        isStartDate = true;
        isEndDate = false;
        eventStartDateCalendar.SetActive(true);
    }

    public void EventEndDate()
    {
        if (isStartDate)
        {
            eventStartDateCalendar.SetActive(false);
        }
        Debug.Log("End Date");
        isEndDate = true;
        isStartDate = false;
        eventEndDateCalendar.SetActive(true);
    }

    /// <summary>
    /// Same pattern as EventStartDate, applied to the run calendars.
    /// </summary>
    public void RunStartDate()
    {
        if (isEndDate)
        {
            runEndDateCalendar.SetActive(false);
        }

        Debug.Log("Sart Date");
        isStartDate = true;
        isEndDate = false;
        runStartDateCalendar.SetActive(true);
    }

    public void RunEndDate()
    {
        if (isStartDate)
        {
            runStartDateCalendar.SetActive(false);
        }
        Debug.Log("End Date");
        isEndDate = true;
        isStartDate = false;
        runEndDateCalendar.SetActive(true);
    }

    /// <summary>
    /// Toggles between log_1 and log_1a, giving the content a bottom offset of -80 when log_1a
    /// shows and -61 when log_1 returns; EventLogs and BackFunction reset it to -55 with log_1
    /// showing.
    /// </summary>
    public void LogChange()
    {
        if (log_1.activeInHierarchy)
        {
            log_1.SetActive(false);
            log_1a.SetActive(true);
            content.GetComponentInParent<RectTransform>().offsetMin = new Vector2(0, -80f);
        }
        else
        {
            log_1.SetActive(true);
            log_1a.SetActive(false);
            content.GetComponentInParent<RectTransform>().offsetMin = new Vector2(0, -61f);
        }
    }

}
