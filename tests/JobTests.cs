/*
 * Drives the application through scripted sessions and checks what each user-facing job leaves on
 * screen. Each test builds a Session from a list of commands such as click, type, pick, toggle,
 * slide, wait, drag, swipe and key. It then issues more commands with Do, whose returned listing
 * is searched for panel lines, and reads state through Status, Text, Line, Shown, Enabled and Get.
 * Session.LogIn is reused as a command prefix that leaves a logged-in session, and Back is passed
 * the statuses expected after each step back. Several assertions compare against DateTime.Now, so
 * they depend on the machine's clock.
 */
using System;
using System.Linq;
using System.Threading;
using TMPro;
using Xunit;

/// <summary>One test for each job in ../shared/jobs.md, numbered as there.</summary>
public class JobTests
{
    /// <summary>
    /// The five left-panel menu buttons, which the tests expect to be enabled or disabled together;
    /// J04 relies on this order matching its list of status titles.
    /// </summary>
    static readonly string[] Menus = { "settingsBtn", "logBtn", "profilesBtn", "userBtn", "calBtn" };
    /// <summary>
    /// Colour codes that screen lines are expected to end with: J04 expects ColorTwo on the title
    /// while a menu is open and ColorOne on the status after returning home.
    /// </summary>
    const string ColorOne = "#1A1A1A", ColorTwo = "#336699";

    [Fact]
    public void J01_StartUp()
    {
        // A session built with no commands starts at the opening screen, before enterBtn.
        var s = new Session();
        // Do with no commands acts on nothing and only returns the current listing, here used to
        // read the login fields' default values.
        string show = s.Do();
        Assert.True(s.Shown("openScreen/enterBtn"));
        Assert.Equal("Idle", s.Status);
        // The quoted slashes in the format stay literal slashes whatever date separator the
        // current culture uses.
        Assert.Equal(DateTime.Now.ToString("MM'/'dd'/'yyyy"), s.Text("topPanel/date"));
        // Two-digit hours, minutes and seconds followed by AM or PM, so a 12-hour clock is
        // expected.
        Assert.Matches(@"^\d\d:\d\d:\d\d [AP]M$", s.Text("topPanel/time"));
        Assert.Contains("loginScreen/userName input \"Test\"", show);
        Assert.Contains("loginScreen/password input \"Test\"", show);
        // Before login, every menu button must be disabled.
        Assert.All(Menus, menu => Assert.False(s.Enabled("leftPanel/" + menu)));
        // The wifi icon is hidden at start, shown once loginBtn is clicked and hidden again after
        // runLast.
        Assert.False(s.Shown("topPanel/wifiIcon"));
        s.Do("click enterBtn");
        Assert.False(s.Shown("openScreen/enterBtn"));
        s.Do("click loginBtn");
        Assert.True(s.Shown("topPanel/wifiIcon"));
        s.Do("click runLast");
        Assert.False(s.Shown("topPanel/wifiIcon"));
    }

    [Fact]
    public void J02_LogIn()
    {
        // Typing Alice before loginBtn checks that the typed name, not the default, reaches the
        // user label.
        var s = new Session("click enterBtn", "type loginScreen/userName Alice", "click loginBtn");
        Assert.Equal("Alice", s.Text("userName/userNameText"));
        Assert.Equal("Logout", s.Text("loginTxtBtn/loginText"));
        Assert.False(s.Shown("mainScreen/loginScreen"));
        // Once logged in, all five menus are enabled, while back stays disabled on the home
        // screen.
        Assert.All(Menus, menu => Assert.True(s.Enabled("leftPanel/" + menu)));
        Assert.False(s.Enabled("topPanel/backBtn"));
    }

