using UnityEngine;
using Common;

/// <summary>
/// One chapter row of the rolling world map list: the chapter's name and level range, a lock while
/// the chapter is not open yet, and a mark on the chapter being played. A click on an open row is
/// sent up as OnChapterBtn with this GameObject, whose name carries the chapter number.
/// </summary>
public class UIRollingSlot : MonoBehaviour
{
	public UILabel		m_lblChapterName	= null;
	public UILabel		m_lblLevel			= null;
	public GameObject	m_gObjLock			= null;
	public GameObject	m_gObjNowChapter	= null;

	private ChapterInfo	m_cChapterInfo		= null;
	private bool		m_bOpen				= false;

	public void SetRollingSlotChapterInfo(ChapterInfo _cChapterInfo, bool _bOpen)
	{
		m_cChapterInfo	= _cChapterInfo;
		m_bOpen			= _bOpen;

		if (m_lblChapterName != null)
			m_lblChapterName.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(_cChapterInfo.m_strName);
		if (m_lblLevel != null)
			m_lblLevel.text = string.Format("Lv.{0}~{1}", _cChapterInfo.m_nLevelMin, _cChapterInfo.m_nLevelMax);
		if (m_gObjLock != null)
			m_gObjLock.SetActive(!_bOpen);
	}

	public void IsNowChapter(bool _bNow)
	{
		if (m_gObjNowChapter != null)
			m_gObjNowChapter.SetActive(_bNow);
	}

	void OnClick()
	{
		if (m_cChapterInfo == null || m_bOpen == false)
			return;

		gameObject.SendMessageUpwards("OnChapterBtn", gameObject, SendMessageOptions.DontRequireReceiver);
	}

	public void OnDestroy()
	{
		Util.Del<UILabel>(ref m_lblChapterName);
		Util.Del<UILabel>(ref m_lblLevel);
		Util.Del<GameObject>(ref m_gObjLock);
		Util.Del<GameObject>(ref m_gObjNowChapter);
		m_cChapterInfo = null;
	}
}
