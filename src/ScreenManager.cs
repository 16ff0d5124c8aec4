/*
 * Keeps a single instance that owns every screen and shows one at a time. It also holds extras,
 * the store screens use to pass level and result data to each other. At start it hides all
 * screens. On the first session it goes straight into the game at the player's current level;
 * otherwise it shows Main. changeScreen hides the current screen, records it as previous and shows
 * the new one. RefreshScreen does the same with the current type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    /// <summary>
    /// Searched by type in GetScreenByType, which returns the first match.
    /// </summary>
    [SerializeField] private Screen[] screens;

    //DATA
    public static ScreenType currentScrType;
    /// <summary>
    /// The screen currently shown. activeScreen and RefreshScreen read its type, so they need Start
    /// to have run first.
    /// </summary>
    private Screen activeScreenObject;
    private ScreenType prevScreen;

    //extras
    public DialogController dialogController;
    [HideInInspector]
    public ScrData extras;

    public SubScreenController.Item mainScreenItem;

    public enum ScreenType
    {
        None,
        Game,
        Result,
        Main
    }

    public ScreenType activeScreen { get { return activeScreenObject.getScreenType(); } }
    public ScreenType PrevScreen { get { return prevScreen; } }

    public static ScreenManager Instance { get; private set; }

    private void Awake()
    {
        // A second instance destroys its own object and leaves Instance to the first.
        if (Instance != null && Instance != this)
        {
            DestroyImmediate(gameObject);
            return;
        }
        Instance = this;
    }

    private void Start()
    {
        foreach (Screen s in screens)
        {
            s.gameObject.SetActive(false);
        }

        extras = new ScrData();

        prevScreen = ScreenType.None;

        mainScreenItem = SubScreenController.Item.Arcade;

        // SessionCounter equal to 1 marks the first session. StartFirstSession must write the
        // level data into extras before Game shows, because ScreenGameplay reads it in
        // BeforeAnimationShow.
        if (DataController.AnalyticsData.SessionCounter == 1)
        {
            StartFirstSession();
            StartCoroutine(activeScreenObject.Show());
        }
        else
        {
            activeScreenObject = GetScreenByType(ScreenType.Main);
            currentScrType = ScreenType.Main;
            StartCoroutine(activeScreenObject.Show());
        }
    }

    void StartFirstSession()
    {
        // First play is arcade, not bonus, with an empty level path.
        InitLevelData(DataController.PlayerData.GetCurrentLevel(), false, string.Empty);
        activeScreenObject = GetScreenByType(ScreenType.Game);
        currentScrType = ScreenType.Game;
    }

    public void InitLevelData(int number, bool bonus, string path)
    {
        extras.AddInt(Keys.KEY_PLAYING_LEVEL, number);
        extras.AddString(Keys.KEY_LEVEL_PATH, path);
        extras.AddBool(Keys.KEY_BONUS_MODE, bonus);
    }

    public void QuitApp()
    {
        dialogController.ShowText(OnQuitClosed, BaseDialog.ResultState.Negative, SmartLocalization.LanguageManager.Instance.GetTextValue("Dialog.Quit.Title"), SmartLocalization.LanguageManager.Instance.GetTextValue("Dialog.Quit.Desc"), true);
    }

    void OnQuitClosed(BaseDialog.ResultState result)
    {
        // Only Positive quits. Any other result just closes the dialog.
        if (result == BaseDialog.ResultState.Positive)
        {
            ScenesManager.Instance.QuitApp();
            Debug.Log("QUIT APP");
        }
    }

    public void RefreshScreen()
    {
        StartCoroutine(ChangeScreenAnimation(activeScreenObject.getScreenType()));
    }

    public void changeScreen(ScreenType newScreen)
    {
        StartCoroutine(ChangeScreenAnimation(newScreen));
    }

    IEnumerator ChangeScreenAnimation(ScreenType type)
    {
        // The old screen's hide finishes before the swap. The new screen's Show is started but not
        // awaited.
        yield return StartCoroutine(activeScreenObject.Hide());
        prevScreen = activeScreenObject.getScreenType();
        activeScreenObject = GetScreenByType(type);
        currentScrType = type;
        StartCoroutine(activeScreenObject.Show());
    }

    Screen GetScreenByType(ScreenType type)
    {
        foreach (Screen s in screens)
        {
            if (s.getScreenType() == type)
            {
                return s;
            }
        }
        Debug.LogError("ScreenManager.GetScreenType :: Unknown screen type");
        // An unknown type logs an error and yields null.
        return null;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Music restarts only on resume, and only once a screen has been shown.
        if (!pauseStatus)
        {
            if (activeScreenObject != null)
            {
                SoundManager.Instance.PlayMusic();
            }
        }
    }
}