    [Fact]
    public void J03_LogOutThenOpenLogin()
    {
        // Session.LogIn is a command array, so it can seed a session directly or be concatenated
        // with further commands.
        var s = new Session(Session.LogIn);
        // runLast opens the run entry form, and loginTxtBtn there logs out; the test expects the
        // form's file name to be cleared on logout.
        s.Do("click runLast", "click loginTxtBtn");
        Assert.Equal("Login", s.Text("loginTxtBtn/loginText"));
        Assert.All(Menus, menu => Assert.False(s.Enabled("leftPanel/" + menu)));
        Assert.False(s.Shown("topPanel/userName"));
        Assert.Equal("Idle", s.Status);
        Assert.Equal("", s.Get<TMP_InputField>("entryPanel/fileName").text);
        // With no one logged in, a second loginTxtBtn click opens the login screen instead,
        // setting the status to Login.
        s.Do("click loginTxtBtn");
        Assert.True(s.Shown("mainScreen/loginScreen"));
        Assert.Equal("Login", s.Status);
        s.Do("click loginBtn");
        Assert.Equal("Idle", s.Status);
        // After logging back in, warming must work again, showing that the logout left no blocking
        // state.
        s.Do("click warming");
        Assert.Equal("Warming", s.Status);
    }

    [Fact]
    public void J04_MenuNavigationAndTheme()
    {
        var s = new Session(Session.LogIn);
        string[] statuses = { "Settings", "Logs", "Profiles", "Users", "Probe Calibration" };
        for (int i = 0; i < Menus.Length; i++)
        {
            // The listing returned by the menu click is kept so the number of content screens
            // shown can be counted.
            string show = s.Do("click " + Menus[i]);
            Assert.Equal(statuses[i], s.Status);
            // Exactly one line may start with mainScreen/ and not belong to the top or left panel,
            // meaning each menu replaces the previous content screen rather than stacking on it.
            Assert.Single(show.Split('\n'), l => l.StartsWith("mainScreen/") && !l.Contains("topPanel") && !l.Contains("leftPanel"));
            Assert.EndsWith(ColorTwo, s.Line("topPanel/titleText"));
            Assert.True(s.Enabled("topPanel/backBtn"));
        }
        // homeBtn has to undo every menu effect at once: status, home screen, colour and back
        // button.
        s.Do("click homeBtn");
        Assert.Equal("Idle", s.Status);
        Assert.True(s.Shown("mainScreen/homeScreen"));
        Assert.EndsWith(ColorOne, s.Line("topPanel/status"));
        Assert.False(s.Enabled("topPanel/backBtn"));
    }

    [Fact]
    public void J05_BackOneLevelAtATime()
    {
        // Only enterBtn is clicked, so the login screen is open but no one is logged in; the first
        // Back must return to Idle and close it.
        var s = new Session("click enterBtn");
        s.Back("Idle");
        Assert.False(s.Shown("mainScreen/loginScreen"));
        // Opens three levels deep in settings so that Back can be checked one level at a time.
        s.Do("click loginTxtBtn", "click loginBtn", "click settingsBtn", "click displayBtn", "click unitNameBtn");
        s.Back("Display Settings", "Settings", "Idle");
        // The same depth check runs for the logs, and then for profiles and users, each starting
        // again from the home screen.
        s.Do("click logBtn", "click eventLogsBtn", "click exportBtn");
        s.Back("Event Log", "Logs", "Idle");
        s.Do("click profilesBtn", "click addProfileBtn");
        s.Back("Profiles", "Idle");
        s.Do("click userBtn", "click addUserBtn_1");
        s.Back("Users", "Idle");
        // runLast opens the entry form, and a single Back from it must land at home.
        s.Do("click runLast");
        s.Back("Idle");
        Assert.True(s.Shown("mainScreen/homeScreen"));
    }

    [Fact]
    public void J06_HelpPopUps()
    {
        var s = new Session(Session.LogIn);
        Assert.False(s.Shown("Canvas/infoPanel"));
        // Clicking homeInfo twice toggles the info panel on and then off again.
        Assert.Contains("Canvas/infoPanel", s.Do("click homeInfo"));
        Assert.DoesNotContain("Canvas/infoPanel", s.Do("click homeInfo"));
        // The panel opened by info must also close through its own close button.
        Assert.Contains("Canvas/infoPanel", s.Do("click info"));
        Assert.DoesNotContain("Canvas/infoPanel", s.Do("click infoPanel/close"));
        // Settings has its own info panel, and after infoCancel no line in the listing may contain
        // InfoPanel image.
        Assert.Contains("Canvas/settingsInfoPanel", s.Do("click settingsBtn", "click settingsInfo"));
        Assert.DoesNotContain("InfoPanel image", s.Do("click infoCancel"));
    }

