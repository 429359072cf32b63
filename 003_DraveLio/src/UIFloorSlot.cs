/*
 * Draws one floor row of the tower list from an InfinityTowerFloorInfo. SetSlot first hides every
 * optional part. It then turns back on the selection edge, floor label, reward icon, floor sprite
 * and wall decorations according to the floor state. For floors listed in InfinityTowerManager's
 * m_dicGuildMemberInfoList, it also fills a guild member panel. OnClick and SelectSlot read
 * m_cInfinityTowerFloorInfo, so SetSlot must have run first. A click moves the selection edge
 * across sibling slots and passes the stage to UIInfinityTower.
 */
using COMMONTYPE;
using System.Collections.Generic;
using UnityEngine;

public class UIFloorSlot : MonoBehaviour
{
    public UISprite m_sprFloorImg;
    public UISprite m_sprLockImg;
    public UILabel m_lblFloorInfo;

    public UISprite m_sprRewardImg;
    public UISprite m_sprBrightImg;

    public UISprite m_sprSelectEdge;

    public GameObject	m_gObjCurrentFloorArrow;

    public UISprite m_sprDeco_R;
    public UISprite m_sprDeco_L;

    public GameObject	m_gObjGuildMemberInfoRoot;
    /// <summary>
    /// Created on first need in SetSlot by cloning UIInfinityTower's template, then kept and reused
    /// by later SetSlot calls on this slot.
    /// </summary>
    UIContentsGuildMemberInfo m_cGuildMemberInfo;
    [HideInInspector]
    public InfinityTowerFloorInfo m_cInfinityTowerFloorInfo;

