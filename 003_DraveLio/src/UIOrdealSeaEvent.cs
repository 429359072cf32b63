using UnityEngine;
using System.Collections;
using Common;

/// <summary>
/// The event scene of the ordeal sea: a card appears, the player taps it, it turns over to show
/// the event, and after m_fEndDelay seconds the scene closes and the world UI's infos are
/// refreshed (the event may have changed sail points or buffs).
/// </summary>
public class UIOrdealSeaEvent : MonoBehaviour
{
	public UIOrdealSeaEventSlot	m_cEventSlot	= null;
	public BoxCollider			m_coTouch		= null;
	public float				m_fEndDelay		= 2f;

	private bool				m_bTouched		= false;

	public void ShowOrdealSeaEvent(OrdealEventInfo _cOrdealEventInfo)
	{
		gameObject.SetActive(true);

		m_bTouched = false;
		m_cEventSlot.InitEnv(this);
		m_cEventSlot.StartAppearEffect(_cOrdealEventInfo);

		if (m_coTouch != null)
			m_coTouch.enabled = true;
	}

	/// <summary>
	/// The first tap turns the card; later taps are ignored.
	/// </summary>
	void OnClick()
	{
		if (m_bTouched)
			return;

		m_bTouched = true;
		if (m_coTouch != null)
			m_coTouch.enabled = false;

		StartCoroutine(m_cEventSlot.StartTouchEvent());
	}

	public IEnumerator EndEvent()
	{
		yield return new WaitForSeconds(m_fEndDelay);

		gameObject.SetActive(false);

		UIOrdealSeaWorldUI cWorldUI = UI_Manager.Instance.GetUI_Script<UIOrdealSeaWorldUI>(eUI_InstanceType.EUI_ORDEAL_SEA_WORLD);
		if (cWorldUI != null)
			cWorldUI.SetOrdealSeaWorldUI_Infos();
	}

	public void OnDestroy()
	{
		Util.Del<UIOrdealSeaEventSlot>(ref m_cEventSlot);
		Util.Del<BoxCollider>(ref m_coTouch);
	}
}
