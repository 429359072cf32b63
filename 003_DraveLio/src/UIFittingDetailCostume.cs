using UnityEngine;

/// <summary>
/// One costume of the fitting list: its icon, whether it is owned or worn, and the selection
/// frame. Touching it tries the costume on in the preview.
/// </summary>
public class UIFittingDetailCostume : MonoBehaviour
{
	public UISprite m_sprIcon;
	public UISprite m_sprSelected;
	public GameObject m_gObjHave;
	public GameObject m_gObjWearing;

	private CostumeDataInfo m_cInfo = null;
	private UIFittingDetail m_cParent = null;

	public CostumeDataInfo INFO
	{
		get { return m_cInfo; }
	}

	public void SetInfo(UIFittingDetail _cParent, CostumeDataInfo _cInfo, bool _bHave, bool _bWearing)
	{
		m_cParent = _cParent;
		m_cInfo = _cInfo;

		Common.Util.SetAtlasImg(ref m_sprIcon, _cInfo.COS_RES_ATLAS, _cInfo.COS_RES_ICON, false);
		m_gObjHave.SetActive(_bHave);
		m_gObjWearing.SetActive(_bWearing);
		Selected = false;
	}

	public bool Selected
	{
		get { return m_sprSelected.enabled; }
		set { m_sprSelected.enabled = value; }
	}

	private void OnClick()
	{
		if (m_cParent != null)
			m_cParent.SelectCostume(this);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_sprIcon);
		Common.Util.Del(ref m_sprSelected);
		Common.Util.Del(ref m_gObjHave);
		Common.Util.Del(ref m_gObjWearing);
		m_cInfo = null;
		m_cParent = null;
	}
}
