/*
 * Flips between pages by reusing two HorizontalScrollItem slots, one shown at activePosition and
 * the other parked beside it. A swipe first initializes the parked slot with new data. It then
 * places that slot on the incoming side with a tilt and tweens it in, while the current slot moves
 * and tilts out the other way. Finally the two indexes swap. Init shows the first slot and parks
 * the second.
 */
using UnityEngine;
using DG.Tweening;

public class HorizontalScrollController : MonoBehaviour
{
    [SerializeField]
    private HorizontalScrollItem[]   items;

    [SerializeField]
    private Vector3     inactivePosition;

    [SerializeField]
    private Vector3     activePosition;

    [SerializeField]
    private Vector3     rotation;

    /// <summary>
    /// These index into items and only ever trade values, so just the first two items take part.
    /// </summary>
    private int activeIdx;
    private int inActiveIdx;

    float animLength = 0.2f;

    public void Init(int numberData)
    {
        items[0].gameObject.SetActive(true);
        items[0].transform.localPosition = activePosition;
        items[0].transform.localRotation = Quaternion.Euler(Vector3.zero);
        items[0].Init(numberData);

        if(items.Length > 1)
        {
            items[1].transform.localPosition = inactivePosition;
            items[1].gameObject.SetActive(false);
        }

        activeIdx = 0;
        inActiveIdx = 1;
    }

    public void SwipeLeft(int newNumberData)
    {
        // On a left swipe, the new page enters from inactivePosition and the old one leaves to its
        // x-mirror.
        items[inActiveIdx].transform.localPosition = inactivePosition;
        items[inActiveIdx].gameObject.SetActive(true);
        items[inActiveIdx].Init(newNumberData);

        items[inActiveIdx].transform.localRotation = Quaternion.Euler(rotation);
        items[inActiveIdx].transform.DOLocalRotate(Vector3.zero, animLength);

        items[activeIdx].transform.DOLocalMove(new Vector3(
            -inactivePosition.x, 
            inactivePosition.y, 
            inactivePosition.z), animLength);

        items[activeIdx].transform.DOLocalRotate(-rotation, animLength);
        items[inActiveIdx].transform.DOLocalMove(activePosition, animLength);

        // The roles swap at once, so a swipe started during the 0.2 s tweens acts on the slots'
        // new roles.
        int aux = activeIdx;
        activeIdx = inActiveIdx;
        inActiveIdx = aux;
    }

    public void SwipeRight(int newNumberData)
    {
        // A right swipe mirrors the left one: the new page enters from the negated x and the old
        // one leaves to inactivePosition.
        items[inActiveIdx].transform.localPosition = new Vector3(
            -inactivePosition.x,
            inactivePosition.y,
            inactivePosition.z);

        items[inActiveIdx].gameObject.SetActive(true);
        items[inActiveIdx].Init(newNumberData);

        items[inActiveIdx].transform.localRotation = Quaternion.Euler(-rotation);

        items[activeIdx].transform.DOLocalMove(inactivePosition, animLength);
        items[activeIdx].transform.DOLocalRotate(rotation, animLength);
        items[inActiveIdx].transform.DOLocalMove(activePosition, animLength);
        items[inActiveIdx].transform.DOLocalRotate(Vector3.zero, animLength);

        int aux = activeIdx;
        activeIdx = inActiveIdx;
        inActiveIdx = aux;
    }

    public void HideAnim()
    {
        items[activeIdx].HideAnim();
    }
}
