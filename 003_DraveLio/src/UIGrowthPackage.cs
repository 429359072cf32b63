using UnityEngine;

/// <summary>
/// The growth package popup. Once bought, the package gives a reward at each of its six account
/// levels; the account's growth step counts the rewards already given. The popup lists the six
/// steps with their level, count and state, and offers the package while it is not bought.
/// </summary>
public class UIGrowthPackage : UIPopupBase
{
	public const int STEP_COUNT = 6;

	public UILabel[] m_lblStepLevel;
	public UILabel[] m_lblStepCount;
	public GameObject[] m_gObjStepReceived;
	public GameObject[] m_gObjStepAvailable;
	public GameObject m_gObjBuyButton;
	public GameObject m_gObjBought;

	/// <summary>
	/// The step levels and counts of the package the shop sent, by step (0 to 5). A missing
	/// package gives 0.
	/// </summary>
	static int GetStepLevel(int _nStep)
	{
		CashGrowth cGrowth = ManagerBase<ShopDataManager>.getInstance().m_cGrowthPackage;
		if (cGrowth == null)
			return 0;

		switch (_nStep)
		{
			case 0: return cGrowth.level1;
			case 1: return cGrowth.level2;
			case 2: return cGrowth.level3;
			case 3: return cGrowth.level4;
			case 4: return cGrowth.level5;
			case 5: return cGrowth.level6;
		}
		return 0;
	}

	static int GetStepCount(int _nStep)
	{
		CashGrowth cGrowth = ManagerBase<ShopDataManager>.getInstance().m_cGrowthPackage;
		if (cGrowth == null)
			return 0;

		switch (_nStep)
		{
			case 0: return cGrowth.count1;
			case 1: return cGrowth.count2;
			case 2: return cGrowth.count3;
			case 3: return cGrowth.count4;
			case 4: return cGrowth.count5;
			case 5: return cGrowth.count6;
		}
		return 0;
	}

	/// <summary>
	/// A package with a growth date is bought.
	/// </summary>
	static bool IsBought()
	{
		return !string.IsNullOrEmpty(UserInfo.getInstance().m_cAccountInfo.growthDate);
	}

	/// <summary>
	/// The package is offered while the shop sent one and not all its steps are given.
	/// </summary>
	public static bool IsAvailable()
	{
		if (ManagerBase<ShopDataManager>.getInstance().m_cGrowthPackage == null)
			return false;

		return UserInfo.getInstance().m_cAccountInfo.growthStep < STEP_COUNT;
	}

	/// <summary>
	/// The steps of a bought package that the account level has reached and that are not given
	/// yet.
	/// </summary>
	public static int GetCountOfReward()
	{
		if (!IsAvailable() || !IsBought())
			return 0;

		int nLevel = UserInfo.getInstance().m_cAccountInfo.level;
		int nCount = 0;
		for (int i = UserInfo.getInstance().m_cAccountInfo.growthStep; i < STEP_COUNT; ++i)
		{
			int nStepLevel = GetStepLevel(i);
			if (nStepLevel > 0 && nLevel >= nStepLevel)
				nCount++;
		}
		return nCount;
	}

	public override void OpenPopup()
	{
		base.OpenPopup();
		Refresh();
	}

	/// <summary>
	/// Called by the shop once the package is bought.
	/// </summary>
	public void OnSuccessBuy()
	{
		Refresh();
	}

	private void Refresh()
	{
		bool bBought = IsBought();
		int nGiven = UserInfo.getInstance().m_cAccountInfo.growthStep;
		int nLevel = UserInfo.getInstance().m_cAccountInfo.level;

		for (int i = 0; i < STEP_COUNT && i < m_lblStepLevel.Length; ++i)
		{
			m_lblStepLevel[i].text = string.Format("{0}", GetStepLevel(i));
			m_lblStepCount[i].text = string.Format("x{0}", GetStepCount(i));
			m_gObjStepReceived[i].SetActive(bBought && i < nGiven);
			m_gObjStepAvailable[i].SetActive(bBought && i >= nGiven && nLevel >= GetStepLevel(i));
		}

		m_gObjBuyButton.SetActive(!bBought);
		m_gObjBought.SetActive(bBought);
	}

	/// <summary>
	/// The package is sold in the event shop.
	/// </summary>
	private void OnBuy()
	{
		ClosePopup();
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_EVENT_SHOP);
	}

	private void OnClose()
	{
		ClosePopup();
	}

	public override void OnDestroy()
	{
		Common.Util.Del(ref m_lblStepLevel);
		Common.Util.Del(ref m_lblStepCount);
		Common.Util.Del(ref m_gObjStepReceived);
		Common.Util.Del(ref m_gObjStepAvailable);
		Common.Util.Del(ref m_gObjBuyButton);
		Common.Util.Del(ref m_gObjBought);
		base.OnDestroy();
	}
}
