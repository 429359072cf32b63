using UnityEngine;
using Common;

/// <summary>
/// The plate over a user's character in the world boss room: level, name, element, the ready
/// mark, the room owner's crown and the connection state. It follows the character it was given,
/// and rooms with more people (limit type 1 and 2) draw it smaller.
/// </summary>
public class UIWorldBossRoomUserInfo : MonoBehaviour
{
	public UILabel		m_lblLevel			= null;
	public UILabel		m_lblName			= null;
	public UISprite		m_sprElement		= null;
	public UISprite		m_sprReady			= null;
	public UISprite		m_sprOwner			= null;
	public UISprite		m_sprMe				= null;
	public UISprite[]	m_arrNetworkBar		= null;		// 연결 상태 막대, 약한 순서.
	public GameObject	m_gObjDisconnect	= null;
	public float[]		m_arrLimitScale		= { 1f, 0.85f, 0.7f };

	private Transform	m_tmTarget			= null;

	public void SetUI_Info(Transform _tmChar, bool _bIsMe, int _nLevel, string _strName, eELEMENTTYPE _eElement, bool _bReady)
	{
		m_tmTarget = _tmChar;

		m_lblLevel.text			= string.Format("Lv.{0}", _nLevel);
		m_lblName.text			= _strName;
		m_sprElement.spriteName	= UI_Manager.Instance.GetAttributeImageName(_eElement);
		m_sprReady.enabled		= _bReady;

		if (m_sprMe != null)
			m_sprMe.enabled = _bIsMe;
	}

	public void SetOwner(bool _bOwner)
	{
		m_sprOwner.enabled = _bOwner;
	}

	/// <summary>
	/// Connected users show as many bars as the level (0 to the bar count); a lost connection shows
	/// the disconnect mark instead.
	/// </summary>
	public void SetNetworkState(bool _bConnected, int _nLevel)
	{
		if (m_gObjDisconnect != null)
			m_gObjDisconnect.SetActive(!_bConnected);

		if (m_arrNetworkBar == null)
			return;

		for (int i = 0; i < m_arrNetworkBar.Length; ++i)
			m_arrNetworkBar[i].enabled = _bConnected && i <= _nLevel;
	}

	public void SetRoomLimitType(int _nLimitType)
	{
		int nIdx = Mathf.Clamp(_nLimitType, 0, m_arrLimitScale.Length - 1);
		transform.localScale = Vector3.one * m_arrLimitScale[nIdx];
	}

	void LateUpdate()
	{
		if (m_tmTarget != null)
			transform.position = new Vector3(m_tmTarget.position.x, transform.position.y, transform.position.z);
	}

	public void OnDestroy()
	{
		Util.Del<UILabel>(ref m_lblLevel);
		Util.Del<UILabel>(ref m_lblName);
		Util.Del<UISprite>(ref m_sprElement);
		Util.Del<UISprite>(ref m_sprReady);
		Util.Del<UISprite>(ref m_sprOwner);
		Util.Del<UISprite>(ref m_sprMe);
		Util.Del<UISprite>(ref m_arrNetworkBar);
		Util.Del<GameObject>(ref m_gObjDisconnect);
		m_tmTarget = null;
	}
}
