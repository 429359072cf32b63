/*
 * Drives one period tab: it shows a duration label and switches between selected and unselected
 * looks. Each tab takes its own index from its object name in Awake, and that index picks its
 * selected gauge sprite. Init hides the tab, and SetData fills it and shows it again.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class UIHeroHouseProgress : MonoBehaviour
{
	public UISprite m_sprGauge;

	public UISprite m_sprCheckMark;

	public UILabel m_lblPeriod;

	public UILabel m_lblTotalTime;

	/// <summary>
	/// Filled in Awake from the object name. It indexes GAUGE_RESOURCES in OnSelected, so it must
	/// be between 0 and 3.
	/// </summary>
	private int m_nIdx;

	private readonly string[] GAUGE_RESOURCES = new string[]
	{
		"Hero_Tab_BG",
		"Hero_Tab_BG_1",
		"Hero_Tab_BG_2",
		"Hero_Tab_BG_3"
	};

	private void Awake()
	{
		// Common.Util.getRegexReplace runs a digit pattern over the object name and the result is
		// parsed as an int. int.Parse throws if the result is not numeric.
		this.m_nIdx = int.Parse(Common.Util.getRegexReplace("([0-9]+)", base.gameObject.name, string.Empty, RegexOptions.None));
	}

	public void Init()
	{
		this.m_lblTotalTime.text = string.Empty;
		this.m_sprCheckMark.enabled = false;
		this.m_sprGauge.spriteName = this.GAUGE_RESOURCES[0];
		this.m_lblPeriod.enabled = false;
		this.m_lblTotalTime.enabled = false;
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Values of 60 or more are divided by 60 with integer division and use the first string key.
	/// For example, 150 shows as 2. Smaller values are shown as they are, with the second key.
	/// </summary>
	public void SetData(int _nTotalTime)
	{
		this.m_lblPeriod.enabled = true;
		this.m_lblTotalTime.enabled = true;
		string text = string.Empty;
		if (_nTotalTime >= 60)
		{
			_nTotalTime /= 60;
			text = string.Format("{0} {1}", _nTotalTime, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("유닛 등급 승급_경과 시간_시간_표시_H"));
		}
		else
		{
			text = string.Format("{0} {1}", _nTotalTime, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("유닛 등급 승급_경과 시간_분_표시_M"));
		}
		this.m_lblTotalTime.text = text;
		base.gameObject.SetActive(true);
	}

	/// <summary>
	/// The unselected look always uses "Hero_Tab_BG", the same sprite as index 0, and a light tan
	/// text colour with a black outline. The selected look uses the tab's own sprite and black text
	/// with a white outline.
	/// </summary>
	public void OnSelected(bool _bIsSelected)
	{
		if (_bIsSelected)
		{
			this.m_sprCheckMark.enabled = true;
			this.m_sprGauge.spriteName = this.GAUGE_RESOURCES[this.m_nIdx];
			this.m_lblPeriod.color = Color.black;
			this.m_lblPeriod.effectColor = Color.white;
			this.m_lblTotalTime.color = Color.black;
			this.m_lblTotalTime.effectColor = Color.white;
		}
		else
		{
			this.m_sprCheckMark.enabled = false;
			this.m_sprGauge.spriteName = "Hero_Tab_BG";
			this.m_lblPeriod.color = new Color(0.9529412f, 0.8392157f, 0.6666667f, 1f);
			this.m_lblPeriod.effectColor = Color.black;
			this.m_lblTotalTime.color = new Color(0.9529412f, 0.8392157f, 0.6666667f, 1f);
			this.m_lblTotalTime.effectColor = Color.black;
		}
	}

	private void OnDestroy()
	{
		Common.Util.Del<UISprite>(ref this.m_sprGauge);
		Common.Util.Del<UISprite>(ref this.m_sprCheckMark);
		Common.Util.Del<UILabel>(ref this.m_lblPeriod);
		Common.Util.Del<UILabel>(ref this.m_lblTotalTime);
	}
}
