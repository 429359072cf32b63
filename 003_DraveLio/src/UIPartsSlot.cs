/*
 * One equipment slot in the parts view. IsEmptyParts switches between the empty-slot sprite and
 * the item slot, and gives the slot a touch collider only while it is empty and only for avatar,
 * costume or epic-sword parts. OnTouchSelf routes by equipment type: avatar and epic sword change
 * the hero-manager tab, and costume opens the fitting room and moves it to the selected character.
 * Init stops both tweens, and OnDestroy releases the widget references.
 */
using UnityEngine;
using Common;

public class UIPartsSlot : MonoBehaviour 
{
	#region INSPECTOR_VARIABLE
	public UISprite m_sprPartsEmpty;
	public UIItemSlot m_cItemSlot;
	public GameObject m_gObjItemSlotRoot;
	public EQUIPMENTTYPE.eEQUIP m_eEquipType;
	public TweenPosition m_twPos;
	public TweenColor m_twColor;
	#endregion //INSPECTOR_VARIABLE

	#region MEMBER_VARIABLE
	bool m_bIsEmptyParts;
	public bool IsEmptyParts
	{
		get 
		{ 
			return m_bIsEmptyParts; 
		}
		set 
		{ 
			// The flag is stored first, and the empty sprite, the collider and the item slot all
			// follow it: the item slot is hidden when the slot is empty and shown when it is
			// filled.
			m_bIsEmptyParts = value; 
			m_sprPartsEmpty.enabled = m_bIsEmptyParts; 
			EnableBoxCollider( m_bIsEmptyParts );

			if( m_cItemSlot != null )
				m_cItemSlot.gameObject.SetActive( !m_bIsEmptyParts );
		}
	}

	void EnableBoxCollider( bool _bEnable )
	{
		BoxCollider kBoxCollider = GetComponent<BoxCollider>();
		
		if( kBoxCollider != null )
		{
			// The collider is turned off first so that every path that does not turn it back on, a
			// filled slot included, leaves it off.
			kBoxCollider.enabled = false;
		
			if( _bEnable == true )
			{
				if( m_eEquipType == EQUIPMENTTYPE.eEQUIP.AVATAR || 
				   m_eEquipType == EQUIPMENTTYPE.eEQUIP.COSTUME )
				{
					kBoxCollider.enabled = true;
				}
				else if( m_eEquipType == EQUIPMENTTYPE.eEQUIP.EPIC_SWORD )
				{
					// Epic-sword slots get a collider only while the hero manager's epic-sword tab
					// is active; if the manager is not found, the collider stays off.
					UIHeroManage kUI_HeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>( eUI_InstanceType.EUI_HERO_MANAGE );
					if( kUI_HeroManage != null )
					{
						if( kUI_HeroManage.IsActiveTab( UIHeroManage.eHeroManageTabState.EHMTS_EPIC_SWORD ) == true )
						{
							kBoxCollider.enabled = true;
						}
					}
				}
				else
				{
					// Other equipment types lose the collider for good. Once the removal takes
					// effect, later GetComponent calls return null and skip this logic.
					Destroy( kBoxCollider );
				}
			}
		}
	}
	#endregion //MEMBER_VARIABLE

	#region MONOBEHAVIOUR_METHOD
	/// <summary>
	/// Both tweens are disabled so they stay idle until something enables them; null tweens are
	/// skipped.
	/// </summary>
	public void	Init()
	{
		if( m_twPos != null )
			m_twPos.enabled = false;
		
		if( m_twColor != null )
			m_twColor.enabled = false;
	}
	#endregion //MONOBEHAVIOUR_METHOD

	#region UI_MSG_PROC
	void OnTouchSelf()
	{
		UIHeroManage kHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>( eUI_InstanceType.EUI_HERO_MANAGE );
		if( kHeroManage != null )
		{
			switch( m_eEquipType )
			{
			case EQUIPMENTTYPE.eEQUIP.AVATAR:
				{
					kHeroManage.ChangeTab( UIHeroManage.eHeroManageTabState.EHMTS_SOUL_ARMOR );
				}
				break;
			case EQUIPMENTTYPE.eEQUIP.EPIC_SWORD:
				{
					kHeroManage.ChangeTab( UIHeroManage.eHeroManageTabState.EHMTS_EPIC_SWORD );
				}
				break;

			case EQUIPMENTTYPE.eEQUIP.COSTUME:
				{
					// The view is opened before its script is fetched, and the selected
					// character's UID is taken from the hero manager's tab list.
					UI_Manager.Instance.OpenView( eUI_InstanceType.EUI_FITTING_ROOM );

					UIFitting kUIFitting = UI_Manager.Instance.GetUI_Script<UIFitting>( eUI_InstanceType.EUI_FITTING_ROOM );
					if( kUIFitting != null )
					{
						UIHeroManage kUIHeroMange = UI_Manager.Instance.GetUI_Script<UIHeroManage>( eUI_InstanceType.EUI_HERO_MANAGE );
						if( kUIHeroMange != null )
							kUIFitting.OnMoveDirectly( kUIHeroMange.m_cCharTabList.GetSelectCharUID() );
					}
				}
				break;
			}
		}
	}
	#endregion //UI_MSG_PROC

	#region OBJTCT_DESTORY
	public void OnDestroy()
	{
		Common.Util.Del( ref m_sprPartsEmpty );
		Common.Util.Del( ref m_cItemSlot );
		Common.Util.Del( ref m_twPos );
		Common.Util.Del( ref m_twColor );
	}
	#endregion //OBJTCT_DESTORY
}
