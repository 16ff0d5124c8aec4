/*
 * A window for endless mode with two looks. The locked look shows locked header and button sprites
 * with an unlock-level hint; the unlocked look shows the top score. InitState picks a look
 * instantly. AnimateUnlock plays an "unlocked" stamp and cross-fades to the unlocked look,
 * clearing locked only when the fade-in ends. While locked, the button opens an explanatory dialog
 * instead of running the base window action.
 */
using UnityEngine;
using DG.Tweening;
using SmartLocalization;
using SmartLocalization.Editor;

public class EndlessWindow : WindowController
{
    [SerializeField]
    private TMPro.TextMeshPro        textScore;

    [SerializeField]
    private TabController tabs;

    [SerializeField]
    private tk2dBaseSprite sprButtonBg;

    [SerializeField]
    private TMPro.TextMeshPro textBig;

    [SerializeField]
    private TMPro.TextMeshPro textUnlockedAnim;

    [SerializeField]
    private LocalizedTextPro3D textSmall;


    bool locked;

    protected override void InitStateData(State currState)
    {
        // The stamp is hidden whenever state data is set up, so it appears only during
        // AnimateUnlock.
        textUnlockedAnim.gameObject.SetActive(false);

        if (currState == State.Closed)
        {
            textScore.text = DataController.PlayerData.GetTopScore().ToString();
        }
        else
        {
            tabs.Init(0);
        }
    }

    protected override void HideStateData(State currState)
    {
        if(currState == State.Opened)
        {
            tabs.HideDataAnim();
        }
    }

    public void InitState(bool locked)
    {
        this.locked = locked;

        if(locked)
        {
            window.SetSprite("dialog_header/5");
            sprButtonBg.SetSprite("play_icon_bg/2");
            textSmall.textObject.text = string.Format(LanguageManager.Instance.GetTextValue("Game.UnlockAt"), LevelHelper.GetFormattedLevel(GameConfig.ENDLESS_UNLOCK_LEVEL));
            textBig.text = LanguageManager.Instance.GetTextValue("Dialog.Endless.Title");
        }
        else
        {
            window.SetSprite("dialog_header/1");
            sprButtonBg.SetSprite("play_icon_bg/4");
            textSmall.LocalizedKey = "Game.TopScore";
            textBig.text = DataController.PlayerData.GetTopScore().ToString();
        }
    }

    public void AnimateUnlock()
    {
        textUnlockedAnim.gameObject.SetActive(true);
        textUnlockedAnim.transform.localScale = Vector3.one * 3f;
        textUnlockedAnim.transform.localRotation = Quaternion.Euler(Vector3.zero);
        textUnlockedAnim.color = Util.SetAlphaColor(textUnlockedAnim, 0f);
        textUnlockedAnim.DOFade(1f, 0.4f);
        textUnlockedAnim.transform.DORotate(new Vector3(0f, 0f, 20f), 0.4f).SetEase(Ease.OutBack);
        textUnlockedAnim.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);

        // Timeline: the stamp appears over 0–0.4 s. At 0.5 s every part fades out over 0.4 s and
        // swaps to its unlocked sprite or text at 0.9 s, while invisible. At t3 = 1.0 s the parts
        // fade back in over 0.4 s, so the unlocked look is complete at 1.4 s.
        float t = 0.4f;
        float t2 = 0.5f;

        window.DOFade(0f, t).SetDelay(t2).OnComplete(() => {
            window.SetSprite("dialog_header/1");
        });

        sprButtonBg.DOFade(0f, t).SetDelay(t2).OnComplete(() => {
            sprButtonBg.SetSprite("play_icon_bg/4");
        });

        textSmall.textObject.DOFade(0f, t).SetDelay(t2).OnComplete(() => {
            textSmall.LocalizedKey = "Game.TopScore";
        });

        textBig.DOFade(0f, t).SetDelay(t2).OnComplete(() => {
            textBig.text = DataController.PlayerData.GetTopScore().ToString();
        });

        textUnlockedAnim.DOFade(0f, t).SetDelay(t2).OnComplete(() => {
            textUnlockedAnim.gameObject.SetActive(false);
        });

        float t3 = 1f;

        window.DOFade(1f, t).SetDelay(t3);
        sprButtonBg.DOFade(1f, t).SetDelay(t3);
        textSmall.textObject.DOFade(1f, t).SetDelay(t3);
        // locked stays true until 1.4 s, so clicks during the animation still get the locked
        // dialog.
        textBig.DOFade(1f, t).SetDelay(t3).OnComplete(() => {
            locked = false;
        });
    }

    public override void OnButtonClicked()
    {
        if(locked)
        {
            // No dialog opens while SubScreenController reports scrolling.
            if (SubScreenController.IsScrolling)
                return;
            
            ScreenManager.Instance.dialogController.ShowText(null,
                BaseDialog.ResultState.Negative,
                LanguageManager.Instance.GetTextValue("Dialog.Endless.Title"),
                string.Format(LanguageManager.Instance.GetTextValue("Dialog.Endless.Message"), GameConfig.ENDLESS_UNLOCK_LEVEL.ToString()),
                false
            );
        }
        else
        {
            base.OnButtonClicked();
        }
    }
}
