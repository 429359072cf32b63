// Stand-in for the NGUI toolkit: UIToggle keeps its checked state (one per group), shows it on its active sprite and runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	/// <summary>Every enabled toggle, for the group rule.</summary>
	public static List<UIToggle> list = new List<UIToggle>();

	/// <summary>The toggle whose onChange list is running.</summary>
	public static UIToggle current;

	/// <summary>Toggles sharing a non-zero group have at most one checked.</summary>
	public int group = 0;
	public UIWidget activeSprite;
	/// <summary>The state the toggle starts in (a copy of it starts in the state it was copied in).</summary>
	public bool startsActive = false;
	/// <summary>A checked toggle in a group can be unchecked by a click only if this is set.</summary>
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;

	public bool value { get { return mIsActive; } set { Set(value); } }

	void Awake()
	{
		mIsActive = startsActive;
		if (activeSprite != null) activeSprite.alpha = mIsActive ? 1f : 0f;
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }

	void OnDisable() { list.Remove(this); }

	/// <summary>Sent by the input when the toggle is clicked: flips the state (a checked group member stays checked).</summary>
	void OnClick()
	{
		if (!enabled) return;
		if (mIsActive && group != 0 && !optionCanBeNone) return;
		Set(!mIsActive);
	}

	/// <summary>Sets the state: checking unchecks the rest of the group; the active sprite shows it; onChange runs on a change.</summary>
	public void Set(bool state)
	{
		if (mIsActive == state) return;
		if (state && group != 0)
		{
			foreach (UIToggle other in list.ToArray())
				if (other != this && other.group == group) other.Set(false);
		}
		mIsActive = state;
		startsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;

		UIToggle before = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = before; }
	}
}
