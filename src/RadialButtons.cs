using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Slide pager driven by buttons or horizontal mouse swipes; each slide has a panel and an
/// indicator image.
/// </summary>
public class RadialButtons : MonoBehaviour
{
    //[Field]
    [SerializeField] private Button _leftBtn;
    [SerializeField] private Button _rightBtn;
    [SerializeField] private Image[] radialButtons;
    [SerializeField] private Color activeColor;
    [SerializeField] private GameObject[] panels;
    /// <summary>
    /// Index of the last slide, not the slide count: Right can go up to this value, so both panels
    /// and radialButtons need slideCount + 1 entries.
    /// </summary>
    [SerializeField] private int slideCount;

    private Vector2 initialPos;
    private int radialNum;
    private Vector3 fp;          
    private Vector3 lp;         
    
    private float dragDistance;
    void Start()
    {
        radialNum = 0;
        _leftBtn.onClick.AddListener(Left);
        _rightBtn.onClick.AddListener(Right);
        // Calculate counts only a movement past this as a swipe.
        dragDistance = Screen.height * 15 / 100; //dragDistance is 15% height of the screen
    }
    //------- [Left_and_Right]-------
    // These buttons are meant to toggle the left and right
    // The Radial Image is also Updated here
    public void Left()
    {
        if (radialNum > 0)
        {
            radialNum -= 1;
        }
        // Also called when already at slide 0, which redraws the same slide.
        Toggle(radialNum);

    }

    public void Right()
    {
        if (radialNum < slideCount)
        {
            radialNum += 1;
        }
        Toggle(radialNum);
    }

    //------- [DisablePanels]-------
    // hide all panels
    private void DisablePanels()
    {
        foreach(GameObject G in panels)
        {
            G.SetActive(false);
        }
    }

    //------- [radialWhite]-------
    // turn all radials white
    private void radialWhite()
    {
        foreach (Image I in radialButtons)
        {
            I.color = Color.white;            
        }
    }

    //------- [Toggle]-------
    // turn on the selected radial and its panel
    public void Toggle(int radialNum)
    {
        radialWhite();
        DisablePanels();
        // Throws IndexOutOfRange if radialNum is past either array, so both arrays must match the
        // slide range.
        panels[radialNum].SetActive(true);
        radialButtons[radialNum].color = activeColor;
    
    }

    //------- [Swipe]-------
    void Update()
    {
        // Watches the mouse across the whole screen, so a press and release anywhere, even over
        // buttons, can change the slide.
        if(Input.GetMouseButtonDown(0))
        {
            initialPos = Input.mousePosition;
        }

        if(Input.GetMouseButtonUp(0))
        {
            Calculate(Input.mousePosition);
        }
    }

    private void Calculate(Vector3 finalPos)
    {
        float abs_x = Mathf.Abs(initialPos.x - finalPos.x);
        float abs_y = Mathf.Abs(initialPos.y - finalPos.y);

        // A click, or one that drifts a few pixels, is ignored; only a drag past dragDistance counts.
        if(abs_x > dragDistance || abs_y > dragDistance)
        {
            // Mostly vertical drags are ignored, so scrolling up or down does not change the
            // slide.
            if(abs_x > abs_y)
            {
                // Dragging toward the left moves to the next slide, like a touch swipe.
                if(initialPos.x > finalPos.x)
                {
                    //Right
                    Right();
                }
                else
                {
                    //Left
                    Left();
                }
            }
        }
    }
}
