/*
 * Fills a set of NGUI labels with an item's name, grade, type and stats for a compact info view.
 * SetSmall_Info writes the labels. It ignores null items and non-equipment base types. For
 * equipment-like types it casts to EquipmentInfo and tints the name, type and grade with the grade
 * color from UI_Manager. OnDestroy passes every label reference through Common.Util.Del by ref
 * when the component is destroyed.
 */
using UnityEngine;

public class UICollectionItemInfo : MonoBehaviour {

    public UILabel	m_lblName;					//이름
    public UILabel	m_lblAttackValue;			//공격력
    public UILabel	m_lblDefenseValue;			//방어력
    public UILabel 	m_lblGrade;					//아이템 등급
    public UILabel	m_lblEquipmentTypeName;		//장비 타입 이름
    public UILabel  m_lblEquipPos;				//장착한 위치
	public UILabel 	m_lblMoveSpeedValue;		//이동속도 증가
	public UILabel 	m_lblAttackSpeedValue;		//공격속도 증가
	public UILabel 	m_lblStrengthValue;			//힘 증가
	public UILabel 	m_lblIntelligenceValue;		//지력 증가
	public UILabel	m_lblConstitutionValue;		//체력증가
	public UILabel	m_lblDexterityValue;		//민첩 증가

	public void SetSmall_Info( ItemBase cItemBase )
	{
		if( cItemBase == null )
			return;

		// Material, goods, jewelry and soul items fall through without touching any label, so they
		// keep whatever text an earlier call left.
		switch( cItemBase.m_eBaseType )
		{
		case ITEMTYPE.eBASE.MATERIAL :
		case ITEMTYPE.eBASE.GOODS :
		case ITEMTYPE.eBASE.JEWELRY :
		case ITEMTYPE.eBASE.SOUL :
			break;
		case ITEMTYPE.eBASE.EQUIPMENT :
		case ITEMTYPE.eBASE.AVATAR :
		case ITEMTYPE.eBASE.MEDAL :
		case ITEMTYPE.eBASE.EPIC_SWORD :
			{
				// All four equipment-like base types must be EquipmentInfo instances; for any
				// other class the as-cast yields null and the labels stay unchanged.
				EquipmentInfo cEquipmentInfo = cItemBase as EquipmentInfo;
				if( cEquipmentInfo == null )
					break;

				Color cGradeColor = UI_Manager.Instance.GetGradeColor( cEquipmentInfo.m_eGrade );
				// NGUI inline color markup: [RRGGBB]text[-] colors only the enclosed text and then
				// returns to the label's own color.
				m_lblName.text 					= string.Format( "[{0}]{1}[-]", NGUIText.EncodeColor( cGradeColor ), cEquipmentInfo.m_strName );

				string strPosText = string.Empty;
				// Avatars show a fixed localized string looked up by key instead of the
				// equipment's detail type name.
				if( cEquipmentInfo.m_eBaseType == ITEMTYPE.eBASE.AVATAR )
				{
					strPosText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("112");
				}
				else
				{
					strPosText = cEquipmentInfo.GetDetailName();	//장비의 세부 타입 이름
				}

				m_lblEquipmentTypeName.text 	= string.Format( "[{0}]{1}[-]", NGUIText.EncodeColor( cGradeColor ), strPosText );

				m_lblGrade.text 				= string.Format( "[{0}]{1}[-]", NGUIText.EncodeColor( cGradeColor ), cEquipmentInfo.GetGradeString() );

				// Attack is shown as a range built from two stats, e.g. min 12 and max 18 become
				// "12 ~ 18".
				m_lblAttackValue.text	 		= string.Format( "{0} ~ {1}", cEquipmentInfo.getStatValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN ), cEquipmentInfo.getStatValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX ) );
				// Defense and the stat bonuses below are plain ToString values with no grade
				// coloring.
				m_lblDefenseValue.text 			= cEquipmentInfo.getStatValue( ITEMTYPE.eOPTION.PHYSICAL_DEFENSE ).ToString();		//방어력
				m_lblMoveSpeedValue.text		= cEquipmentInfo.getStatValue( ITEMTYPE.eOPTION.MOVE_SPEED ).ToString();			//이동속도
				m_lblAttackSpeedValue.text		= cEquipmentInfo.getStatValue( ITEMTYPE.eOPTION.ATTACK_SPEED ).ToString();			//공격속도
				m_lblStrengthValue.text			= cEquipmentInfo.getStatValue( ITEMTYPE.eOPTION.STRENGTH ).ToString();				//힘
				m_lblIntelligenceValue.text		= cEquipmentInfo.getStatValue( ITEMTYPE.eOPTION.INTELLIGENCE ).ToString();			//지력
				m_lblConstitutionValue.text		= cEquipmentInfo.getStatValue( ITEMTYPE.eOPTION.CONSTITUTION ).ToString();			//체력
				m_lblDexterityValue.text		= cEquipmentInfo.getStatValue( ITEMTYPE.eOPTION.DEXTERITY ).ToString();				//민첩
			}
			break;
		}
	}

	public void OnDestroy()
	{
		// Each label field is passed by ref, so the helper can act on the field itself as well as
		// on the label it points to.
		Common.Util.Del<UILabel>( ref m_lblName );
		Common.Util.Del<UILabel>( ref m_lblAttackValue );
		Common.Util.Del<UILabel>( ref m_lblDefenseValue );
		Common.Util.Del<UILabel>( ref m_lblGrade );
		Common.Util.Del<UILabel>( ref m_lblEquipmentTypeName );
		Common.Util.Del<UILabel>( ref m_lblEquipPos );
		Common.Util.Del<UILabel>( ref m_lblMoveSpeedValue );
		Common.Util.Del<UILabel>( ref m_lblAttackSpeedValue );
		Common.Util.Del<UILabel>( ref m_lblStrengthValue );
		Common.Util.Del<UILabel>( ref m_lblIntelligenceValue );
		Common.Util.Del<UILabel>( ref m_lblConstitutionValue );
		Common.Util.Del<UILabel>( ref m_lblDexterityValue );
	}
}
