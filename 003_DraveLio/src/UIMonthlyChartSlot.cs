/*
 * Shows one bundle entry's icon, name and count. Init blanks all three widgets. SetSlot chooses
 * the icon and name by reward type, and returns false only when a ticket's gacha info is missing.
 */
using UnityEngine;

public class UIMonthlyChartSlot : MonoBehaviour {
	public UISprite		m_sprProductImg;
	public UILabel		m_lblName;
	public UILabel		m_lblCount;


	public void Init()
	{
		m_sprProductImg.spriteName = string.Empty;
		m_lblName.text = string.Empty;
		m_lblCount.text = string.Empty;
	}


	public bool SetSlot(CashBundle.stBundleInfo _stBundleInfo)
	{
		//아이템 타입마다 보여주는 이미지, 이름이 달라서 캐스팅하여 다른 데이터로 출력한다.
		switch((COMMONTYPE.eREWARDTYPE)_stBundleInfo.bundleType)
		{
			case COMMONTYPE.eREWARDTYPE.GOLD:
				Common.Util.SetAtlasImg(ref m_sprProductImg,	"UI_Token",	"UI_Token_Gold",	false);
				m_lblName.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("GoldSubject");
				break;
				
			case COMMONTYPE.eREWARDTYPE.CASH:
				Common.Util.SetAtlasImg(ref m_sprProductImg, "UI_Token", "UI_Token_Cash",	false);
				m_lblName.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("CashSubject");
				break;
				
			case COMMONTYPE.eREWARDTYPE.TICKET:
				GachaInfo gachaInfo =   ManagerBase<GachaInfoManager>.getInstance().GetGachaInfo_byUID(_stBundleInfo.bundleCode);
			
				// Returning here skips the count below, so the previous count text stays.
				if (gachaInfo == null)
					return false;
				
				Common.Util.SetAtlasImg(ref m_sprProductImg, gachaInfo.m_strAtlasPath,	gachaInfo.m_strIconName, false);
				m_lblName.text = gachaInfo.m_strName;
				break;
		}
	
		// For example, a count of 3 is shown as "x  3", with two spaces.
		m_lblCount.text = string.Format("x  {0}", _stBundleInfo.bundleCount);
	
		return true;
	}

	void OnClick()
	{
	}

	public void OnDestroy()
	{
		Common.Util.Del<UISprite>(ref m_sprProductImg);
		Common.Util.Del<UILabel>(ref m_lblName);
		Common.Util.Del<UILabel>(ref m_lblCount);
	}


}
