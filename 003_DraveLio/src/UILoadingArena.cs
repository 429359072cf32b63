using UnityEngine;
using Common;

/// <summary>
/// The arena loading: the player's and the opponent's names with a VS mark, then a talk bubble
/// over each side.
/// </summary>
public class UILoadingArena : MonoBehaviour
{
	public UILabel		m_lblMyName			= null;
	public UILabel		m_lblEnemyName		= null;
	public GameObject	m_gObjVS			= null;
	public GameObject	m_gObjMyTalk		= null;
	public GameObject	m_gObjEnemyTalk		= null;
	public UILabel		m_lblMyTalk			= null;
	public UILabel		m_lblEnemyTalk		= null;

	public void Reset()
	{
		m_lblMyName.text	= string.Empty;
		m_lblEnemyName.text	= string.Empty;

		m_gObjVS.SetActive(false);
		m_gObjMyTalk.SetActive(false);
		m_gObjEnemyTalk.SetActive(false);
	}

	/// <summary>
	/// Fills both names from the account and the current arena matching.
	/// </summary>
	public void SetInfo()
	{
		m_lblMyName.text = UserInfo.getInstance().m_cAccountInfo.nickName;

		ArenaMatchingInfo cMatchingInfo = BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().GetMatchingInfo();
		m_lblEnemyName.text = (cMatchingInfo != null && cMatchingInfo.m_cAccount != null) ? cMatchingInfo.m_cAccount.nickName : string.Empty;

		m_gObjVS.SetActive(true);
	}

	public void SetVSTalk()
	{
		m_lblMyTalk.text	= MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ARENA_LOADING_TALK_MY");
		m_lblEnemyTalk.text	= MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ARENA_LOADING_TALK_ENEMY");

		m_gObjMyTalk.SetActive(true);
		m_gObjEnemyTalk.SetActive(true);
	}

	public void OnDestroy()
	{
		Util.Del<UILabel>(ref m_lblMyName);
		Util.Del<UILabel>(ref m_lblEnemyName);
		Util.Del<GameObject>(ref m_gObjVS);
		Util.Del<GameObject>(ref m_gObjMyTalk);
		Util.Del<GameObject>(ref m_gObjEnemyTalk);
		Util.Del<UILabel>(ref m_lblMyTalk);
		Util.Del<UILabel>(ref m_lblEnemyTalk);
	}
}
