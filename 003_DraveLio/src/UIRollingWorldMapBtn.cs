using UnityEngine;
using Common;

/// <summary>
/// A world map button of the rolling world map list. Its click target is renamed to
/// "WorldMap_" plus 1000 + the world map number, the form OnChapterBtn reads as a world map.
/// </summary>
public class UIRollingWorldMapBtn : MonoBehaviour
{
	public UILabel		m_lblWorldMapName	= null;
	public GameObject	m_gObjSelect		= null;
	public GameObject	m_gObjClickTarget	= null;

	private int			m_nWorldMap			= 0;

	public void SetWorldMapBtn(int _nWorldMap)
	{
		m_nWorldMap = _nWorldMap;

		if (m_lblWorldMapName != null)
			m_lblWorldMapName.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(((ChapterInfo.eWorldMapType)_nWorldMap).ToString());

		if (m_gObjClickTarget == null)
			m_gObjClickTarget = gameObject;
		m_gObjClickTarget.name = string.Format("WorldMap_{0}", 1000 + _nWorldMap);
	}

	public void SetSelect(bool _bSelect)
	{
		if (m_gObjSelect != null)
			m_gObjSelect.SetActive(_bSelect);
	}

	void OnClick()
	{
		if (m_nWorldMap <= 0)
			return;

		gameObject.SendMessageUpwards("OnChapterBtn", m_gObjClickTarget, SendMessageOptions.DontRequireReceiver);
	}

	public void OnDestroy()
	{
		Util.Del<UILabel>(ref m_lblWorldMapName);
		Util.Del<GameObject>(ref m_gObjSelect);
		Util.Del<GameObject>(ref m_gObjClickTarget);
	}
}
