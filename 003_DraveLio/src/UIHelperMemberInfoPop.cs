/*
 * Builds and runs a popup for picking one helper hero: two fixed NPC helpers built from intro
 * table data, plus guild members shown in a wrapping scroll list. SetDataByGuildMember is the
 * entry point. It builds the NPC entries, turns each guild member into a HelperMemberUIInfo, sorts
 * them, and hands them to SetContentsHelperMemberInfoList. That method clones the slot objects,
 * wires UpdateItem into the wrap content, and runs the auto pick. m_cSelectedMemberInfo is the
 * shared selection state. The auto pick, clicks on slots and the rebuild steps all read and
 * replace it, and every change is pushed to OtherHeroManager and to the team management UI.
 */
using Common;
using static Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

//==================================================
// UIHelperMemberInfoPop
//==================================================
public class UIHelperMemberInfoPop : MonoBehaviour
{
   private static int SLOT_COUNT;
   private static string NPC_NAME_KEY_STRING_0;
   private static string NPC_NAME_KEY_STRING_1;

   public List<UIHelperMemberSlot> m_cHelperMemberSlotList;
   public UIScrollView m_cScrollView;
   public UIWrapContent m_cWrapContent;
   /// <summary>
   /// Guards Init so the slot clones are made once per instance, even though each content refresh
   /// calls Init again.
   /// </summary>
   private bool m_bIsMakeDefaultSlots = false;
   /// <summary>
   /// Sorted helper data that the wrap content pages through; the real index of a slot picks the
   /// entry from this list.
   /// </summary>
   public List<HelperMemberUIInfo> m_cHelperMemberList;

   //==================================================
   // Public - bool
   //==================================================
   public bool m_bAutoSetting = true;
   /// <summary>
   /// Shown in place of the scroll view when there are no guild members.
   /// </summary>
   public GameObject m_objExplainText;
   public UISprite m_sprAutoButton;

   /// <summary>
   /// PlayerPrefs key under which OnAuto stores the auto-select choice as 1 or 0.
   /// </summary>
   public static string AUTO_HELPER_SELECT = "AUTO_HELPER_SELECT";

   /// <summary>
   /// Element that Sort_Compare ranks first; UNKNOWN switches the tie-break to "any element before
   /// element 0".
   /// </summary>
   public eELEMENTTYPE m_eTargetElement;

   [HideInInspector]
   public HelperMemberUIInfo m_cSelectedMemberInfo = null;

   //==================================================
   // Class - NPC
   //==================================================
   public List<HelperMemberUIInfo> m_cNPCMemberList = null;
   /// <summary>
   /// Two scene slots for the NPC helpers; MakeHelperNPC fills index 0 and 1, so it needs at least
   /// two entries.
   /// </summary>
   public List<UIHelperMemberSlot> m_cNPCMemberSlotList = null;

   public bool m_bSetByServer = false;

   private bool m_bFirst;

   //==================================================
   // Instance - Init
   //==================================================
   public void Init()
   {
      // Slot 0 is the template; it gets five clones named "01" to "05", so the list ends with six
      // entries. If the list is null, the method returns without setting the flag, and a later
      // call tries again.
      if (!m_bIsMakeDefaultSlots)
      {
         if (m_cHelperMemberSlotList == null)
            return;

         GameObject objTemp = null;
         UIHelperMemberSlot script = null;

         for (int i = 0; i < 5; ++i)
         {
            objTemp = NGUITools.AddChild(m_cWrapContent.gameObject, m_cHelperMemberSlotList[0].gameObject);
            objTemp.name = string.Format("{0:00}", i + 1);
            script = objTemp.GetComponent<UIHelperMemberSlot>();
            m_cHelperMemberSlotList.Add(script);
         }

         m_bIsMakeDefaultSlots = true;
      }
   }

