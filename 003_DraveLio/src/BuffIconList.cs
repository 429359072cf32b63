using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Row of buff icons next to an HP bar, cloned from m_sprTemplate. Icons are laid out in a row
/// from the bar's left end; IsUp puts the row above the bar instead of below it.
/// </summary>
public class BuffIconList : MonoBehaviour
{
	public UISprite m_sprTemplate = null;
	public int m_nIconSize = 24;
	/// <summary>Seconds an icon shown with IconViewStart stays.</summary>
	public float m_fViewTime = 1.5f;
	[HideInInspector]
	public bool IsUp = false;

	private Dictionary<BuffInfo, UISprite> m_dicIcon = new Dictionary<BuffInfo, UISprite>();
	private Dictionary<BuffInfo, float> m_dicViewTime = new Dictionary<BuffInfo, float>();
	private int m_nBarWidth = 0;

	public void AddSkillBuff(BuffInfo _cBuffInfo, int _nBarWidth)
	{
		if (_cBuffInfo == null || m_dicIcon.ContainsKey(_cBuffInfo))
			return;
		m_nBarWidth = _nBarWidth;
		m_dicIcon.Add(_cBuffInfo, CreateIcon(_cBuffInfo));
		Arrange();
	}

	public void RemoveSkillBuff(BuffInfo _cBuffInfo)
	{
		UISprite spr;
		if (_cBuffInfo == null || m_dicIcon.TryGetValue(_cBuffInfo, out spr) == false)
			return;
		m_dicIcon.Remove(_cBuffInfo);
		m_dicViewTime.Remove(_cBuffInfo);
		if (spr != null)
			Destroy(spr.gameObject);
		Arrange();
	}

	/// <summary>Shows the buff's icon for m_fViewTime seconds.</summary>
	public void IconViewStart(BuffInfo _cBuffInfo)
	{
		if (_cBuffInfo == null)
			return;
		if (m_dicIcon.ContainsKey(_cBuffInfo) == false)
		{
			m_dicIcon.Add(_cBuffInfo, CreateIcon(_cBuffInfo));
			Arrange();
		}
		m_dicViewTime[_cBuffInfo] = m_fViewTime;
	}

	void Update()
	{
		if (m_dicViewTime.Count == 0)
			return;
		List<BuffInfo> listEnd = new List<BuffInfo>();
		List<BuffInfo> listKeys = new List<BuffInfo>(m_dicViewTime.Keys);
		for (int i = 0; i < listKeys.Count; ++i)
		{
			m_dicViewTime[listKeys[i]] -= Time.deltaTime;
			if (m_dicViewTime[listKeys[i]] <= 0f)
				listEnd.Add(listKeys[i]);
		}
		for (int i = 0; i < listEnd.Count; ++i)
			RemoveSkillBuff(listEnd[i]);
	}

	private UISprite CreateIcon(BuffInfo _cBuffInfo)
	{
		if (m_sprTemplate == null)
			return null;
		GameObject gObj = Instantiate(m_sprTemplate.gameObject) as GameObject;
		gObj.transform.parent = transform;
		gObj.transform.localScale = Vector3.one;
		gObj.SetActive(true);
		UISprite spr = gObj.GetComponent<UISprite>();
		Common.Util.SetAtlasImg(ref spr, _cBuffInfo.m_strIconResAtlas, _cBuffInfo.m_strIconRes);
		return spr;
	}

	private void Arrange()
	{
		float fY = IsUp ? m_nIconSize : -m_nIconSize;
		int nIdx = 0;
		foreach (KeyValuePair<BuffInfo, UISprite> kvp in m_dicIcon)
		{
			if (kvp.Value == null)
				continue;
			kvp.Value.transform.localPosition = new Vector3(-m_nBarWidth * 0.5f + nIdx * m_nIconSize, fY, 0f);
			++nIdx;
		}
	}
}
