/*
 * Scrolls the credits between local y 0 and endY. Reset rewinds to 0 and schedules AutoScroll,
 * which moves the credits 0.1 per frame. A touch cancels auto-scroll, drags add speed, and Update
 * damps that speed toward zero.
 */
using UnityEngine;

public class CreditsRoller : MonoBehaviour
{
    public float endY = 0f;
    public float ySpeed = 0f;

    private Vector3 currentPos = Vector3.zero;
    private float ySpeedSleepTreshold = 0.1f;
    private Transform t;
    private float lastMouseY;
    private bool isHeld = false;
    private bool isAutoScrolling = false;
    private float normalizeVert = 1f;
    private bool isInitialized = false;
    
    void Awake()
    {
        Init();
    }
    
    private void Init()
    {
        if(!isInitialized)
        {
            // Starts disabled, so Update runs only after a touch or AutoScroll enables it.
            this.enabled = false;
            // Makes a drag across the full screen height add 10 to ySpeed at any resolution.
            normalizeVert = 10f / Screen.height;
            t = transform;
            isInitialized = true;
        }
    }
    
    public void Reset()
    {
        if(!isInitialized)
        {
            Init();
        }
        
        ySpeed = 0f;        
        currentPos = Vector3.zero;
        t.localPosition = currentPos;
        this.enabled = false;
        isHeld = false;
        this.Reinvoke("AutoScroll", 1f);
    }
    
    public void OnTouchDown()
    {
        enabled = true;
        isHeld = true;
        isAutoScrolling = false;
        CancelInvoke("AutoScroll");
        
        lastMouseY = Input.mousePosition.y;
    }
    
    public void OnTouchDrag()
    {
        ySpeed += (Input.mousePosition.y - lastMouseY) * normalizeVert;
        lastMouseY = Input.mousePosition.y;
    }
    
    public void OnTouchUp()
    {
        isHeld = false;
    }
    
    private void AutoScroll()
    {
        isAutoScrolling = true;
        ySpeed = 0.1f;
        this.enabled = true;
    }
    
    void Update()
    {
        // Hitting either end stops all motion, including auto-scroll.
        currentPos.y += ySpeed;
        if(currentPos.y >= endY)
        {
            currentPos.y = endY;
            ySpeed = 0f;
        }
        else if(currentPos.y <= 0f)
        {
            currentPos.y = 0f;
            ySpeed = 0f;
        }
        else
        {
            if(!isAutoScrolling)
            {
                // Speed keeps 75% per frame while held and 90% after release; from 1.0, released
                // speed falls under the 0.1 threshold after 22 frames.
                ySpeed *= isHeld ? 0.75f : 0.9f;
                if(Mathf.Abs(ySpeed) < ySpeedSleepTreshold)
                {
                    ySpeed = 0f;
                }
            }
        }
        t.localPosition = currentPos;
    }
}
