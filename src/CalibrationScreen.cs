/*
 * Drives a two-stage probe calibration UI. The offset and scale buttons open a matching "run"
 * panel and set the home status text. Start then opens the matching sub-panel, and Cancel or
 * BackFunction closes it again. Static flags on Login record whether a calibration panel or
 * sub-panel is open, and BackFunction only acts while the sub-panel flag is set.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CalibrationScreen : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component has started.
    /// </summary>
    public static CalibrationScreen calibrationInstance;

    [SerializeField]
    Button offsetBtn;
    [SerializeField]
    Button scalerBtn;
    [SerializeField]
    Button startBtn;
    [SerializeField]
    Button cancelBtn;

    [SerializeField]
    GameObject runOffsetPanel;
    [SerializeField]
    GameObject runScalerPanel;
    [SerializeField]
    GameObject offsetPanel;
    [SerializeField]
    GameObject scalerPanel;

    /// <summary>
    /// True while the offset sub-panel is open; BackFunction reads it to choose which sub-panel to
    /// close.
    /// </summary>
    bool isOffsetTimer;
    bool isScalarTimer;

    // Start is called before the first frame update
    void Start()
    {
        calibrationInstance = this;
        offsetBtn.onClick.AddListener(Offset);
        scalerBtn.onClick.AddListener(Scaler);
        startBtn.onClick.AddListener(Calibration);
        cancelBtn.onClick.AddListener(Cancel);

        isOffsetTimer = false;
        isScalarTimer = false;
    }
    public void DisablePanels()
    {
        runOffsetPanel.SetActive(false);
        runScalerPanel.SetActive(false);
        offsetPanel.SetActive(false);
        scalerPanel.SetActive(false);
    }
    public void BackFunction()
    {
        // When the offset flag is false, the else branch closes the scaler sub-panel, even if only
        // the offset path was used.
        if (Login.isCalibSubPanel)
        {
            if (isOffsetTimer)
            {
                offsetPanel.SetActive(false);
                isOffsetTimer = false;
                HomeScreen.homeInstance.status.text = "Calibrate Probe Offset";
                Debug.Log("back 1");
            }
            else
            {
                scalerPanel.SetActive(false);
                isScalarTimer = false;
                HomeScreen.homeInstance.status.text = "Calibrate Probe Scale Factor";
                Debug.Log("back");
            }
        }
    }
    /// <summary>
    /// Hides all four panels on disable, so a re-enabled screen starts with no panel open.
    /// </summary>
    private void OnDisable()
    {
        DisablePanels();
    }
    void Offset()
    {
        runOffsetPanel.SetActive(true);
        Login.isCalibrationPanel = true;
        HomeScreen.homeInstance.status.text = "Calibrate Probe Offset";
    }
    void Scaler()
    {
        runScalerPanel.SetActive(true);
        Login.isCalibrationPanel = true;
        HomeScreen.homeInstance.status.text = "Calibrate Probe Scale Factor";
    }
    public void Calibration()
    {
        // The path is chosen by run-panel visibility, so pressing start with neither run panel
        // open takes the scaler branch.
        if (runOffsetPanel.activeInHierarchy)
        {
            offsetPanel.SetActive(true);
            isOffsetTimer = true;
            Login.isCalibSubPanel = true;
        }
        else
        {
            scalerPanel.SetActive(true);
            isScalarTimer = true;
            Login.isCalibSubPanel = true;
        }
        Login.isCalibrationPanel = true;

    }
    public void Cancel()
    {
        // The branch depends on panel visibility rather than the timer flags; clearing
        // isCalibSubPanel afterwards makes BackFunction do nothing until Calibration runs again.
        if (offsetPanel.activeInHierarchy)
        {
            offsetPanel.SetActive(false);
            runOffsetPanel.SetActive(true);
            isOffsetTimer = false;
            Debug.Log("cancxel1");
        }
        else
        {
            scalerPanel.SetActive(false);
            runScalerPanel.SetActive(true);
            isScalarTimer = false;
            Debug.Log("cancel else");
        }
        Login.isCalibSubPanel = false;
    }
}
