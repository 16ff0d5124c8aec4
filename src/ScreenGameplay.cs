/*
 * Runs one round of play. Before the screen shows, it reads the level number, level path and bonus
 * flag from the manager's shared extras. It loads that level, enables either the arcade or the
 * endless controller, and fills the header text for the chosen mode. After the show animation it
 * either shows a tutorial or starts movement at once. The active controller reports back through
 * SetScoreText, SetWin, SetLose or SetEndlessOver. These write result flags into the same extras
 * and switch to the Result screen, which reads them.
 */
using System.Collections;
using UnityEngine;

public class ScreenGameplay : Screen
{
    [SerializeField] private GameplayController gameArcade;
    [SerializeField] private GameplayController gameEndless;

    [SerializeField] private TMPro.TextMeshPro textLevel;
    [SerializeField] private TMPro.TextMeshPro textScore;
    [SerializeField] private TMPro.TextMeshPro textHighscore;

    /// <summary>
    /// Level index taken from extras. A value of -1 selects endless mode, and it also stops the
    /// tutorial from being marked as seen.
    /// </summary>
    int level;
    string levelPath;
    /// <summary>
    /// Chooses SetUIBonus over SetUIArcade here, and BonusWin over ArcadeWin at the end of the
    /// round.
    /// </summary>
    bool isBonus;

    /// <summary>
    /// The one enabled controller. Pause, input and start calls all go to it, so it must be set
    /// before Init runs at the end of BeforeAnimationShow.
    /// </summary>
    GameplayController activeController;

    Level levelData;

    protected override void BeforeAnimationShow()
    {
        SoundManager.Instance.PlayMusic();
        levelPath = manager.extras.GetString(Keys.KEY_LEVEL_PATH);
        level = manager.extras.GetInt(Keys.KEY_PLAYING_LEVEL);
        isBonus = manager.extras.GetBool(Keys.KEY_BONUS_MODE);
        // Loaded before the mode branch because SetUIBonus reads levelData.lvlNameKey.
        levelData = DataController.Load(level, levelPath);
        // Each branch switches both controller objects, so only one controller is active in every
        // mode.
        if (level == -1)
        {
            gameArcade.gameObject.SetActive(false);
            gameEndless.gameObject.SetActive(true);
            activeController = gameEndless;
            SetUIEndless();
        }
        else
        {
            if (!isBonus)
            {
                gameArcade.gameObject.SetActive(true);
                gameEndless.gameObject.SetActive(false);
                activeController = gameArcade;
                SetUIArcade();
            }
            else
            {
                // Bonus play reuses the arcade controller. It differs only in header text and in
                // how a win is handled.
                gameArcade.gameObject.SetActive(true);
                gameEndless.gameObject.SetActive(false);
                activeController = gameArcade;
                SetUIBonus();
            }
        }
        activeController.Init(level, levelData);
    }

    protected override IEnumerator AnimationShow()
    {
        yield return StartCoroutine(animationController.Show());

        // When ShowTutorial returns false the game starts here. Otherwise StartGame is left to
        // OnTutorialClose, so movement never starts while the tutorial is open.
        if (!activeController.ShowTutorial(OnTutorialClose))
        {
            StartGame();
        }
    }

    void OnTutorialClose(BaseDialog.ResultState res)
    {
        // The dialog result is ignored, so any way of closing the tutorial starts the game.
        // Endless (-1) has no per-level tutorial record to update.
        if (level != -1)
        {
            DataController.PlayerData.CheckTutorialAsSeen(level);
        }
        StartGame();
    }

    protected override IEnumerator AnimationHide()
    {
        yield return StartCoroutine(animationController.Hide());
    }

    protected override void AfterAnimationHide()
    {

    }

    protected override void OnBackPressed()
    {
        OnPausePressed();
    }

    public void OnPausePressed()
    {
        // Movement stops before the pause dialog opens. Only Continue resumes it. Menu leaves the
        // game frozen while the screen changes, and any other result leaves it frozen too.
        activeController.SetMove(false);
        manager.dialogController.ShowPause((BaseDialog.ResultState result) =>
        {
            if (result == BaseDialog.ResultState.Continue)
            {
                activeController.SetMove(true);
            }
            else if (result == BaseDialog.ResultState.Menu)
            {
                manager.changeScreen(ScreenManager.ScreenType.Main);
            }
        }, BaseDialog.ResultState.Continue);
    }

    public void OnInput()
    {
        activeController.OnClick();
    }

    void StartGame()
    {
        activeController.SetMove(true);
    }

    //        UI       //
    void SetUIEndless()
    {
        // Counted once per endless round, when its UI is set up.
        DataController.AnalyticsData.IncreaseEndlessCount();

        textLevel.gameObject.SetActive(false);

        textScore.gameObject.SetActive(true);
        textHighscore.gameObject.SetActive(true);

        // The top score is written once at round start. SetScoreText updates only the running
        // score.
        textHighscore.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Game.TopScore") + ": " + DataController.PlayerData.GetTopScore();
    }

