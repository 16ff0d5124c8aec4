/*
 * Runs one endless round on top of the shared gameplay base. It seeds the throw queue and the
 * circle from pooled dots, scores each completed throw and each connection, and ends the round on
 * a throw collision. The base class routes dot events into the Handle methods. This class also
 * keeps its own input flag, which joins and game over switch off. Throw colors come from one
 * EndlessThrowGenerator, which is kept across rounds and reset on each InitLevel.
 */
using System.Collections;
using UnityEngine;

public class EndlessController : GameplayController
{
    [SerializeField]
    private AchievementController achievements;

    private Level                   lvl;
    private EndlessThrowGenerator   throwGenerator;
    /// <summary>
    /// Counts connections since the target last changed. Every second connection turns the target
    /// into a new rainbow color and sets this back to zero.
    /// </summary>
    private int                     connectedCount;

    /// <summary>
    /// This flag is separate from the base class flag. Clicks are ignored while it is false, and
    /// play time only adds up while it is true.
    /// </summary>
    private bool                    inputEnabled;
    private int                     score;
    private float                   timePlayed;
    private GameDot                 reviveDot;

   

    protected override void InitLevel(Level lvl)
    {    
        if (throwGenerator == null)
        {
            throwGenerator = new EndlessThrowGenerator(dotsPool);
        }
        throwGenerator.Init(isTutorial);

        // The throw controller takes every pooled dot not reserved for the circle, along with the
        // generator's start colors.
        throwController.InitEndless(dotsPool.GetDots(dotsPool.Dots.Count - lvl.circle.dots.Count), throwGenerator.StartColors, false);
        circle.Init(lvl.circle, dotsPool.GetDots(lvl.circle.dots.Count));
        obstacleController.Init(lvl.circle.obstacles);
        obstacleCircleController.Init(lvl.circleObstacles, lvl.circle.changeRotationOnThrow);
        positionerController.Init(lvl.circle.positioner);

        score = 0;
        timePlayed = 0.0f;
        screen.SetScoreText(score);
        // Base input and all movers stay off here until SetMove(true) is called.
        SetMove(false);

        connectedCount = 0;
        inputEnabled = true;
    }

    protected override void OnUserClick()
    {
        if(!inputEnabled) return;
      
        throwController.ThrowDotEndless(positionerController, false);
    }

    protected override void HandleThrowCollision(GameDot dot, Collider2D[] others)
    {
        base.HandleThrowCollision(dot, others);
        SetGameOver(GameplayController.GameOverType.Collision);      
    }

    protected override void HandleThrowCompleted(GameDot dot)
    {
        circle.AddDotEndless(dot);
        // Input stays off whenever CheckJoin reports true for the new dot.
        inputEnabled = !circle.CheckJoin(dot);
        score += 1;
        screen.SetScoreText(score);

        achievements.CheckScores(score);
        achievements.CheckCircleCount(circle.CircleDots.Count);
        achievements.CheckCircleDots(circle.CircleDots);
        achievements.CheckColorsByTime(timePlayed, circle.CircleDots);
    }   

    protected override void HandleConnectCompleted(GameDot dot)
    {
        dot.PlaySound(SoundManager.Instance.soundPinJoin);
        score++;
        screen.SetScoreText(score);

        circle.RemoveDot(dot);
        throwController.AddEndlessDot(dot, throwGenerator.GetNextColor(), false);

        connectedCount++;
        // Example: the first connection leaves the count at 1. The second reaches 2, which
        // triggers the rainbow change and returns the count to 0.
        if (connectedCount >= 2)
        {
            circle.Target.ChangeRainbowTo(circle.GetTargetRainbowColor());
            connectedCount = 0;
            inputEnabled = !circle.CheckJoin(circle.Target);

            achievements.CheckScores(score);
            achievements.CheckCircleDots(circle.CircleDots);
            achievements.CheckColorsByTime(timePlayed, circle.CircleDots);
        }
    }
    
    protected override void SetGameOver(GameOverType overType)
    {
        SetMove(false);
        inputEnabled = false;
        achievements.CheckNumOfPlays();
        achievements.CheckGameOver(circle.CircleDots.Count);
        StartCoroutine(OverCoroutine(overType));
    }
    
    /// <summary>
    /// Waits 0.4 seconds before showing the end screen with the final score and time.
    /// </summary>
    private IEnumerator OverCoroutine(GameOverType overType)
    {    
        yield return new WaitForSeconds(.4f);
        screen.SetEndlessOver(score, timePlayed);
    }

    protected override void CheckTutorial()
    {
        isTutorial = DataController.PlayerData.GetTopScore() <= GameConfig.ENDLESS_TUTORIAL_POINTS;      
        if(isTutorial)
        {
            tutorial = DataController.Tutorials.GetTutorialAtLevel(level);
        }
        else
        {
            tutorial = null;
        }
    }

    void Update()
    {
        // The clock pauses during joins and after game over, since both clear inputEnabled.
        if(inputEnabled) timePlayed += Time.deltaTime;
    }
}
