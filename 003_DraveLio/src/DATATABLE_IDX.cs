/// <summary>
/// The data tables read by number: effect images and sounds from the resource table, and texts
/// from the string table.
/// </summary>
public class DATATABLE_IDX
{
	const int RES_TYPE_STRING = -1;
	const int RES_TYPE_EFFECT = 1;
	const int RES_TYPE_SOUND = 3;

	public static readonly DATATABLE_IDX S_IMAGE = new DATATABLE_IDX(RES_TYPE_EFFECT);
	public static readonly DATATABLE_IDX S_SOUND = new DATATABLE_IDX(RES_TYPE_SOUND);
	public static readonly DATATABLE_IDX S_STRING = new DATATABLE_IDX(RES_TYPE_STRING);

	private readonly int m_nResType;

	private DATATABLE_IDX(int _nResType)
	{
		m_nResType = _nResType;
	}

	/// <summary>
	/// The entry under a number; the resource table keys its entries by the number's text.
	/// </summary>
	public string getData(int _nKey)
	{
		if (m_nResType == RES_TYPE_STRING)
			return MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(_nKey);

		return MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(m_nResType, _nKey.ToString());
	}
}