   void MakeHelperNPC()
   {
      // Stops a second build once both NPCs exist, so repeat calls keep the same helper objects
      // and their selection flags.
      if (m_cNPCMemberList != null && m_cNPCMemberList.Count == 2)
         return;

      GlobalVariables.g_bOtherStringInven = false;
      m_cNPCMemberList = new List<HelperMemberUIInfo>();

      // Both NPCs come from intro row 1, using hero elements at index 0 and 3, so that row needs
      // at least four elements.
      IntroData intro = ManagerBase<IntroTableManager>.getInstance().getItem<IntroData>(1, null);
      List<IntroData.HeroElement> cHeroElements = intro.GetHeroElements();
      int n = 0;
      int n1 = 0;

      InvenHeroInfo info = null;
      Character charTemp = null;

      n = 0;
      info = new InvenHeroInfo();
      charTemp = new Character();
      charTemp.code = (int)cHeroElements[n].m_eClass;
      charTemp.level = cHeroElements[n].m_nHeroLevel;

      info.SetCharacter(charTemp);

      // The result is not read further here. The call comes before the hero is registered and the
      // dummy gear is equipped.
      HeroInfo cHeroInfo = info.getHeroInfo(charTemp.code, true);

      // Registering by class code before equipping means the manager holds the same info object
      // that then gets the dummy avatar and sword.
      OtherHeroManager.getInstance().setValue(charTemp.code, info);


      info.setEquipDummyItem(EQUIPMENTTYPE.eEQUIP.AVATAR, cHeroElements[n].m_nSkillAvatarUID, true);
      info.setEquipDummyItem(EQUIPMENTTYPE.eEQUIP.EPIC_SWORD, cHeroElements[n].m_nWeaponUID, true);

      string sName = StringsManager.getInstance().getStrings("NPC_NAME_KEY_STRING_0");

      // Power is read after both dummy items are equipped, so it includes them.
      n1 = info.GetBattlePowerDummyItem();

      HelperMemberUIInfo helper = new HelperMemberUIInfo();
      helper.SetInfo(cHeroElements[n]);
      helper.m_strNickName = sName;
      helper.m_nPower = n1;

      Support member = null;
      // The support lookup may fail and leave member null; SetInfo is still called with whatever
      // the lookup returned.
      bool bresult = CommunityInstance.m_dicSupportMemberList.TryGetValue(helper.m_lUserSeq, out member);

      helper.SetInfo(member);

      // Carries a selection across rebuilds by matching the user sequence, replacing the stale
      // object with this new one.
      if (m_cSelectedMemberInfo != null && m_cSelectedMemberInfo.m_lUserSeq == helper.m_lUserSeq)
      {
         helper.m_bSelected = true;
         m_cSelectedMemberInfo = helper;
      }

      m_cNPCMemberSlotList[0].SetSlot(helper);
      m_cNPCMemberList.Add(helper);

      OtherHeroManager.getInstance().SetPlayNPCHero(helper.m_strNickName, info);

      // Second NPC: the same steps as above, using hero element 3 and name key 1.
      n = 3;
      info = new InvenHeroInfo();
      charTemp = new Character();
      charTemp.code = (int)cHeroElements[n].m_eClass;
      charTemp.level = cHeroElements[n].m_nHeroLevel;

      info.SetCharacter(charTemp);

      cHeroInfo = info.getHeroInfo(charTemp.code, true);

      OtherHeroManager.getInstance().setValue(charTemp.code, info);


      info.setEquipDummyItem(EQUIPMENTTYPE.eEQUIP.AVATAR, cHeroElements[n].m_nSkillAvatarUID, true);
      info.setEquipDummyItem(EQUIPMENTTYPE.eEQUIP.EPIC_SWORD, cHeroElements[n].m_nWeaponUID, true);

      sName = StringsManager.getInstance().getStrings("NPC_NAME_KEY_STRING_1");

      n1 = info.GetBattlePowerDummyItem();

      helper = new HelperMemberUIInfo();
      helper.SetInfo(cHeroElements[n]);
      helper.m_strNickName = sName;
      helper.m_nPower = n1;

      member = null;
      bresult = CommunityInstance.m_dicSupportMemberList.TryGetValue(helper.m_lUserSeq, out member);

      helper.SetInfo(member);

      if (m_cSelectedMemberInfo != null && m_cSelectedMemberInfo.m_lUserSeq == helper.m_lUserSeq)
      {
         helper.m_bSelected = true;
         m_cSelectedMemberInfo = helper;
      }

      m_cNPCMemberSlotList[1].SetSlot(helper);
      m_cNPCMemberList.Add(helper);

      OtherHeroManager.getInstance().SetPlayNPCHero(helper.m_strNickName, info);

      // Every NPC slot is activated, including any beyond the two filled here.
      for (int i = 0; i < m_cNPCMemberSlotList.Count; ++i)
      {
         m_cNPCMemberSlotList[i].gameObject.SetActive(true);
      }
   }

