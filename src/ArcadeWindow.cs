using SmartLocalization;
using SmartLocalization.Editor;
using TMPro;
using UnityEngine;

/// <summary>
/// Окно состояния аркадных уровней
/// </summary>
public class ArcadeWindow : WindowController
{
    /// <summary>
    /// Панель уровней
    /// </summary>
    [SerializeField]
    private WheelPanel wheel;

    /// <summary>
    /// Надпись этапа
    /// </summary>
    [SerializeField]
    private LocalizedTextPro3D textStage;

    /// <summary>
    /// Надпись прогресса
    /// </summary>
    [SerializeField]
    private TextMeshPro textProgress;

    protected override void InitStateData(State currState)
    {
        // In the Closed state only the summary labels are filled; the wheel is built only for other
        // states.
        if (currState == State.Closed)
        {
            // обновить данные
            textStage.textObject.text = LanguageManager.Instance.GetTextValue("Map.Stage") + " " + LevelHelper.GetLevelEpisode(DataController.PlayerData.GetCurrentLevel());
            // Progress is shown against a fixed number of levels per episode.
            textProgress.text = LevelHelper.GetNumberInEpisode(DataController.PlayerData.GetCurrentLevel()) + "/" + LevelHelper.LEVELS_IN_EPISODE;
        }
        else
        {
            // обновить состояние
            wheel.Init(LevelHelper.GetLevelEpisode(DataController.PlayerData.GetCurrentLevel()));
        }
    }

    protected override void HideStateData(State currState)
    {
        if (currState == State.Opened)
        {
            wheel.HideContentAnim();
        }
    }

}
