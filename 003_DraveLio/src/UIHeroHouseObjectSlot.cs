/*
 * Drives one hero-house slot card, in three states chosen by which SetData overload is called: an
 * idle card with a start button (locked below the object's open level), a running session with a
 * gauge, countdown and instant-complete price, or a finished session with a reward button. Both
 * overloads go through SetBaseData, which resets the card through Init and loads the object's
 * static data. While m_fRemainsTime is positive, Update calls SetTime each frame; when time runs
 * out SetTime re-runs SetData, which switches the card to the reward state. The button handlers
 * show confirmation popups and pass the requests to m_cUIHeroHouse.
 */
using UnityEngine;

public class UIHeroHouseObjectSlot : MonoBehaviour
{
	public UISprite m_sprFrameDeco;

	public UILabel m_lblTitle;

	public UILabel m_lblDesc;

	public UIButton m_cStartBtn;

	public GameObject m_gObjStartBtnCover;

	public UILabel m_lblImmediateCompleteCost;

	public GameObject m_gObjImmediateCompletedBtn;

	public GameObject m_gObjStop;

	public GameObject m_gObjRewardBtn;

	public UILabel m_lblComplete;

	public GameObject m_gObjProgress;

	public UISprite m_sprGauge;

	public GameObject m_gObjLock;

	public UILabel m_lblLock;

	public UILabel m_lblHeroInfo;

	public UISprite m_sprObjBg;

	public UIHeroHouse m_cUIHeroHouse;

	public UILabel m_lblRemainsTime;

	private InvenHeroInfo m_cHeroInfo;

	private HeroHouseData m_cHeroHouseData;

	private HeroHouseObjectData m_cHeroHouseObjData;

	public UIHeroHouseCharacter m_cCharacter;

	private float m_fRemainsTime;

	private float m_fTotalTime;

	private eHeroHouseObjectType m_eObjectType;

	private static int BASE_GAUGE_WIDTH;

	/// <summary>
	/// Puts every widget back to its hidden or empty state. Zeroing m_fRemainsTime is what stops
	/// Update from calling SetTime. m_cHeroInfo and m_cHeroHouseData are not cleared here.
	/// </summary>
	public void Init()
	{
		this.m_fRemainsTime = 0f;
		this.m_fTotalTime = 0f;
		this.m_sprFrameDeco.spriteName = string.Empty;
		this.m_lblTitle.text = string.Empty;
		this.m_lblDesc.text = string.Empty;
		this.m_lblHeroInfo.text = string.Empty;
		this.m_lblComplete.text = string.Empty;
		this.m_lblDesc.enabled = true;
		this.m_gObjRewardBtn.SetActive(false);
		this.m_cStartBtn.gameObject.SetActive(false);
		this.m_gObjStartBtnCover.SetActive(false);
		this.m_gObjImmediateCompletedBtn.SetActive(false);
		this.m_gObjStop.SetActive(false);
		this.m_gObjProgress.SetActive(false);
		this.m_gObjLock.SetActive(false);
		this.m_sprGauge.enabled = false;
		this.m_lblRemainsTime.enabled = false;
		this.m_cCharacter.Init();
	}

	/// <summary>
	/// If the manager has no data for _eType, the card stays blank after Init. m_eObjectType also
	/// keeps its previous value in that case.
	/// </summary>
	public void SetBaseData(eHeroHouseObjectType _eType)
	{
		this.Init();
		this.m_cHeroHouseObjData = ManagerBase<HeroHouseManager>.getInstance().GetObjectData(_eType);
		if (this.m_cHeroHouseObjData == null)
		{
			return;
		}
		this.m_eObjectType = _eType;
		this.m_lblTitle.text = this.m_cHeroHouseObjData.m_strObjectName;
		this.m_sprFrameDeco.spriteName = UIHeroHouse.GetDecoSpriteName(this.m_eObjectType);
		// The background atlas path is "Background+/Tex_" followed by the atlas path that
		// ResourceManager returns for the object's resource key.
		string text = string.Format("Background+/Tex_{0}", MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(this.m_cHeroHouseObjData.m_strResKey));
		Common.Util.SetAtlasImg(ref this.m_sprObjBg, text, MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(this.m_cHeroHouseObjData.m_strResKey), false);
	}

