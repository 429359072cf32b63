/*
 * Shows one equipment or avatar item in a compact info panel: a grade-coloured name, a grade
 * badge, and a stat block. Either SetSmall_BasicInfo, which takes a catalogue item, or
 * SetSmall_Info, which takes an inventory entry, fills the shared m_cItemInfo and then runs
 * SetInfoBase for the layout and stats. SetInfoBase picks the avatar or the equipment stat block
 * by the item's base type. SetCompareValues then writes score comparisons into that same block, so
 * it must come after SetSmall_Info has stored m_cInvenItemInfo.
 */
using UnityEngine;
using Common;

public class UIEquipmentSmall_Info : MonoBehaviour
{
	public UISprite m_sprEquipMark;
	public UISprite m_sprGrade;
	public UIPanel m_cSlidelblNamePanel;
	public UISlideLabel m_cSlideLabelName;
	public UILabel m_lblName;	
	public PopupItemInfoStat_Equipment m_cEquipmentStat;
	public PopupItemInfoStat_Avatar m_cAvatarStat;

	[HideInInspector]
	public InvenItemInfo m_cInvenItemInfo;
	[HideInInspector]
	public InvenItemInfo m_cInvenItemInfo_Dest;
	[HideInInspector]
	public EquipmentInfo m_cItemInfo;
	

	int m_nBattlePower;


	/// <summary>
	/// Resets the comparison state of both stat blocks, whichever one the current item will use.
	/// </summary>
	public void InitCompare()
	{
		m_cEquipmentStat.InitCompare();
		m_cAvatarStat.InitCompare();
	}


	//탭 장비 비교
	public void SetSmall_BasicInfo( ItemBase _cItemBase )
	{
		// Clears old comparisons before the cast, so a stale compare never shows next to the new
		// item.
		InitCompare();
		m_cItemInfo = _cItemBase as EquipmentInfo;

		m_lblName.text = string.Format("{0}{1}" , NGUIText.EncodeColor( UI_Manager.Instance.GetGradeColor( m_cItemInfo.m_eGrade ) ), m_cItemInfo.m_strName );		

		SetInfoBase( _cItemBase.m_nItemScore );
	}


	public void SetSmall_Info( InvenItemInfo _cInvenItemInfo )
	{
		m_cInvenItemInfo = _cInvenItemInfo;
		// The inventory entry's own item type picks the info record, and the result is cast to
		// EquipmentInfo, which the rest of this class depends on.
		m_cItemInfo = _cInvenItemInfo.getItemInfo( (ITEMTYPE.eBASE)_cInvenItemInfo.cItem.type, false ) as EquipmentInfo;

		Color cColor = UI_Manager.Instance.GetGradeColor( m_cItemInfo.m_eGrade );

		// Adds the enchant level only when it is positive, in white after the grade-coloured name.
		// For example, enchant 3 gives "Name +3".
		if( m_cItemInfo.m_nEnchantGrade> 0 )
		{
			m_lblName.text = string.Format("{0}{1} {2}+{3}" , NGUIText.EncodeColor( cColor ), m_cInvenItemInfo.getItemName(), NGUIText.EncodeColor(Color.white), m_cItemInfo.m_nEnchantGrade );			
		}
		else
		{
			m_lblName.text = string.Format("{0}{1}" , NGUIText.EncodeColor( cColor ), m_cInvenItemInfo.getItemName() );			
		}

		// Passes the inventory total score, while SetSmall_BasicInfo passes the base m_nItemScore.
		SetInfoBase( m_cInvenItemInfo.getTotalItemScore() );
	}