    /// <summary>
    /// Everything is switched off up front so nothing shown for a previous floor survives this
    /// call. _nSelectedFloorNum is compared with the stage's m_nUID to decide whether the selection
    /// edge shows.
    /// </summary>
    public void SetSlot(InfinityTowerFloorInfo _cInfinityTowerFloorInfo, int _nSelectedFloorNum)
    {
        m_cInfinityTowerFloorInfo = _cInfinityTowerFloorInfo;

        //CurrentFloorArrow
        m_gObjCurrentFloorArrow.SetActive(false);

        //LockImg
        m_sprLockImg.enabled = false;

        //FloorInfo
        m_lblFloorInfo.enabled = false;

        //보상이미지
        m_sprRewardImg.gameObject.SetActive(false);
        m_sprBrightImg.gameObject.SetActive(false);

        //SelectedEdge
        m_sprSelectEdge.gameObject.SetActive(false);

        //DecoImg
        m_sprDeco_L.enabled = false;
        m_sprDeco_R.enabled = false;

        //Top DM과 Bottom DM 은 무시한다.
        if (_cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo != null)
        {
            {
                // The tween is reset before playing, so the edge animation always starts again
                // from its first frame.
                if (_cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo.m_nUID == _nSelectedFloorNum)
                {
                    m_sprSelectEdge.gameObject.SetActive(true);

                    UITweener cTweener = m_sprSelectEdge.GetComponent<UITweener>();
                    if (cTweener != null)
                    {
                        cTweener.ResetToBeginning();
                        cTweener.Play(true);
                    }
                }
            }

            // Example: a stage with m_nUID 12 gives the label "12F".
            m_lblFloorInfo.text = string.Format("{0}F", _cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo.m_nUID);

            //Reward Icon
            switch (_cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo.m_eRewardType)
            {
                case eREWARDTYPE.GOLD:
                case eREWARDTYPE.CASH:
                    Common.Util.SetRewardTypeAtlasImg(ref m_sprRewardImg, _cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo.m_eRewardType, false);
                    break;
                case eREWARDTYPE.SUMMON_TICKET:
                    GachaInfo cGachaInfo = ManagerBase<GachaInfoManager>.getInstance().getItem<GachaInfo>(0, _cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo.m_nRewardValue);
                    if (cGachaInfo != null)
                    {
                        Common.Util.SetRewardTypeAtlasImg(ref m_sprRewardImg, _cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo.m_eRewardType, false, cGachaInfo);
                    }
                    break;
            }
            Common.Util.SetAtlasRatio(ref m_sprRewardImg, 64, 64);
        }

        //FloorState
        switch (_cInfinityTowerFloorInfo.m_eFloorState)
        {
            case InfinityTowerFloorInfo.eFloorState.eTopDM:
                m_sprFloorImg.spriteName = "tower_floor_07.png";
                break;
            case InfinityTowerFloorInfo.eFloorState.eLockFloor:
                m_sprFloorImg.spriteName = "tower_floor_07.png";
                m_sprLockImg.enabled = true;
                break;
            case InfinityTowerFloorInfo.eFloorState.eCurrentFloor:
                m_sprFloorImg.spriteName = "tower_floor_01.png";
                m_gObjCurrentFloorArrow.SetActive(true);

                m_sprRewardImg.gameObject.SetActive(true);

                m_lblFloorInfo.enabled = true;
                // The glow sits at the centre for summon tickets and is shifted to (-3, 3) for
                // every other reward type.
                if (_cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo.m_eRewardType == eREWARDTYPE.SUMMON_TICKET)
                {
                    m_sprBrightImg.transform.localPosition = Vector3.zero;
                }
                else
                {
                    m_sprBrightImg.transform.localPosition = new Vector3(-3.0f, 3.0f, 0.0f);
                }
                m_sprBrightImg.gameObject.SetActive(true);
                break;
            case InfinityTowerFloorInfo.eFloorState.eCompleteFloor:
                m_sprFloorImg.spriteName = "tower_floor_04.png";

                m_sprRewardImg.gameObject.SetActive(true);

                m_lblFloorInfo.enabled = true;
                break;
            case InfinityTowerFloorInfo.eFloorState.eBottomDM:
                // Example: m_nTmpIdx 0 gives tower_floor_08; -1 or any other value gives
                // tower_floor_10.
                m_sprFloorImg.spriteName = m_cInfinityTowerFloorInfo.m_nTmpIdx == 0 ? "tower_floor_08.png" : "tower_floor_10.png";
                break;
        }
        // This runs after the sprite name is set, so the widget size follows the sprite chosen
        // above.
        m_sprFloorImg.MakePixelPerfect();

        SetDeco();

        // The panel is hidden on every call and shown again below only when the dictionary has an
        // entry for this floor.
        if( m_cGuildMemberInfo != null )
        	m_cGuildMemberInfo.gameObject.SetActive(false);

		if( _cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo != null )
		{
			if( ManagerBase<InfinityTowerManager>.getInstance().m_dicGuildMemberInfoList != null ) 
			{
				if( ManagerBase<InfinityTowerManager>.getInstance().m_dicGuildMemberInfoList.Count > 0 )
				{
					// The dictionary is keyed by floor UID, the same number shown in the label.
					if(	ManagerBase<InfinityTowerManager>.getInstance().m_dicGuildMemberInfoList.ContainsKey(m_cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo.m_nUID ) )
					{
						// The panel is built once, as a child of m_gObjGuildMemberInfoRoot, and
						// laid out RIGHT_TO_LEFT. If UIInfinityTower cannot be found, no panel is
						// made and the member list is skipped for this call.
						if( m_cGuildMemberInfo == null )
						{
							UIInfinityTower cInfinityTower = UI_Manager.Instance.GetUI_Script<UIInfinityTower>(eUI_InstanceType.EUI_INFINITY_TOWER);
							if( cInfinityTower != null )
							{
								GameObject cGuildMember = NGUITools.AddChild(m_gObjGuildMemberInfoRoot.gameObject, cInfinityTower.m_cOriContentsGuildMemberInfo.gameObject);
								m_cGuildMemberInfo = cGuildMember.GetComponent<UIContentsGuildMemberInfo>();

								m_cGuildMemberInfo.m_eConfigurationType = UIContentsGuildMemberInfo.eConfigurationType.RIGHT_TO_LEFT;
							}
						}

						if( m_cGuildMemberInfo != null )
						{
							m_cGuildMemberInfo.gameObject.SetActive(true);

							ContentsGuildMemberUIInfo cContentsGuildMemberUIInfo	= null;
							List<ContentsGuildMemberUIInfo> listGuildMemberUIInfo	= null;

							// Each InfinityData becomes one ContentsGuildMemberUIInfo. The list is
							// created on first add, so an empty entry leaves it null. The panel
							// then stays active without a new SetMemberList call.
							List<InfinityData> tempInfinityDataList = ManagerBase<InfinityTowerManager>.getInstance().m_dicGuildMemberInfoList[m_cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo.m_nUID];
							for(int i = 0; i < tempInfinityDataList.Count; ++i)
							{
								cContentsGuildMemberUIInfo = new ContentsGuildMemberUIInfo();
								cContentsGuildMemberUIInfo.SetInfo(tempInfinityDataList[i]);

								if( listGuildMemberUIInfo == null )
								{
									listGuildMemberUIInfo = new List<ContentsGuildMemberUIInfo>();
								}

								listGuildMemberUIInfo.Add(cContentsGuildMemberUIInfo);
							}

							if( listGuildMemberUIInfo != null )
							{
								if( listGuildMemberUIInfo.Count > 0 )
								{
									if( m_cGuildMemberInfo != null )
									{
										m_cGuildMemberInfo.SetMemberList(listGuildMemberUIInfo);
									}
								}
							}
						}
					}
				}
			}
		}
    }