    void SetUIArcade()
    {
        // Play count rises only when the player replays their current level, not an earlier one.
        if (level == DataController.PlayerData.GetCurrentLevel())
        {
            DataController.AnalyticsData.IncreaseCurrentLevelPlayCount();
        }

        textLevel.gameObject.SetActive(true);
        // Header reads episode and position joined by a dash, for example "3-7".
        textLevel.text = LevelHelper.GetLevelEpisode(level) + "-" + LevelHelper.GetNumberInEpisode(level);

        textScore.gameObject.SetActive(false);
        textHighscore.gameObject.SetActive(false);
    }

    void SetUIBonus()
    {
        // Only plays of bonus set 0's current level are counted.
        if (DataController.PlayerData.GetBonusLevel(0) == level)
        {
            DataController.AnalyticsData.IncreaseCurrentBonusPlayCount();
        }

        textLevel.gameObject.SetActive(true);
        // The bonus header is the localized level name, upper-cased.
        textLevel.text = SmartLocalization.LanguageManager.Instance.GetTextValue(levelData.lvlNameKey).ToUpper();

        textScore.gameObject.SetActive(false);
        textHighscore.gameObject.SetActive(false);
    }

    public void SetScoreText(int val)
    {
        textScore.text = val.ToString();
    }

    //        WIN/LOSE       //
    public void SetWin()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundWin);
        SoundManager.Instance.FadeMusic(0.1f, 0.2f, 1.8f);
        if (!isBonus)
        {
            ArcadeWin();
        }
        else
        {
            BonusWin();
        }
    }

    void ArcadeWin()
    {
        // Bonus wins also set KEY_ARCADE_MODE to true. ScreenResult tells bonus apart through
        // KEY_BONUS_MODE, which is still in extras from round start.
        manager.extras.AddBool(Keys.KEY_ARCADE_MODE, true);
        manager.extras.AddBool(Keys.KEY_WIN, true);

        // Trace: level 359 gives 360 <= 360, so it is not last. Level 360 gives 361, so it is
        // last. Progress advances only when the won level is the current one, so replaying older
        // levels changes nothing.
        if (level + 1 <= 360)
        {
            manager.extras.AddBool(Keys.KEY_LASTLEVEL, false);

            if (level == DataController.PlayerData.GetCurrentLevel())
            {
                DataController.AnalyticsData.ResetCurrentLevelPlayCount();
                DataController.PlayerData.IncreaseLevel();
            }
            StartCoroutine(GoToResult());
        }
        else
        {
            // On the last level the play count is reset but IncreaseLevel is not called.
            manager.extras.AddBool(Keys.KEY_LASTLEVEL, true);

            if (level == DataController.PlayerData.GetCurrentLevel())
            {
                DataController.AnalyticsData.ResetCurrentLevelPlayCount();
            }
            StartCoroutine(GoToResult());
        }
    }

    void BonusWin()
    {
        manager.extras.AddBool(Keys.KEY_ARCADE_MODE, true);
        manager.extras.AddBool(Keys.KEY_WIN, true);

        if (DataController.PlayerData.GetBonusLevel(0) == level)
        {
            DataController.AnalyticsData.ResetCurrentBonusPlayCount();
            // The bool returned by IncreaseBonusLevel picks the last-level flag. A win on any
            // bonus level other than the current one is always reported as not last.
            if (DataController.PlayerData.IncreaseBonusLevel(0))
            {
                manager.extras.AddBool(Keys.KEY_LASTLEVEL, false);
            }
            else
            {
                manager.extras.AddBool(Keys.KEY_LASTLEVEL, true);
            }
        }
        else
        {
            manager.extras.AddBool(Keys.KEY_LASTLEVEL, false);
        }
        StartCoroutine(GoToResult());
    }

    public void SetLose()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundLose);
        SoundManager.Instance.FadeMusic(0.1f, 0.2f, 1.0f);
        // A loss writes all three flags, so no stale win or last-level value from an earlier round
        // survives into ScreenResult.
        manager.extras.AddBool(Keys.KEY_ARCADE_MODE, true);
        manager.extras.AddBool(Keys.KEY_WIN, false);
        manager.extras.AddBool(Keys.KEY_LASTLEVEL, false);
        StartCoroutine(GoToResult());
    }

    public void SetEndlessOver(int score, float timeplayed)
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.soundLose);
        SoundManager.Instance.FadeMusic(0.1f, 0.2f, 1.0f);
        // KEY_ARCADE_MODE false is what routes ScreenResult into its endless branch. The score
        // travels in KEY_ENDLESS_SCORE.
        manager.extras.AddBool(Keys.KEY_ARCADE_MODE, false);
        manager.extras.AddInt(Keys.KEY_ENDLESS_SCORE, score);
        StartCoroutine(GoToResult());
    }

    IEnumerator GoToResult()
    {
        // The screen change happens 0.1 seconds after the win, loss or end call, not in the same
        // frame.
        yield return new WaitForSeconds(0.1f);
        manager.changeScreen(ScreenManager.ScreenType.Result);
    }
}
