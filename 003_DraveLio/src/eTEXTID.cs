/// <summary>
/// Text ids of the equip screen's popups. BundleMgr reads each text under its id's name.
/// </summary>
public enum eTEXTID
{
	TEXTID_RETURN_HERO,
	TEXTID_CANT_EQUIP,
	TEXTID_CHECK,
	TEXTID_POPUP_CANCLE,
	TEXTID_POPUP_BAG_ADD,
	TEXTID_NOT_UNEQUIP_ARMOR_TITLE,
	TEXTID_NOT_UNEQUIP_ARMOR_DESC,
	TEXTID_NOT_UNEQUIP_ARMOR_NPC,
}
