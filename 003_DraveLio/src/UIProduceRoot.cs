/*
 * Runs the crafting screen. On the first Awake it builds, for each craft type except jewel, a list
 * of distinct categories sorted by the detail of each category's output equipment, and numbers
 * them as tab indices. Open, Close and OpenPreUI move the wrapped UIProduce between its main page
 * and a tab page. The shared m_bCloseProduce flag records whether the next Open starts fresh or
 * returns to the remembered tab. SetTargetCraftInfo maps an owned item to a craft type and
 * category, then stores the produce type, tab type, tab index and selected UID on UIProduce, so
 * that a later Open shows that tab. Open reads m_eType, which SetProduceType or SetTargetCraftInfo
 * set.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIProduceRoot : UIBaseInstance
{
	/// <summary>
	/// One tab entry: a category within a craft type, plus the UID of the craft record whose item
	/// decides its sort position. m_nTabOrder stays 0 until InitTabOrderInfo sorts the list.
	/// </summary>
	public class TabOrderElement
	{
		public int	m_nItemUID;
		public int	m_nCategoryType;
		public int	m_nTabOrder;

		public TabOrderElement( int _nCategoryType, int _nItemUID )
		{
			m_nCategoryType		= _nCategoryType;
			m_nItemUID			= _nItemUID;
		}
	}

	/// <summary>
	/// Chooses the instance type in Awake: EUI_PRODUCE_JEWEL when true, EUI_PRODUCE otherwise.
	/// </summary>
	public bool						m_bJewel		= false;
	public UIProduce				m_cProduce		= null;

	public UIProduce.eProduceType	m_eType			= UIProduce.eProduceType.NONE;
	public static UIProduce.eMainTitleItemType	m_eSubType	= UIProduce.eMainTitleItemType.NONE;
	/// <summary>
	/// Per craft type, the tab entries; filled once by InitTabOrderInfo and read by GetTabIndex.
	/// </summary>
	Dictionary< CRAFT.eCRAFTTYPE, List< TabOrderElement >>	m_dicTabOrders	=	new Dictionary<CRAFT.eCRAFTTYPE, List<TabOrderElement>>();

	void InitTabOrderInfo()
	{
		// Already built, so the tables are made at most once per instance.
		if ( m_dicTabOrders.Count > 0 )
			return;

		// CraftInfo get & create tab orders
		Dictionary< int, CraftInfo >	dicCrafts	=	ManagerBase< CraftManager >.getInstance().getItemsAll< int, CraftInfo >();
		// Craft data not loaded; the table stays empty, so a later call retries and GetTabIndex
		// logs an error and returns 0 meanwhile.
		if ( dicCrafts == null )
		{
			Debug.LogError( string.Format( "Crafts are not init. >> InitTabOrderInfo()" ) );
			return;
		}
		
		Dictionary< int, CraftInfo >.Enumerator		dicEnum		= dicCrafts.GetEnumerator();

		// map order
		List< CraftInfo >	lstOrderedCraft	= new List< CraftInfo >();

		{
			while( dicEnum.MoveNext() )
			{
				CraftInfo	cInfo	= dicEnum.Current.Value;

				// Jewel tabs are not built here; GetTabIndexFromCategory maps jewel categories
				// directly.
				if ( cInfo.m_eCraftType == CRAFT.eCRAFTTYPE.JEWEL )
					continue;

				// skip if using
				bool	bSkip		= false;
				// Keeps only the first craft record seen for each (craft type, category) pair, in
				// dictionary enumeration order, e.g. two weapon records with category 3 give a
				// single tab.
				for( int i = 0; i < lstOrderedCraft.Count; ++i )
				{
					if ( lstOrderedCraft[ i ].m_eCraftType == cInfo.m_eCraftType )
					{
						if ( lstOrderedCraft[ i ].m_nCateroryType == cInfo.m_nCateroryType )
						{
							bSkip	= true;
						}
					}
				}
				if ( bSkip )
					continue;
				
				lstOrderedCraft.Add( cInfo );

				// tab it
				if ( m_dicTabOrders.ContainsKey( cInfo.m_eCraftType ) == false )
				{
					m_dicTabOrders.Add( cInfo.m_eCraftType, new List< TabOrderElement >() );
				}

				List< TabOrderElement >		lstOrders	= m_dicTabOrders[ cInfo.m_eCraftType ];

				// overwrite?
				for( int i = 0; i < lstOrders.Count; ++i )
				{
					// A category conflict returns at once, so the remaining crafts get no entry
					// and no list is sorted or numbered.
					if ( lstOrders[ i ].m_nCategoryType == cInfo.m_nCateroryType )
					{
						Debug.LogError( string.Format( "Category Type test conflicted" ) );
						return;
					}
				}

				TabOrderElement		cOrderElem			= new TabOrderElement( cInfo.m_nCateroryType, cInfo.m_nUID );
				lstOrders.Add( cOrderElem );
			}
		}

		// item order
		List< int >		lstAllUIDs	=	new List< int >();
		{
			// Collect the distinct item UIDs of all entries so the items are fetched in a single
			// getItems call.
			Dictionary< CRAFT.eCRAFTTYPE, List< TabOrderElement >>.Enumerator	dicTypeIter	= m_dicTabOrders.GetEnumerator();

			while( dicTypeIter.MoveNext() )
			{
				List< TabOrderElement >		lstOrders	= dicTypeIter.Current.Value;

				for( int i = 0; i < lstOrders.Count; ++i )
				{
					if ( lstAllUIDs.Contains( lstOrders[ i ].m_nItemUID ) == true )
						continue;

					lstAllUIDs.Add( lstOrders[ i ].m_nItemUID );
				}
			}
		}
		Dictionary< int, ItemBase >		dicItems	= ManagerBase< ItemManager >.getInstance().getItems( lstAllUIDs );
		{
			Dictionary< CRAFT.eCRAFTTYPE, List< TabOrderElement >>.Enumerator	dicTypeIter	= m_dicTabOrders.GetEnumerator();
			while( dicTypeIter.MoveNext() )
			{
				List< TabOrderElement >		lstOrders	= dicTypeIter.Current.Value;

				// Orders entries ascending by the item's m_eDetail; an entry whose UID is absent
				// from dicItems compares equal to any other.
				System.Comparison<TabOrderElement>		fnComparison	=
				delegate( TabOrderElement A, TabOrderElement B )
				{
					// error declare
					if ( dicItems.ContainsKey( A.m_nItemUID ) == false ||
						 dicItems.ContainsKey( B.m_nItemUID ) == false )
					{
						// equal
						return	0;
					}

					// cast
					EquipmentInfo	eqA		= dicItems[ A.m_nItemUID ] as EquipmentInfo;
					EquipmentInfo	eqB		= dicItems[ B.m_nItemUID ] as EquipmentInfo;

					if ( eqA.m_eDetail > eqB.m_eDetail )
						return 1;

					if ( eqA.m_eDetail < eqB.m_eDetail )
						return -1;

					return 0;
				};

				// List.Sort is not stable, so entries that compare equal may come out in any
				// order.
				lstOrders.Sort( fnComparison );
				
				// reorder
				for( int i = 0; i < lstOrders.Count; ++i )
				{
					// The tab index is the position after sorting, e.g. details 5, 2, 9 sort to 2,
					// 5, 9 and get tab orders 0, 1, 2.
					lstOrders[ i ].m_nTabOrder	= i;
				}
			}
		}
	}

	/// <summary>
	/// Linear search for a category's sorted position within a craft type; an unknown type or
	/// category logs an error and falls back to tab 0.
	/// </summary>
	int GetTabIndex( CRAFT.eCRAFTTYPE _eCraftType, int _nCategoryType )
	{
		// find category
		if ( m_dicTabOrders.ContainsKey( _eCraftType ) == false )
		{
			// error declare
			Debug.LogError( string.Format( "not init tab yet" ) );
			return 0;
		}

		List< TabOrderElement >		lstOrders	= m_dicTabOrders[ _eCraftType ];

		// orderly
		for( int i = 0; i < lstOrders.Count; ++i )
		{
			if ( lstOrders[ i ].m_nCategoryType == _nCategoryType )
			{
				return lstOrders[ i ].m_nTabOrder;
			}
		}

		Debug.LogError( "not exist category type" );

		// error declare
		return 0;
	}

	public override void Awake()
	{
		// A fresh instance opens on the default page on its first Open.
		m_bCloseProduce = true;

		m_eUI_InstanceType		= m_bJewel ? eUI_InstanceType.EUI_PRODUCE_JEWEL : eUI_InstanceType.EUI_PRODUCE;

		// m_cProduce must already be assigned; it is reset and given this root as parent before
		// the tab order is built and the base Awake runs.
		m_cProduce.Init();
		m_cProduce.m_cParent = this;

		InitTabOrderInfo();

		base.Awake();
	}
	
	public override void Open()
	{
		m_cProduce.OpenProperMainPage( m_eType );

		if ( m_eType == UIProduce.eProduceType.SOUL_CRAFT ) 
		{
			m_cProduce.m_strCurrentTitle		= MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("TITLE_OF_SOUL_CRAFT");
			UI_Manager.Instance.cTopBar.SetUI_TitleName		( m_cProduce.m_strCurrentTitle );
			UI_Manager.Instance.cTopBar.SetTitleMark(UITopBar.eTopBarTitleType.TTT_CRAFT);

			// Fresh open of soul craft shows only the main page; otherwise the remembered tab is
			// restored when a tab type is set.
			if ( m_bCloseProduce )
			{
				m_cProduce.ShowMainPage( true );
			}
			else
			{
				if( m_cProduce.GetProduceTabType() == UIProduce.eMainTitleItemType.NONE )
				{
					Debug.LogError("ERROR TabMenuType");
					m_cProduce.ShowMainPage( false );
				}
				else
				{
					m_cProduce.ShowMainPage( false );
					m_cProduce.OpenMainPage( m_cProduce.GetProduceTabType(), m_cProduce.m_nCurrentTabIndex );
				}
			}
		}
		else
		{
			m_cProduce.m_strCurrentTitle		= MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("TITLE_OF_MAKE_FATE");
			UI_Manager.Instance.cTopBar.SetUI_TitleName		( m_cProduce.m_strCurrentTitle );
			UI_Manager.Instance.cTopBar.SetTitleMark(UITopBar.eTopBarTitleType.TTT_CRAFT);
			m_cProduce.ShowMainPage( false );
			if ( m_bCloseProduce )
			{
				// Fresh open of the other produce type goes straight to the GUARD tab with index
				// -1.
				m_cProduce.OpenMainPage( UIProduce.eMainTitleItemType.GUARD, -1 );
			}
			else
			{
				m_cProduce.OpenMainPage( m_cProduce.GetProduceTabType(), m_cProduce.m_nCurrentTabIndex );
			}
		}
		// Later Opens restore the remembered tab until Awake, Close or OpenPreUI set the flag back
		// to true.
		m_bCloseProduce = false;
		
		base.Open();
	}
	
	public override void Close ()
	{
		m_cProduce.Init();

		if( m_eType == UIProduce.eProduceType.SOUL_CRAFT )
		{
			// Checked after Init: closing while the sub page is hidden forgets the tab, while
			// closing from the sub page keeps it for the next Open.
			if ( false == m_cProduce.m_gObjSubPage.activeSelf )
			{
				m_cProduce.m_nCurrentTabIndex = -1;

				m_bCloseProduce = true;
			}
		}

		m_cProduce.CloseNpc();

		base.Close ();
	}
	
	public override void OpenPreUI ()
	{
		//prevent continuing preUI
		if ( m_cProduce.IsOnProgress() ) return;
		m_cProduce.Init();
		
		if( m_eType == UIProduce.eProduceType.SOUL_CRAFT )
		{
			// Back from a soul craft sub page returns to the main page and restores the title
			// instead of leaving the screen.
			if ( m_cProduce.m_gObjSubPage.activeSelf )
			{
				m_cProduce.ShowMainPage( true );
				m_cProduce.m_strCurrentTitle		= MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("TITLE_OF_SOUL_CRAFT");
				UI_Manager.Instance.cTopBar.SetUI_TitleName		( m_cProduce.m_strCurrentTitle );
				UI_Manager.Instance.cTopBar.SetTitleMark(UITopBar.eTopBarTitleType.TTT_CRAFT);
				return;
			}
		}
		// Leaving the screen: clear the remembered tab so the next Open starts fresh, then return
		// to the previous UI.
		m_cProduce.CloseNpc();
		m_bCloseProduce = true;
		m_cProduce.SetProduceTabType(UIProduce.eMainTitleItemType.NONE);
		m_cProduce.m_nCurrentTabIndex = -1;

		UI_Manager.Instance.SerPrev();
	}

	/// <summary>
	/// Stores the type locally for Open and forwards it to UIProduce; the tab type defaults to
	/// NONE.
	/// </summary>
	public void SetProduceType( UIProduce.eProduceType _eType, UIProduce.eMainTitleItemType _eLeftTabType = UIProduce.eMainTitleItemType.NONE )
	{	
		m_eType = _eType;
		m_cProduce.SetProduceType( _eType );
		m_cProduce.SetProduceTabType( _eLeftTabType );
	}

	// instant research from output
	public void SetTargetCraftInfo( int _nItemUID )
	{
		// Only items found by ItemManager can be targeted; for an unknown UID the method logs an
		// error and changes nothing.
		ItemBase	cItemBase	= ManagerBase< ItemManager >.getInstance().getItem< ItemBase >( _nItemUID );

		if ( cItemBase == null )
		{
			// error declare
			Debug.LogError( "item is not exist in my inventory / uid:" + _nItemUID.ToString() );
			return;
		}

		// The defaults mean not found: an UNKNOWN type or category -1 skips the tab change below,
		// but SelectUID is still set.
		UIProduce.eProduceType	eProduceType		= UIProduce.eProduceType.NONE;
		CRAFT.eCRAFTTYPE		eCraftType			= CRAFT.eCRAFTTYPE.UNKNOWN;
		int						nCraftCategory		= -1;

		EquipmentInfo	cEqInfo				= cItemBase as EquipmentInfo;
		List< CraftInfo >		lstCraftInfo	= null;

		// find category index from output item
		switch( cItemBase.m_eBaseType )
		{
		case ITEMTYPE.eBASE.EQUIPMENT:
			eProduceType	= UIProduce.eProduceType.SOUL_CRAFT;
			// Orb weapons are looked up among armor crafts, other weapons among weapon crafts.
			if( cEqInfo.m_eEquipmentType == EQUIPMENTTYPE.eBASE.WEAPON )
			{
				if ( cEqInfo.m_eDetail == EQUIPMENTTYPE.eDETAIL.ORB )
				{
					lstCraftInfo	= ManagerBase< CraftManager >.getInstance().GetListWithType( CRAFT.eCRAFTTYPE.ARMOR );
					eCraftType		= CRAFT.eCRAFTTYPE.ARMOR;
				}
				else
				{
					lstCraftInfo	= ManagerBase< CraftManager >.getInstance().GetListWithType( CRAFT.eCRAFTTYPE.WEAPON );
					eCraftType		= CRAFT.eCRAFTTYPE.WEAPON;
				}
			}
			else if( cEqInfo.m_eEquipmentType == EQUIPMENTTYPE.eBASE.ARMOR )
			{
				lstCraftInfo	= ManagerBase< CraftManager >.getInstance().GetListWithType( CRAFT.eCRAFTTYPE.ARMOR );
				eCraftType		= CRAFT.eCRAFTTYPE.ARMOR;
			}
			else if( cEqInfo.m_eEquipmentType == EQUIPMENTTYPE.eBASE.ACCESSORY )
			{
				lstCraftInfo	= ManagerBase< CraftManager >.getInstance().GetListWithType( CRAFT.eCRAFTTYPE.ACCESSORY );
				eCraftType		= CRAFT.eCRAFTTYPE.ACCESSORY;
			}

			if ( lstCraftInfo != null )
			{
				for ( int i = 0; i < lstCraftInfo.Count; ++i )
				{
					// The craft category is compared as an equipment detail; the first match wins.
					if ( cEqInfo.m_eDetail == (EQUIPMENTTYPE.eDETAIL)lstCraftInfo[i].m_nCateroryType )
					{
						nCraftCategory		= lstCraftInfo[i].m_nCateroryType;
						break;
					}
				}
			}

			break;

		case ITEMTYPE.eBASE.EPIC_SWORD:
			eProduceType	= UIProduce.eProduceType.SOUL_CRAFT;
			eCraftType		= CRAFT.eCRAFTTYPE.EPICSWORD;
			lstCraftInfo	= ManagerBase< CraftManager >.getInstance().GetListWithType( CRAFT.eCRAFTTYPE.EPICSWORD );
			if ( lstCraftInfo != null )
			{
				for ( int i = 0; i < lstCraftInfo.Count; ++i )
				{
					// Epic swords need both the detail and the limit class to match.
					if ( cEqInfo.m_eDetail == (EQUIPMENTTYPE.eDETAIL)lstCraftInfo[i].m_nCateroryType &&
						cEqInfo.m_eLimitClass == lstCraftInfo[i].m_eLimitClass )
					{
						nCraftCategory		= lstCraftInfo[i].m_nCateroryType;
						break;
					}
				}
			}
			break;

		case ITEMTYPE.eBASE.AVATAR:
			eProduceType	= UIProduce.eProduceType.SOUL_CRAFT;
			eCraftType		= CRAFT.eCRAFTTYPE.AVATAR;
			lstCraftInfo	= ManagerBase< CraftManager >.getInstance().GetListWithType( CRAFT.eCRAFTTYPE.AVATAR );

			if ( lstCraftInfo != null )
			{
				for ( int i = 0; i < lstCraftInfo.Count; ++i )
				{
					// Avatars are matched by limit class alone.
					if ( cEqInfo.m_eLimitClass == lstCraftInfo[ i ].m_eLimitClass )
					{
						nCraftCategory		= lstCraftInfo[ i ].m_nCateroryType;
						break;
					}
				}
			}
			break;

		case ITEMTYPE.eBASE.JEWELRY:
			StackableItemInfo	cJewelInfo	= cItemBase as StackableItemInfo;

			eProduceType	= UIProduce.eProduceType.JEWEL;
			eCraftType		= CRAFT.eCRAFTTYPE.JEWEL;
			lstCraftInfo	= ManagerBase< CraftManager >.getInstance().GetListWithType( CRAFT.eCRAFTTYPE.JEWEL );
			if ( lstCraftInfo != null )
			{
				for ( int i = 0; i < lstCraftInfo.Count; ++i )
				{
					// Jewels are matched by jewel type, compared with the category value.
					if ( cJewelInfo.m_eJewelType == (COMMONTYPE.eJEWELTYPE)lstCraftInfo[i].m_nCateroryType )
					{
						nCraftCategory	= lstCraftInfo[i].m_nCateroryType;
						break;
					}
				}
			}

			Debug.Log("cate : " + nCraftCategory.ToString() );

			break;
			
		default:
			// error declare
			Debug.LogError( "금지된 타입입니다." );
			break;
		}

		{
			// Cleared even when no tab was found, so the next Open restores the tab rather than
			// showing the default page.
			m_bCloseProduce				= false;

			if ( eCraftType != CRAFT.eCRAFTTYPE.UNKNOWN && nCraftCategory != -1 )
			{
				int			nTabIndex	= GetTabIndexFromCategory( eCraftType, nCraftCategory );

				m_eType						= eProduceType;
				m_cProduce.SetProduceType( eProduceType );
				// Converts the craft type to a tab type by a numeric cast, so the two enums'
				// values have to line up.
				m_cProduce.SetProduceTabType((UIProduce.eMainTitleItemType)eCraftType);
				m_cProduce.m_nCurrentTabIndex = nTabIndex;
			}

			m_cProduce.SelectUID = _nItemUID;
		}

		return;
	}
	
	/// <summary>
	/// Equipment-like types use the sorted table; jewel categories 1 to 5 map to tabs 0 to 4, e.g.
	/// category 3 gives tab 2. Any other jewel category or craft type gives 0.
	/// </summary>
	public int GetTabIndexFromCategory( CRAFT.eCRAFTTYPE _eCraftType, int _nCategory )
	{
		switch( _eCraftType )
		{
		case CRAFT.eCRAFTTYPE.WEAPON:
		case CRAFT.eCRAFTTYPE.ARMOR:
		case CRAFT.eCRAFTTYPE.EPICSWORD:
		case CRAFT.eCRAFTTYPE.ACCESSORY:
		case CRAFT.eCRAFTTYPE.AVATAR:
			return GetTabIndex( _eCraftType, _nCategory );
		case CRAFT.eCRAFTTYPE.JEWEL:	//(보석) 제작
			switch( _nCategory )
			{
			case 1:		return 0;
			case 2:		return 1;
			case 3:		return 2;
			case 4:		return 3;
			case 5:		return 4;
			}
			break;
		}

		return 0;
	}
	
	/// <summary>
	/// Read and write access to the fresh-open flag from other code.
	/// </summary>
	public bool CLOSE_PRODUCE{
		get{
			return m_bCloseProduce;
		}
		set{
			m_bCloseProduce = value;
		}
	}
	
	/// <summary>
	/// True means the next Open shows the default page rather than the remembered tab. Awake, Close
	/// and OpenPreUI set it; Open and SetTargetCraftInfo clear it.
	/// </summary>
	private bool m_bCloseProduce = false;

	public override void OnDestroy()
	{
		Common.Util.Del< UIProduce >( ref m_cProduce );

		base.OnDestroy();
	}	
}