   void DefaultSetting()
   {
      InitListData();

      // UpdateItem must be set before SortAlphabetically, which repositions the children and can
      // trigger item refreshes.
      m_cWrapContent.onInitializeItem = UpdateItem;
      m_cWrapContent.SortAlphabetically(false);
      m_cScrollView.ResetPosition();

   }
   //==================================================
   // Instance - SetContentsHelperMemberInfoList
   //==================================================
   public void SetContentsHelperMemberInfoList(List<HelperMemberUIInfo> _cContentsHelperMemberList)
   {
      Init();

      m_cHelperMemberList = _cContentsHelperMemberList;
      // Items sit at zero or negative real indices; with 7 members the range is 0 down to -6.
      m_cWrapContent.minIndex = -(m_cHelperMemberList.Count - 1);

      DefaultSetting();

      CheckAutoPick();
   }

   void CheckAutoPick()
   {
      // Never overrides an existing selection, whether it came from the player or from an earlier
      // pick.
      if (m_cSelectedMemberInfo != null)
         return;
      if (m_bAutoSetting == true)
      {
         int i = -1;

         // The first NPC not on cooldown becomes the candidate, and i remembers its slot index.
         for (int n = 0; n < m_cNPCMemberSlotList.Count; ++n)
         {
            if (m_cNPCMemberSlotList[n].m_bTCoolTime != true)
            {
               m_cSelectedMemberInfo = m_cNPCMemberSlotList[n].m_cHelperMemberUIInfo;
               i = n;
               break;
            }
         }
         if (m_cHelperMemberList != null)
         {
            for (int n = 0; n < m_cHelperMemberList.Count; ++n)
            {
               // Only the first helper with no rest time left is compared. After sorting, that is
               // the highest power among entries sharing the lowest rest time.
               if (m_cHelperMemberList[n].m_lRestTime > 0)
                  continue;
               if (m_cSelectedMemberInfo != null)
               {
                  // An NPC wins only on strictly higher power. For example, NPC 1200 against
                  // helper 1500 picks the helper, and a tie also goes to the helper.
                  if (m_cSelectedMemberInfo.m_nPower > m_cHelperMemberList[n].m_nPower)
                  {
                     m_cNPCMemberSlotList[i].Selected(true);
                     break;
                  }
               }

               m_cSelectedMemberInfo = m_cHelperMemberList[n];
               // Clearing i stops the NPC slot from being highlighted below once a guild helper is
               // chosen.
               i = -1;

               for (int j = 0; j < m_cHelperMemberSlotList.Count; ++j)
               {
                  // The match is by reference, so the highlight only appears if the chosen entry
                  // is bound to one of the pooled slots right now.
                  if (m_cHelperMemberSlotList[j].m_cHelperMemberUIInfo == m_cSelectedMemberInfo)
                  {
                     m_cHelperMemberSlotList[j].Selected(true);
                     break;

                  }
               }
               break;
            }

            if (i != -1)
            {
               m_cNPCMemberSlotList[i].Selected(true);
            }
         }
         else
         {
            // Without a helper list, only an NPC can be picked; if none is off cooldown, nothing
            // is selected.
            if (i == -1)
            {
               return;
            }
            else
            {
               m_cNPCMemberSlotList[i].Selected(true);
            }

         }
         if (m_cSelectedMemberInfo == null)
            return;
         m_cSelectedMemberInfo.m_bSelected = true;

         // The pick is published to the hero manager and to the team management UI, the same as a
         // manual selection in SelectedHero.
         OtherHeroManager.getInstance().m_cHerlperInfo = m_cSelectedMemberInfo;

         UITeamManage uiTeamManage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
         uiTeamManage.SetHelperMember(m_cSelectedMemberInfo);
      }
   }

