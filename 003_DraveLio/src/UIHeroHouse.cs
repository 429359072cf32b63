using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hero house: one slot for each training object (fishery, training room, mine), the panel
/// that starts a training with a chosen hero, and the requests that start, finish at once, stop
/// and reward a training.
/// </summary>
public class UIHeroHouse : UIBaseInstance
{
	public UIHeroHouseObjectSlot[] m_cObjectSlots;
	public UIHeroHouseStart m_cStartUI;

	public override void Awake()
	{
		m_eUI_InstanceType = eUI_InstanceType.EUI_HERO_HOUSE;
		base.Awake();
	}

	public override void Open()
	{
		base.Open();
		Refresh();
	}

	/// <summary>
	/// The slots follow the object types in order, from FISHERY on.
	/// </summary>
	public void Refresh()
	{
		for (int i = 0; i < m_cObjectSlots.Length; ++i)
		{
			m_cObjectSlots[i].m_cUIHeroHouse = this;
			m_cObjectSlots[i].SetData((eHeroHouseObjectType)(i + (int)eHeroHouseObjectType.FISHERY));
		}
		m_cStartUI.gameObject.SetActive(false);
	}

	/// <summary>
	/// The voice key of a hero at a training object: at work, or done when _bComplete is set.
	/// </summary>
	public static string GetHeroHouseSoundKey(eHeroHouseObjectType _eType, int _nCharUID, bool _bComplete)
	{
		return string.Format("VO_HeroHouse_{0}_{1:D2}{2}", _eType.ToString(), _nCharUID, _bComplete ? "_Complete" : string.Empty);
	}

	public static string GetDecoSpriteName(eHeroHouseObjectType _eType)
	{
		return string.Format("herohouse_deco_{0}", _eType.ToString().ToLower());
	}

	/// <summary>
	/// Opens the start panel for a training object.
	/// </summary>
	public void SetStartUI(eHeroHouseObjectType _eType)
	{
		m_cStartUI.m_cUIHeroHouse = this;
		m_cStartUI.Open(_eType);
	}

	public void RequestStart(eHeroHouseObjectType _eType, int _nCharCode)
	{
		SendRequest(REQ.ON_CHARACTER_TRAINING, (int)_eType, _nCharCode);
	}

	public void RequestImmediateCommit(HeroHouseData _cData, int _nCharCode)
	{
		SendRequest(REQ.ON_CHARACTER_TRAINING_INSTANT_SUCCESS, _cData.m_nUID, _nCharCode);
	}

	public void RequestStop(HeroHouseData _cData, int _nCharCode)
	{
		SendRequest(REQ.ON_CHARACTER_TRAINING_CANCLE, _cData.m_nUID, _nCharCode);
	}

	public void RequestReward(HeroHouseData _cData, int _nCharCode)
	{
		SendRequest(REQ.ON_CHARACTER_TRAINING_RESULT, _cData.m_nUID, _nCharCode);
	}

	/// <summary>
	/// The packet reads the house index first, then the character index.
	/// </summary>
	private void SendRequest(string _strKey, int _nHouseIdx, int _nCharCode)
	{
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(_strKey, OnSuccessRequest);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(_strKey, _nHouseIdx, _nCharCode);
	}

	private void OnSuccessRequest(params object[] _arglist)
	{
		Refresh();
	}

	public override void OnDestroy()
	{
		Common.Util.Del(ref m_cObjectSlots);
		Common.Util.Del(ref m_cStartUI);
		base.OnDestroy();
	}
}