    [Fact]
    public void J07_RunInformationAndStartARun()
    {
        // The session logs in as Alice and goes straight to the run entry form.
        var s = new Session("click enterBtn", "type loginScreen/userName Alice", "click loginBtn", "click runLast");
        Assert.Equal("Enter Run Information", s.Status);
        string show = s.Do();
        // Each expected string leaves its closing quote off, so only the start of the field's
        // default value is matched.
        foreach (string value in new[] { "fileName input \"MyRun", "runTag input \"MyTag", "note input \"Special Run Sample", "customField input \"Test" })
            Assert.Contains("entryPanel/" + value, show);
        Assert.Equal("Alice", s.Text("entryPanel/userNameTxt"));
        // The date-time label must begin with today's date followed by a space; the time part is
        // checked in J25.
        Assert.StartsWith(DateTime.Now.ToString("MM'/'dd'/'yyyy "), s.Text("entryPanel/dateTimeTxt"));
        // Changing only runTag shows that the run log takes the edited tag and the unedited
        // default file name.
        s.Do("type entryPanel/runTag Batch7", "click run");
        Assert.Equal("Running Profile_1, Step 6", s.Text("showRunLog/simulationStatus"));
        Assert.Equal("Alice", s.Text("showRunLog/simulationUserName"));
        Assert.Equal("Batch7", s.Text("showRunLog/dataTagTxt"));
        Assert.Equal("MyRun", s.Text("showRunLog/runfileNameTxt"));

        // Backing out of the login screen leaves the session logged out, so runLast must show the
        // login screen instead of the entry form.
        var loggedOut = new Session("click enterBtn", "click backBtn", "click runLast");
        Assert.True(loggedOut.Shown("mainScreen/loginScreen"));
        Assert.False(loggedOut.Shown("mainScreen/entryPanel"));
    }

    [Fact]
    public void J08_RunCountdown()
    {
        var s = new Session(Session.LogIn);
        s.Do("click runLast", "click run");
        // A new run's countdown starts at 05:00.
        Assert.Equal("05:00", s.Text("showRunLog/timerText"));
        s.Do("wait 14");
        // After 14 simulated seconds the display reads 04:46, which is 300 − 14 = 286 seconds.
        Assert.Equal("04:46", s.Text("showRunLog/timerText"));
        s.Do("wait 0.6");
        // After 14.6 seconds in all, the test expects the display to jump to 00:10.
        Assert.Equal("00:10", s.Text("showRunLog/timerText"));
        s.Do("wait 0.9");
        // 0.9 seconds later the display must still read 00:10, so the test expects it to hold
        // there.
        Assert.Equal("00:10", s.Text("showRunLog/timerText"));
        s.Do("wait 11");
        // Eleven more seconds bring the countdown to 00:00, and the chamber and sample readings
        // appear.
        Assert.Equal("00:00", s.Text("showRunLog/timerText"));
        Assert.Equal("-1.1 <sup>o</sup>C", s.Text("showRunLog/chamberTime"));
        Assert.Equal("-0.7 <sup>o</sup>C", s.Text("showRunLog/sampleTime"));
        // Stopping, confirming and starting a new run must reset the timer to 05:00 and blank the
        // chamber reading.
        s.Do("click stopBtn", "click yesBtn", "click runLast", "click run");
        Assert.Equal("05:00", s.Text("showRunLog/timerText"));
        Assert.Equal(" ", s.Text("showRunLog/chamberTime"));
        // Leaving during the hold at 00:10 must not freeze the next run's countdown.
        s.Do("wait 14.6", "click stopBtn", "click yesBtn", "click runLast", "click run", "wait 2");
        // Two seconds into the new run the display must read 04:58, that is 300 − 2 = 298 seconds.
        Assert.Equal("04:58", s.Text("showRunLog/timerText"));
    }

