/*
 * Fills one row of the star-gain achievement list for a chapter and difficulty, and handles
 * claiming its reward. SetSlotInfo stores the current achievement in m_cAchieve, and OnClickReward
 * later reads it, so SetSlotInfo must run first and find data. The row shows either the star
 * counts or a max icon, a progress bar, one of three button states and the reward's name and icon.
 * A claim first checks for inventory room: with no room it opens a popup offering inventory
 * navigation, and with room it passes the achievement UID to the owning popup.
 */
using UnityEngine;

public class UIStarGainAchievementPopupSlot : MonoBehaviour
{
	public UILabel m_lblStarCount = null;
	
	public UILabel m_lblStarMaxCount = null;
	
	public UILabel m_lblRewardItem = null;
	
	public UISprite m_sprStar = null;	

	public UISprite m_sprRewardItem = null;
	
	public GameObject m_objMaxIcon = null;
	
	public GameObject m_objStarEffect = null;
	
	public GameObject m_objDisableBtn = null;
	
	public GameObject m_objEnableBtn = null;
	
	public GameObject m_objCompleteBtn = null;
	
	public UIProgressBar m_cProgressBar = null;
	
	/// <summary>
	/// Set by SetSlotInfo. If no current achievement is found it stays null, and SetSlotInfo
	/// returns before changing any widget.
	/// </summary>
	private AchievementData m_cAchieve = null;
	
	/// <summary>
	/// Owning popup. OnClickReward hands the claim to its ReceiveReward.
	/// </summary>
	public UIPopup_StarGainAchievement m_cStarGainPopup = null;
	
	public void SetSlotInfo(int _nChapter, COMMONTYPE.eDifficultyOfStage _eDifficulty)
	{
		eAchieveKeyType eScenarioType;
		// NORMAL maps to the yellow star key. Every other difficulty maps to the rainbow key.
		if(_eDifficulty == COMMONTYPE.eDifficultyOfStage.NORMAL)
			eScenarioType = eAchieveKeyType.YELLOW_STAR_COUNT;
		else
			eScenarioType = eAchieveKeyType.RAINBOW_STAR_COUNT;

		m_cAchieve = AchievementManager.getInstance().getCurAchievementData(eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT,eScenarioType,_nChapter);		
		if(m_cAchieve == null)
			return;
		
		// The difficulty is passed as its int value.
		int nStarCount = UserInfo.getInstance().getChapterStarCount(_nChapter,(int)_eDifficulty);
		
		bool bMaxStarCount = AchievementManager.getInstance().bIsMaxStarGain(eScenarioType,_nChapter,nStarCount);
		// When the maximum is reached, the max icon replaces both count labels, so their text is
		// left untouched.
		m_objMaxIcon.SetActive(bMaxStarCount);		
		m_lblStarCount.gameObject.SetActive(!bMaxStarCount);		
		m_lblStarMaxCount.gameObject.SetActive(!bMaxStarCount);		
		if(!bMaxStarCount)
		{
			m_lblStarCount.text = nStarCount.ToString();
			// Formats the achievement's condition count into a localized template.
			m_lblStarMaxCount.text = string.Format(FDStrings.Get(Network.GameServerTable.Default.GetMustOutputMessage(2010000210)),m_cAchieve.m_nConditionCount);
		}
		
		// For example, 12 stars against a condition of 30 gives 0.4.
		float fProgess = (float)nStarCount/(float)m_cAchieve.m_nConditionCount;
		m_cProgressBar.value = fProgess;
		m_sprStar.spriteName = (_eDifficulty == COMMONTYPE.eDifficultyOfStage.NORMAL ? "Normal_ChapterStar" : "Hard_ChapterStar");
		
		// Routes the enable button's events to this slot's GameObject.
		m_objEnableBtn.GetComponent<UIOneButtonInstance>().m_gObjEventTarget = this.gameObject;
		
		// A completed achievement shows only the complete button, whatever the star count.
		if (m_cAchieve.m_bIsCompleted == true) 
		{
			m_objDisableBtn.SetActive(false);
			m_objEnableBtn.SetActive(false);
			m_objCompleteBtn.SetActive(true);
			m_objStarEffect.SetActive(false);
		}
		else
		{
			// The enable button and star effect appear exactly when the maximum is reached. The
			// disable button appears otherwise.
			m_objDisableBtn.SetActive(!bMaxStarCount);
			m_objEnableBtn.SetActive(bMaxStarCount);
			m_objCompleteBtn.SetActive(false);
			m_objStarEffect.SetActive(bMaxStarCount);
		}
		
		// If no gacha info matches the reward code, the label and icon keep their previous
		// content.
		GachaInfo itemInfo = GachaInfoManager.getInstance().GetGachaInfo_byUID(m_cAchieve.m_nRewardCode);	
		
		if(itemInfo != null)
		{												
			m_lblRewardItem.text = itemInfo.m_strName;
			Common.Util.SetAtlasImg(ref m_sprRewardItem, itemInfo.m_strAtlasPath, itemInfo.m_strIconName);
		}
	}

