/*
 * Shows another player's heroes inside a pop-up window. Awake tags the window type and builds the
 * character tab list. Open initializes that list, loads the selected hero into the info pop-up and
 * parts view, and sets the top-bar title from m_strNickName, so the nickname must be set before
 * Open. Clicking a tab calls ClickCharEvent to refresh both views. The equipment pop-up is loaded
 * from an asset bundle only on first use. Close clears the another-hero flag on every hero in the
 * inventory list and resets the nickname.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAnotherHeroInfo : UIBaseInstance
{
	public GameObject m_gObjCharTabListDM;
	[HideInInspector]
	public UICharacterTabList m_cCharTabList;
	public  UIHeroInfoPop			m_cHeroInfoPop;
	/// <summary>
	/// Stays null until the first ShowItemInfo call loads it.
	/// </summary>
	private UIEquipmentInfoPop		m_cEquipmentInfoPop;
	public	UIPartsView				m_cPartsView;
	public GameObject m_gObjHeroEquipItem_Root;
	public GameObject m_gObjHeroInfo_Root;
	public GameObject m_gObjInGameOpenUI;
	private bool m_bIsGuildOtherUserInfo = false;

	/// <summary>
	/// Stored for other code through SelectItemSeq; nothing in this class reads it.
	/// </summary>
	private int m_nSelectItemSequence = -1;
	public int SelectItemSeq
	{
		get { return m_nSelectItemSequence; }
		set { m_nSelectItemSequence = value; }
	}
	public bool IsGuildOtherUserInfo
	{
		get { return m_bIsGuildOtherUserInfo; }
		set { m_bIsGuildOtherUserInfo = value; }
	}


	[HideInInspector]
	public string		m_strNickName;
	public UILabel		m_lblArenaUserName;

	public override void ConvertLocalValues()
    {
		
	}

	public override void Awake()
	{
		// Set before base.Awake so the base class sees the right window type.
		m_eUI_InstanceType = eUI_InstanceType.EUI_ANOTHER_HEROINFO;

		base.Awake(); 

		AttachCharTabList();
	}

	public override void Start()
	{
		ConvertLocalValues();
		base.Start();
	}

	/// <summary>
	/// Runs Init on the attach dummy first, because GetComponentInChildren only finds the tab list
	/// once it exists under the dummy. If m_gObjCharTabListDM is null, m_cCharTabList stays null
	/// and Open fails when it uses the list.
	/// </summary>
	private void AttachCharTabList()
	{
		if(m_gObjCharTabListDM != null)
		{
			UICharacterTabAttachDummy uiTabListAttach = m_gObjCharTabListDM.GetComponent<UICharacterTabAttachDummy>();
			if(uiTabListAttach != null)
			{
				uiTabListAttach.Init();
			}

			m_cCharTabList = m_gObjCharTabListDM.GetComponentInChildren<UICharacterTabList>();
		}
	}

	/// <summary>
	/// Loads the popup under the equipment root, places it at a fixed offset to the left and moves
	/// it to the UI_Camera layer, so the UI camera renders it.
	/// </summary>
	private void AttachEquipmentInfoPop()
	{
		GameObject gObj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, m_gObjHeroEquipItem_Root, "UI_Item", "UI_EquipmentInfoPop");
		gObj.transform.localPosition = new Vector3(-760f, 0f, -20f);

		m_cEquipmentInfoPop = gObj.GetComponent<UIEquipmentInfoPop>();
		m_cEquipmentInfoPop.ePopType = UIEquipmentInfoPop.eItemInfoPopType.IIPT_EQUIP_ITEM;
		Common.Util.setLayerRecursively(m_cEquipmentInfoPop.gameObject, LayerMask.NameToLayer("UI_Camera"), true);
	}
	
	public override void Open()
	{
		base.Open();
		transform.localPosition = new Vector3(0f, -70f, 0f);

		ShowHeroInfo(true);
		m_cCharTabList.InitCharacterTab(false, m_bIsGuildOtherUserInfo);		
		// Shows the hero the tab list has selected, so the pop-up and parts view match the list
		// when the window opens.
		ClickCharEvent(m_cCharTabList.GetSelectCharUID());
		// The title is only changed when a nickname was given; the title reads the nickname
		// followed by the STR_ANOTHER text.
		if(string.IsNullOrEmpty(m_strNickName) == false)
		{
			UI_Manager.Instance.cTopBar.SetUI_TitleName(string.Format("{0} {1}", m_strNickName, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_ANOTHER")));
			UI_Manager.Instance.cTopBar.SetTitleMark( UITopBar.eTopBarTitleType.TTT_HERO );
			UI_Manager.Instance.cTopBar.SetArialFont(true);
		}
	}

	public void SetInGameOpen()
	{
		m_gObjInGameOpenUI.SetActive(true);
		m_lblArenaUserName.text = string.Format("{0} {1}", m_strNickName, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_ANOTHER"));
	}

	public void OnInGameClose()
	{
		// Close also resets m_strNickName, so the result UI comes back after the window state is
		// cleared.
		Close();
		InGameLoader.m_cInGameMain.m_cResultUI.gameObject.SetActive(true);
	}

	public override void Close()
	{
		base.Close();

		Dictionary<long, InvenHeroInfo> _hash = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getList();

		// Resets m_bIsAnotherHero on each inventory hero, so the flag no longer holds once this
		// window is gone.
		foreach (var item in _hash)
		{
            HeroInfo _heroInfo = item.Value.getHeroInfo();
            _heroInfo.m_bIsAnotherHero = false;
		}

		m_strNickName = string.Empty;
	}

	public override void OpenPreUI()
	{
		UI_Manager.Instance.SerPrev();
		m_strNickName = string.Empty;
	}

	public void ShowHeroInfo(bool _bShow = true)
	{
		this.m_cHeroInfoPop.gameObject.SetActive(_bShow);
	}

	// 다른 유저의 히어로 정보 리프레쉬
	public void ClickCharEvent(int _nUID)
	{
		this.m_cHeroInfoPop.SetHeroInfo(_nUID);
		this.m_cPartsView.SetInfo(_nUID, false, true);
	}

	public void ShowItemInfo(long _lItemSeq, bool _bShow)
	{
		if(m_cEquipmentInfoPop == null)
		{
			AttachEquipmentInfoPop();
		}

		m_cEquipmentInfoPop.gameObject.SetActive(_bShow);
		// Item data is set after the pop-up is activated.
		m_cEquipmentInfoPop.SetAnotherHeroItemInfo(_lItemSeq);
        m_cEquipmentInfoPop.m_cEquipmentSmall_Info.InitCompare();

		// The character model and slot effects are hidden while the item pop-up is shown, and
		// shown again when it is hidden.
		m_cPartsView.ActiveCharacter( _bShow == false);
		m_cPartsView.ActivePartsSlotEffect( _bShow == false);

	}

	public void CloseAllWindow()
	{
		if (m_cEquipmentInfoPop != null)
			m_cEquipmentInfoPop.gameObject.SetActive(false);

		if (m_cPartsView != null)
		{
			m_cPartsView.ActiveCharacter(false);
			m_cPartsView.ActivePartsSlotEffect(false);
		}
	}

	public override void OnDestroy()
	{
		Common.Util.Del<GameObject>(ref m_gObjCharTabListDM);
		Common.Util.Del<UICharacterTabList>(ref m_cCharTabList);
		Common.Util.Del<UIHeroInfoPop>(ref m_cHeroInfoPop);
		Common.Util.Del<UIEquipmentInfoPop>(ref m_cEquipmentInfoPop);
		Common.Util.Del<UIPartsView>(ref m_cPartsView);
		Common.Util.Del<GameObject>(ref m_gObjHeroEquipItem_Root);
		Common.Util.Del<GameObject>(ref m_gObjHeroInfo_Root);
	}
}