   public void SetDataByGuildMember()
   {
      // Auto mode is read from the global setting that OnAuto toggles and stores.
      m_bAutoSetting = GlobalVariables.HELPER_AUTO_SELECT;
      SetAutoButtonSprite();
      m_bSetByServer = true;


      // NPCs are built first so that CheckAutoPick can compare them with guild helpers, including
      // on the early-return path.
      MakeHelperNPC();
      Dictionary<long, GuildMember> mapGuildMembers = CommunityInstance.m_dicGuildMemberList;
      if(mapGuildMembers.Count == 0)
      {
         m_cScrollView.gameObject.SetActive(false);
         m_objExplainText.SetActive(true);
         CheckAutoPick();
         return;
      }

      m_cScrollView.gameObject.SetActive(true);
      m_objExplainText.SetActive(false);


      Dictionary<long, GuildMember>.Enumerator it = mapGuildMembers.GetEnumerator();
      List<HelperMemberUIInfo> cHelperList = new List<HelperMemberUIInfo>();

      while (it.MoveNext())
      {
         KeyValuePair<long, GuildMember> pair = it.Current;
         GuildMember info = pair.Value;
         // The local player is left out of their own helper list.
         if (info.userSeq == UserInfo.getInstance().userSequnce())
            continue;

         ItemScoreData member = null;
         // The score lookup may miss and pass null to SetInfo; the same applies to the support
         // lookup below.
         bool bresult = CommunityInstance.m_dicGuildMemberItemScoreList.TryGetValue(pair.Key, out member);

         HelperMemberUIInfo helper = new HelperMemberUIInfo();
         helper.SetInfo(info);
         helper.SetInfo(member);

         Support member1 = null;
         bool bresult1 = CommunityInstance.m_dicSupportMemberList.TryGetValue(info.userSeq, out member1);

         helper.SetInfo(member1);

         if (m_cSelectedMemberInfo != null && m_cSelectedMemberInfo.m_lUserSeq == helper.m_lUserSeq)
         {
            helper.m_bSelected = true;
            m_cSelectedMemberInfo = helper;
         }

         cHelperList.Add(helper);
      }

      // SortMember reorders the list it is given in place, so cHelperList is already sorted when
      // it is passed on.
      List<HelperMemberUIInfo> cSortedHelperList = SortMember(cHelperList);

      SetContentsHelperMemberInfoList(cHelperList);
   }

   /// <summary>
   /// Copies into a temporary list, sorts it with Sort_Compare, then refills the caller's list in
   /// that order, so the input object ends up sorted and is also returned.
   /// </summary>
   List<HelperMemberUIInfo> SortMember(List<HelperMemberUIInfo> _listHelper)
   {
      List<HelperMemberUIInfo> cTemp = new List<HelperMemberUIInfo>();
      for (int i = 0; i < _listHelper.Count; ++i)
      {
         cTemp.Add(_listHelper[i]);
      }

      cTemp.Sort(delegate (HelperMemberUIInfo first, HelperMemberUIInfo second) {
         return Sort_Compare(first, second);

      });
      _listHelper.Clear();

      for (int i = 0; i < cTemp.Count; ++i)
      {
         _listHelper.Add(cTemp[i]);
      }

      return _listHelper;
   }

   /// <summary>
   /// Order: smaller rest time first, then higher power, then element. For example, rest 0/power
   /// 900 comes before rest 0/power 800, and both come before rest 30/power 2000. Equal entries
   /// return 0, and List.Sort is not stable for them.
   /// </summary>
   int Sort_Compare(HelperMemberUIInfo _first, HelperMemberUIInfo _second)
   {
      if (_first.m_lRestTime > _second.m_lRestTime)
      {
         return 1;
      }
      else if (_first.m_lRestTime < _second.m_lRestTime)
      {
         return -1;
      }


      if(_first.m_nPower < _second.m_nPower)
      {
         return 1;
      }
      else if(_first.m_nPower > _second.m_nPower)
      {
         return -1;
      }
      
      // With a target element, matching entries go before non-matching ones. Without one, any
      // entry with a non-zero element goes before element 0.
      if(m_eTargetElement != eELEMENTTYPE.UNKNOWN)
      {
         if(_second.m_eElementType ==  m_eTargetElement && _first.m_eElementType != m_eTargetElement)
         {
            return 1;
         }
         if(_first.m_eElementType == m_eTargetElement && _second.m_eElementType != m_eTargetElement)
         {
            return -1;
         }
      }
      else
      {
         if ((int)_second.m_eElementType != 0 && (int)_first.m_eElementType == 0)
         {
            return 1;
         }
         if ((int)_first.m_eElementType != 0 && (int)_second.m_eElementType == 0)
         {
            return -1;
         }
      }

      return 0;
   }

