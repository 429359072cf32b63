/// <summary>
/// It has the same params-object SetChildInfos signature as ICostIconPopupInfo, but it is a
/// distinct interface type.
/// </summary>
public interface IDefaultCommonInfos
{	
	void 	SetChildInfos(params object[] _arglist);
}