	/// <summary>
	/// Lays out the name next to the grade badge and fills the stat block for the item's base type.
	/// Needs m_cItemInfo and m_lblName.text to be set first.
	/// </summary>
	void SetInfoBase( int _nBattlePower )
	{
		m_cAvatarStat.Init();
		m_cEquipmentStat.Init();
		
		m_cItemInfo.SetGradeImg( ref m_sprGrade );
		m_sprGrade.MakePixelPerfect();
		m_sprGrade.transform.localScale = new Vector3( 0.8f, 0.8f, 0.8f );

		const float fBase = 54.0f;
		const float fMax = 390.0f;
		// The badge is drawn at 0.8 scale, so its on-screen width is the pixel-perfect width times
		// 0.8.
		float fGradeSize = m_sprGrade.width * 0.8f;

		// Moves the name panel right by half the badge width and shrinks its clip width by the
		// full badge width. For example, a 60 px badge gives 48: x = 54 + 24 = 78 and clip width =
		// 390 − 48 = 342.
		m_cSlidelblNamePanel.transform.localPosition = new Vector3( fBase + (fGradeSize * 0.5f ) , m_cSlidelblNamePanel.transform.localPosition.y, m_cSlidelblNamePanel.transform.localPosition.z );		
		m_cSlidelblNamePanel.baseClipRegion = new Vector4( m_cSlidelblNamePanel.baseClipRegion.x, m_cSlidelblNamePanel.baseClipRegion.y, fMax-fGradeSize, m_cSlidelblNamePanel.baseClipRegion.w );
		m_lblName.pivot = UIWidget.Pivot.Left;		
		// Left-pivots the label at the panel's left edge, so a name that fits starts right after
		// the badge.
		m_lblName.transform.localPosition = new Vector3( -(m_cSlidelblNamePanel.width*0.5f), 0.0f, 0.0f );
		// Slides the name only when its printed width is larger than the panel; otherwise the
		// slide component stays off.
		if( m_lblName.printedSize.x > m_cSlidelblNamePanel.width )
		{
			m_cSlideLabelName.enabled = true;			
			m_cSlideLabelName.SetMessage( UISlideLabel.eSlideType.MOVE_FIX, m_lblName.text, 3.0f, 2.0f, UITweener.Style.Once );			
		}
		else
		{
			m_cSlideLabelName.enabled = false;
		}		

		if( m_cItemInfo.m_eBaseType == ITEMTYPE.eBASE.AVATAR )
		{	
			m_cAvatarStat.SetStat( m_cItemInfo, _nBattlePower );
		}
		else
		{			
			m_cEquipmentStat.SetStat( m_cItemInfo, _nBattlePower );
		}
	}

	/// <summary>
	/// Both arguments may be null, which makes the destination score and element percent 0. The
	/// item's own score comes from m_cInvenItemInfo, so SetSmall_Info must have run first.
	/// </summary>
	public void SetCompareValues( InvenItemInfo _cDest = null,  ItemBase _cDestItem = null)
	{
		m_cInvenItemInfo_Dest = _cDest;
		int nDestScore = m_cInvenItemInfo_Dest == null?0:m_cInvenItemInfo_Dest.getTotalItemScore();		
		int nItemScore = m_cInvenItemInfo.getTotalItemScore();
		float fDestCPercent =  _cDestItem == null?0:_cDestItem.GetElementCounterPercent();

		// Only the avatar block also compares element-counter percent; equipment compares battle
		// power alone.
		if ( m_cItemInfo.m_eBaseType == ITEMTYPE.eBASE.AVATAR )
		{				
			m_cAvatarStat.m_cCompare_BattlePower.SetCompareValue( nDestScore, nItemScore );
			m_cAvatarStat.m_cAvatarCompare_ElementValue.SetCompareValue( fDestCPercent , m_cItemInfo.GetElementCounterPercent() );
		}
		else
		{			
			m_cEquipmentStat.m_cCompare_BattlePower.SetCompareValue( nDestScore, nItemScore );
		}
	}
	

	/// <summary>
	/// Releases the sprite, label and item references through Common.Util.Del.
	/// </summary>
	public void OnDestroy()
	{

		Common.Util.Del< UISprite >( ref m_sprGrade );
		Common.Util.Del< UILabel >( ref m_lblName );
		Common.Util.Del( ref m_cInvenItemInfo );
		Common.Util.Del( ref m_cInvenItemInfo_Dest );
		Common.Util.Del( ref m_cItemInfo );
	}
}
