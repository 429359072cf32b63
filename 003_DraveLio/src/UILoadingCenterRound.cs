using UnityEngine;
using Common;

/// <summary>
/// The spinning mark in the middle of the screen. While m_bIsRetain is set (a purchase or a
/// tutorial step waits on the network) it stays shown when the loading ends.
/// </summary>
public class UILoadingCenterRound : UILoadingBase
{
	public Transform	m_tmRound		= null;
	public float		m_fRoundSpeed	= 360f;		// 초당 회전 각도.

	[HideInInspector]
	public bool			m_bIsRetain		= false;

	public override void SetShow(bool _bShow)
	{
		if (!_bShow && m_bIsRetain)
			return;

		base.SetShow(_bShow);
	}

	void Update()
	{
		if (m_tmRound != null)
			m_tmRound.Rotate(0f, 0f, -m_fRoundSpeed * Time.deltaTime);
	}

	public override void OnDestroy()
	{
		Util.Del<Transform>(ref m_tmRound);
	}
}
