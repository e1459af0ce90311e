/*
 * Runs a countdown from 300 seconds and shows it as minutes and seconds. When the display reaches
 * 04:45 it jumps to 00:10 and pauses for one second. At 00:00 it stops and fills in two fixed
 * temperature readings.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Timer : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI timerText, chamberTime, sampleTime;

    bool isWait;

    /// <summary>
    /// 300 seconds gives a starting display of 05:00.
    /// </summary>
    float totalTime = 300f;
    bool timerOn = true;

    void Update()
    {
        // isWait freezes the countdown during the one-second pause started at 04:45.
        if (timerOn && !isWait)
        {
            totalTime -= Time.deltaTime;
            UpdateLevelTimer(totalTime);
        }
    }

    /// <summary>
    /// Resetting here makes each enable restart the full countdown with empty readings. Turning off
    /// ends the Wait coroutine, so the wait flag is cleared here too.
    /// </summary>
    void OnDisable()
    {
        totalTime = 300f;
        timerOn = true;
        isWait = false;
        chamberTime.text = " ";
        sampleTime.text = " ";
    }

    public void UpdateLevelTimer(float totalSeconds)
    {
        // Seconds are rounded, so 59.6 gives minutes 0 and seconds 60. The check below turns that
        // into 01:00 instead of showing 00:60.
        int minutes = Mathf.FloorToInt(totalSeconds / 60f);
        int seconds = Mathf.RoundToInt(totalSeconds % 60f);

        if (seconds == 60)
        {
            seconds = 0;
            minutes += 1;
        }

        string formatedSeconds = seconds.ToString("00");
        string formatedMinutes = minutes.ToString("00");

        timerText.text = formatedMinutes + ":" + formatedSeconds;

        // Stopping here means Update stops calling this method, so the 00:00 case below runs once.
        if (timerText.text == "00:00")
        {
            timerOn = false;
        }

        switch(timerText.text)
        {
            // Example: around 285.4 seconds left, floor(285.4/60) is 4 and round(45.4) is 45, so
            // the display reads 04:45. The total then drops to 10 seconds and the countdown
            // pauses, so this case does not fire again.
            case "04:45":
                totalTime = 10;
                timerText.text = "00:10";
                isWait = true;
                StartCoroutine(Wait());
                break;

            case "00:00":
                chamberTime.text = "-1.1 <sup>o</sup>C";
                sampleTime.text = "-0.7 <sup>o</sup>C";
                break;
        }

    }

    /// <summary>
    /// Started from this component, so the one-second pause runs only while the component is
    /// enabled.
    /// </summary>
    IEnumerator Wait()
    {
        Debug.Log("wait");
        yield return new WaitForSeconds(1f);
        isWait = false;
        Debug.Log("wait over");
    }
}