    [Fact]
    public void J09_GraphStepLabel()
    {
        var s = new Session(Session.LogIn);
        // The sprite command sets the graph image by name, and the status label must follow it.
        s.Do("click runLast", "click run", "sprite graphImage RealGraph1_3");
        Assert.Equal("Running Profile_1, Step 6", s.Text("showRunLog/simulationStatus"));
        s.Do("sprite graphImage RealGraph1_24");
        // Switching the sprite to RealGraph1_24 moves the label to Step 7.
        Assert.Equal("Running Profile_1, Step 7", s.Text("showRunLog/simulationStatus"));
    }

    [Fact]
    public void J10_GraphSegmentButtons()
    {
        var s = new Session(Session.LogIn);
        s.Do("click runLast", "click run");
        string[] outlines = { "coolOutlineOne", "coolOutlineTwo", "warmOutline" };
        string[] buttons = { "cooling_1Btn", "cooling_2Btn", "warmingBtn" };
        for (int i = 0; i < buttons.Length; i++)
        {
            s.Do("click " + buttons[i]);
            // The expected sequence is true only at index i, so exactly one outline may show: the
            // one paired with the clicked button.
            Assert.Equal(outlines.Select((o, j) => j == i), outlines.Select(o => s.Shown("showRunLog/" + o)));
        }
    }

    [Fact]
    public void J11_StopARunAndLeaveTheRunLog()
    {
        var s = new Session(Session.LogIn);
        // While the stop panel is open, the status label reads Idle.
        s.Do("click runLast", "click run", "click stopBtn");
        Assert.True(s.Shown("showRunLog/stopPanel"));
        Assert.Equal("Idle", s.Text("showRunLog/simulationStatus"));
        s.Do("click stopPanel/cancelBtn");
        // Cancelling the stop must bring back the running label.
        Assert.Equal("Running Profile_1, Step 6", s.Text("showRunLog/simulationStatus"));
        s.Do("click stopBtn", "click yesBtn");
        Assert.True(s.Shown("Canvas/mainScreen"));
        Assert.Equal("Idle", s.Status);
        // Confirming the stop returns to the main screen, clears runTag and keeps the user logged
        // in.
        Assert.Equal("", s.Get<TMP_InputField>("entryPanel/runTag").text);
        Assert.Equal("Logout", s.Text("loginTxtBtn/loginText"));
        // runLogOut leaves the run log and logs out as well, so the login label switches back to
        // Login.
        s.Do("click runLast", "click run", "click runLogOut");
        Assert.True(s.Shown("Canvas/mainScreen"));
        Assert.Equal("Login", s.Text("loginTxtBtn/loginText"));
    }

    [Fact]
    public void J12_Warming()
    {
        var s = new Session(Session.LogIn);
        // Warming locks every menu and runLast and shows the home outline.
        s.Do("click warming");
        Assert.Equal("Warming", s.Status);
        Assert.All(Menus, menu => Assert.False(s.Enabled("leftPanel/" + menu)));
        Assert.False(s.Enabled("homeScreen/runLast"));
        Assert.True(s.Shown("homeScreen/outline"));
        // Clicking warming again while warming only opens the warning; warmCancel keeps warming
        // going.
        Assert.Contains("Canvas/warmWarning", s.Do("click warming"));
        s.Do("click warmCancel");
        Assert.Equal("Warming", s.Status);
        // warmYes ends warming and undoes every lock.
        s.Do("click warming", "click warmYes");
        Assert.Equal("Idle", s.Status);
        Assert.All(Menus, menu => Assert.True(s.Enabled("leftPanel/" + menu)));
        Assert.True(s.Enabled("homeScreen/runLast"));
        Assert.False(s.Shown("homeScreen/outline"));

        // Without a login, warming must open the login screen instead.
        var loggedOut = new Session("click enterBtn", "click backBtn", "click warming");
        Assert.True(loggedOut.Shown("mainScreen/loginScreen"));
    }

    [Fact]
    public void J13_PriorRunReview()
    {
        var s = new Session(Session.LogIn);
        // priorBtn opens the logs panel directly on the review of the run named MyRun.
        s.Do("click priorBtn");
        Assert.True(s.Shown("mainScreen/logsPanel"));
        Assert.True(s.Shown("logsPanel/runReviewPanel"));
        Assert.Equal("Run Review: MyRun", s.Status);

        // Without a login, priorBtn opens the login screen and sets the status to Login.
        var loggedOut = new Session("click enterBtn", "click backBtn", "click priorBtn");
        Assert.True(loggedOut.Shown("mainScreen/loginScreen"));
        Assert.Equal("Login", loggedOut.Status);
    }

