using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shared process view of the enchant screen: the target item name and 3D model, the
/// decoration circle and effects, the progress bar, and the result panel.
/// </summary>
public class UIEnchant_Process : MonoBehaviour
{
	[HideInInspector]
	public UIEnchantMgr m_cEnchantMgr;

	public UIEnchant_Progress m_cEnchant_Progress;
	public UIEnchant_Result m_cEnchant_Result;

	public UILabel m_lblTargetItemName;
	public UISprite m_sprTitleDeco_L;
	public UISprite m_sprTitleDeco_R;

	public GameObject m_gObjDirectionRoot;
	public GameObject m_gObjTargetDirectionRoot;
	public GameObject m_gObj3DRoot;
	[HideInInspector]
	public GameObject m_gObj3DLoadObj;

	public TweenPosition m_twTargetItem2D;
	public TweenPosition m_twTargetItem3D;
	public TweenColor m_twDecoCircle;

	public GameObject m_gObjCircleEffect_Y;
	public GameObject m_gObjCircleEffect_B;

	/// <summary>Effects spawned during the process; the result destroys them.</summary>
	[HideInInspector]
	public List<GameObject> m_gObjEffectList = new List<GameObject>();

	public void Init()
	{
		if (m_cEnchant_Progress != null)
		{
			m_cEnchant_Progress.m_cEnchantMgr = m_cEnchantMgr;
			m_cEnchant_Progress.gameObject.SetActive(false);
		}
		if (m_cEnchant_Result != null)
		{
			m_cEnchant_Result.m_cEnchantMgr = m_cEnchantMgr;
			m_cEnchant_Result.gameObject.SetActive(false);
		}
		if (m_gObjCircleEffect_Y != null) m_gObjCircleEffect_Y.SetActive(false);
		if (m_gObjCircleEffect_B != null) m_gObjCircleEffect_B.SetActive(false);
		ClearEffects();
	}

	/// <summary>
	/// Shows the target's name in its grade colour. _bResult is true when called from the result
	/// panel, which keeps the result view open.
	/// </summary>
	public void SetTargetItem(bool _bResult)
	{
		if (m_cEnchantMgr == null || m_cEnchantMgr.m_cTargetItemBase == null)
			return;

		ItemBase cItemBase = m_cEnchantMgr.m_cTargetItemBase;
		if (m_lblTargetItemName != null)
		{
			m_lblTargetItemName.text = string.Format("{0}{1}", NGUIText.EncodeColor(UI_Manager.Instance.GetGradeColor(cItemBase.m_eGrade)), cItemBase.m_strName);
			m_lblTargetItemName.effectColor = UI_Manager.Instance.GetGradeOutLineColor(cItemBase.m_eGrade);
		}

		if (!_bResult && m_cEnchant_Result != null)
			m_cEnchant_Result.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides the result and runs the progress bar, which sends the request.
	/// </summary>
	public void StartProcess()
	{
		if (m_cEnchant_Result != null)
		{
			m_cEnchant_Result.SetBeforeTargetInfo();
			m_cEnchant_Result.gameObject.SetActive(false);
		}
		if (m_cEnchant_Progress != null)
		{
			m_cEnchant_Progress.m_cEnchantMgr = m_cEnchantMgr;
			m_cEnchant_Progress.StartEnchant();
		}
	}

	/// <summary>
	/// Called by the progress view once the answer came: hides the bar and shows the result.
	/// </summary>
	public void ShowEnchantResult()
	{
		if (m_cEnchant_Progress != null)
			m_cEnchant_Progress.gameObject.SetActive(false);

		if (m_cEnchantMgr != null)
			m_cEnchantMgr.m_bProgressing = false;

		if (m_cEnchant_Result != null)
		{
			m_cEnchant_Result.gameObject.SetActive(true);
			m_cEnchant_Result.ShowResult(true);
		}
	}

	public void ClearEffects()
	{
		for (int i = 0; i < m_gObjEffectList.Count; i++)
		{
			if (m_gObjEffectList[i] != null)
				Destroy(m_gObjEffectList[i]);
		}
		m_gObjEffectList.Clear();
	}

	public void OnDestroy()
	{
		ClearEffects();
		Common.Util.Del(ref m_cEnchant_Progress);
		Common.Util.Del(ref m_cEnchant_Result);
		Common.Util.Del(ref m_lblTargetItemName);
		Common.Util.Del(ref m_sprTitleDeco_L);
		Common.Util.Del(ref m_sprTitleDeco_R);
		Common.Util.Del(ref m_twTargetItem2D);
		Common.Util.Del(ref m_twTargetItem3D);
		Common.Util.Del(ref m_twDecoCircle);
	}
}