	private void OnClickReward(GameObject _gObjsender)
	{		
		{			
			// The reward is looked up again to learn which inventory type it lands in.
			GachaInfo itemInfo = GachaInfoManager.getInstance().GetGachaInfo_byUID(m_cAchieve.m_nRewardCode);
			
			if(itemInfo == null)
				return;
			
			// Checks for room for one item in that inventory type.
			if(InvenItemManager.getInstance().IsFull_Inventory(itemInfo.m_eInvenType, 1) == true)
			{				
				BaseDelegate.delegateFunc middleBtnFunc = null;
				BaseDelegate.delegateFunc rightBtnFunc = null;
				
				//인벤이 꽉 찾을때 처리
				if(UserInfo.getInstance().IsPossibleExpandBag(itemInfo.m_eInvenType))
				{
					UIPopup_Default popup = UI_Manager.Instance.GetOpenDefaultPopup(
					UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, FDStrings.Get(Network.GameServerTable.Default.GetMustOutputMessage(2010000600)), true,
					FDStrings.Get(Network.GameServerTable.Default.GetMustOutputMessage(2010000091)), true,true,true,Network.GameServerTable.Default.GetMustOutputMessage(2010000339),true);
				
					// Item rewards open the bag and all other types open the skill/armor
					// inventory. The right button jumps to the last page of the same inventory.
					if((int)itemInfo.m_eInvenType == (int)UIInventoryItemList.eItemListType.ILT_ITEM)
					{
						middleBtnFunc = new BaseDelegate.delegateFunc(popup.OpenInvenBag);
						rightBtnFunc = new BaseDelegate.delegateFunc(popup.OpenInvenBagToLastPage);
					}
					else
					{
						middleBtnFunc = new BaseDelegate.delegateFunc(popup.OpenInvenSkillArmor);
						rightBtnFunc = new BaseDelegate.delegateFunc(popup.OpenInvenSkillArmorTohLastPage);
					}

					popup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN,
									  new BaseDelegate.delegateFunc(popup.Cancel),
									  middleBtnFunc,
									  rightBtnFunc,
									  null);

					popup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN,
									 FDStrings.Get(Network.GameServerTable.Default.GetMustOutputMessage(2010000071)),
									 FDStrings.Get(Network.GameServerTable.Default.GetMustOutputMessage(2010000596)),
									 FDStrings.Get(Network.GameServerTable.Default.GetMustOutputMessage(2010000597)),
									 FDStrings.Get(Network.GameServerTable.Default.GetMustOutputMessage(2010000064)));
				}
				else
				{
					// When the bag cannot be expanded, a two-button popup is used instead, with no
					// last-page option.
					UIPopup_Default popup = UI_Manager.Instance.GetOpenDefaultPopup(
					UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, FDStrings.Get(Network.GameServerTable.Default.GetMustOutputMessage(2010000600)), true,
					FDStrings.Get(Network.GameServerTable.Default.GetMustOutputMessage(2010000091)), true,true,true,Network.GameServerTable.Default.GetMustOutputMessage(2010000339),true);									
				
					if((int)itemInfo.m_eInvenType == (int)UIInventoryItemList.eItemListType.ILT_ITEM)				
						middleBtnFunc = new BaseDelegate.delegateFunc(popup.OpenInvenBag);				
					else
						middleBtnFunc = new BaseDelegate.delegateFunc(popup.OpenInvenSkillArmor);
										
					popup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN,
									  new BaseDelegate.delegateFunc(popup.Cancel),
									  middleBtnFunc,									  
									  null,
									  null);
					
					popup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN,
									 FDStrings.Get(Network.GameServerTable.Default.GetMustOutputMessage(2010000071)),
									 FDStrings.Get(Network.GameServerTable.Default.GetMustOutputMessage(2010000596)),
									 null,
									 FDStrings.Get(Network.GameServerTable.Default.GetMustOutputMessage(2010000064)));
				}
								
				// With a full inventory the reward is not claimed.
				return;	
			}
										
			// Reached only when the inventory has room.
			m_cStarGainPopup.ReceiveReward(m_cAchieve.m_nUID);
		}
	}
		
	private void OpenInven(params object[] _arglist)
	{		
		// If either the local popup or its default popup is missing, the method ends without doing
		// anything.
		UIPopup_Local localPopup = UI_Manager.Instance.GetUI_Script<UIPopup_Local>(eUI_InstanceType.EUI_POPUP_LOCAL);
		
		if(localPopup == null)
			return;
		
		UIPopup_Default popup = localPopup.GetPopup(UIPopup_Common.ePopupType.PT_DEFAULT) as UIPopup_Default;
		
		if(popup == null)
			return;
		
		// Always opens the soul armor tab.
		popup.OpenInven(UIHeroManage.eHeroManageTabState.EHMTS_SOUL_ARMOR);
	}
	
	public void OnDestroy()
	{
		// Each reference, including the achievement data and the owning popup, is passed by ref to
		// Common.Util.Del.
		Common.Util.Del<UILabel>(ref m_lblStarCount);
		Common.Util.Del<UILabel>(ref m_lblStarMaxCount);
		Common.Util.Del<UILabel>(ref m_lblRewardItem);
		Common.Util.Del<UISprite>(ref m_sprStar);
		Common.Util.Del<UISprite>(ref m_sprRewardItem);
		Common.Util.Del<GameObject>(ref m_objMaxIcon);
		Common.Util.Del<GameObject>(ref m_objStarEffect);
		Common.Util.Del<GameObject>(ref m_objDisableBtn);
		Common.Util.Del<GameObject>(ref m_objEnableBtn);
		Common.Util.Del<GameObject>(ref m_objCompleteBtn);
		Common.Util.Del<UIProgressBar>(ref m_cProgressBar);
		Common.Util.Del<AchievementData>(ref m_cAchieve);
		Common.Util.Del<UIPopup_StarGainAchievement>(ref m_cStarGainPopup);
	}
}
