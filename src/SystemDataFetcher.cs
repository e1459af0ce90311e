/*
 * Shows the current date once at start as month/day/year and updates a 12-hour clock with seconds
 * every frame.
 */
using System;
using TMPro;
using UnityEngine;

public class SystemDataFetcher : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI date, time;

    void Start()
    {
        date.text = DateTime.Now.ToString("MM'/'dd'/'yyyy");

    }

    void Update()
    {
        time.text = DateTime.Now.ToString("hh:mm:ss tt");
    }
}
