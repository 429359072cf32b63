/*
 * Holds and shows the guild members or helper heroes drawn as small avatar icons.
 * HelperMemberUIInfo is a plain data record filled piece by piece through SetInfo overloads from a
 * guild member, a support entry, an item score and a hero element. UIHelperMemberInfo hides its
 * icon sprites, then shows up to three members. When more icons are needed than exist, it grows
 * its sprite list by cloning the first sprite.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using static Protocol;

public class HelperMemberUIInfo
{
    public long m_lUserSeq;
    public int m_nGameDb;
    public int m_nAccLevel;     // 가진 계정의 Level
    public string m_strNickName;
    public int m_nPower;
    public long m_lRestTime;
    public int m_nRepresentChar;
    public int m_nRepresentAvatar;
    public string m_strRepresentAttr;
    public eELEMENTTYPE m_eElementType;
    public int m_nSkillGroupID;

    public int m_nWeaponUID;

    public bool m_bSelected;        // 선택됨 여부?

    public HelperMemberUIInfo()
    {
    }

    /// <summary>
    /// A record counts as an NPC when its skill group is non-zero. SetInfo from a guild member sets
    /// it to zero, while SetInfo from a hero element copies the hero's skill group.
    /// </summary>
    public bool IsNPC()
    {
        if (m_nSkillGroupID == 0)       // 0이면 Member임
            return false;

        return true;
    }

    public void SetInfo(GuildMember _cGuildMember)      // member
    {
        if (_cGuildMember == null)
            return;

        m_lUserSeq = _cGuildMember.userSeq;
        m_nGameDb = _cGuildMember.gameDB;
        m_strNickName = _cGuildMember.nickName;
        m_nAccLevel = _cGuildMember.accLevel;
        m_nRepresentChar = _cGuildMember.representChar;
        m_nRepresentAvatar = _cGuildMember.representAvatar;
        m_strRepresentAttr = _cGuildMember.representAttr;

        // The element comes from the representative avatar. A costume entry for that id leads to
        // its item, otherwise the id is looked up as equipment. A missing item, or no avatar at
        // all, gives Normal.
        if( m_nRepresentAvatar > 0 )
        {
            // 대표 장비 정보
            ItemBase cItemBase = null;

            CostumeDataInfo cInfo = ManagerBase<CostumeDataManager>.getInstance().getItem<CostumeDataInfo>( m_nRepresentAvatar, "" );

            if( cInfo != null )
            {
                cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>( cInfo.ITEM_UID, "" );
            }
            else
            {
                cItemBase = ManagerBase<ItemManager>.getInstance().getEquipmentInfo( m_nRepresentAvatar );
            }
            m_eElementType = cItemBase != null ? cItemBase.m_eAttr : eELEMENTTYPE.Normal;
        }
        // 대표 장비 없을 시 노말
        else
            m_eElementType = eELEMENTTYPE.Normal;
        
        m_nSkillGroupID = 0;
    }

    public void SetInfo(Support _cSupport)               // helper
    {
        // A null support entry stands for the player themself and gets rest time 0; otherwise the
        // registration date is stored as the rest time.
        if (_cSupport == null)
        {
            // 자신
            m_lRestTime = 0;
        }
        else
        {
            m_lRestTime = _cSupport.regDate;
        }
    }

    public void SetInfo(ItemScoreData _cItemScoreData)
    {
        if (_cItemScoreData == null)
            return;

        //User 정보
        m_nPower = _cItemScoreData.itemScore;
    }

    public void SetInfo(IntroData.HeroElement _cHeroElement)
    {
        m_nAccLevel = _cHeroElement.m_nHeroLevel;
        m_nRepresentChar = (int)_cHeroElement.m_eClass;
        m_nRepresentAvatar = _cHeroElement.m_nSkillAvatarUID;
        m_nSkillGroupID = _cHeroElement.m_nSkillGroupUID;

        // Heroes get a negative user sequence by class, -1 for knight and -2 for priest; other
        // classes keep whatever value was already set.
        if (_cHeroElement.m_eClass == COMMONTYPE.eCLASS.KNIGHT)
        {
            m_lUserSeq = -1;
        }
        else if (_cHeroElement.m_eClass == COMMONTYPE.eCLASS.PRIEST)
        {
            m_lUserSeq = -2;
        }
    }
}

public class UIHelperMemberInfo : MonoBehaviour
{
    public static int m_nMaxShowSlotCount = 3;         // 표시되는 아바타 슬롯 최대 개수

    public List<UISprite> m_sprRepresentImgList;        // 대표 이미지 - 개수 조절을 위해 리스트로 가진다.

    List<ContentsGuildMemberUIInfo> m_cGuildMemberList;

    public void Init()
    {
        if (m_sprRepresentImgList != null)
        {
            for (int i = 0; i < m_sprRepresentImgList.Count; ++i )
            {
                m_sprRepresentImgList[i].gameObject.SetActive(false);
            }
        }
    }

    public void SetMemberList(List<ContentsGuildMemberUIInfo> _cGuildMemberList)
    {
        Init();

        m_cGuildMemberList = _cGuildMemberList;

        // Init hides every sprite first, so with 2 members the third sprite stays hidden, and
        // members past the third are not shown.
        int nCount = Mathf.Min(m_cGuildMemberList.Count, 3);      // 멤버는 3명까지만 나타난다.

        for (int i = 0; i < nCount; ++i)
        {
            SetMemberInfo(i, m_cGuildMemberList[i]);
        }
    }

    private void SetMemberInfo(int _nIdx, ContentsGuildMemberUIInfo _cContentsGuildMemberUIInfo)
    {
        if (_cContentsGuildMemberUIInfo == null)
            return;

        UISprite spr = null;

        // GameObject 개수 보다 찾고자 하는 이미지의 Index 값이 크거나 같으면(이미 갯수가 다 찼을 경우 추가)
        if (m_sprRepresentImgList.Count <= _nIdx)
        {
            // 추가할 Object 생성, Depth기준을 동일하게 둬도 인식이 안되는 경우가 발생해서 추가함
            GameObject clone = NGUITools.AddChild(gameObject, m_sprRepresentImgList[0].gameObject);
            // The clone copies the first sprite, which must already exist. Every sprite in it is
            // lowered in depth by the current sprite count, e.g. with 2 sprites the copy sits 2
            // below the original. The first UISprite found in the copy becomes the new icon.
            UISprite[] IconDep = clone.GetComponentsInChildren<UISprite>();
            for (int i = 0; i < IconDep.Length; i++)
                 IconDep[i].depth -= m_sprRepresentImgList.Count;

            // 생성한 오브젝트 등록
            m_sprRepresentImgList.Add(IconDep[0]);
            spr = IconDep[0];
        }
        // 반대로 찾고자 하는 이미지의 Index 가 작으면 이전 GameObject를 받아옮
        else
        {
            spr = m_sprRepresentImgList[_nIdx];
        }

        spr.gameObject.SetActive(true);
        
        // This is the same avatar lookup as HelperMemberUIInfo.SetInfo. When no item is found, the
        // sprite is shown with its previous image.
        if( _cContentsGuildMemberUIInfo.m_nRepresentAvatar > 0 )
        {
			CostumeDataInfo cInfo = ManagerBase<CostumeDataManager>.getInstance().getItem<CostumeDataInfo>( _cContentsGuildMemberUIInfo.m_nRepresentAvatar, "" ); 

			ItemBase cItemBase = null;
            if( cInfo != null )
            {
				cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>( cInfo.ITEM_UID, "" );
            }
            else
            {
				cItemBase = ManagerBase<ItemManager>.getInstance().getEquipmentInfo( _cContentsGuildMemberUIInfo.m_nRepresentAvatar );
            }
            
            if( cItemBase != null )
			    Common.Util.SetAtlasImg( ref spr, cItemBase.getResPath(9), cItemBase.getResPath(10), false );
        }            
        else
        {
			// Without an avatar, the representative character is used as the hero inventory key.
			// If no hero is found the method returns, leaving the sprite shown with its old image
			// and skipping the repositioning.
			InvenHeroInfo cInvenHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long >.getInstance().getValueWithKey((long)_cContentsGuildMemberUIInfo.m_nRepresentChar );
			if (cInvenHeroInfo == null)
				return;

			HeroInfo cHeroInfo = cInvenHeroInfo.getHeroInfo();

			Common.Util.SetAtlasImg( ref spr, cHeroInfo.getResPath(9), cHeroInfo.getResPath(10), false );
        }
        
        // 개수에 따른 위치 조정
        switch( m_sprRepresentImgList.Count )
        {
            // Only a single sprite is moved, to the local origin; with more sprites their
            // positions are left as placed.
            case 1:
                {
                    m_sprRepresentImgList[0].transform.localPosition = Vector3.zero;
                    break;
                }
        }
    }

    #region 길드원 보기
    void OnShowGuildMemberInfo( GameObject _gObjsender )
    {
    }
    #endregion

    #region Destroy Logic area
    void OnDestroy()
    {
        Util.Del<UISprite>( ref m_sprRepresentImgList );
    }
    #endregion
}
