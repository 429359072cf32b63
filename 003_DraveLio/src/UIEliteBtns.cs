using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The action buttons shown beside a touched slot. A copy of the touched slot is placed over
/// it, and one button per EliteBtnInfo is listed; a disabled button shows its message but does
/// nothing. Touching the background or any enabled button closes the list.
/// </summary>
public class UIEliteBtns : MonoBehaviour
{
	public GameObject m_gObjRoot;
	public UIGrid m_cGrid_Btns;
	public GameObject m_gObjOriBtn;

	[HideInInspector]
	public GameObject m_gObjCopyTarget = null;

	private List<GameObject> m_listBtn = new List<GameObject>();
	private List<EliteBtnInfo> m_listBtnInfo = null;

	public void Show(bool _bShow, GameObject _gObjTarget = null, List<EliteBtnInfo> _listBtnInfo = null, bool _bIsEquipParts = false)
	{
		if (m_gObjCopyTarget != null)
		{
			Object.Destroy(m_gObjCopyTarget);
			m_gObjCopyTarget = null;
		}

		m_listBtnInfo = _listBtnInfo;
		m_gObjRoot.SetActive(_bShow);
		if (!_bShow)
			return;

		// The copy sits at the target's place, above the list's dimmed background.
		if (_gObjTarget != null)
		{
			m_gObjCopyTarget = NGUITools.AddChild(m_gObjRoot, _gObjTarget);
			m_gObjCopyTarget.name = _gObjTarget.name;
			m_gObjCopyTarget.transform.position = _gObjTarget.transform.position;
			m_cGrid_Btns.transform.position = _gObjTarget.transform.position;
		}

		int nCount = (_listBtnInfo == null) ? 0 : _listBtnInfo.Count;
		for (int i = 0; i < nCount; ++i)
		{
			if (m_listBtn.Count <= i)
			{
				GameObject gObj = NGUITools.AddChild(m_cGrid_Btns.gameObject, m_gObjOriBtn);
				UIButtonMessage cMsg = gObj.GetComponent<UIButtonMessage>();
				if (cMsg == null)
					cMsg = gObj.AddComponent<UIButtonMessage>();
				cMsg.target = gameObject;
				cMsg.functionName = "OnClickBtn";
				m_listBtn.Add(gObj);
			}

			GameObject gObjBtn = m_listBtn[i];
			gObjBtn.name = string.Format("{0}", i);
			gObjBtn.SetActive(true);

			UILabel lblMsg = gObjBtn.GetComponentInChildren<UILabel>(true);
			if (lblMsg != null)
				lblMsg.text = _listBtnInfo[i].m_strMessage;

			UIOneButtonInstance cBtn = gObjBtn.GetComponent<UIOneButtonInstance>();
			if (cBtn != null)
				cBtn.EventActive = _listBtnInfo[i].m_bEnable;
		}

		for (int i = nCount; i < m_listBtn.Count; ++i)
			m_listBtn[i].SetActive(false);

		m_cGrid_Btns.Reposition();
	}

	/// <summary>
	/// The button's name is its index in the list given to Show.
	/// </summary>
	private void OnClickBtn(GameObject _gObjSender)
	{
		int nIdx = -1;
		if (m_listBtnInfo == null || !int.TryParse(_gObjSender.name, out nIdx) || nIdx < 0 || nIdx >= m_listBtnInfo.Count)
			return;

		EliteBtnInfo cInfo = m_listBtnInfo[nIdx];
		if (!cInfo.m_bEnable)
			return;

		Show(false);
		if (cInfo.m_dgFunc != null)
			cInfo.m_dgFunc();
	}

	private void OnClickBackground()
	{
		Show(false);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_gObjRoot);
		Common.Util.Del(ref m_cGrid_Btns);
		Common.Util.Del(ref m_gObjOriBtn);
		Common.Util.Del(ref m_gObjCopyTarget);
		Common.Util.Del(ref m_listBtn);
		Common.Util.Del(ref m_listBtnInfo);
	}
}