    /// <summary>
    /// Floor 1 gets tower_wall_08 at y -90. Multiples of 5 below 30 get tower_wall_07 at y 8, and
    /// multiples of 30 or more get tower_wall_06 at y -56. Example: 25 gives 07, 30 gives 06, and 7
    /// gets none. Floors with no match keep both decorations disabled from SetSlot. Both sides
    /// share one sprite and mirror their x at ±152.
    /// </summary>
    void SetDeco()
    {
        switch (m_cInfinityTowerFloorInfo.m_eFloorState)
        {
            case InfinityTowerFloorInfo.eFloorState.eTopDM:
            case InfinityTowerFloorInfo.eFloorState.eBottomDM:
                break;
            default:
                if (m_cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo == null)
                    return;
                if (m_cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo.m_nUID == 1)
                {
                    m_sprDeco_L.enabled = m_sprDeco_R.enabled = true;
                    m_sprDeco_R.spriteName = m_sprDeco_L.spriteName = "tower_wall_08.png";
                    m_sprDeco_L.MakePixelPerfect();
                    m_sprDeco_R.MakePixelPerfect();
                    m_sprDeco_L.transform.localPosition = new Vector3(-152, -90, 0);
                    m_sprDeco_R.transform.localPosition = new Vector3(152, -90, 0);
                }
                else if (m_cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo.m_nUID % 5 == 0)
                {
                    m_sprDeco_L.enabled = m_sprDeco_R.enabled = true;

                    if (m_cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo.m_nUID < 30)
                    {
                        m_sprDeco_R.spriteName = m_sprDeco_L.spriteName = "tower_wall_07.png";
                        m_sprDeco_L.transform.localPosition = new Vector3(-152, 8, 0);
                        m_sprDeco_R.transform.localPosition = new Vector3(152, 8, 0);
                    }
                    else
                    {
                        m_sprDeco_R.spriteName = m_sprDeco_L.spriteName = "tower_wall_06.png";
                        m_sprDeco_L.transform.localPosition = new Vector3(-152, -56, 0);
                        m_sprDeco_R.transform.localPosition = new Vector3(152, -56, 0);
                    }

                    m_sprDeco_L.MakePixelPerfect();
                    m_sprDeco_R.MakePixelPerfect();
                }
                break;
        }
    }

    /// <summary>
    /// If the edge is already active, the call returns, so clicking a selected slot again does not
    /// restart its tween.
    /// </summary>
    public void SelectSlot()
    {
        if (m_sprSelectEdge.gameObject.activeSelf)
            return;

        // GetComponentsInChildren without includeInactive finds only active slots under the same
        // parent. Inactive slots keep their edge state untouched.
        UIFloorSlot[] acUIFloorSlot = transform.parent.GetComponentsInChildren<UIFloorSlot>();
        if (acUIFloorSlot == null)
            return;

        // The edge is turned on for this slot and off for every other slot found, leaving exactly
        // one active slot selected.
        for (int i = 0; i < acUIFloorSlot.Length; i++)
        {
            if (acUIFloorSlot[i] == this)
            {
                acUIFloorSlot[i].m_sprSelectEdge.gameObject.SetActive(true);

                UITweener cTweener = acUIFloorSlot[i].m_sprSelectEdge.GetComponent<UITweener>();
                if (cTweener != null)
                {
                    cTweener.ResetToBeginning();
                    cTweener.Play(true);
                }
            }
            else
            {
                acUIFloorSlot[i].m_sprSelectEdge.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// NGUI sends this message on click. Top and bottom entries have no stage to select and are
    /// ignored.
    /// </summary>
    void OnClick()
    {
        if (m_cInfinityTowerFloorInfo.m_eFloorState == InfinityTowerFloorInfo.eFloorState.eTopDM || m_cInfinityTowerFloorInfo.m_eFloorState == InfinityTowerFloorInfo.eFloorState.eBottomDM)
            return;

        SelectSlot();

        UIInfinityTower cInfinityTower = UI_Manager.Instance.GetUI_Script<UIInfinityTower>(eUI_InstanceType.EUI_INFINITY_TOWER);
        if (cInfinityTower != null)
        {
            // Locked floors are still selected and passed on. The only difference is the sound
            // played below.
            cInfinityTower.SelectFloorSlot(m_cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo);
        }

        // The lock image is enabled by SetSlot only for eLockFloor, so this picks the fail sound
        // for locked floors and the other sound for the rest.
        if (m_sprLockImg.enabled)
        {
            sAudioManager.getInstance().EffectSoundPlay("GUI/UI_Sounds/uis_fail", true);
        }
        else
        {
            sAudioManager.getInstance().EffectSoundPlay("GUI/UI_Sounds/uis_other", true);
        }
    }
}
