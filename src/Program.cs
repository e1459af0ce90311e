using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The program's start. The engine would load the scene from a scene asset; this builds the same
/// objects in code the way its loader does (objects, scripts, serialized fields, values and the
/// events the scene binds) and hands the root to the engine stand-in's player, which runs it from
/// commands typed on standard input.
/// </summary>
public static class Program
{
    public static void Main() => new Player(BuildScene(), Console.Out).Run(Console.In);

    /// <summary>
    /// Where objects sit when not under the script whose field they fill: "parent > child ...".
    /// A child marked "-" starts off; "(A,B)" names components it carries besides its field's.
    /// </summary>
    const string Layout = @"
Canvas > mainScreen showRunLog(Timer,GraphStep)- ProfilePanel- infoPanel(Info)- settingsInfoPanel- logsInfoPanel- profileInfoPanel- userInfoPanel- calibrationInfoPanel- warmWarning- _exitPanel- openScreen
mainScreen > topPanel(SystemDataFetcher) leftPanel homeScreen loginScreen(Login) settingsPanel(SettingsScreen)- logsPanel(LogsScreen)- profilesPanel(ProfileScreen)- userScreenPanel(UserScreen)- calibrationPanel(CalibrationScreen)- entryPanel(RunInformation)-
topPanel > titleText status wifiIcon indicator backBtn loginTxtBtn userName- _fullScreenBtn _exitBtn
loginTxtBtn > loginText
topPanel/userName > userNameText
leftPanel > homeBtn settingsBtn logBtn profilesBtn userBtn calBtn
homeScreen > runLast runLastImage warming warmingOne warmingTwo priorBtn(Button) login info viewProfile homeInfo runTest outline- homeSlides(RadioButtons,Animator)
loginScreen > userName(InputFieldHighlighter) password(InputFieldHighlighter) loginBtn
settingsPanel > settingsInfo chartPanel- customFieldsPanel- alarmPanel- displayPanel- securityPanel- printerPanel- unitNamePanel-
chartPanel > toggle_1 toggle_2 toggle_3 dropDown_4 dropDown_5 dropDown_6 chartSave
customFieldsPanel > toggle_4 inputField_1 customFieldSave
alarmPanel > toggle_5 toggle_6 toggle_7 dropDown_7 dropDown_8 alarmSave
displayPanel > slider dropDown_9 dropDown_10 displaySave unitNameBtn
securityPanel > dropDown_1 securitySave
printerPanel > dropDown_2 dropDown_3 toggle_8 toggle_9 toggle_0 printerSave
unitNamePanel > inputField_2 unitNameSaveBtn
logsPanel > logsInfo eventsPanel- runLogsPanel- exportPanel- reviewExportPanel- runReviewPanel-
eventsPanel > eventStartDateBtn eventEndDateBtn exportBtn filter_1 log_1(Button) log_1a(Button)- content eventTxt_0 eventTxt_1 eventTxt_2 eventTxt_3 eventTxt_4 eventTxt_5 eventTxt_6 eventTxt_7 eventTxt_8 eventTxt_9 eventTxt_10 eventStartDateCalendar- eventEndDateCalendar-
runLogsPanel > runStartDateBtn runEndDateBtn filter_2 runEntry(Button) runStartDateCalendar- runEndDateCalendar-
exportPanel > toggle_1 toggle_2
reviewExportPanel > toggle_3 toggle_4 toggle_5
runReviewPanel > reviewExportBtn infoFieldText
eventStartDateCalendar > Left_btn(Button) Right_btn(Button)
eventEndDateCalendar > Left_btn(Button) Right_btn(Button)
runStartDateCalendar > Left_btn(Button) Right_btn(Button)
runEndDateCalendar > Left_btn(Button) Right_btn(Button)
eventStartDateBtn > label(TextMeshProUGUI)
eventEndDateBtn > label(TextMeshProUGUI)
runStartDateBtn > label(TextMeshProUGUI)
runEndDateBtn > label(TextMeshProUGUI)
profilesPanel > profileInfo addProfilePanel- presetPopupPanel-
addProfilePanel > dropDown_1 profileName setPoint toggle_1 toggle_2 saveBtn radioBtns-
presetPopupPanel > closeBtn(Button) runBtn(Button)
userScreenPanel > userInfo addUserPanel-
addUserPanel > inputField_1 inputField_2 inputField_3 inputField_4 inputField_5 inputField_6 dropDown_1 addUserBtn_2
calibrationPanel > calibrationInfo
entryPanel > userNameTxt dateTimeTxt
showRunLog > simulationStatus simulationUserName simulationTitle dataTagTxt runfileNameTxt noteTxt customFieldTxt stopBtn runLogOut cooling_1Btn cooling_2Btn warmingBtn coolOutlineOne- coolOutlineTwo- warmOutline- stopPanel- runSlides(RadioButtons,Animator)
stopPanel > cancelBtn yesBtn
ProfilePanel > closeProfile profileSlides(RadialButtons)
infoPanel > homeInfo_bar
userInfoPanel > userInfo_bar
warmWarning > warmCancel warmYes
_exitPanel > _yes _no
openScreen > enterBtn";