   /// <summary>
   /// Counts the element types of the selected formation slots and sets the most common one as the
   /// sort target.
   /// </summary>
   void FindTargetElementType()
   {
      Dictionary<eELEMENTTYPE, int> dicElement = new Dictionary<eELEMENTTYPE, int>();

      UITeamManage uiTeam = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
      Dictionary<int, UIFormationHeroOptionSlot> mapSlots = uiTeam.m_cHeroOptions.GetAllSlots();

      Dictionary<int, UIFormationHeroOptionSlot>.Enumerator it = mapSlots.GetEnumerator();

      while(it.MoveNext())
      {
         UIFormationHeroOptionSlot slot = it.Current.Value;
         if (!slot.IS_SELECTED)
            continue;

         // n is overwritten by TryGetValue; the 1 only matters for the first sighting, through the
         // else branch.
         int n = 1;
         if(dicElement.TryGetValue(slot.m_eElementType, out n))
         {
            ++n;
            // Dictionary entries are replaced by Remove and Add to store the incremented count.
            dicElement.Remove(slot.m_eElementType);
            dicElement.Add(slot.m_eElementType, n);
         }
         else
         {
            dicElement.Add(slot.m_eElementType, n);
         }
      }

      Dictionary<eELEMENTTYPE, int>.Enumerator it2 = dicElement.GetEnumerator();

      int total = 0;
      while(it2.MoveNext())
      {
         // The strict comparison keeps the first element to reach the top count in enumeration
         // order. For example, fire 2 and water 1 gives fire.
         if(total < it2.Current.Value)
         {
            total = it2.Current.Value;
            m_eTargetElement = it2.Current.Key;
         }
      }

      // A count of 1 means no element is shared, so the target is cleared. With no selected slots
      // total stays 0 and the previous target is kept.
      if(total == 1)
      {
         m_eTargetElement = eELEMENTTYPE.UNKNOWN;
      }
   }

   void InitListData()
   {
      for (int i = 0; i < m_cHelperMemberSlotList.Count; ++i)
      {
         // The wrap index is the position in the slot list, so the list order must match the wrap
         // content's children.
         UpdateItem(m_cHelperMemberSlotList[i].gameObject, i, (this.RealIndex(m_cHelperMemberSlotList[i].transform)));
      }

   }

   int RealIndex(Transform item)
   {
      // Items are laid out down the y axis, so y = -2 × itemSize gives -2; UpdateItem then takes
      // the absolute value.
      return Mathf.RoundToInt(item.localPosition.y / m_cWrapContent.itemSize);
   }

   void UpdateItem(GameObject _go, int _nWrapIndex, int _nRealIndex)
   {
      _nRealIndex = Mathf.Abs(_nRealIndex);

      // Slots past the end of the data are hidden; 3 members and 6 slots leave three inactive.
      if (_nRealIndex < m_cHelperMemberList.Count)
      {
         _go.gameObject.SetActive(true);

         UIHelperMemberSlot script = m_cHelperMemberSlotList[_nWrapIndex].GetComponent<UIHelperMemberSlot>();

         script.SetSlot(m_cHelperMemberList[_nRealIndex]);
         return;
      }
      _go.gameObject.SetActive(false);
   }

   void OnAuto()
   {
      // Flips the global setting, then mirrors it locally and in PlayerPrefs so the choice lasts
      // beyond this popup.
      GlobalVariables.HELPER_AUTO_SELECT = !GlobalVariables.HELPER_AUTO_SELECT;
      m_bAutoSetting = GlobalVariables.HELPER_AUTO_SELECT;
      PlayerPrefs.SetInt(AUTO_HELPER_SELECT, GlobalVariables.HELPER_AUTO_SELECT ? 1 : 0);
      SetAutoButtonSprite();

      // A pick happens only if auto mode is now on and nothing is selected yet.
      CheckAutoPick();
   }

