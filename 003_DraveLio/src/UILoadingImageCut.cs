using UnityEngine;
using Common;

/// <summary>
/// Full-screen picture cuts of the loading screen; each show picks one at random.
/// </summary>
public class UILoadingImageCut : UILoadingBase
{
	public GameObject[]	m_arrCut	= null;

	public override void SetShow(bool _bShow)
	{
		if (_bShow && m_arrCut != null && m_arrCut.Length > 0)
		{
			int nPick = Random.Range(0, m_arrCut.Length);
			for (int i = 0; i < m_arrCut.Length; ++i)
				m_arrCut[i].SetActive(i == nPick);
		}

		base.SetShow(_bShow);
	}

	public override void OnDestroy()
	{
		Util.Del<GameObject>(ref m_arrCut);
	}
}