    /// <summary>Fields that hold an object another field owns: "Script.field" to its path(s).</summary>
    static readonly Dictionary<string, string> Shared = new()
    {
        ["Login.BackBtn"] = "backBtn", ["RunInformation.back"] = "backBtn", ["Login.statusText"] = "status",
        ["Login.loginTxt"] = "loginText", ["Login.loginMainBtn"] = "loginTxtBtn", ["Login.userNameText"] = "userNameText",
        ["HomeScreen.username"] = "loginScreen/userName/text", ["HomeScreen.password"] = "loginScreen/password/text",
        ["Menu.home"] = "homeBtn", ["Menu.settings"] = "settingsBtn", ["Menu.logs"] = "logBtn",
        ["Menu.profiles"] = "profilesBtn", ["Menu.userScreen"] = "userBtn", ["Menu.calibration"] = "calBtn", ["Login.homeBtn"] = "homeBtn",
        ["Menu.homePanel"] = "homeScreen", ["Login.homeScreen"] = "homeScreen",
        ["Login.settingsPanel"] = "settingsPanel", ["Login.profileScreen"] = "profilesPanel",
        ["Menu.EnterRunInfo"] = "entryPanel", ["Menu.homeInfoPanel"] = "infoPanel", ["HomeScreen.profilePanel"] = "ProfilePanel",
        ["HomeScreen.runfileName"] = "entryPanel/fileName", ["HomeScreen.dataTagName"] = "entryPanel/runTag",
        ["HomeScreen.note"] = "entryPanel/note", ["HomeScreen.customField"] = "entryPanel/customField",
        ["HomeScreen.TextFields"] = "entryPanel/fileName entryPanel/runTag entryPanel/note entryPanel/customField",
        ["GraphStep.stepText"] = "simulationStatus",
        ["SettingsScreen.titleText"] = "titleText", ["SettingsScreen.simulationTitle"] = "simulationTitle",
        ["Menu._homeScreen"] = "Canvas",
        ["ThemeChanger.TopPanelText"] = "status titleText date time", ["ThemeChanger.TopPanelImg"] = "topPanel",
    };

    /// <summary>
    /// Colour values keyed by field name only, whichever script declares the field. Fill looks up
    /// every public or [SerializeField] Color field here, so a name missing from this table makes
    /// BuildScene throw KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<string, Color> Colors = new()
    {
        ["userColor"] = new Color(0.29f, 0.56f, 0.89f), ["whiteColor"] = Color.white, ["disabledColor"] = new Color(0.6f, 0.6f, 0.6f),
        ["nameColor"] = new Color(0.96f, 0.65f, 0.14f), ["buttonSelectedColor"] = new Color(0.49f, 0.83f, 0.13f),
        ["buttonNormalColor"] = new Color(0.8f, 0.8f, 0.8f), ["colorOne"] = new Color(0.1f, 0.1f, 0.1f),
        ["colorTwo"] = new Color(0.2f, 0.4f, 0.6f), ["activeColor"] = new Color(0f, 0.6f, 0.4f), ["inactiveColor"] = new Color(0.4f, 0.4f, 0.4f),
    };

    /// <summary>
    /// Set at the start of each BuildScene, before any lookup; Get&lt;T&gt; and Fill's Shared paths
    /// search from it.
    /// </summary>
    static GameObject root;

