using UnityEngine;

/// <summary>
/// One day of the attendance board: the reward of that day, its count, and the check and cover
/// shown once the day is received.
/// </summary>
public class UIAttendanceRewardSlot : MonoBehaviour
{
	public UILabel m_lblDay;
	public UISprite m_sprRewardImg;
	public UILabel m_lblRewardCount;
	public UISprite m_sprCheckImg;
	public UISprite m_sprCover;
	public TweenAlpha m_twCoverAlpha;
	public GameObject m_gObjSpecial;
	public GameObject m_gObjPurchaseCover;
	public GameObject m_gObjGetEffect;
	public UILabel m_lblTodayInfo;

	/// <summary>
	/// A received day shows its check and cover at once. The day that plays the stamp effect
	/// keeps them hidden: the board turns them on when the stamp lands.
	/// </summary>
	public void SetAttendanceRewardSlot(AttendanceTable _cInfo, bool _bFinish, bool _bEffect, bool _bSpecial)
	{
		m_lblDay.text = string.Format("{0}", _cInfo.day);
		SetReward(_cInfo);

		if (m_gObjSpecial != null)
			m_gObjSpecial.SetActive(_bSpecial);
		if (m_gObjPurchaseCover != null)
			m_gObjPurchaseCover.SetActive(false);
		if (m_gObjGetEffect != null)
			m_gObjGetEffect.SetActive(false);

		m_sprCheckImg.gameObject.SetActive(_bFinish && !_bEffect);
		m_twCoverAlpha.enabled = false;
		m_sprCover.gameObject.SetActive(_bFinish);
		m_sprCover.alpha = (_bEffect ? m_twCoverAlpha.from : m_twCoverAlpha.to);
	}

	/// <summary>
	/// A package day is covered while the package is not bought. The days already received
	/// show their check.
	/// </summary>
	public void SetPackageAttendance(AttendanceTable _cInfo, bool _bPurchase, bool _bFinish)
	{
		m_lblDay.text = string.Format("{0}", _cInfo.day);
		SetReward(_cInfo);

		if (m_gObjPurchaseCover != null)
			m_gObjPurchaseCover.SetActive(!_bPurchase);
		if (m_gObjGetEffect != null)
			m_gObjGetEffect.SetActive(false);

		m_sprCheckImg.gameObject.SetActive(_bPurchase && _bFinish);
		m_twCoverAlpha.enabled = false;
		m_sprCover.gameObject.SetActive(_bPurchase && _bFinish);
		m_sprCover.alpha = m_twCoverAlpha.to;
	}

	/// <summary>
	/// Marks a package day as received. Today's day plays the cover fade when _bEffect is set.
	/// </summary>
	public void SetGetInfo(bool _bToday, bool _bEffect)
	{
		m_sprCheckImg.gameObject.SetActive(true);
		m_sprCover.gameObject.SetActive(true);
		if (m_gObjGetEffect != null)
			m_gObjGetEffect.SetActive(_bToday && _bEffect);

		if (_bEffect)
		{
			m_twCoverAlpha.ResetToBeginning();
			m_twCoverAlpha.PlayForward();
		}
		else
		{
			m_sprCover.alpha = m_twCoverAlpha.to;
		}
	}

	/// <summary>
	/// The today panel of the package board: the day (1-based) and the count received on it.
	/// </summary>
	public void SetTextInfo(int _nRewardIndex, int _nCount)
	{
		m_lblDay.text = string.Format("{0}", _nRewardIndex + 1);
		m_lblRewardCount.text = string.Format("{0}", _nCount);
		if (m_lblTodayInfo != null)
			m_lblTodayInfo.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_ATTENDENCE_PACKAGE_TODAY"), _nRewardIndex + 1, _nCount);
	}

	private void SetReward(AttendanceTable _cInfo)
	{
		Common.Util.SetRewardTypeAtlasImg(ref m_sprRewardImg, (COMMONTYPE.eREWARDTYPE)_cInfo.type1, false, _cInfo);
		m_lblRewardCount.text = string.Format("x{0}", _cInfo.count1);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_lblDay);
		Common.Util.Del(ref m_sprRewardImg);
		Common.Util.Del(ref m_lblRewardCount);
		Common.Util.Del(ref m_sprCheckImg);
		Common.Util.Del(ref m_sprCover);
		Common.Util.Del(ref m_twCoverAlpha);
		Common.Util.Del(ref m_gObjSpecial);
		Common.Util.Del(ref m_gObjPurchaseCover);
		Common.Util.Del(ref m_gObjGetEffect);
		Common.Util.Del(ref m_lblTodayInfo);
	}
}
