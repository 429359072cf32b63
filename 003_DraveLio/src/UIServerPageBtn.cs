using UnityEngine;
using Common;

/// <summary>
/// A page button of the server select popup. The selected page shows its "on" image.
/// </summary>
public class UIServerPageBtn : MonoBehaviour
{
	public GameObject	m_gObjSelectOn	= null;
	public GameObject	m_gObjSelectOff	= null;

	public void Setselect(bool _bSelect)
	{
		if (m_gObjSelectOn != null)
			m_gObjSelectOn.SetActive(_bSelect);
		if (m_gObjSelectOff != null)
			m_gObjSelectOff.SetActive(!_bSelect);
	}

	public void OnDestroy()
	{
		Util.Del<GameObject>(ref m_gObjSelectOn);
		Util.Del<GameObject>(ref m_gObjSelectOff);
	}
}
