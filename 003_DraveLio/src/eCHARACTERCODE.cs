/// <summary>
/// The codes of the heroes that have costume lines. A hero's code is its class number, and these
/// are the first five classes in their order (KNIGHT to PRIEST).
/// </summary>
public enum eCHARACTERCODE : int
{
	eCHARACTERCODE_ESAU = COMMONTYPE.eCLASS.KNIGHT,
	eCHARACTERCODE_ARTANIA = COMMONTYPE.eCLASS.ROGUE,
	eCHARACTERCODE_ALICA = COMMONTYPE.eCLASS.ARCHER,
	eCHARACTERCODE_STEIN = COMMONTYPE.eCLASS.WIZARD,
	eCHARACTERCODE_TORTE = COMMONTYPE.eCLASS.PRIEST,
}