    [Fact]
    public void J14_Profiles()
    {
        var s = new Session(Session.LogIn);
        s.Do("click profilesBtn", "click addProfileBtn");
        Assert.Equal("Add Profile", s.Status);
        Assert.False(s.Enabled("addProfilePanel/saveBtn"));
        // Split with a limit of 2 drops the path prefix, leaving the control kind and its selected
        // index.
        Assert.Equal("dropdown 0", s.Line("addProfilePanel/dropDown_1").Split(' ', 2)[1]);
        // Typing a name turns save on, and clearing it with an empty value turns save off again.
        s.Do("type profileName Slow");
        Assert.True(s.Enabled("addProfilePanel/saveBtn"));
        s.Do("type profileName ");
        Assert.False(s.Enabled("addProfilePanel/saveBtn"));
        // Picking option 1 shows the radio buttons and turns save on even with the name empty.
        s.Do("pick addProfilePanel/dropDown_1 1");
        Assert.True(s.Shown("addProfilePanel/radioBtns"));
        Assert.True(s.Enabled("addProfilePanel/saveBtn"));
        // Saving turns save off again.
        s.Do("click saveBtn");
        Assert.False(s.Enabled("addProfilePanel/saveBtn"));
        // viewBtn opens the preset popup, and closeBtn closes it.
        Assert.Contains("profilesPanel/presetPopupPanel", s.Do("click viewBtn"));
        Assert.DoesNotContain("profilesPanel/presetPopupPanel", s.Do("click closeBtn"));
        // runBtn in the popup goes to the run entry form.
        s.Do("click viewBtn", "click runBtn");
        Assert.Equal("Enter Run Information", s.Status);
        Assert.True(s.Shown("mainScreen/entryPanel"));
        // viewProfile on the home screen opens a separate profile panel on the canvas, and
        // closeProfile hides it.
        s.Do("click homeBtn", "click viewProfile");
        Assert.True(s.Shown("Canvas/ProfilePanel"));
        s.Do("click closeProfile");
        Assert.False(s.Shown("Canvas/ProfilePanel"));
    }

    [Fact]
    public void J15_Users()
    {
        var s = new Session(Session.LogIn);
        string show = s.Do("click userBtn", "click addUserBtn_1");
        Assert.Equal("Add User", s.Status);
        // Six addUserPanel input fields are expected, each listed with an empty value.
        Assert.Equal(6, show.Split('\n').Count(l => l.StartsWith("addUserPanel/inputField_") && l.EndsWith("input \"\"")));
        Assert.False(s.Enabled("addUserPanel/addUserBtn_2"));
        // Typing a login name turns the confirm button on, and clearing it turns it off.
        s.Do("type addUserPanel/inputField_1 jdoe");
        Assert.True(s.Enabled("addUserPanel/addUserBtn_2"));
        s.Do("type addUserPanel/inputField_1 ");
        Assert.False(s.Enabled("addUserPanel/addUserBtn_2"));
    }

