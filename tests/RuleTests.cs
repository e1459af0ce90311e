/*
 * Checks the rules and branches behind the job tests, often by setting static Login flags or
 * calling component methods through Get, then reading the screen as the job tests do. Screen
 * builds a logged-in session by appending commands to Session.LogIn. Because the Login fields are
 * static, values set in one test are visible process-wide. Settings, profile and user tests loop
 * over controls, changing each one and then restoring it, and expect the save or confirm button to
 * follow.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and edge cases that the jobs rest on, grouped by script.</summary>
public class RuleTests
{
    /// <summary>
    /// Runs the login commands first and then the given ones, so Screen("click calBtn") starts from
    /// the calibration menu.
    /// </summary>
    static Session Screen(params string[] commands) => new Session(Session.LogIn.Concat(commands).ToArray());

    [Fact]
    public void Login_BackUnwindsSettingsLogsProfileUserThenCalibration()
    {
        var s = Screen("click logBtn", "click profilesBtn", "click userBtn", "click calBtn", "click settingsBtn", "click chartBtn");
        // The chained assignment sets all four flags to true, so Back must pass through every
        // menu, in this order, before reaching Idle.
        Login.isLogsPanel = Login.isProfilePanel = Login.isUserPanel = Login.isCalibrationPanel = true;
        s.Back("Settings", "Logs", "Profiles", "Users", "Probe Calibration", "Idle");
    }

    [Fact]
    public void Settings_EverySettingTurnsSaveOnUntilItIsBackAtItsDefault()
    {
        foreach (string line in new[]
        {
            "chartBtn chartSave toggle_1 toggle_2 toggle_3 dropDown_4 dropDown_5 dropDown_6",
            "customFieldsBtn customFieldSave toggle_4 inputField_1", "alarmBtn alarmSave dropDown_7 dropDown_8",
            "displayBtn displaySave slider dropDown_9 dropDown_10", "securityBtn securitySave dropDown_1",
            "printerBtn printerSave dropDown_2 dropDown_3 toggle_8 toggle_9 toggle_0",
        })
        {
            // Each line lists the opener, the save button and then the panel's controls.
            string[] words = line.Split(' ');
            // The panel name is derived from the opener, so chartBtn becomes chartPanel/.
            string panel = words[0].Replace("Btn", "Panel") + "/";
            var s = Screen("click settingsBtn", "click " + words[0]);
            foreach (string control in words.Skip(2))
            {
                string path = panel + control;
                // The control's first letter picks the command pair: toggle off and on, pick 3 and
                // 0, slide 0.71 and 0.7, or otherwise type Lot and Custom Field.
                var (change, back) = control[0] == 't' ? ($"toggle {path} off", $"toggle {path} on") : control[0] == 'd' ? ($"pick {path} 3", $"pick {path} 0")
                    : control[0] == 's' ? ($"slide {path} 0.71", $"slide {path} 0.7") : ($"type {path} Lot", $"type {path} Custom Field");
                s.Do(change);
                // The command is passed as the assertion message, so a failure names the control
                // that broke.
                Assert.True(s.Enabled(panel + words[1]), change);
                s.Do(back);
                Assert.False(s.Enabled(panel + words[1]), back);
            }
        }
        // The alarm toggles are not among the alarm panel's settings.
        var alarm = Screen("click settingsBtn", "click alarmBtn", "toggle alarmPanel/toggle_5 off");
        Assert.False(alarm.Enabled("alarmPanel/alarmSave"));
    }

    [Fact]
    public void Settings_UnitNameSaveFollowsTheTitleAndTheDisplayPanelKeepsItsOwnSave()
    {
        // Unit 2 differs from the default Unit 1 and turns save on, and typing Unit 1 turns it off
        // again.
        var s = Screen("click settingsBtn", "click displayBtn", "click unitNameBtn", "type unitNamePanel/inputField_2 Unit 2");
        Assert.True(s.Enabled("unitNamePanel/unitNameSaveBtn"));
        s.Do("type unitNamePanel/inputField_2 Unit 1");
        Assert.False(s.Enabled("unitNamePanel/unitNameSaveBtn"));
        // A display slider change turns on display save but not unit name save.
        s.Do("slide displayPanel/slider 0.2");
        Assert.True(s.Enabled("displayPanel/displaySave"));
        Assert.False(s.Enabled("unitNamePanel/unitNameSaveBtn"));
        s.Do("click displaySave");
        Assert.False(s.Enabled("displayPanel/displaySave"));
        // Saving the display settings leaves the title at Unit 1.
        Assert.Equal("Unit 1", s.Text("topPanel/titleText"));
    }

    [Fact]
    public void Logs_EventExportClosesBeforeTheReviewExport()
    {
        // Both export forms are opened; the first Back must close only the event export and leave
        // the review export showing.
        var s = Screen("click logBtn", "click runsLogsBtn", "click runEntry", "click reviewExportBtn", "click eventLogsBtn", "click exportBtn");
        s.Back("Event Log");
        Assert.False(s.Shown("logsPanel/exportPanel"));
        Assert.True(s.Shown("logsPanel/reviewExportPanel"));
        s.Back("Logs");
        Assert.False(s.Shown("logsPanel/reviewExportPanel"));
    }

    [Fact]
    public void Logs_EventLayoutMovesTheListAndLeavingTheExportResetsIt()
    {
        var s = Screen("click logBtn", "click eventLogsBtn", "click log_1");
        // The content rectangle's bottom offset is read directly; the test pins it to -80 with
        // log_1a shown and -61 with log_1 shown.
        var content = s.Get<RectTransform>("eventsPanel/content");
        Assert.Equal(-80f, content.offsetMin.y);
        s.Do("click log_1a");
        Assert.Equal(-61f, content.offsetMin.y);
        // Leaving the export with a filter typed must reset the offset to -55, collapse log_1 and
        // clear the filter.
        s.Do("click log_1", "type filter_1 door", "click exportBtn", "click backBtn");
        Assert.Equal(-55f, content.offsetMin.y);
        Assert.True(s.Shown("eventsPanel/log_1") && !s.Shown("eventsPanel/log_1a"));
        Assert.Equal("", s.Get<TMP_InputField>("filter_1").text);
    }

    [Fact]
    public void Logs_APickerClosesItsPartnerOnlyWhenTheOtherEndWasOpenedLast()
    {
        var s = Screen("click logBtn", "click eventLogsBtn", "click runsLogsBtn");
        // The date-picker methods are called directly on the LogsScreen component.
        var logs = s.Get<LogsScreen>("logsPanel");
        logs.EventStartDate();
        logs.EventEndDate();
        Assert.False(logs.eventStartDateCalendar.activeSelf);
        Assert.True(logs.eventEndDateCalendar.activeSelf);
        // The start and end flags are shared by both families of pickers.
        logs.RunStartDate();
        logs.EventStartDate();
        // After the run start picker is opened, opening the event start picker leaves the event
        // end calendar open as well, so three calendars show at once.
        Assert.True(logs.eventStartDateCalendar.activeSelf && logs.eventEndDateCalendar.activeSelf && logs.runStartDateCalendar.activeSelf);
    }

    [Fact]
    public void Calibration_StartWithNoRunPanelOpensTheScaleFactorStep()
    {
        // Start without first choosing offset or scaler opens the scaler step, and the status
        // stays Probe Calibration.
        var s = Screen("click calBtn", "click startBtn");
        Assert.True(s.Shown("calibrationPanel/scalerPanel"));
        Assert.Equal("Probe Calibration", s.Status);
        s.Do("click calibrationPanel/cancelBtn");
        Assert.False(s.Shown("calibrationPanel/scalerPanel"));
        Assert.True(s.Shown("calibrationPanel/runScalerPanel"));
        // Back from there must also hide the run scaler panel.
        s.Back("Probe Calibration");
        Assert.False(s.Shown("calibrationPanel/runScalerPanel"));
    }

    [Fact]
    public void Home_RunLastWithASessionButTheLoginLabelOpensTheEntryFormAsIs()
    {
        var s = new Session("click enterBtn", "click backBtn");
        // The session is logged out, but the static flag is set to true, so the flag and the login
        // label disagree.
        Login.loginStatus = true;
        s.Do("click runLast");
        // runLast opens the entry form without changing the status, and the menus stay enabled.
        Assert.True(s.Shown("mainScreen/entryPanel"));
        Assert.Equal("Idle", s.Status);
        Assert.True(s.Enabled("leftPanel/settingsBtn"));
        Assert.EndsWith("#336699", s.Line("topPanel/status"));
    }

    [Fact]
    public void Timer_CarriesSixtySecondsAndStopsAtZero()
    {
        var s = Screen("click runLast", "click run");
        // UpdateLevelTimer is called directly; 59.6 seconds must display as 01:00 rather than
        // 00:59 or 00:60.
        s.Get<Timer>("showRunLog").UpdateLevelTimer(59.6f);
        Assert.Equal("01:00", s.Text("showRunLog/timerText"));
        // Starting from 0.2 seconds, a 3-second wait must end at 00:00 without going below zero.
        s.Get<Timer>("showRunLog").UpdateLevelTimer(0.2f);
        s.Do("wait 3");
        Assert.Equal("00:00", s.Text("showRunLog/timerText"));
    }

    [Fact]
    public void Profile_AnyFieldOffItsDefaultTurnsSaveOnAndOnlyOptionOneShowsTheRadioButtons()
    {
        // A non-default set point alone turns save on.
        var s = Screen("click profilesBtn", "click addProfileBtn", "type setPoint -20");
        Assert.True(s.Enabled("addProfilePanel/saveBtn"));
        // Options 1 and 2 both turn save on, but only option 1 shows the radio buttons; option 0
        // turns save off.
        s.Do("type setPoint ", "pick addProfilePanel/dropDown_1 1", "pick addProfilePanel/dropDown_1 2");
        Assert.False(s.Shown("addProfilePanel/radioBtns"));
        Assert.True(s.Enabled("addProfilePanel/saveBtn"));
        s.Do("pick addProfilePanel/dropDown_1 0");
        Assert.False(s.Enabled("addProfilePanel/saveBtn"));
        // Leaving and reopening the add-profile panel clears the name and turns save off.
        s.Do("type profileName Fast", "click backBtn", "click addProfileBtn");
        Assert.Equal("", s.Get<TMP_InputField>("profileName").text);
        Assert.False(s.Enabled("addProfilePanel/saveBtn"));
    }

    [Fact]
    public void Users_EachFieldAndTheRoleTurnConfirmOn()
    {
        var s = Screen("click userBtn", "click addUserBtn_1");
        // Each of the six input fields, typed and then cleared, and then the role dropdown, set to
        // 1 and then 0, must each turn confirm on and then off.
        foreach (var (change, back) in Enumerable.Range(1, 6).Select(i => ($"type addUserPanel/inputField_{i} x", $"type addUserPanel/inputField_{i} "))
            .Append(("pick addUserPanel/dropDown_1 1", "pick addUserPanel/dropDown_1 0")))
        {
            s.Do(change);
            Assert.True(s.Enabled("addUserPanel/addUserBtn_2"), change);
            s.Do(back);
            Assert.False(s.Enabled("addUserPanel/addUserBtn_2"), back);
        }
    }

    [Fact]
    public void Pagers_BackClipsCountDownInBothModesAndTheEndsHold()
    {
        var s = new Session("click enterBtn");
        // Clip returns the last word of a pager's line, which is the animator clip name.
        string Clip(string pager) => s.Line(pager).Split(' ').Last();
        // After three right clicks, each left click plays the next numbered clip, Swipe_03 and
        // then Swipe_04.
        s.Do("click homeSlides/_rightBtn", "click homeSlides/_rightBtn", "click homeSlides/_rightBtn");
        foreach (string clip in new[] { "Swipe_03", "Swipe_04" })
        {
            s.Do("click homeSlides/_leftBtn");
            Assert.Equal(clip, Clip("homeScreen/homeSlides"));
        }
        // A drag from x 500 to 700 plays Swipe_05.
        s.Do("drag homeSlides 500 700");
        Assert.Equal("Swipe_05", Clip("homeScreen/homeSlides"));
        // At the first page a further drag or left click must keep Swipe_05 and highlight radial
        // button 0.
        s.Do("drag homeSlides 500 700", "click homeSlides/_leftBtn");
        Assert.Equal("Swipe_05", Clip("homeScreen/homeSlides"));
        Assert.EndsWith("#009966", s.Line("homeSlides/radialButtons0"));

        s.Do("click loginBtn", "click runLast", "click run");
        // Five right clicks on the run pager play Swipe_3, and each left click then moves one clip
        // higher.
        for (int i = 0; i < 5; i++) s.Do("click runSlides/_rightBtn");
        Assert.Equal("Swipe_3", Clip("showRunLog/runSlides"));
        foreach (string clip in new[] { "Swipe_4", "Swipe_5", "Swipe_6" })
        {
            s.Do("click runSlides/_leftBtn");
            Assert.Equal(clip, Clip("showRunLog/runSlides"));
        }
        // A drag after those left clicks plays Swipe_7.
        s.Do("drag runSlides 500 700");
        Assert.Equal("Swipe_7", Clip("showRunLog/runSlides"));

        // A rightward swipe on the first profile page stays on panels0.
        s.Do("click stopBtn", "click yesBtn", "click viewProfile", "swipe 300 900");
        Assert.True(s.Shown("profileSlides/panels0"));
        // Three leftward swipes stop at panels2, the last page, which has its radial button
        // highlighted.
        s.Do("swipe 900 300", "swipe 900 300", "swipe 900 300");
        Assert.True(s.Shown("profileSlides/panels2") && !s.Shown("profileSlides/panels0"));
        Assert.EndsWith("#009966", s.Line("profileSlides/radialButtons2"));
    }
}
