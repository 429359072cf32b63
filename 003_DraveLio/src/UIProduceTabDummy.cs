/*
 * A craft tab button. SetInfo writes the same title to both the on and off labels, taken either
 * from given text or from a CraftInfo's category name, and keeps that CraftInfo for clicks.
 * OnClick finds the active produce root, plain or jewel, and passes the stored CraftInfo and this
 * GameObject to its UIProduce.
 */
using UnityEngine;

public class UIProduceTabDummy : MonoBehaviour
{
	public UILabel					m_lblTitleOn			= null;
	public UILabel					m_lblTitleOff			= null;

	public UIImageTabButtonInstance	m_cButtonInstance		= null;

	private CraftInfo				m_cInfo					= null;

	public UILabel					m_lblCount				= null;

	void Init()
	{
		// Clears both labels before each SetInfo. The string overload leaves m_cInfo as it was, so
		// a click still sends any earlier CraftInfo.
		m_lblTitleOn.text					=
		m_lblTitleOff.text					= string.Empty;
	}

	public void SetInfo( string _strTitle )
	{
		Init();

		m_lblTitleOn.text					=
		m_lblTitleOff.text					=_strTitle;
	}

	public void SetInfo( CraftInfo _cInfo )
	{
		Init();
		
		m_lblTitleOn.text					=
		m_lblTitleOff.text					= ManagerBase< ItemManager >.getInstance().GetCraftCategoryName( _cInfo.m_eCraftType, _cInfo.m_nCateroryType );
											
		m_cInfo								= _cInfo;
	}

	public void SetDefaultActive( bool _bActive )
	{
		// Forwards the flag to the button instance, which owns the tab's visual state.
		m_cButtonInstance.m_bDefaultActive	= _bActive;
	}

	public void SetForceActive( bool _bActive )
	{
		m_cButtonInstance.m_bForceActive	= _bActive;
	}

	public void SetActive( bool _bActive )
	{
		m_cButtonInstance.Active			= _bActive;
	}

	public void OnClick()
	{
		UIProduceRoot		cProduceRoot	= null;

		// A root is found only while one of the two produce instances is current; otherwise the
		// click does nothing.
		if ( UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_PRODUCE )
		{
			cProduceRoot	= UI_Manager.Instance.GetUI_Script< UIProduceRoot >( eUI_InstanceType.EUI_PRODUCE );
		}
		else if( UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_PRODUCE_JEWEL )
		{
			cProduceRoot	= UI_Manager.Instance.GetUI_Script< UIProduceRoot >( eUI_InstanceType.EUI_PRODUCE_JEWEL );
		}
		
		if ( cProduceRoot != null )
		{
			cProduceRoot.m_cProduce.OnItemClicked( m_cInfo, gameObject );
		}
	}

	public void OnDestroy()
	{
		Common.Util.Del< UILabel >( ref m_lblTitleOn );
		Common.Util.Del< UILabel >( ref m_lblTitleOff );
		Common.Util.Del< UIImageTabButtonInstance >( ref m_cButtonInstance );
		Common.Util.Del< CraftInfo >( ref m_cInfo );
	}
}
