/*
 * Run-setup form: each time it is shown it rebinds its buttons, refills the inputs with sample
 * values and resets its scroll through Menu; pressing run switches Menu to the run log view and
 * hides this form.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RunInformation : MonoBehaviour
{
    [SerializeField] private Button back;
    [SerializeField] private Button run;

    // Inputs
    [SerializeField] private TMP_InputField fileName, runTag, note, customField;

    //USE TO REFRESH WHEN OPENED
    private void OnEnable() {   
        // Removing first keeps each button at one listener, since OnEnable runs every time the
        // panel is shown and AddListener alone would stack duplicates that fire StartRun
        // repeatedly.
        back.onClick.RemoveListener(BackAction);
        run.onClick.RemoveListener(StartRun);
        back.onClick.AddListener(BackAction);
        run.onClick.AddListener(StartRun);
        
        //old on open
        fileName.text = "MyRun";
        runTag.text = "MyTag";
        note.text = "Special Run Sample";
        customField.text = "Test";
        
        //change settings scroll
        Debug.Log("back");
        Menu.menuInstance.EnterInfoScroll();
    }

    // Run Button
    public void StartRun()
    {
        // ShowRunLogs returns Menu to the home screen first, so the indicator and status text
        // below are set on the home view.
        Menu.menuInstance.ShowRunLogs();
        HomeScreen.homeInstance.indicator.SetActive(true);
        gameObject.SetActive(false);
        HomeScreen.homeInstance.simulationStatus.text = "Running Profile_1, Step 6";
    }
    
    public void BackAction()
    {
    }

    public void Info()
    {
        //Do Nothing
    }
}
