/*
 * Implements one dot of a circle game. Init configures its colour, optional stick and text label.
 * Throw then runs a coroutine that moves the dot up, or down for the second player, until it
 * reaches the positioner's final height or overlaps something on the DotsCollision layer, and
 * reports the result through OnDotAction. After AddToCircle, StartToRotateToTarget sets up an
 * orbit around a parent transform, which Update advances each frame before raising
 * ConnectComplete. The static isCollided flag is shared by every dot, and this class only ever
 * sets it to true.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class GameDot : MonoBehaviour
{
    [SerializeField]
    private GameObject stick;
    [SerializeField]
    private tk2dSprite imgDot;
    [SerializeField]
    private TextMeshPro textNumber;

    private int colorType;
    private float degrees;
    private AudioSource audioSource;
    private bool bSelfRotate = false;

    /// <summary>
    /// Axis handed to RotateAround; Vector3.forward selects one way of measuring the angle gap, and
    /// any other value selects the reverse.
    /// </summary>
    public Vector3 connectDirection;
    private bool isChecked;
    private string number;
    public int ColorType { get { return colorType; } }
    public float Degrees { get { return degrees; } }

    public bool IsChecked { get { return isChecked; } set { isChecked = value; } }
    public string Number => number;
    /// <summary>
    /// Shared by all instances, so one dot's hit stops every other running throw loop and
    /// suppresses their ThrowCompleted events.
    /// </summary>
    public static bool isCollided = false;


    public enum ActionType
    {
        ThrowCollision,
        ThrowCompleted,
        ConnectComplete
    }

    /// <summary>
    /// The collider array is passed only with ThrowCollision; the bool carries the throw's upDown
    /// flag or the stored player2 value.
    /// </summary>
    public delegate void DotAction(GameDot dot, ActionType action, Collider2D[] coll = null, bool player2 = false);

    public event DotAction OnDotAction;

    // Use this for initialization
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Resets everything a reused dot may carry over: scale, mega state, sorting layer, rotation,
    /// checked flag and any pending orbit.
    /// </summary>
    public void Init(int color, bool showStick, string number,float degrees)
    {
        transform.localScale = Vector3.one;
        isMega = 0;
        SetOrderLayout("dots");
        this.number = number;
        this.imgDot.transform.localScale = Vector3.one;

        colorType = color;
        this.degrees = degrees;
        transform.rotation = Quaternion.identity;

        stick.SetActive(showStick);
        SetNumber(number);
        SetColor();

        isChecked = false;
        bSelfRotate = false;
    }

    public void InitPosition(Transform parentObj, Vector3 position, bool global = false)
    {
        transform.parent = parentObj;
        if (!global)
        {
            transform.localPosition = position;
        }
        else
        {
            transform.position = position;
        }
    }

    public void InitRotation(float zRot)
    {
        transform.rotation = Quaternion.Euler(0, 0, zRot);
    }

    public void PlaySound(AudioClip clip)
    {
        if (DataController.PlayerData.IsSounds())
        {
            audioSource.PlayOneShot(clip);
        }
    }

    void SetNumber(string number)
    {
        // An empty label hides the text object entirely rather than showing blank text.
        if (number == string.Empty)
        {
            textNumber.gameObject.SetActive(false);
        }
        else
        {
            textNumber.gameObject.SetActive(true);
            textNumber.text = number;
        }
    }

    /// <summary>
    /// Re-enables the collider that ThrowCoroutine switched off, and takes degrees from the local z
    /// angle so the next orbit is measured relative to the circle.
    /// </summary>
    public void AddToCircle(Transform parentObj, bool showStick)
    {
        GetComponent<CircleCollider2D>().enabled = true;
        transform.parent = parentObj;
        stick.SetActive(showStick);
        degrees = transform.localEulerAngles.z;
    }

    /// <summary>
    /// Total angle the current orbit must cover; actDegreesDiff tracks how much has been turned so
    /// far.
    /// </summary>
    public float DegreesDiff => degreesDiff;
    private float degreesDiff;
    private float actDegreesDiff;
    private Transform rotationParent;
    public bool player2=false;
    public int isMega = 0;
    public void StartToRotateToTarget(int idx, float targetDegrees, Transform rotationParent, bool player2 = false)
    {
        this.rotationParent = rotationParent;

        actDegreesDiff = 0;
        this.player2 = player2;
        // The gap wraps through 360: from 350 to 20 going forward gives 20 + (360 - 350) = 30, and
        // an equal target gives a full 360.
        if (connectDirection == Vector3.forward)
        {
            if (targetDegrees > degrees)
            {
                degreesDiff = targetDegrees - degrees;
            }
            else
            {
                degreesDiff = targetDegrees + (360 - degrees);
            }


            // Speed scales with the gap, so every forward orbit lasts about 100/350 s: a 30 degree
            // gap turns at 105 degrees per second.
            connectSpeed = 350 * (degreesDiff / 100);
        }
        else
        {
            if (targetDegrees < degrees)
            {
                degreesDiff = degrees - targetDegrees;
            }
            else
            {
                degreesDiff = degrees + (360 - targetDegrees);
            }

            // Mirror case: from 20 to 350 gives 20 + (360 - 350) = 30, turned at 135 degrees per
            // second, about 100/450 s in all.
            connectSpeed = 450 * (degreesDiff / 100);
        }



        bSelfRotate = true;
    }

    private float connectSpeed;

    public void SetColorType(int colorType)
    {
        this.colorType = colorType;
        SetColor();
    }
    /// <summary>
    /// Replaces the label with "M"; Update enlarges the dot in the upper half when val is 1 and in
    /// the lower half when val is 2.
    /// </summary>
    public void SetMega(int val)
    {
       textNumber.text = "M";
       isMega = val;
    }

    void SetColor()
    {
        // The rainbow dot has its own sprite; any other value is tinted from the game colours.
        if (colorType != ColorsController.RAINBOW)
        {
            imgDot.SetSprite("dots_white");
            imgDot.color=DataController.GameColors.GetColorByName(colorType);

            if (DataController.GameColors.IsDarkLabel(colorType))
            {
                // Colours flagged as dark get a grey label instead of white.
                textNumber.color = new Color(0.62f, 0.62f, 0.62f);
            }
            else
            {
                textNumber.color = Color.white;
            }
        }
        else if (colorType == ColorsController.RAINBOW)
        {
            imgDot.SetSprite("dots_colors");
            imgDot.color = Color.white;
            textNumber.color = Color.white;
        }
    }

    /// <summary>
    /// Only a rainbow dot can be recoloured this way; other colours are left alone.
    /// </summary>
    public void ChangeRainbowTo(int newColor)
    {
        if (ColorType == ColorsController.RAINBOW)
        {
            colorType = newColor;
            SetColor();
        }
    }

    public void Throw(PositionerController pc, bool upDown = false)
    {
        StartCoroutine(ThrowCoroutine(pc, upDown));
    }

    IEnumerator ThrowCoroutine(PositionerController pc, bool upDown = false)
    {
        bool isCollision = false;
        bool move = true;

        // The collider stays off for the whole flight, so the dot does not count as a circle dot
        // until AddToCircle turns it back on.
        GetComponent<CircleCollider2D>().enabled = false;

        Collider2D[] colliders = null;

        if (!upDown)
        {
            // Moves 25 units per second and clamps to the final height on the frame it would pass
            // it; the overlap test still runs on that last frame.
            while (transform.position.y < pc.GetFinalPosition() && move && !isCollided)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y + 25 * Time.deltaTime, transform.position.z);
                if (transform.position.y > pc.GetFinalPosition())
                {
                    transform.position = new Vector3(transform.position.x, pc.GetFinalPosition(), transform.position.z);
                    move = false;
                }


                // Overlap radius 0.33 against the DotsCollision layer only; any hit ends the loop
                // and sets the shared flag.
                colliders = Physics2D.OverlapCircleAll(transform.position, 0.33f,(1 << LayerMask.NameToLayer("DotsCollision")));

                if (colliders.Length > 0)
                {
                    isCollision = true;
                    isCollided = true;
                    break;
                }

                yield return null;
            }
        }
        else
        {
            // Second-player throw: same logic mirrored below zero, aiming at the negated final
            // height.
            while (transform.position.y > -pc.GetFinalPosition() && move && !isCollided)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y - 25 * Time.deltaTime, transform.position.z);
                if (transform.position.y < -pc.GetFinalPosition())
                {
                    transform.position = new Vector3(transform.position.x, -pc.GetFinalPosition(), transform.position.z);
                    move = false;
                }

                colliders = Physics2D.OverlapCircleAll(transform.position, 0.33f,(1 << LayerMask.NameToLayer("DotsCollision")));

                if (colliders.Length > 0)
                {
                    isCollision = true;
                    isCollided = true;
                    break;
                }
          

                yield return null;
            }
        }

        // Repeated after the loop so a dot that never moved, or stopped because another dot
        // collided, still detects contact at its resting spot; these colliders replace the loop's.
        colliders = Physics2D.OverlapCircleAll(transform.position, 0.33f, (1 << LayerMask.NameToLayer("DotsCollision")));

        if (colliders.Length > 0)
        {
            isCollided = true;
            isCollision = true;
        }

        if (isCollision)
        {
            if (OnDotAction != null)
            {
                OnDotAction(this, ActionType.ThrowCollision, colliders, upDown);
            }

        }
        else
        {
            // When another dot has already collided and this one touched nothing, no event is
            // raised at all.
            if (!isCollided)
            {
                if (OnDotAction != null)
                {
                    OnDotAction(this, ActionType.ThrowCompleted, null, upDown);
                }
            }
        }
    }

    void Update()
    {
        // Keeps the sprite upright while the parent transform rotates the dot.
        imgDot.transform.rotation=Quaternion.identity;
        if (bSelfRotate)
        {
            // Progress adds the same smoothDeltaTime step that rotates the transform;
            // ConnectComplete fires on the frame the total reaches degreesDiff.
            if (actDegreesDiff < degreesDiff)
            {
                transform.RotateAround(rotationParent.position, connectDirection, Time.smoothDeltaTime * connectSpeed);
                actDegreesDiff += Time.smoothDeltaTime * connectSpeed;

                if (actDegreesDiff >= degreesDiff)
                {
                    bSelfRotate = false;
                    OnDotAction(this, ActionType.ConnectComplete, null, player2);
                }
            }
            else
            {
                // Covers an orbit whose gap is already used up when a frame begins, so the event
                // still fires once.
                bSelfRotate = false;
                OnDotAction(this, ActionType.ConnectComplete, null, player2);

            }
        }
        // Mega dots swell to 1.5 times their size only on their own half of the screen and return
        // to normal size elsewhere.
        if (isMega == 1)
        {
            if(transform.position.y>0){
                transform.localScale = Vector3.one * 1.5f;
            }else{
              transform.localScale = Vector3.one ;
            }
        
        }
        else if (isMega == 2)
        {
            if(transform.position.y<0){
                transform.localScale = Vector3.one * 1.5f;
            }else{
                transform.localScale = Vector3.one ;
            }
        }
    }


    public void AnimateScale(int loops, float delay)
    {
        // Each loop is one 0.1 s leg toward 1.4 times the size; with Yoyo an even count ends back
        // at normal size.
        imgDot.transform.DOScale(Vector3.one * 1.4f, 0.1f).SetLoops(loops, LoopType.Yoyo).SetDelay(delay);
    }

    public void AnimateColor(int circleColor, float delay)
    {
        Color col = DataController.GameColors.GetColorByName(circleColor);
        // Four yoyo legs flash toward the circle colour and back, while four matching scale pulses
        // run with the same delay.
        imgDot.DOColor(col, 0.1f).SetLoops(4, LoopType.Yoyo).SetDelay(delay);
        AnimateScale(4, delay);
    }

    public void SetOrderLayout(string name)
    {
        // Both renderers move together so the label stays on the dot's layer; Init restores the
        // "dots" layer.
        imgDot.GetComponent<Renderer>().sortingLayerName = name;
        textNumber.GetComponent<Renderer>().sortingLayerName = name;
    }

}
