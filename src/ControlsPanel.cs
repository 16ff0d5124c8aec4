/*
 * Runs a tab bar with Endless, Arcade and Bonus items and keeps it in step with the
 * SubScreenController. Init sets each item's look instantly and records the active one. Each click
 * handler animates the old item out and the new one in, then asks the controller to change screen.
 * ChangeAnim sends an Item value through the same handlers. Clicking the item that is already
 * active does nothing. Init must run before any handler, because activeItem starts null.
 */
using UnityEngine;
using SmartLocalization;
using DG.Tweening;

public class ControlsPanel : MonoBehaviour
{
    [SerializeField]
    private ControlsPanelItem itemEndless;

    [SerializeField]
    private ControlsPanelItem itemArcade;

    [SerializeField]
    private ControlsPanelItem itemBonus;

    [SerializeField]
    private SubScreenController subscrController;

    private ControlsPanelItem activeItem;

    public void Init(SubScreenController.Item activeItem)
    {
        itemEndless.Init(activeItem == SubScreenController.Item.Endless);
        itemArcade.Init(activeItem == SubScreenController.Item.Arcade);
        itemBonus.Init(activeItem == SubScreenController.Item.Bonus);

        // An Item value outside the three cases leaves activeItem unchanged, which is still null
        // on the first Init.
        SetActiveItem(activeItem);
    }

    void SetActiveItem(SubScreenController.Item item)
    {
        switch (item)
        {
            case SubScreenController.Item.Arcade:
                this.activeItem = itemArcade;
                break;
            case SubScreenController.Item.Endless:
                this.activeItem = itemEndless;
                break;
            case SubScreenController.Item.Bonus:
                this.activeItem = itemBonus;
                break;
        }
    }

    public void ChangeAnim(SubScreenController.Item item)
    {
        switch (item)
        {
            case SubScreenController.Item.Arcade:
                OnArcadeClicked();
                break;
            case SubScreenController.Item.Endless:
                OnEndlessClicked();
                break;
            case SubScreenController.Item.Bonus:
                OnBonusClicked();
                break;
        }
        
    }

    public void OnArcadeClicked()
    {
        if(activeItem != itemArcade)
        {
            // The old item animates out before the field is reassigned, so each of the two items
            // gets the right animation.
            activeItem.AnimateInactive();
            activeItem = itemArcade;
            activeItem.AnimateActive();
            subscrController.ChangeScreen(SubScreenController.Item.Arcade);
        }

    }

    public void OnBonusClicked()
    {
        if (activeItem != itemBonus)
        {
            activeItem.AnimateInactive();
            activeItem = itemBonus;
            activeItem.AnimateActive();
            subscrController.ChangeScreen(SubScreenController.Item.Bonus);
        }
    }

    public void OnEndlessClicked()
    {
        if (activeItem != itemEndless)
        {
            activeItem.AnimateInactive();
            activeItem = itemEndless;
            activeItem.AnimateActive();
            subscrController.ChangeScreen(SubScreenController.Item.Endless);
        }
    }
}
