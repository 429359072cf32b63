/*
 * SetChildInfos takes any number of untyped arguments, and each implementer sets their order and
 * types.
 */
using UnityEngine;

public interface ICostIconPopupInfo
{	
	void 	SetChildInfos(params object[] _arglist);
}
