/*
 * Two UI attachments for the world boss in-game screen. The attack dummy skips prefab loading and
 * only initialises a slot set from outside. The top-left dummy loads its prefab, takes the hero
 * slot list and routes a child's press events to the in-game starter. Both release their component
 * via Common.Util.Del after base.OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using App.StaticHolders;

/// @class TCP_InGameMyslotAttackDummy 
/// @brief 월드보스 인게임에서 공격하고있는 자신 slot
public class TCP_InGameMyslotAttackDummy : InGameAttachUIParent
{
	[HideInInspector]
	public UIWorldBossInGameMyHeroSlot	m_cMySlot		= null;

	public TCP_InGameMyslotAttackDummy() { }

	public override void LoadPrefab()
	{
		// m_cMySlot must be assigned before Init, which calls it with no null check.
		return;
	}
	public override void Init()
	{
		base.Init();

		m_cMySlot.Init();
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
		Common.Util.Del( ref m_cMySlot );
	}
}

/// @class TCP_InGameTopLeftUIAttachDummy 
/// @brief 월드보스 인게임에 붙는 hero slot list
public class TCP_InGameTopLeftUIAttachDummy : InGameAttachUIParent
{
	public UIWorldBossInGameHeroSlotList    m_cSlotList = null;

	public TCP_InGameTopLeftUIAttachDummy() { }
	public override void LoadPrefab()
	{
		m_strPrefabPath = Constants.StringTable.c946e30c7549013d032ba06267fd54ac2( 139581 );
		base.LoadPrefab();

		m_cSlotList = m_gObjPrefab.GetComponent< UIWorldBossInGameHeroSlotList >();

		GameObject gObjPressEvent = Common.Util.getFindChild( m_gObjPrefab , Constants.StringTable.c946e30c7549013d032ba06267fd54ac2( 133916 ) , false );
		if( gObjPressEvent != null )
		{
			UIPressingEvent uiPressEvent = gObjPressEvent.GetComponent< UIPressingEvent >();	
			uiPressEvent.SetEventTarget( InGameLoader.m_cInGameStarter.gameObject );
		}
	}
	public override void Init()
	{
		// Skips base.Init; if the prefab has no list component, nothing is initialised.
		if( m_cSlotList != null )
		{
			m_cSlotList.Init();
		}
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();

		Common.Util.Del( ref m_cSlotList );
	}
}
