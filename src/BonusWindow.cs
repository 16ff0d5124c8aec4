/*
 * Fills the bonus-levels window for each state. In the Closed state it shows the name and progress
 * of bonus group 0. In other states it initialises the tab panel, and leaving the Opened state
 * plays the tabs' hide animation.
 */
using SmartLocalization;
using SmartLocalization.Editor;
using TMPro;
using UnityEngine;

/// <summary>
/// Окно состояния бонусных уровней
/// </summary>
public class BonusWindow : WindowController
{
    /// <summary>
    /// Панели вкладок уровней
    /// </summary>
    [SerializeField]
    private TabController tabs;

    /// <summary>
    /// Надпись текущего уровня
    /// </summary>
    [SerializeField]
    private LocalizedTextPro3D textLabel;

    /// <summary>
    /// Надпись прогресса
    /// </summary>
    [SerializeField]
    private TextMeshPro textProgress;

    protected override void InitStateData(State currState)
    {
        if (currState == State.Closed)
        {
            // The number from GetBonusLevel(0) serves both to load that level from the "bonus_1/"
            // folder and as the numerator of the progress text.
            Level level = DataController.Load(DataController.PlayerData.GetBonusLevel(0), "bonus_1/");
            textLabel.LocalizedKey = level.lvlNameKey;
            textProgress.text = DataController.PlayerData.GetBonusLevel(0) + "/" + DataController.PlayerData.GetBonusLevelSize(0);
        }
        else
        {
            // The tabs start on tab 0.
            tabs.Init(0);
        }
    }

    protected override void HideStateData(State currState)
    {
        if (currState == State.Opened)
        {
            tabs.HideDataAnim();
        }
    }

}
