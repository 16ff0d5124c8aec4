/*
 * Gives a button a two-state press visual. Each frame, Update treats a left press that hits this
 * object's collider as Pressed and any left release as Normal. ChangeSprite passes only real
 * changes on to the subclass hooks.
 */
using UnityEngine;

public abstract class ButtonAnim : MonoBehaviour
{
    public enum State
    {
        Normal,
        Pressed
    }

    [SerializeField]
    protected tk2dBaseSprite[] sprites;

    /// <summary>
    /// Cached in Awake; the object must carry a Collider because Update raycasts against it.
    /// </summary>
    private Collider coll;
    private State currState;

    protected abstract void SetNormalState();
    protected abstract void SetClickedState();

    private void Awake()
    {
        coll = GetComponent<Collider>();
    }
 
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // A press counts only within 100 units of the camera, but the release below resets the
            // state wherever the pointer is.
            if(coll.Raycast(ray, out hit, 100.0F))
            {
                ChangeSprite(State.Pressed);
            }
            
        }
        else if (Input.GetMouseButtonUp(0))
        {
            ChangeSprite(State.Normal);
        }
    }

    private void ChangeSprite(State nextState)
    {
        // Repeated presses or releases do nothing, so each hook runs once per change; currState
        // starts as Normal.
        if (nextState == currState)
        {
            return;
        }

        currState = nextState;

        if (currState == State.Normal)
        {
            SetNormalState();
        }
        else if (currState == State.Pressed)
        {
            SetClickedState();
        }
        
    }
}
