/*
 * Each frame, sets the step label when the graph image shows one particular sprite.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GraphStep : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI stepText;
    [SerializeField]
    Image graphImage;
    
    private void Update()
    {
        // Nothing here resets the label, so it keeps this text after the sprite changes.
        if (graphImage.sprite.name == "RealGraph1_24")
        {
           stepText.text = "Running Profile_1, Step 7";
        }
    }
    private void OnDisable()
    {
       
    }
}
