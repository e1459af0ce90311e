/*
 * Moves a page indicator between index 0 and slideCount with the left and right buttons or a
 * horizontal drag, playing an Animator clip for each step and highlighting the image at the new
 * index. isRunLog picks between two sets of clip names, and a public static instance lets other
 * scripts reach this component. Disabling the object resets it to index 0 and zeroes its anchored
 * position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RadioButtons : MonoBehaviour, IDragHandler, IEndDragHandler
{
    // The threshold is how much of a third of the screen width must be swiped before the swipe executes either to the left or right
    public float percentThreshold = 0.2f;  

    public float easing = 0.5f;

    //[Field]
    [SerializeField] private Button _leftBtn;
    [SerializeField] private Button _rightBtn;
    [SerializeField] private Image[] radialButtons;
    [SerializeField] private Color activeColor, inactiveColor;
    /// <summary>
    /// radialNum can reach slideCount itself, so radialButtons needs at least slideCount + 1 images
    /// for Toggle to index.
    /// </summary>
    [SerializeField] private int slideCount;

    private Animator anim;
    public static RadioButtons radioBtnsInstance;
    /// <summary>
    /// Selects the clip name set; when true a forward step plays Swipe_&lt;index&gt;, otherwise
    /// Swipe_0&lt;index&gt;.
    /// </summary>
    public bool isRunLog = false;
    private int radialNum;
    void Start()
    {
        radioBtnsInstance = this;
        radialNum = 0;
        _leftBtn.onClick.AddListener(Left);
        _rightBtn.onClick.AddListener(Right);
        // Needs an Animator on the same GameObject, since every move calls anim.Play on it.
        anim = GetComponent<Animator>();
    }

    private void OnDisable()
    {
        radialNum = 0;
        // Only the indicator colors are reset here; no clip plays, and the anchored position is
        // set straight to (0,0).
        Toggle(radialNum);
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
    }
    //------- [Left_and_Right]-------
    // These buttons are meant to toggle the left and right
    // The Radial Image is also Updated here
    public void Left()
    {
        // At index 0 nothing plays and the index stays put, but Toggle still repaints the
        // indicator.
        if (radialNum > 0)
        {
            if(isRunLog)
            {
                // The clip is chosen from the index before the decrement: run-log mode maps 1, 2
                // and 3 to Swipe_7, Swipe_6 and Swipe_5 and any higher index to Swipe_4; otherwise
                // 1 and 2 map to Swipe_05 and Swipe_04 and anything higher to Swipe_03.
                if(radialNum == 1)
                {
                    anim.Play("Swipe_7");
                }
                else if(radialNum == 2)
                {
                    anim.Play("Swipe_6");
                }
                else if(radialNum == 3)
                {
                    anim.Play("Swipe_5");
                }
                else
                {
                    anim.Play("Swipe_4");
                }
            }
            else
            {
                if(radialNum == 1)
                {
                    anim.Play("Swipe_05");
                }
                else if(radialNum == 2)
                {
                    anim.Play("Swipe_04");
                }
                else
                {
                    anim.Play("Swipe_03");
                }
            }
            radialNum -= 1;
        }
        Toggle(radialNum);

    }

    public void Right()
    {
        if (radialNum < slideCount)
        {
            if(isRunLog)
            {
                // The name uses the index before the increment, e.g. index 2 plays Swipe_2 here or
                // Swipe_02 in the other branch.
                anim.Play("Swipe_"+radialNum);
            }
            else
            {
                anim.Play("Swipe_0"+radialNum);
            }
            radialNum += 1;
            Debug.Log("Right");
        }
        Toggle(radialNum);
    }

    //------- [radialWhite]-------
    // turn all radials to the inactive color
    private void radialWhite()
    {
        foreach (Image I in radialButtons)
        {
            I.color = inactiveColor;            
        }
    }

    //------- [Toggle]-------
    // turn on the selected radial
    public void Toggle(int radialNum)
    {
        // Works on the argument, which shadows the field; every caller here passes the field's
        // current value.
        radialWhite();
        radialButtons[radialNum].color = activeColor;
    
    }

    /// <summary>
    /// The empty handler still makes this object a drag target, which is what lets the EventSystem
    /// deliver OnEndDrag to it.
    /// </summary>
    public void OnDrag(PointerEventData data)
    {
    }
    
    public void OnEndDrag(PointerEventData data)
    {
        // Screen.width / 3 is integer division; with width 1920, a drag from x 900 to x 700 gives
        // 200 / 640 = 0.3125, past the 0.2 threshold, and being positive it steps forward as Right
        // does.
        float percentage = (data.pressPosition.x - data.position.x) / (Screen.width / 3);                  
        if (Mathf.Abs(percentage) >= percentThreshold)
        {   
            // A leftward drag gives a positive value and steps forward, a rightward one steps
            // back; at either end a drag past the threshold changes nothing, though Toggle still
            // runs.
            if(percentage > 0 && radialNum < slideCount)
            {
                if(isRunLog)
                {
                    anim.Play("Swipe_"+radialNum);
                }
                else
                {
                    anim.Play("Swipe_0"+radialNum);
                }
                radialNum +=1;
                Debug.Log("Left swipe");
            }
            else if(percentage < 0 && radialNum > 0)
            {
                if(isRunLog)
                {
                    if(radialNum == 1)
                    {
                        anim.Play("Swipe_7");
                    }
                    else if(radialNum == 2)
                    {
                        anim.Play("Swipe_6");
                    }
                    else if(radialNum == 3)
                    {
                        anim.Play("Swipe_5");
                    }
                    else
                    {
                        anim.Play("Swipe_4");
                    }
                }
                else
                {
                    if(radialNum == 1)
                    {
                        anim.Play("Swipe_05");
                    }
                    else if(radialNum == 2)
                    {
                        anim.Play("Swipe_04");
                    }
                    else
                    {
                        anim.Play("Swipe_03");
                    }
                }                
                radialNum -=1;
                Debug.Log("Right swipe");
            }
        }
        Toggle(radialNum);
    }
}