	/// <summary>
	/// Fills an idle card for an object with no session running. The start button is always shown.
	/// Below the open level it is also disabled and covered, and the lock label gets the required
	/// level.
	/// </summary>
	public void SetData(eHeroHouseObjectType _eType)
	{
		this.SetBaseData(_eType);
		if (this.m_cHeroHouseObjData == null)
		{
			return;
		}
		this.m_lblDesc.text = string.Format("\"{0}\"", this.m_cHeroHouseObjData.m_strObjectDesc);
		if (this.m_cHeroHouseObjData.m_nOpenLv > UserInfo.getInstance().m_cAccountInfo.level)
		{
			this.m_gObjLock.SetActive(true);
			this.m_lblLock.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("hero_house_lock"), this.m_cHeroHouseObjData.m_nOpenLv);
			this.m_gObjStartBtnCover.SetActive(true);
			this.m_cStartBtn.enabled = false;
		}
		else
		{
			this.m_cStartBtn.enabled = true;
		}
		this.m_cStartBtn.gameObject.SetActive(true);
	}

	/// <summary>
	/// Fills a card from a session record. m_cHeroHouseData is set before SetTime runs, because
	/// SetTime reads it.
	/// </summary>
	public void SetData(HeroHouseData _cInfo)
	{
		if (_cInfo == null)
		{
			return;
		}
		this.SetBaseData(_cInfo.m_eObjectType);
		if (this.m_cHeroHouseObjData == null)
		{
			return;
		}
		this.m_cHeroHouseData = _cInfo;
		if (_cInfo.m_nUseCharCode != 0)
		{
			// The hero's motion depends on whether the session is still running, so a finished
			// session shows the hero in its done motion.
			this.SetHero(_cInfo.m_nUseCharCode, _cInfo.GetRemainsTime() > 0f);
		}
		this.m_lblDesc.enabled = false;
		if (_cInfo.GetRemainsTime() > 0f)
		{
			this.m_gObjProgress.SetActive(true);
			this.m_sprGauge.enabled = true;
			this.m_sprGauge.spriteName = string.Format("hero_house_gauge_{0}", (int)_cInfo.m_eTimeType);
			// This total is what SetTime divides the remaining time by for the gauge, and what the
			// cost formula divides by.
			this.m_fTotalTime = (float)(_cInfo.m_nTime * 60);
			this.m_fRemainsTime = _cInfo.GetRemainsTime();
			this.m_lblRemainsTime.enabled = true;
			this.SetTime();
			this.m_gObjImmediateCompletedBtn.SetActive(true);
			this.m_gObjStop.SetActive(true);
			// The instant-complete cost scales with the share of time left: ceil(cost / (total /
			// remaining)). With m_nCostCash 30, m_nTime 10 (total 600) and 150 remaining, 600/150
			// = 4 and 30/4 = 7.5, so the cost is 8.
			int num = (int)Mathf.Ceil((float)_cInfo.m_nCostCash / ((float)(_cInfo.m_nTime * 60) / this.m_fRemainsTime));
			this.m_lblImmediateCompleteCost.text = num.ToString();
		}
		else
		{
			this.m_lblComplete.text = this.m_cHeroHouseObjData.m_strTrainingResult;
			this.m_gObjRewardBtn.SetActive(true);
		}
	}

	/// <summary>
	/// Looks the hero up in the inventory by code. If it is not found, nothing changes, and
	/// m_cHeroInfo keeps whatever hero it held before.
	/// </summary>
	public void SetHero(int _nCharCode, bool _bTraining)
	{
		InvenHeroInfo valueWithKey = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey((long)_nCharCode);
		if (valueWithKey != null)
		{
			this.m_cHeroInfo = valueWithKey;
			this.m_cCharacter.SetCharacter(valueWithKey);
			this.m_cCharacter.SetCharactersMotion(this.m_eObjectType, _bTraining, !_bTraining);
			// The as-cast yields null if the clone is not a HeroInfo, and the null check then
			// skips the label.
			HeroInfo heroInfo = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(valueWithKey.code, HeroManager.eFindHeroKeyType.HEROINFO_NORMAL).Clone() as HeroInfo;
			if (heroInfo != null)
			{
				this.m_lblHeroInfo.text = string.Format("Lv.{0} {1}", this.m_cHeroInfo.level, heroInfo.m_strName);
			}
		}
	}

	/// <summary>
	/// Runs once from SetData and then every frame from Update. It reads the remaining time again
	/// from the session record instead of counting down locally.
	/// </summary>
	private void SetTime()
	{
		this.m_fRemainsTime = this.m_cHeroHouseData.GetRemainsTime();
		if (this.m_fRemainsTime <= 0f)
		{
			// When time has run out, SetData rebuilds the card in its reward state. Its Init
			// leaves m_fRemainsTime at 0, so Update stops calling here.
			this.SetData(this.m_cHeroHouseData);
			return;
		}
		// The gauge grows as time passes. With total 600 and 150 remaining, 150/600*277 = 69.25
		// truncates to 69, so the width is 208.
		this.m_sprGauge.width = 277 - (int)(this.m_fRemainsTime / this.m_fTotalTime * 277f);
		string strTime = string.Empty;
		Common.Util.GetHHMMSS((int)this.m_fRemainsTime, out strTime, false);
		this.m_lblRemainsTime.text = strTime;
		int num = (int)Mathf.Ceil((float)this.m_cHeroHouseData.m_nCostCash / ((float)(this.m_cHeroHouseData.m_nTime * 60) / this.m_fRemainsTime));
		this.m_lblImmediateCompleteCost.text = num.ToString();
	}

	/// <summary>
	/// Repeats the open-level check on its own, whatever state the button is in.
	/// </summary>
	private void OnStart(GameObject _sender)
	{
		HeroHouseObjectData objectData = ManagerBase<HeroHouseManager>.getInstance().GetObjectData(this.m_eObjectType);
		if (objectData == null || objectData.m_nOpenLv > UserInfo.getInstance().m_cAccountInfo.level)
		{
			return;
		}
		sAudioManager.getInstance().EffectSoundPlay("FX_Button_Click", true);
		this.m_cUIHeroHouse.SetStartUI(this.m_eObjectType);
	}

	/// <summary>
	/// Works out the same cost as SetTime. If the player lacks that much cash, a shop prompt opens.
	/// Otherwise a cost confirmation opens, and its OK button leads to ImmediateCommitOK.
	/// </summary>
	private void OnImmediateCompleted(GameObject _sender)
	{
		int num = (int)Mathf.Ceil((float)this.m_cHeroHouseData.m_nCostCash / ((float)(this.m_cHeroHouseData.m_nTime * 60) / this.m_fRemainsTime));
		if (!Common.Util.IsCostEnough(COMMONTYPE.eCOSTTYPE.CASH, num))
		{
			UI_Manager.Instance.LoadView(eUI_InstanceType.EUI_POPUP_LOCAL);
			UIPopup_Local uI_Script = UI_Manager.Instance.GetUI_Script<UIPopup_Local>(eUI_InstanceType.EUI_POPUP_LOCAL);
			if (uI_Script)
			{
				uI_Script.m_strSoundKey = "FX_Popup_win_open";
			}
			UI_Manager.Instance.GetOpenAskGoShopPopup(COMMONTYPE.eCOSTTYPE.CASH, null, 0);
			return;
		}
		UIPopup_Searching uIPopup_Searching = UI_Manager.Instance.OpenGoodsIconPopup(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("hero_house_immediate_completed"), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("hero_house_immediate_desc"), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("hero_house_immediate_confirm"), num, COMMONTYPE.eCOSTTYPE.CASH, false, true);
		uIPopup_Searching.SetButton(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("GLOBAL_BTN_CANCEL"), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("GLOBAL_BTN_OK"), null, new BaseDelegate.delegateFunc(this.ImmediateCommitOK));
	}

	/// <summary>
	/// The remaining time is checked again at confirmation, because the session may have finished
	/// while the popup was open. In that case a notice is shown and no request is sent.
	/// </summary>
	public void ImmediateCommitOK(params object[] _arglist)
	{
		if (this.m_fRemainsTime <= 0f)
		{
			UIPopup_Default gDefault = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "hero_house_reword_notify", true, string.Empty, false, true, true, "GLOBAL_BTN_CANCEL", true);
			return;
		}
		this.m_cUIHeroHouse.RequestImmediateCommit(this.m_cHeroHouseData, this.m_cHeroInfo.code);
	}

	/// <summary>
	/// A two-button confirmation whose OK button calls StopOK.
	/// </summary>
	private void OnStop(GameObject _sender)
	{
		UIPopup_Default gDefault = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "hero_house_stop_desc_0", true, "hero_house_stop_desc_1", true, true, false, "GLOBAL_BTN_CANCEL", true);
		if (gDefault != null)
		{
			gDefault.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, null, new BaseDelegate.delegateFunc(this.StopOK), null, null);
			gDefault.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "GLOBAL_BTN_CANCEL", "GLOBAL_BTN_OK", null, true);
		}
	}

	/// <summary>
	/// Uses the same finished-session guard as ImmediateCommitOK before asking m_cUIHeroHouse to
	/// stop the session.
	/// </summary>
	private void StopOK(params object[] _arglist)
	{
		if (this.m_fRemainsTime <= 0f)
		{
			UIPopup_Default gDefault = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "hero_house_reword_notify", true, string.Empty, false, true, true, "GLOBAL_BTN_CANCEL", true);
			return;
		}
		this.m_cUIHeroHouse.RequestStop(this.m_cHeroHouseData, this.m_cHeroInfo.code);
	}

	private void OnReward(GameObject _sender)
	{
		this.m_cUIHeroHouse.RequestReward(this.m_cHeroHouseData, this.m_cHeroInfo.code);
	}

	/// <summary>
	/// Ticking happens only while a session is running, which SetData marks with a positive
	/// m_fRemainsTime.
	/// </summary>
	private void Update()
	{
		if (this.m_fRemainsTime > 0f)
		{
			this.SetTime();
		}
	}

	/// <summary>
	/// Releases every serialized and cached reference through Common.Util.Del when the slot is
	/// destroyed.
	/// </summary>
	private void OnDestroy()
	{
		Common.Util.Del<UISprite>(ref this.m_sprFrameDeco);
		Common.Util.Del<UILabel>(ref this.m_lblTitle);
		Common.Util.Del<UILabel>(ref this.m_lblDesc);
		Common.Util.Del<UIButton>(ref this.m_cStartBtn);
		Common.Util.Del<GameObject>(ref this.m_gObjStartBtnCover);
		Common.Util.Del<UILabel>(ref this.m_lblImmediateCompleteCost);
		Common.Util.Del<GameObject>(ref this.m_gObjImmediateCompletedBtn);
		Common.Util.Del<GameObject>(ref this.m_gObjStop);
		Common.Util.Del<GameObject>(ref this.m_gObjRewardBtn);
		Common.Util.Del<GameObject>(ref this.m_gObjProgress);
		Common.Util.Del<UISprite>(ref this.m_sprGauge);
		Common.Util.Del<GameObject>(ref this.m_gObjLock);
		Common.Util.Del<UILabel>(ref this.m_lblLock);
		Common.Util.Del<UILabel>(ref this.m_lblHeroInfo);
		Common.Util.Del<UISprite>(ref this.m_sprObjBg);
		Common.Util.Del<UIHeroHouse>(ref this.m_cUIHeroHouse);
		Common.Util.Del<UILabel>(ref this.m_lblRemainsTime);
		Common.Util.Del<InvenHeroInfo>(ref this.m_cHeroInfo);
		Common.Util.Del<HeroHouseData>(ref this.m_cHeroHouseData);
		Common.Util.Del<HeroHouseObjectData>(ref this.m_cHeroHouseObjData);
		Common.Util.Del<UIHeroHouseCharacter>(ref this.m_cCharacter);
	}
}
