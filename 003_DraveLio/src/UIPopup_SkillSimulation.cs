/*
 * Previews one random roll of an item's potential skills: for each grade up to the item's own, it
 * picks one active and one passive skill at random from grade-keyed dictionaries supplied by the
 * caller. ShowPopup resets the slots, opens the popup, stores the item and dictionaries, builds
 * the coloured title and then rolls. The re-simulation button rerolls from the same stored
 * dictionaries. The slot lists are assigned from outside, and their order must match the grade
 * keys.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class UIPopup_SkillSimulation : UIPopupBase
{
    public UILabel m_lbl_Description = null;

    /// <summary>
    /// Index i in each slot list shows the pick for grade key i, so these lists need at least as
    /// many entries as the item's grade value.
    /// </summary>
    public List <UISkillInfoSlot> m_cActiveSkillSlotList  = null;

    public List <UISkillInfoSlot> m_cPassiveSkillSlotList = null;

    private Dictionary <int, List <SkillInfo>> m_dicActiveSkillInfo  = null; 
    private Dictionary <int, List <SkillInfo>> m_dicPassiveSkillInfo = null; 
    
    private ItemBase m_cItemBase = null;

	#region Base Method
	public override void OpenPopup()
	{
		AudioSource source = sAudioManager.getInstance().EffectSoundPlay("EnhanceStage", true);
		base.OpenPopup();
	}

    /// <summary>
    /// Hides every slot, so grades that get no pick in the next roll stay hidden.
    /// </summary>
    void ResetInfo()
    {
        m_lbl_Description.text = string.Empty;

        if (m_dicActiveSkillInfo == null)
            m_dicActiveSkillInfo = new Dictionary<int, List<SkillInfo>>();

        if (m_dicPassiveSkillInfo == null)
            m_dicPassiveSkillInfo = new Dictionary<int, List<SkillInfo>>();

        for (int i = 0; i < m_cActiveSkillSlotList.Count; i++)
            m_cActiveSkillSlotList[i].SetActive( false );

        for (int i = 0; i < m_cPassiveSkillSlotList.Count; i++)
            m_cPassiveSkillSlotList[i].SetActive( false );
    }
	#endregion

    public void ShowPopup(ItemBase _cItemBase, Dictionary <int, List <SkillInfo>> _dicActiveSkillInfo, Dictionary <int, List <SkillInfo>> _dicPassiveSkillInfo )
    {
        ResetInfo();

        OpenPopup();

        m_cItemBase = _cItemBase;

        // The caller's dictionaries are stored by reference, replacing any created in ResetInfo,
        // and OnDestroy clears them, which empties the caller's copies as well.
        m_dicActiveSkillInfo  = _dicActiveSkillInfo;
        m_dicPassiveSkillInfo = _dicPassiveSkillInfo;

        EquipmentInfo cEquipmentInfo = _cItemBase as EquipmentInfo;

        string strItemName  = string.Format( "{0}<{1}>", cEquipmentInfo.m_strName, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Text_2338"));

        string strFullName = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Popup_SkillSimulation"), cEquipmentInfo.GetGradeString(), strItemName );
		
		string CodeColor = NGUIText.EncodeColor( UI_Manager.Instance.GetGradeColor(_cItemBase.m_eGrade) );
        
        m_lbl_Description.text = string.Format("[{0}]{1}", CodeColor, strFullName);

        SetRandomSkill();
    }

    /// <summary>
    /// Grade keys 0 up to the item's grade value minus one are rolled, so an item with grade value
    /// 3 gets picks for keys 0, 1 and 2. A key with no list leaves its slot as ResetInfo left it.
    /// Each call creates a new RandomGenerator, and the index drawn from 0 and the list count picks
    /// one skill from that grade's list.
    /// </summary>
    void SetRandomSkill()
    {
        int nGradeIndex = (int)m_cItemBase.m_eGrade;

        int nIndex = 0;

        RandomGenerator cRandom = new RandomGenerator();

        List <SkillInfo> cSkillList  = null;

        SkillInfo cSkillInfo = null;

        for (int i = 0; i < nGradeIndex; i++)
        {
            if (m_dicActiveSkillInfo.TryGetValue(i, out cSkillList) )
            {
                nIndex = cRandom.GetIntRangeValue(0, cSkillList.Count);
                cSkillInfo = cSkillList[nIndex];

                m_cActiveSkillSlotList[i].SetSkillSlot(cSkillInfo, 0);  // 스킬 시뮬레이션에서는 레벨 표시하지 않도록 하드코딩.
            }
            cSkillInfo = null;
        }

        for (int i = 0; i < nGradeIndex; i++)
        {
            if (m_dicPassiveSkillInfo.TryGetValue(i, out cSkillList) )
            {
                nIndex = cRandom.GetIntRangeValue(0, cSkillList.Count);
                cSkillInfo = cSkillList[nIndex];

                m_cPassiveSkillSlotList[i].SetSkillSlot(cSkillInfo, 0); // 스킬 시뮬레이션에서는 레벨 표시하지 않도록 하드코딩.
            }
            cSkillInfo = null;
        }
    }
	
    /// <summary>
    /// Rerolls from the stored dictionaries without reloading anything, so every click can give a
    /// different set of picks.
    /// </summary>
    private void OnClickSkillReSimulation(GameObject _gObjSender)
    {
        SetRandomSkill();
    }
    
    public override void ClosePopup()
	{
		GameTooltip.Hide();
		base.ClosePopup();
	}

    public override void OnDestroy()
	{
		Common.Util.Del(ref m_lbl_Description);

        Common.Util.Del(ref m_cActiveSkillSlotList);

        Common.Util.Del(ref m_cPassiveSkillSlotList);

        Common.Util.Del(ref m_cItemBase);
		Common.Util.Del(ref m_colBack);
		Common.Util.Del(ref m_dgSetAfterOpen);

        if (m_dicPassiveSkillInfo != null)
            m_dicPassiveSkillInfo.Clear();
        m_dicPassiveSkillInfo = null;

        if (m_dicActiveSkillInfo != null)
            m_dicActiveSkillInfo.Clear();
        m_dicActiveSkillInfo = null;

        base.OnDestroy();
	}

  
}