    public static GameObject BuildScene()
    {
        // Each build starts with the scripts' static fields at their defaults, as each run of the engine does.
        foreach (Type type in typeof(Program).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour))))
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);

        // The player orders scripts by creation, so on each pass the Canvas's scripts are called
        // in this order, Menu before HomeScreen.
        root = Add(null, "Canvas(Menu,HomeScreen,ThemeChanger,ExitFlow,FullScreen,EventSystem)");
        foreach (string line in Layout.Trim().Split('\n'))
        {
            string[] parts = line.Trim().Split(" > ");
            // Find matches by path suffix and returns the first object created. Each parent must
            // therefore come from an earlier line, and a repeated name such as userName is told
            // apart by a longer path like topPanel/userName.
            GameObject parent = Player.Find(root, parts[0]);
            foreach (string child in parts[1].Split(' ')) Add(parent, child);
        }

        // Example: runSlides gets 4, so an array field on its script is filled with five objects,
        // named after the field with 0 to 4 appended. Get<MonoBehaviour> returns the pager script
        // because Animator is not a MonoBehaviour here.
        foreach (var (pager, slides) in new[] { ("homeSlides", 3), ("runSlides", 4), ("profileSlides", 2) })
        {
            var script = Get<MonoBehaviour>(pager);
            SlideCount(script).SetValue(script, slides);
        }
        Get<RadioButtons>("runSlides").isRunLog = true;

        var scripts = Player.Objects(root).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
        foreach (var script in scripts) Fill(script, false);
        // Every script's first pass runs before any second pass, so a Shared path such as
        // entryPanel/fileName can name an object another script's first pass created.
        foreach (var script in scripts) Fill(script, true);

        // Values the scene gives.
        Screen.width = 1280;
        Screen.height = 800;
        Screen.fullScreen = false;
        Get<TextMeshProUGUI>("titleText").text = "Unit 1";
        Get<TextMeshProUGUI>("loginText").text = "Login";
        Get<Image>("graphImage").sprite = new Sprite { name = "RealGraph1_0" };
        // Until a script makes one of these interactable, the player answers a click on it with
        // "is not interactable" and does nothing.
        foreach (string save in "chartSave customFieldSave alarmSave displaySave securitySave printerSave unitNameSaveBtn saveBtn addUserBtn_2".Split(' '))
            Get<Button>(save).interactable = false;
        Get<RadioButtons>("homeSlides").Toggle(0);
        Get<RadioButtons>("runSlides").Toggle(0);
        Get<RadialButtons>("profileSlides").Toggle(0);

        // Events the scene binds.
        var home = root.GetComponent<HomeScreen>();
        // Click appends to onClick, which the player invokes on mouse release; listeners run in
        // the order they were added.
        Click("homeBtn", root.GetComponent<Menu>().Home);
        Click("loginTxtBtn", home.LoginBtn);
        Click("priorBtn", home.PriorRunReview);
        Click("entryPanel/run", home.InfoFieldEntries);
        var settings = Get<SettingsScreen>("settingsPanel");
        // Every private instance field is tried, serialized or not. One that holds null or no
        // Toggle, TMP_Dropdown, Slider or TMP_InputField matches no case in OnChange and gets no
        // listener. Only inputField_2 calls CheckName; each other control calls checkSave.
        foreach (FieldInfo f in typeof(SettingsScreen).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            OnChange(f.GetValue(settings), f.Name == "inputField_2" ? settings.CheckName : settings.checkSave);
        foreach (string save in "chartSave customFieldSave alarmSave displaySave securitySave printerSave".Split(' ')) Click(save, settings.Save);
        Click("unitNameSaveBtn", settings.SaveName);
        var profiles = Get<ProfileScreen>("profilesPanel");
        // The prefix is needed because securityPanel's dropDown_1 was created first and a bare
        // name would find it. This dropdown gets DropDown here and checkSave on the next line, run
        // in that order on each change.
        OnChange(Get<TMP_Dropdown>("addProfilePanel/dropDown_1"), profiles.DropDown);
        foreach (string field in "dropDown_1 profileName setPoint".Split(' ')) OnChange(Get<Selectable>("addProfilePanel/" + field), profiles.checkSave);
        Click("saveBtn", profiles.Save);
        Click("presetPopupPanel/closeBtn", profiles.Close);
        Click("presetPopupPanel/runBtn", profiles.PresetRun);
        var users = Get<UserScreen>("userScreenPanel");
        foreach (FieldInfo f in typeof(UserScreen).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)) OnChange(f.GetValue(users), users.AddUser);
        var logs = Get<LogsScreen>("logsPanel");
        Click("runEntry", logs.UserLog);
        Click("log_1", logs.LogChange);
        // log_1a starts off, so the player refuses to click it until something turns it on.
        Click("log_1a", logs.LogChange);
        // The player's EventSystem.Select sends onDeselect to the field selected before and
        // onSelect to the new one. Moving from one of these fields to the other therefore calls
        // OutLineDisable on the first and OutLineEnable on the second.
        foreach (string path in new[] { "loginScreen/userName", "loginScreen/password" })
        {
            var highlighter = Get<InputFieldHighlighter>(path);
            Get<TMP_InputField>(path).onSelect.AddListener(_ => highlighter.OutLineEnable());
            Get<TMP_InputField>(path).onDeselect.AddListener(_ => highlighter.OutLineDisable());
        }
        return root;
    }

    /// <summary>An object from a layout token "name(A,B)-" under parent.</summary>
    static GameObject Add(GameObject parent, string token)
    {
        // Group 1 is the name, group 2 the comma list in parentheses, and group 3 an optional
        // trailing dash. For example, "infoPanel(Info)-" gives infoPanel with an Info component,
        // starting off; "enterBtn" gives no extra component and starts on.
        Match m = Regex.Match(token, @"^(\w+)(?:\((.*)\))?(-?)$");
        var o = new GameObject(m.Groups[1].Value);
        o.transform.SetParent(parent?.transform);
        foreach (string type in m.Groups[2].Value.Split(',', StringSplitOptions.RemoveEmptyEntries))
            Get(o, typeof(Program).Assembly.GetType(type) ?? typeof(Player).Assembly.GetTypes().First(t => t.Name == type));
        o.SetActive(m.Groups[3].Value == "");
        return o;
    }

    /// <summary>The object's component of that type, added if it has none; a button has an Image and
    /// an input field a child text that shows its text.</summary>
    static Component Get(GameObject o, Type type)
    {
        // GetComponent matches subclasses too, so asking for Selectable returns an existing Button
        // rather than adding a new component.
        Component c = o.GetComponent(type);
        if (c != null) return c;
        if (type == typeof(Button)) Get(o, typeof(Image));
        c = o.AddComponent(type);
        // The child is named text, which is what Shared paths like loginScreen/userName/text
        // reach; the field's text setter copies each value into it.
        if (c is TMP_InputField field) field.textComponent = (TextMeshProUGUI)Get(Add(o, "text"), typeof(TextMeshProUGUI));
        return c;
    }

    static T Get<T>(string path) where T : class => Player.Find(root, path).GetComponent<T>();

    /// <summary>
    /// Fills the script's serialized and public fields of object, component and colour types. A field
    /// not listed in Shared gets the object of its name under the script's object (a new one if the
    /// layout has none; a new GameObject starts off and gets an Image), an array slideCount + 1 of them.
    /// </summary>
    static void Fill(MonoBehaviour script, bool shared)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            Type type = f.FieldType.GetElementType() ?? f.FieldType;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
            if (type == typeof(Color) && !shared) f.SetValue(script, Colors[f.Name]);
            if (type != typeof(GameObject) && !type.IsSubclassOf(typeof(Component))) continue;
            // Each object field belongs to exactly one pass, keyed "Script.field" (for example
            // "Login.BackBtn"). A listed field waits for the second pass; an unlisted one is
            // filled in the first.
            if (Shared.TryGetValue(script.GetType().Name + "." + f.Name, out string paths) != shared) continue;

            // Shared paths are split on spaces and found from the root, so
            // ThemeChanger.TopPanelText gets four objects. Unshared names are looked for from the
            // script's own object down and added under it when missing. A new object for a
            // GameObject field starts off, except log_1 and content.
            IEnumerable<GameObject> objects = shared ? paths.Split(' ').Select(p => Player.Find(root, p))
                : (f.FieldType.IsArray ? Enumerable.Range(0, (int)SlideCount(script).GetValue(script) + 1).Select(i => f.Name + i) : new[] { f.Name })
                    .Select(name => Player.Find(script.gameObject, name) ?? Add(script.gameObject, name + (type == typeof(GameObject) && name != "log_1" && name != "content" ? "-" : "")));
            // A component field gets that component, found or added on each object. An unshared
            // GameObject field also gets an Image on its object so that Show lists it, while a
            // shared one is used as found.
            object[] values = objects.Select(o => type != typeof(GameObject) ? Get(o, type) : shared ? o : (object)Get(o, typeof(Image)).gameObject).ToArray();
            foreach (var bar in values.OfType<RectTransform>()) bar.offsetMin = new Vector2(0, -120); // the scroll bars' starting offsets
            if (!f.FieldType.IsArray)
            {
                f.SetValue(script, values[0]);
                continue;
            }
            // values is object[], which FieldInfo.SetValue cannot store in a typed array field
            // such as TextMeshProUGUI[]; copying into an array of the element type makes the types
            // match.
            Array array = Array.CreateInstance(type, values.Length);
            Array.Copy(values, array, values.Length);
            f.SetValue(script, array);
        }
    }

    /// <summary>
    /// Null when the script declares no private instance slideCount, so an unshared array field on
    /// such a script throws in Fill.
    /// </summary>
    static FieldInfo SlideCount(MonoBehaviour pager) => pager.GetType().GetField("slideCount", BindingFlags.Instance | BindingFlags.NonPublic);

    static void Click(string path, UnityAction action) => Get<Button>(path).onClick.AddListener(action);

    /// <summary>
    /// The change handlers drop the new value and call the action without it; a control of any
    /// other type, or null, gets no listener.
    /// </summary>
    static void OnChange(object control, UnityAction action)
    {
        switch (control)
        {
            case Toggle toggle: toggle.onValueChanged.AddListener(_ => action()); break;
            case TMP_Dropdown dropdown: dropdown.onValueChanged.AddListener(_ => action()); break;
            case Slider slider: slider.onValueChanged.AddListener(_ => action()); break;
            case TMP_InputField field: field.onValueChanged.AddListener(_ => action()); break;
        }
    }
}
