using UnityEngine;
using Common;

/// <summary>
/// The player's ship on the ordeal sea map: its picture from the ship table and the event mark
/// shown over it while an event is about to play.
/// </summary>
public class UIOrdealSeaShip : MonoBehaviour
{
	public UISprite		m_sprShip		= null;
	public GameObject	m_gObjEventMark	= null;

	public void SetShipInfo(OrdealShipInfo _cShipInfo)
	{
		Util.SetAtlasImg(ref m_sprShip,
			MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(_cShipInfo.m_strResource),
			MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(_cShipInfo.m_strResource), false);
	}

	public void ShowEvent(bool _bShow)
	{
		if (m_gObjEventMark != null)
			m_gObjEventMark.SetActive(_bShow);
	}

	public void OnDestroy()
	{
		Util.Del<UISprite>(ref m_sprShip);
		Util.Del<GameObject>(ref m_gObjEventMark);
	}
}
