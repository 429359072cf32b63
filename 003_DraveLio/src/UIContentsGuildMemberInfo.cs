/*
 * Shows up to three guild members' representative icons, each taken from a costume or equipment
 * item or from a hero, and lays them out by sprite count and configuration type. SetMemberList
 * first hides every sprite through Init, then fills indices 0 to 2 in order. When an index has no
 * sprite yet, the first sprite is cloned. Each fill re-runs the layout on the current sprite
 * count. The stored list is what OnShowGuildMemberInfo hands to the open infinity tower or ordeal
 * sea screen for its full member popup.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class UIContentsGuildMemberInfo : MonoBehaviour
{
	public static int m_nMaxShowSlotCount;
	public List<UISprite>				m_sprRepresentImgList;
	
	
	/// <summary>
	/// Kept as the reference passed to SetMemberList, so OnShowGuildMemberInfo forwards the whole
	/// list, including members past the third.
	/// </summary>
	private List<ContentsGuildMemberUIInfo>	m_cGuildMemberList;
	/// <summary>
	/// Read only when there are two or three sprites; with one sprite it is centred whatever this
	/// value is.
	/// </summary>
	[HideInInspector] public eConfigurationType m_eConfigurationType = eConfigurationType.CENTER;

	public enum eConfigurationType
	{
		CENTER = 0,			//[기본] 스프라이트 배열 중심 정렬 Ex) [1] = [1|2|3] = [1|2]
		LEFT_TO_RIGHT,		//왼쪽->오른쪽 정렬 Ex) [1] = [1|2|3] = [1|2|3]
		RIGHT_TO_LEFT,		//오른쪽->왼쪽 정렬 Ex) [1] = [1|2|3] = [3|2|1] 
	}

	/// <summary>
	/// Sprites that are not refilled stay hidden. For example, if a three-member list is followed
	/// by a one-member list, sprites 1 and 2 remain inactive.
	/// </summary>
	public void Init()
	{
		//기존 이미지 비활성화
		if(m_sprRepresentImgList != null)
		{
			for(int i=0; i<m_sprRepresentImgList.Count; ++i)
			{
				m_sprRepresentImgList[i].gameObject.SetActive(false);
			}
		}
	}
	

	public void SetMemberList(List<ContentsGuildMemberUIInfo> _cGuildMemberList)
	{
		Init();

		m_cGuildMemberList = _cGuildMemberList;

		// Caps the shown icons at three. The list must be non-null here.
		int dataCnt = Mathf.Min(m_cGuildMemberList.Count, 3);

		for(int i=0; i<dataCnt; ++i)
		{
			SetMemberInfo(i, m_cGuildMemberList[i]);
		}
	}
	
	private void SetMemberInfo(int _nIdx, ContentsGuildMemberUIInfo _cContentsGuildMemberUIInfo)
	{
		if(_cContentsGuildMemberUIInfo == null) return;
		
		UISprite sprite = null;
		// Indices are filled in order, so this branch runs only when _nIdx equals the sprite
		// count. Each sprite in the clone has its depth lowered by that count. With one existing
		// sprite, a clone of depth 5 becomes 4, so it draws under the earlier icons. The first
		// UISprite found in the clone is added to the list, so later calls find it by index.
		if(m_sprRepresentImgList.Count <= _nIdx)
		{
			//Copy
			GameObject newObj = NGUITools.AddChild(gameObject,m_sprRepresentImgList[0].gameObject);//diffDepth
			UISprite[] tmpSPriteArr = newObj.GetComponentsInChildren< UISprite >();
			for(int i=0;i<tmpSPriteArr.Length;++i)
			{
				tmpSPriteArr[i].depth-=m_sprRepresentImgList.Count;
			}
			m_sprRepresentImgList.Add(tmpSPriteArr[0]);
			sprite = tmpSPriteArr[0];
		}
		else
		{
			sprite = m_sprRepresentImgList[_nIdx];
		}
		
		sprite.gameObject.SetActive(true);
		// A positive avatar number is looked up as a costume first. If there is no costume entry,
		// the same number is tried as an equipment id. If neither gives an item, the sprite stays
		// active with whatever image it already had.
		if(_cContentsGuildMemberUIInfo.m_nRepresentAvatar > 0)
		{
			ItemBase cItemBase = null;
			CostumeDataInfo cCostumeDataInfo = ManagerBase<CostumeDataManager>.getInstance().getItem<CostumeDataInfo>(_cContentsGuildMemberUIInfo.m_nRepresentAvatar);

			if(cCostumeDataInfo != null)
			{
				cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(cCostumeDataInfo.ITEM_UID);
			}else
			{
				cItemBase = ManagerBase<ItemManager>.getInstance().getEquipmentInfo(_cContentsGuildMemberUIInfo.m_nRepresentAvatar);
			}
			
			if(cItemBase != null)
			{
				Util.SetAtlasImg(ref sprite,cItemBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS),
					            cItemBase.getResPath(ObjectStats.IDX_RES_ICON), false);
			}
		}
		else
		{
			// The hero is looked up in the local hero inventory by the member's representative
			// character number. If it is missing, the early return also skips the layout step
			// below for this call.
			InvenHeroInfo cInvenHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(_cContentsGuildMemberUIInfo.m_nRepresentChar);
			if(cInvenHeroInfo == null) return;
			
			HeroInfo cHeroInfo = cInvenHeroInfo.getHeroInfo();
			
			Util.SetAtlasImg(ref sprite,cHeroInfo.getResPath(ObjectStats.IDX_RES_ICON_ATLAS),
				cHeroInfo.getResPath(ObjectStats.IDX_RES_ICON), false);
		}
		// Layout depends on the total number of sprites, not on the member count. Counts above
		// three leave positions unchanged. The width is an int, so width / 4 truncates before it
		// becomes a float: a width of 102 gives 25.
		switch(m_sprRepresentImgList.Count)
		{
			case 1:
			{
				m_sprRepresentImgList[0].transform.localPosition = Vector3.zero;
				break;
			}
			case 2:
			{
				// Two sprites of width 100: CENTER places them at -25 and 25, LEFT_TO_RIGHT at 0
				// and 25, and RIGHT_TO_LEFT at 0 and -25.
				float nDivideuWdith = m_sprRepresentImgList[0].width / 4;
				switch(m_eConfigurationType)
				{
				case eConfigurationType.CENTER:
				{		
					m_sprRepresentImgList[0].transform.localPosition = new Vector3(-nDivideuWdith, 0.0f, 0.0f);
					m_sprRepresentImgList[1].transform.localPosition = new Vector3(nDivideuWdith, 0.0f, 0.0f);
					break;
				}
				case eConfigurationType.LEFT_TO_RIGHT:
				{
					m_sprRepresentImgList[0].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					m_sprRepresentImgList[1].transform.localPosition = new Vector3(nDivideuWdith, 0.0f, 0.0f);
					break;
				}
				case eConfigurationType.RIGHT_TO_LEFT:
				{
					m_sprRepresentImgList[0].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);	
					m_sprRepresentImgList[1].transform.localPosition = new Vector3(-nDivideuWdith, 0.0f, 0.0f);
					break;
				}
				}
				break;
			}
			case 3:
			{
				float nDivideuWdith = -1.0f;
				switch(m_eConfigurationType)
				{
				case eConfigurationType.CENTER:
				{
					// Three sprites of width 100 in CENTER sit at -50, 0 and 50. The other two
					// modes step by a quarter width, giving 0, 25, 50 or 0, -25, -50.
					nDivideuWdith = m_sprRepresentImgList[0].width / 2;
					m_sprRepresentImgList[0].transform.localPosition = new Vector3(-nDivideuWdith, 0.0f, 0.0f);
					m_sprRepresentImgList[1].transform.localPosition = Vector3.zero;
					m_sprRepresentImgList[2].transform.localPosition = new Vector3(nDivideuWdith, 0.0f, 0.0f);
					break;
				}
				case eConfigurationType.LEFT_TO_RIGHT:
				{
					nDivideuWdith = m_sprRepresentImgList[0].width / 4;
					m_sprRepresentImgList[0].transform.localPosition = Vector3.zero;	
					m_sprRepresentImgList[1].transform.localPosition = new Vector3(nDivideuWdith, 0.0f, 0.0f);	
					m_sprRepresentImgList[2].transform.localPosition = new Vector3(nDivideuWdith*2.0f, 0.0f, 0.0f);	
					break;
				}
				case eConfigurationType.RIGHT_TO_LEFT:
				{
					nDivideuWdith = m_sprRepresentImgList[0].width / 4;
					m_sprRepresentImgList[0].transform.localPosition = Vector3.zero;	
					m_sprRepresentImgList[1].transform.localPosition = new Vector3(-nDivideuWdith, 0.0f, 0.0f);
					m_sprRepresentImgList[2].transform.localPosition = new Vector3(-(nDivideuWdith*2.0f), 0.0f, 0.0f);
					break;
				}
				}
				break;
			}
		}
	}

	private void OnShowGuildMemberInfo(GameObject _gObjsender)
	{
		// A null or empty list does nothing. Otherwise the list is routed by the current UI
		// instance type, and other screen types are ignored.
		if(m_cGuildMemberList == null || m_cGuildMemberList.Count <= 0) return;

		switch(UI_Manager.Instance.UI_CurInstanceType)
		{
			case eUI_InstanceType.EUI_INFINITY_TOWER:
			{
				UIInfinityTower cUIInfinityTower = UI_Manager.Instance.GetUI_Script<UIInfinityTower>(eUI_InstanceType.EUI_INFINITY_TOWER);

				if(!ReferenceEquals(cUIInfinityTower, null))
					cUIInfinityTower.ShowGuildMemberList(m_cGuildMemberList);
				break;
			}
			case eUI_InstanceType.EUI_ORDEAL_SEA_WORLD:
			{
				UIOrdealSeaWorldUI cOrdeal = UI_Manager.Instance.GetUI_Script<UIOrdealSeaWorldUI>(eUI_InstanceType.EUI_ORDEAL_SEA_WORLD);
				if(!ReferenceEquals(cOrdeal, null))
					cOrdeal.ShowGuildMemberList(m_cGuildMemberList);
				break;
			}
		}
	}

	private void OnDestroy()
	{
		Util.Del<UISprite>(ref m_sprRepresentImgList);
	}
}