   private void OnEnable()
   {
      // The scroll position is reset only on the first enable; later openings keep their place
      // unless Refresh is called.
      if (!m_bFirst)
      {
         m_cScrollView.ResetPosition();
         m_bFirst = true;
      }
   }

   private void OnOK()
   {
      gameObject.SetActive(false);
   }

   private void OnClose()
   {
      gameObject.SetActive(false);
   }

   private void OnGotoGuild()
   {
      OnOK();

      UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_GUILD_MAIN, false);
   }

   //==================================================
   // Instance - SelectedHero
   //==================================================
   public void SelectedHero(GameObject gObj)
   {
      if (gObj == null)
         return;

      // The clicked object is a child of the slot, so the slot component is looked up on its
      // parent.
      UIHelperMemberSlot cHeroUI = Util.GetComponentInGameObject<UIHelperMemberSlot>(gObj.transform.parent.gameObject);

      if (cHeroUI == null)
         return;
      // Slots on cooldown ignore clicks entirely, so they can be neither selected nor deselected.
      if (cHeroUI.m_bTCoolTime == true)
      {
         return;
      }

      bool bSelect = cHeroUI.IsSelected();

      cHeroUI.Selected(!bSelect);

      UITeamManage uiTeamManage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);

      if (uiTeamManage == null)
         return;

      // Clicking an unselected slot makes it the single selection and clears the highlight on
      // every other guild and NPC slot.
      if (bSelect == false)
      {
         if (m_cSelectedMemberInfo != null)
         {
            m_cSelectedMemberInfo.m_bSelected = false;
         }
         for (int i = 0; i < m_cHelperMemberSlotList.Count; ++i)
         {
            if (m_cHelperMemberSlotList[i] == cHeroUI)
               continue;

            m_cHelperMemberSlotList[i].Selected(false);
         }

         for (int i = 0; i < m_cNPCMemberSlotList.Count; ++i)
         {
            if (m_cNPCMemberSlotList[i] == cHeroUI)
               continue;

            m_cNPCMemberSlotList[i].Selected(false);
         }

         HelperMemberUIInfo info = cHeroUI.m_cHelperMemberUIInfo;
         m_cSelectedMemberInfo = info;

         OtherHeroManager.getInstance().m_cHerlperInfo = info;

         if (info != null)
            info.m_bSelected = true;

         uiTeamManage.SetHelperMember(info);
      }
      else
      {
         // Deselecting clears the published helper and resets the employed flag on the first hero
         // found with it set.
         OtherHeroManager.getInstance().m_cHerlperInfo = null;

         Dictionary<long, InvenHeroInfo> mapInvenHeros = OtherHeroManager.getInstance().getList();

         if(mapInvenHeros != null)
         {
            Dictionary<long, InvenHeroInfo>.Enumerator it = mapInvenHeros.GetEnumerator();

            while(it.MoveNext())
            {
               KeyValuePair<long, InvenHeroInfo> pair = it.Current;
               InvenHeroInfo info = pair.Value;

               if (info == null)
                  continue;

               if(info.m_bIsEmployed == true)
               {
                  info.m_bIsEmployed = false;
                  break;
               }

            }
         }

         if(m_cSelectedMemberInfo != null)
         {
            m_cSelectedMemberInfo.m_bSelected = false;
         }

         // The team UI is cleared before the local selection so both end up with no helper.
         uiTeamManage.SetHelperMember(null);
         m_cSelectedMemberInfo = null;
      }

   }

   void SetAutoButtonSprite()
   {
      // The two sprite names are the on and off looks of the auto button.
      if (m_bAutoSetting == true)
         m_sprAutoButton.spriteName = "Btn_62";
      else
         m_sprAutoButton.spriteName = "Btn_63";
   }


   public void Refresh()
   {
      m_cScrollView.ResetPosition();
   }

   void OnDestroy()
   {
      Util.Del(ref m_cHelperMemberSlotList);

      Util.Del(ref m_cScrollView);
      Util.Del(ref m_cWrapContent);

      Util.Del(ref m_cHelperMemberList);

      Util.Del(ref m_cNPCMemberList);
      Util.Del(ref m_cNPCMemberSlotList);
   }
}
