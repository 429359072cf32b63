/*
 * Shows one arena opponent candidate from an ArenaMatchingInfo: nickname, level, score, a
 * representative portrait and a battle power summed over the opponent's heroes. SetData loads the
 * opponent's characters and items into the shared other-hero managers, sums each hero's battle
 * power from that list, and writes the total back into the matching info. Clicks report this
 * slot's index to the parent UIArenaBattleReady. OnItemSelect shows the selector and passes the
 * matching info up. Other methods open the team-manage view or the other-hero info view for this
 * match.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaOtherHeroSlot : MonoBehaviour
{
	// From Prefab Setting

	public UILabel m_lbCharLv;
	public UILabel m_lbUserName;
	public UILabel m_lbItemScore;
	public UILabel m_lbBattleScore;

	public UISprite m_sprCharIcon;
	public UISprite m_sprCharElement;

	private ArenaMatchingInfo m_MatchingInfo;
	public GameObject m_gObjSelector;
	private int m_nIdx;

	UIArenaBattleReady parent;

	public void Init()
	{
		gameObject.SetActive(true);
		m_MatchingInfo = null;
		
		m_lbCharLv.text = string.Empty;
		m_lbUserName.text = string.Empty;
		m_lbItemScore.text = string.Empty;
		m_sprCharElement.spriteName = string.Empty;
	}

	public void SetData(UIArenaBattleReady _parent, ArenaMatchingInfo _MatchingInfo, int _nSlotIdx)
	{
		// Init reactivates the object and clears old text before the null check below, so a reused
		// slot given no match ends hidden with no stale labels.
		Init();

		parent = _parent;
		m_nIdx = _nSlotIdx;

		if(_MatchingInfo == null)
		{
			gameObject.SetActive(false);
			return;
		}

		m_MatchingInfo = _MatchingInfo;

		m_lbUserName.text = _MatchingInfo.m_cAccount.nickName;

        // A representChar of 0 is replaced by 1 inside the match's account data, so the later
        // HeroManager lookup never uses 0.
        if (m_MatchingInfo.m_cAccount.representChar == 0)
        {
            m_MatchingInfo.m_cAccount.representChar = 1;
        }

		// These calls fill the shared other-hero managers, and the battle-power loop reads from
		// that same manager, so they must run first. With heroes of power 1000, 1200 and 800, the
		// total is 3000. Null entries are skipped.
		BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().setCharacterList_FromServer(ref m_MatchingInfo.m_cCharList, _MatchingInfo.m_cAccount.nickName, false);
		BaseListManager<OtherHeroItemManager,InvenItemInfo, long>.getInstance().setItemList_FromServer(ref m_MatchingInfo.m_cItemList, false);

		int nCalBattlePower = 0;
		Dictionary<long, InvenHeroInfo> heroList = BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().getList();
		if(heroList != null)
		{
			foreach (KeyValuePair<long, InvenHeroInfo> heroInfo in heroList)
			{
				if(heroInfo.Value == null)
					continue;

				nCalBattlePower += heroInfo.Value.GetBattlePower(false);
			}
		}

        // Stored back into the matching info, so anything holding the same ArenaMatchingInfo sees
        // the computed total.
        m_MatchingInfo.m_nBattlePower = nCalBattlePower;
		m_lbItemScore.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ARENA_42"), nCalBattlePower);

		// A representAvatar of 0 or less means the portrait comes from the hero table, taken from
		// a clone flagged as another player's hero. A positive value is first tried as a costume
		// id, whose ITEM_UID names the item. If it is not a costume id, it is used as an item id
		// directly.
		if(_MatchingInfo.m_cAccount.representAvatar <= 0)
		{
            if (_MatchingInfo.m_cAccount.representChar == 0)
            {
                _MatchingInfo.m_cAccount.representChar = 1;
            }
			HeroInfo clHero = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(m_MatchingInfo.m_cAccount.representChar).Clone() as HeroInfo;
			clHero.m_bIsAnotherHero = true;

			Common.Util.SetAtlasImg(ref m_sprCharIcon, clHero.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), clHero.getResPath(ObjectStats.IDX_RES_ICON));
		}
		else
		{

			ItemBase itemInfo = null;
			CostumeDataInfo costumeInfo = ManagerBase<CostumeDataManager>.getInstance().getItem<CostumeDataInfo>(_MatchingInfo.m_cAccount.representAvatar);
			if(costumeInfo != null)
			{
				itemInfo = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(costumeInfo.ITEM_UID);
			}
			else
				itemInfo =  ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_MatchingInfo.m_cAccount.representAvatar);

			Common.Util.SetAtlasImg(ref m_sprCharIcon, itemInfo.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), itemInfo.getResPath(ObjectStats.IDX_RES_ICON));
		}

		m_lbCharLv.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("lv_num"), m_MatchingInfo.m_cAccount.level);
		m_lbBattleScore.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ARENA_42"), _MatchingInfo.nScore);
		// The element badge is hidden for opponent slots, so no attribute lookup happens here.
		m_sprCharElement.enabled = false;
	}

	private void Challenge()
	{
		if(m_MatchingInfo == null)return;

		// 팀정리 창을 띄운다.
		OpenTeamManage();
	}

	private void OpenTeamManage(params object[] _argList)
	{
		// Reloads this match's heroes and items, because the managers are shared and each slot's
		// SetData overwrites them. It then registers the match with the manager before the team
		// view opens.
		BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().setCharacterList_FromServer(ref m_MatchingInfo.m_cCharList, m_MatchingInfo.m_cAccount.nickName, false);
		BaseListManager<OtherHeroItemManager,InvenItemInfo, long>.getInstance().setItemList_FromServer(ref m_MatchingInfo.m_cItemList, false);
		BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().SetMatchingInfo(m_MatchingInfo);

		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_TEAM_MANAGE);
	}

	private void SetAttribute(InvenHeroInfo _cInvenHeroInfo, ref UISprite _spr)
	{
		// Returns early and leaves the sprite unchanged if the hero, its equipped avatar record or
		// that record's avatar item is missing.
		if(_cInvenHeroInfo == null)	return;

		InvenItemInfo cInvenItemInfo = _cInvenHeroInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
		
		if(cInvenItemInfo == null)	return;

		ItemBase cItemBase = cInvenItemInfo.getItemInfo(ITEMTYPE.eBASE.AVATAR);

		if(cItemBase == null)	return;

		_spr.spriteName = UI_Manager.Instance.GetAttributeImageName(cItemBase.m_eAttr); 
	}

	public void OnItemSelect()
	{
		// The selector is shown even without a parent or match. Only the hand-off to the parent
		// depends on both.
		m_gObjSelector.SetActive(true);

		if(parent == null)	return;

		if(m_MatchingInfo == null)	return;

		parent.SetOtherHero(m_MatchingInfo);
	}

	public void OffItemSelect()
	{
		m_gObjSelector.SetActive(false);
	}

	void OnClick()
	{
		// Slots without a match ignore clicks. The parent receives the index given to SetData, not
		// the match itself.
		if(m_MatchingInfo == null)	return;

		AudioSource source = sAudioManager.getInstance().EffectSoundPlay( "sound_system_reset");

		parent.OnHeroSlotSelect(m_nIdx);
	}

	public void DetailInfo()
	{
		if(m_MatchingInfo == null)	return;

		// The view is opened before GetUI_Script is called, so the script can be found. The popup
		// is then filled with the nickname and this match's arena info and score.
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_ANOTHER_HEROINFO);
		UIAnotherHeroInfo cAnotherForPop = UI_Manager.Instance.GetUI_Script<UIAnotherHeroInfo>(eUI_InstanceType.EUI_ANOTHER_HEROINFO);
		if(cAnotherForPop != null)
		{
			cAnotherForPop.m_strNickName = m_MatchingInfo.m_cAccount.nickName;
			cAnotherForPop.m_cHeroInfoPop.SetArenaInfo(m_MatchingInfo.m_ArenaInfo, m_MatchingInfo.nScore);
			cAnotherForPop.CloseAllWindow();
            cAnotherForPop.IsGuildOtherUserInfo = false;
		}
	}

	private void OpenAnotherHeroInfo(params object[] _argList)
	{
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_ANOTHER_HEROINFO);
		UIAnotherHeroInfo cAnotherForPop = UI_Manager.Instance.GetUI_Script<UIAnotherHeroInfo>(eUI_InstanceType.EUI_ANOTHER_HEROINFO);
		if(cAnotherForPop != null)
		{
			cAnotherForPop.m_strNickName = m_MatchingInfo.m_cAccount.nickName;
			cAnotherForPop.CloseAllWindow();
            cAnotherForPop.IsGuildOtherUserInfo = false;
			cAnotherForPop.m_cHeroInfoPop.SetArenaInfo(m_MatchingInfo.m_ArenaInfo, m_MatchingInfo.nScore);
		}
	}

	public void OnDestroy()
	{
		Common.Util.Del<UILabel>(ref m_lbCharLv);
		Common.Util.Del<UILabel>(ref m_lbUserName);
		Common.Util.Del<UILabel>(ref m_lbItemScore);
		Common.Util.Del<UILabel>(ref m_lbBattleScore);
		Common.Util.Del<UISprite>(ref m_sprCharIcon);
		Common.Util.Del<UISprite>(ref m_sprCharElement);
		// Also drops the reference to the matching info, along with the widgets.
		Common.Util.Del<ArenaMatchingInfo>(ref m_MatchingInfo);
	}

}
