/// <summary>
/// Text section of a detail panel: shows a string and sizes the section to the label's height plus
/// 40.
/// </summary>
public class UITextType : UIDetailCategoryBase
{
	public UILabel m_lblText;

	public void SetSlot(string _strText)
	{
		base.SetSlot();
		m_lblText.text = _strText;
		SetInfoArea(m_lblText.height + 40);
	}

	public override void OnDestroy()
	{
		Common.Util.Del(ref m_lblText);
		Common.Util.Del(ref m_sprInfoArea);
		Common.Util.Del(ref m_colDragArea);
		base.OnDestroy();
	}
}