    [Theory]
    [InlineData("chartBtn", "Chart", "toggle chartPanel/toggle_1 off", "toggle chartPanel/toggle_1 on", "chartPanel/chartSave")]
    [InlineData("customFieldsBtn", "Custom Fields", "type customFieldsPanel/inputField_1 Lot", "type customFieldsPanel/inputField_1 Custom Field", "customFieldsPanel/customFieldSave")]
    [InlineData("alarmBtn", "Alarm", "pick alarmPanel/dropDown_7 1", "pick alarmPanel/dropDown_7 0", "alarmPanel/alarmSave")]
    [InlineData("displayBtn", "Display Settings", "slide displayPanel/slider 0.3", "slide displayPanel/slider 0.7", "displayPanel/displaySave")]
    [InlineData("securityBtn", "Security", "pick securityPanel/dropDown_1 2", "pick securityPanel/dropDown_1 0", "securityPanel/securitySave")]
    [InlineData("printerBtn", "Printer", "toggle printerPanel/toggle_9 off", "toggle printerPanel/toggle_9 on", "printerPanel/printerSave")]
    public void J16_SettingsPanels(string opener, string title, string change, string back, string save)
    {
        // Each data row gives the opener, the expected title, a command that changes a setting, a
        // command that restores it and the save button's path.
        var s = new Session(Session.LogIn);
        s.Do("click settingsBtn", "click " + opener);
        Assert.Equal(title, s.Status);
        // Save starts disabled, turns on after the change and turns off again once the change is
        // undone.
        Assert.False(s.Enabled(save));
        s.Do(change);
        Assert.True(s.Enabled(save));
        s.Do(back);
        Assert.False(s.Enabled(save));
        // The path's second segment is the save button's name, so chartPanel/chartSave becomes
        // click chartSave; saving must disable save again.
        s.Do(change, "click " + save.Split('/')[1]);
        Assert.False(s.Enabled(save));
        // The connectivity and about panels have no save check here; each only has to open.
        Assert.Contains("settingsPanel/connectivityPanel", s.Do("click connectivityBtn"));
        Assert.Contains("settingsPanel/aboutPanel", s.Do("click aboutBtn"));
    }

    [Fact]
    public void J17_UnitName()
    {
        // The session is logged in before it opens settings, display and then unit name.
        var s = new Session(Session.LogIn);
        s.Do("click settingsBtn", "click displayBtn", "click unitNameBtn");
        Assert.Equal("Unit Name", s.Status);
        // The unit name field defaults to Unit 1.
        Assert.Contains("input \"Unit 1\"", s.Line("unitNamePanel/inputField_2"));
        s.Do("type unitNamePanel/inputField_2 Freezer B");
        Assert.True(s.Enabled("unitNamePanel/unitNameSaveBtn"));
        s.Do("click unitNameSaveBtn");
        // Saving the unit name updates both the top title and the run log title.
        Assert.Equal("Freezer B", s.Text("topPanel/titleText"));
        Assert.Equal("Freezer B", s.Get<TextMeshProUGUI>("showRunLog/simulationTitle").text);
        // Back from the unit name panel returns to Display Settings.
        s.Do("click backBtn");
        Assert.Equal("Display Settings", s.Status);
        // Reopening and clearing the name must still enable save, because an empty name differs
        // from the saved one.
        s.Do("click unitNameBtn", "type unitNamePanel/inputField_2 ");
        Assert.True(s.Enabled("unitNamePanel/unitNameSaveBtn"));
    }

    [Fact]
    public void J18_Logs()
    {
        var s = new Session(Session.LogIn);
        s.Do("click logBtn", "click eventLogsBtn");
        Assert.Equal("Event Log", s.Status);
        // Day formats a date offset from today, so Day(-1) is yesterday.
        string Day(int days) => DateTime.Today.AddDays(days).ToString("MM'/'dd'/'yyyy");
        // The first event line is dated yesterday and the eleventh six days ago.
        Assert.StartsWith(Day(-1), s.Text("eventsPanel/eventTxt_0"));
        Assert.StartsWith(Day(-6), s.Text("eventsPanel/eventTxt_10"));
        // The event date range defaults to three days ago through today, and the run range to
        // seven days ago through today.
        Assert.Equal(Day(-3), s.Text("eventStartDateBtn/label"));
        Assert.Equal(Day(0), s.Text("eventEndDateBtn/label"));
        Assert.Equal(Day(-7), s.Get<TextMeshProUGUI>("runStartDateBtn/label").text);
        Assert.Equal(Day(0), s.Get<TextMeshProUGUI>("runEndDateBtn/label").text);
        // exportBtn opens Export Events, and Back returns to Event Log.
        s.Do("click exportBtn");
        Assert.Equal("Export Events", s.Status);
        s.Back("Event Log");
        s.Do("click runsLogsBtn");
        // Run Log, a run entry and its export form open in turn, and Back must unwind them in
        // reverse order to Logs.
        Assert.Equal("Run Log", s.Status);
        s.Do("click runEntry");
        Assert.Equal("Run Review: MyRun", s.Status);
        s.Do("click reviewExportBtn");
        Assert.Equal("Export Run File", s.Status);
        s.Back("Run Review: MyRun", "Run Log", "Logs");
        // Clicking log_1 swaps it for log_1a, and clicking log_1a swaps back.
        s.Do("click eventLogsBtn", "click log_1");
        Assert.True(s.Shown("eventsPanel/log_1a") && !s.Shown("eventsPanel/log_1"));
        s.Do("click log_1a");
        Assert.True(s.Shown("eventsPanel/log_1") && !s.Shown("eventsPanel/log_1a"));
    }

