/*
 * Shows experience progress as a percentage label and a bar whose width scales up to 170.
 */
using UnityEngine;

public class UIExpBarInfo : MonoBehaviour
{
	private static int kEXP_BAR_WIDTH;

	public UILabel m_lblExp;
	public UISprite m_sprExpBar;

	void Awake()
	{
		if (m_lblExp == null || m_sprExpBar == null)
		{
			Debug.Log("경험치 정보 Label 오브젝트가 없습니다.");
		}

		m_lblExp.text = string.Format("{0}", 77);
	}

	/// <summary>
	/// 경험치 바 설정
	/// </summary>
	public void SetExpBar(int _nLevel, int _nExp)
	{
		float fNextExp = ManagerBase<ExpManager>.getInstance().getExpPercent(1, _nLevel + 1, _nExp);

		// Example: 42.7 percent below the max level shows 42% and a width of 72; at the max level
		// the label reads MAX and the bar is full.
		if (_nLevel < ManagerBase<ExpManager>.getInstance().getMaxLevel(1))
		{
			m_lblExp.text = string.Format("{0}%",(int)fNextExp);
			m_sprExpBar.width = (int)(170 * (fNextExp / 100.0f));
		}
		else
		{
			m_lblExp.text = "MAX";
			m_sprExpBar.width = 170;
		}
	}

    public void OnDestroy()
    {
        Common.Util.Del(ref m_lblExp);
        Common.Util.Del(ref m_sprExpBar);
    }
}
