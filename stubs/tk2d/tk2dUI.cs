// Stand-in for 2D Toolkit's UI items (tk2dUIItem, tk2dUIScrollableArea): a button the host presses and releases, and
// a scroll area that a vertical drag on it scrolls, whose new Value is sent to its target.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";
	public event Action OnDown, OnUp, OnClick;
	public event Action<tk2dUIItem> OnClickUIItem;

	// A finger's press on the item.
	public void Press()
	{
		if (OnDown != null) OnDown();
	}

	// The finger's release; a click when it is released on the item without a drag.
	public void Release(bool click)
	{
		if (OnUp != null) OnUp();
		if (!click) return;
		if (OnClick != null) OnClick();
		if (OnClickUIItem != null) OnClickUIItem(this);
		if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
		{
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
		}
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public GameObject SendMessageTarget;
	public string SendMessageOnScrollMethodName = "";
	public float ContentLength;
	public float VisibleAreaLength;
	public GameObject contentContainer;
	float value, dragStartY, dragStartValue;
	bool dragging;

	// A press in view (from the area's top down VisibleAreaLength, within the screen's width of it) starts a drag;
	// the content then follows the finger up and down.
	void Update()
	{
		Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition), top = transform.position;
		if (Input.GetMouseButtonDown(0))
		{
			dragging = Math.Abs(p.x - top.x) <= 3.6f && p.y <= top.y && p.y >= top.y - VisibleAreaLength;
			dragStartY = p.y;
			dragStartValue = value;
		}
		if (dragging && Input.GetMouseButton(0) && ContentLength > VisibleAreaLength)
		{
			Value = dragStartValue + (p.y - dragStartY) / (ContentLength - VisibleAreaLength);
		}
		if (Input.GetMouseButtonUp(0)) dragging = false;
	}

	// 0 (start) to 1 (end): the content is raised by that share of ContentLength less the length in view. A changed
	// value sends SendMessageOnScrollMethodName (e.g. a page's OnScrollValueChanged).
	public float Value
	{
		get { return value; }
		set
		{
			float v = Math.Max(0f, Math.Min(1f, value));
			if (v != this.value)
			{
				this.value = v;
				Vector3 c = contentContainer.transform.localPosition;
				contentContainer.transform.localPosition = new Vector3(c.x, v * Math.Max(0f, ContentLength - VisibleAreaLength), c.z);
				if (SendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnScrollMethodName))
				{
					SendMessageTarget.SendMessage(SendMessageOnScrollMethodName);
				}
			}
		}
	}
}
