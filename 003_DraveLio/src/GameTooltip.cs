using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Short messages shown over the screen, one tooltip object per eTooltipType under this object.
/// Show fills and places the tooltip of the type; Hide and ActiveOffAll close them.
/// </summary>
public class GameTooltip : MonoBehaviour
{
	/// <summary>
	/// Tooltip kinds named by the lobby screens.
	/// </summary>
	public enum eTooltipType
	{
		E_LOBBY_OPEN_ROOM_DELAY = global::eTooltipType.SIMPLE_TIP,
	}

	/// <summary>
	/// One tooltip: its kind and how it shows its content.
	/// </summary>
	public class TooltipItem : MonoBehaviour
	{
		public global::eTooltipType m_eType = global::eTooltipType.NONE;

		/// <summary>
		/// Shows the content (texts, an item or data) and places the tooltip at the position.
		/// </summary>
		public virtual void Show(object[] _arrContent, Vector3 _vPosition)
		{
			transform.position = _vPosition;
			gameObject.SetActive(true);
		}

		public virtual void ActiveOff()
		{
			gameObject.SetActive(false);
		}
	}

	public static GameTooltip mInstance = null;

	public List<TooltipItem> m_cTooltipList = new List<TooltipItem>();

	void Awake()
	{
		mInstance = this;
		m_cTooltipList.Clear();
		m_cTooltipList.AddRange(GetComponentsInChildren<TooltipItem>(true));
	}

	void OnDestroy()
	{
		if (mInstance == this)
			mInstance = null;
	}

	public TooltipItem GetToolTip(global::eTooltipType _eType)
	{
		for (int i = 0; i < m_cTooltipList.Count; ++i)
		{
			if (m_cTooltipList[i] != null && m_cTooltipList[i].m_eType == _eType)
				return m_cTooltipList[i];
		}
		return null;
	}

	private static void ShowTooltip(global::eTooltipType _eType, Vector3 _vPosition, params object[] _arrContent)
	{
		if (mInstance == null)
			return;

		TooltipItem cItem = mInstance.GetToolTip(_eType);
		if (cItem != null)
			cItem.Show(_arrContent, _vPosition);
	}

	public static void Show(global::eTooltipType _eType, string _strTitle, string _strDesc, Vector3 _vPosition)
	{
		ShowTooltip(_eType, _vPosition, _strTitle, _strDesc);
	}

	public static void Show(eTooltipType _eType, string _strTitle, string _strDesc, Vector3 _vPosition)
	{
		ShowTooltip((global::eTooltipType)_eType, _vPosition, _strTitle, _strDesc);
	}

	public static void Show(global::eTooltipType _eType, string _strText, Transform _trTarget)
	{
		ShowTooltip(_eType, _trTarget != null ? _trTarget.position : Vector3.zero, _strText);
	}

	public static void Show(global::eTooltipType _eType, ItemBase _cItem, Vector3 _vPosition)
	{
		ShowTooltip(_eType, _vPosition, _cItem);
	}

	public static void Show(global::eTooltipType _eType, ItemBase _cItem, Transform _trTarget)
	{
		ShowTooltip(_eType, _trTarget != null ? _trTarget.position : Vector3.zero, _cItem);
	}

	/// <summary>
	/// A tooltip about data (such as a completed achievement) at its own place.
	/// </summary>
	public static void Show(global::eTooltipType _eType, object _objData)
	{
		if (mInstance == null)
			return;
		TooltipItem cItem = mInstance.GetToolTip(_eType);
		if (cItem != null)
			cItem.Show(new object[] { _objData }, cItem.transform.position);
	}

	/// <summary>
	/// Closes the open tooltips.
	/// </summary>
	public static void Hide()
	{
		ActiveOffAll();
	}

	public static void ActiveOffAll()
	{
		if (mInstance == null)
			return;
		for (int i = 0; i < mInstance.m_cTooltipList.Count; ++i)
		{
			if (mInstance.m_cTooltipList[i] != null)
				mInstance.m_cTooltipList[i].ActiveOff();
		}
	}
}