    [Fact]
    public void J19_DatePickers()
    {
        var s = new Session(Session.LogIn);
        // Clicking the start-date button opens its calendar.
        s.Do("click logBtn", "click eventLogsBtn", "click eventStartDateBtn");
        Assert.True(s.Shown("eventsPanel/eventStartDateCalendar"));
        // Opening the end-date calendar must close the start-date one.
        s.Do("click eventEndDateBtn");
        Assert.False(s.Shown("eventsPanel/eventStartDateCalendar"));
        Assert.True(s.Shown("eventsPanel/eventEndDateCalendar"));
        // Month navigation and a swipe must leave the calendar open.
        s.Do("click eventEndDateCalendar/Left_btn", "swipe 100 100");
        Assert.True(s.Shown("eventsPanel/eventEndDateCalendar"));
        s.Do("click exportBtn");
        // Moving to the export form must leave no calendar image in the listing.
        Assert.DoesNotContain("Calendar image", s.Do());
    }

    [Fact]
    public void J20_ProbeCalibration()
    {
        var s = new Session(Session.LogIn);
        // Both calibration kinds follow the same flow; step names the panel prefix, and title is
        // the expected status.
        foreach (var (button, step, title) in new[] { ("offsetBtn", "offset", "Calibrate Probe Offset"), ("scalerBtn", "scaler", "Calibrate Probe Scale Factor") })
        {
            s.Do("click calBtn", "click " + button);
            Assert.Equal(title, s.Status);
            s.Do("click startBtn");
            // startBtn opens the step panel for the chosen kind.
            Assert.True(s.Shown($"calibrationPanel/{step}Panel"));
            s.Do("click calibrationPanel/cancelBtn");
            Assert.False(s.Shown($"calibrationPanel/{step}Panel"));
            // The step name is capitalised to build the run panel name: offset becomes
            // runOffsetPanel.
            Assert.True(s.Shown($"calibrationPanel/run{char.ToUpper(step[0])}{step[1..]}Panel"));
            s.Do("click startBtn");
            // After a second start, Back returns to the calibration title and hides the step
            // panel.
            s.Back(title);
            Assert.False(s.Shown($"calibrationPanel/{step}Panel"));
            s.Back("Probe Calibration");
            // The next Back returns to Probe Calibration with no run panel left in the listing, so
            // the loop can repeat for the scale factor.
            Assert.DoesNotContain("calibrationPanel/run", s.Do());
        }
    }

    [Fact]
    public void J21_Exit()
    {
        var s = new Session();
        // _exitBtn opens the exit panel, and _no closes it.
        Assert.Contains("Canvas/_exitPanel", s.Do("click _exitBtn"));
        Assert.DoesNotContain("Canvas/_exitPanel", s.Do("click _no"));
        // Escape toggles the exit panel open and then closed.
        Assert.Contains("Canvas/_exitPanel", s.Do("key Escape"));
        Assert.DoesNotContain("Canvas/_exitPanel", s.Do("key Escape"));
        // Run takes a newline-separated script; confirming the exit with Return or _yes must print
        // only quit, so the later show prints nothing.
        Assert.Equal("quit\n", new Session().Run("key Escape\nkey Return\nshow\n"));
        Assert.Equal("quit\n", new Session().Run("click _exitBtn\nclick _yes\nshow\n"));
    }

    [Fact]
    public void J22_FullScreen()
    {
        var s = new Session();
        // Each click of _fullScreenBtn flips full screen, and the reported size stays 1280 x 800.
        Assert.StartsWith("screen 1280 x 800, full screen: on", s.Do("click _fullScreenBtn"));
        Assert.StartsWith("screen 1280 x 800, full screen: off", s.Do("click _fullScreenBtn"));
    }

