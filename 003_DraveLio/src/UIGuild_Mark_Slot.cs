using UnityEngine;

/// <summary>
/// One guild mark of the guild creation list. Touching it selects it and clears the other marks
/// of the list.
/// </summary>
public class UIGuild_Mark_Slot : MonoBehaviour
{
	public UISprite m_sprMark;
	public UISprite m_sprSelected;

	private int m_nMarkUID = 0;
	private bool m_bIsSelected = false;

	public int MarkUID
	{
		get { return m_nMarkUID; }
	}

	public bool IsSelected
	{
		get { return m_bIsSelected; }
		set
		{
			m_bIsSelected = value;
			m_sprSelected.enabled = value;
		}
	}

	public void SetMarkSlot(int _nMarkUID, string _strAtlasPath, string _strSpriteName)
	{
		m_nMarkUID = _nMarkUID;
		Common.Util.SetAtlasImg(ref m_sprMark, _strAtlasPath, _strSpriteName, false);
		IsSelected = false;
	}

	private void OnClick()
	{
		if (transform.parent != null)
		{
			UIGuild_Mark_Slot[] arrSlot = transform.parent.GetComponentsInChildren<UIGuild_Mark_Slot>(true);
			for (int i = 0; i < arrSlot.Length; ++i)
				arrSlot[i].IsSelected = false;
		}
		IsSelected = true;
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_sprMark);
		Common.Util.Del(ref m_sprSelected);
	}
}
