// Stand-in for 2D Toolkit's UI items (tk2dUIItem, tk2dUIScrollableArea): a button the host clicks, and a scroll
// area whose new Value is sent to its target.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";
	public event Action OnDown, OnUp, OnClick;
	public event Action<tk2dUIItem> OnClickUIItem;

	// A finger's press and release on the item.
	public void SimulateClick()
	{
		if (OnDown != null) OnDown();
		if (OnUp != null) OnUp();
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
	float value;

	// 0 (start) to 1 (end); a changed value sends SendMessageOnScrollMethodName (e.g. a page's OnScrollValueChanged).
	public float Value
	{
		get { return value; }
		set
		{
			float v = Math.Max(0f, Math.Min(1f, value));
			if (v != this.value)
			{
				this.value = v;
				if (SendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnScrollMethodName))
				{
					SendMessageTarget.SendMessage(SendMessageOnScrollMethodName);
				}
			}
		}
	}
}