    [Fact]
    public void J23_SlidePagers()
    {
        var s = new Session("click enterBtn");
        // Four right clicks on the home slides are expected to play clip Swipe_02 and highlight
        // the fourth radial button.
        s.Do("click homeSlides/_rightBtn", "click homeSlides/_rightBtn", "click homeSlides/_rightBtn", "click homeSlides/_rightBtn");
        Assert.Equal("animator Swipe_02", s.Line("homeScreen/homeSlides").Split(' ', 2)[1]);
        Assert.EndsWith("#009966", s.Line("homeSlides/radialButtons3"));
        // A left click then plays Swipe_03.
        s.Do("click homeSlides/_leftBtn");
        Assert.EndsWith("Swipe_03", s.Line("homeScreen/homeSlides"));
        // Dragging from x 700 to 500 is expected to play Swipe_02, as a right click does.
        s.Do("drag homeSlides 700 500");
        Assert.EndsWith("Swipe_02", s.Line("homeScreen/homeSlides"));
        // Two short opposite drags must leave the highlight on the fourth radial button.
        s.Do("drag homeSlides 700 650", "drag homeSlides 650 700");
        Assert.EndsWith("#009966", s.Line("homeSlides/radialButtons3"));

        // The run log pager starts its own sequence: one right click plays Swipe_0, and a drag
        // plays Swipe_1.
        s.Do("click loginBtn", "click runLast", "click run", "click runSlides/_rightBtn");
        Assert.EndsWith("Swipe_0", s.Line("showRunLog/runSlides"));
        s.Do("drag runSlides 700 500");
        Assert.EndsWith("Swipe_1", s.Line("showRunLog/runSlides"));
        Assert.EndsWith("#009966", s.Line("runSlides/radialButtons2"));

        // Profile slides show panels as objects; one right click shows only panels1.
        s.Do("click stopBtn", "click yesBtn", "click viewProfile", "click profileSlides/_rightBtn");
        Assert.Equal(new[] { false, true, false }, new[] { 0, 1, 2 }.Select(i => s.Shown("profileSlides/panels" + i)));
        // A 2-pixel swipe must leave the page unchanged.
        s.Do("swipe 500 498");
        Assert.True(s.Shown("profileSlides/panels1"));
        // A leftward swipe advances to panels2, and a rightward one returns to panels1.
        s.Do("swipe 900 300");
        Assert.True(s.Shown("profileSlides/panels2"));
        s.Do("swipe 300 900");
        Assert.True(s.Shown("profileSlides/panels1") && !s.Shown("profileSlides/panels2"));
    }

    [Fact]
    public void J24_InputFieldOutline()
    {
        // Typing into a field shows that field's outline.
        var s = new Session("type loginScreen/userName Bob");
        Assert.True(s.Shown("userName/outline"));
        // Typing into another field moves the outline to that field.
        s.Do("type loginScreen/password x");
        Assert.False(s.Shown("userName/outline"));
        Assert.True(s.Shown("password/outline"));
    }

    [Fact]
    public void J25_Clock()
    {
        var s = new Session(Session.LogIn);
        // Sleeping 1.1 real seconds ensures the wall clock has ticked before the time is read
        // again.
        string before = s.Text("topPanel/time");
        Thread.Sleep(1100);
        s.Do("wait 2");
        Assert.NotEqual(before, s.Text("topPanel/time"));
        // The displayed time must match now or one second ago, which allows for a tick between
        // reading the label and formatting.
        Assert.Contains(s.Text("topPanel/time"), Now("hh:mm:ss tt"));
        s.Do("click runLast");
        // The entry form's date-time label is checked against the clock in the same way.
        Assert.Contains(s.Text("entryPanel/dateTimeTxt"), Now("MM'/'dd'/'yyyy hh:mm:ss tt"));
    }

    /// <summary>The machine's clock now and a second ago, in that format.</summary>
    static string[] Now(string format) => new[] { DateTime.Now, DateTime.Now.AddSeconds(-1) }.Select(t => t.ToString(format)).ToArray();
}
