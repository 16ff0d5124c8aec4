/*
 * Shared base for game modes. It owns the scene pieces a round uses, subscribes once to every
 * pooled dot, and turns dot events into calls to the abstract Handle methods each mode implements.
 * Init resets the pool and the static collision flag and decides tutorial state through
 * CheckTutorial. Only then does it call InitLevel, so a mode can read isTutorial while building
 * its level. SetMove switches input and every moving part together. Clicks reach OnUserClick only
 * while that input flag is on and no dot has collided.
 */
using UnityEngine;
using SmartLocalization;
using System.Collections;

public abstract class GameplayController : MonoBehaviour
{    
    public enum GameOverType
    {
        Collision,
        Color,
        Win
    }

    [SerializeField]
    protected ScreenGameplay            screen;
    [SerializeField]
    protected DotsPool                  dotsPool;
    [SerializeField]
    protected ThrowDotController        throwController;
    [SerializeField]
    protected CircleControl             circle;
    [SerializeField]
    protected ObstacleControl           obstacleController;
    [SerializeField]
    protected ObstacleCircleControl     obstacleCircleController;
    [SerializeField]
    protected PositionerController      positionerController;  

    protected TutorialItem              tutorial;

    protected int                       level;
    /// <summary>
    /// Set only through SetMove, so input follows whether the level is moving.
    /// </summary>
    protected bool                      bInputEnabled;  
    protected CircleRotationHelper      circleRotation;
    protected bool                      isTutorial;
    private Coroutine                   moveCoroutine;
  

    private void Awake()
    {
        for (int i = 0; i < dotsPool.Dots.Count; i++)
        {
            // Subscribed once per controller. Init resets the pool but does not subscribe again.
            dotsPool.Dots[i].OnDotAction += OnDotAction;          
        }       
    }

    public void Init(int levelNum, Level l)
    {
        level = levelNum;
        dotsPool.Reset();     
        
        bInputEnabled = true;

        // Must run before InitLevel, which may read isTutorial.
        CheckTutorial();

        // Static flag shared by all dots. If it were left true from a previous round, it would
        // block every click.
        GameDot.isCollided = false;
        InitLevel(l);        
    }

    public bool ShowTutorial(DialogController.DialogAction onClose)
    {        
        if (tutorial != null && isTutorial)
        {
            screen.GetDialogController().ShowText(
                    onClose, BaseDialog.ResultState.Negative,
                    LanguageManager.Instance.GetTextValue(tutorial.localizedKeyTextTitle),
                    LanguageManager.Instance.GetTextValue(tutorial.localizedKeyText));
            // True tells the caller that a tutorial dialog was shown.
            return true;
        }
        return false;
    }

    public void OnClick()
    {    
        if(!GameDot.isCollided && bInputEnabled) OnUserClick();
    }

    private void OnDotAction(GameDot dot, GameDot.ActionType action, Collider2D[] colls, bool player2 = false)
    {        
        // Events that arrive while this controller's object is inactive are dropped.
        if(!gameObject.activeSelf) return;
       
        if (action == GameDot.ActionType.ThrowCompleted)
        {
            HandleThrowCompleted(dot);
        }
        else if (action == GameDot.ActionType.ThrowCollision)
        {
            HandleThrowCollision(dot, colls);
        }
        else if (action == GameDot.ActionType.ConnectComplete)
        {     
            HandleConnectCompleted(dot);
        }   
    }

    public void SetMove(bool val, float delay = 0.0f)
    {
        // With a delay the change happens later through a coroutine; otherwise the effect is
        // immediate. Either way a change still waiting from an earlier call is dropped.
        if(moveCoroutine != null) StopCoroutine(moveCoroutine);
        if(delay > 0.0f)
        {
            moveCoroutine = StartCoroutine(SetMoveCoroutine(val, delay));
        }
        else
        {
            bInputEnabled = val;
            circle.SetMove(val);
            obstacleCircleController.SetMove(val);
            obstacleController.SetMove(val);
            positionerController.SetMove(val);
        }
    }

    private IEnumerator SetMoveCoroutine(bool val, float delay = 0.0f)
    {
        yield return new WaitForSeconds(delay);
        bInputEnabled = val;
        circle.SetMove(val);
        obstacleCircleController.SetMove(val);
        obstacleController.SetMove(val);        
        positionerController.SetMove(val);
    }

    protected abstract void InitLevel(Level lvl);

    protected abstract void OnUserClick();

    protected virtual void HandleThrowCollision(GameDot dot, Collider2D[] others)
    {       
        dot.SetOrderLayout("dots_top");
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundCircleLose);
        // The thrown dot and any colliding dots scale to 2 using the time FadeOut returns.
        // Colliders without a GameDot are skipped.
        float delay = circle.CoverController.FadeOut();
        dot.AnimateScale(2, delay);
        for (int i = 0; i < others.Length; i++)
        {
            if(others[i].GetComponent<GameDot>() != null)
            {
                others[i].GetComponent<GameDot>().AnimateScale(2, delay);
            }             
        }
    } 

    protected abstract void SetGameOver(GameOverType type);
    protected abstract void HandleThrowCompleted(GameDot dot);
    protected abstract void HandleConnectCompleted(GameDot dot);
    protected abstract void CheckTutorial();
}
