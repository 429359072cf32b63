/// <summary>
/// Keys of the UI sprites that StringsManager.getAtlasSP resolves to a sprite name.
/// </summary>
public static class eATLAS_SP
{
	public const string SEQUENCE_JEWEL_SLOT_FRAME_EPIC		= "SEQUENCE_JEWEL_SLOT_FRAME_EPIC";
	public const string SEQUENCE_JEWEL_SLOT_FRAME_NOMAL		= "SEQUENCE_JEWEL_SLOT_FRAME_NOMAL";
	public const string SEQUENCE_SP_BOOK_SLOT_NORMAL		= "SEQUENCE_SP_BOOK_SLOT_NORMAL";
}
