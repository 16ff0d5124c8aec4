/*
 * Base for the main menu's tabs. Init stores the manager and start position, places the object at
 * that x, and closes the optional window. OnSetActive clears the tab's notification marker.
 * Subclasses define notification setup and back handling.
 */
using UnityEngine;

public abstract class SubScreen : MonoBehaviour
{
    [HideInInspector]
    protected Vector2 startPosition;
    [SerializeField] protected WindowController window;
    [SerializeField] protected ControlsPanelItem controlItem;
    protected ScreenManager manager;

    public virtual void OnSetActive()
    {
        if (controlItem.IsNotification)
        {
            controlItem.SetNotification(false);
        }
    }

    public virtual void Init (Vector2 startPosition, ScreenManager manager)
    {
        this.manager = manager;
        this.startPosition = startPosition;
        // Only x comes from startPosition. The current y and z are kept.
        transform.localPosition = new Vector3(startPosition.x, transform.localPosition.y, transform.localPosition.z);

        // The window is optional, so tabs without one skip the close.
        if (window != null)
        {
            window.Init(WindowController.State.Closed);
        }
    }

    public abstract void InitNotification();

    public abstract void OnBackPressed();
}
