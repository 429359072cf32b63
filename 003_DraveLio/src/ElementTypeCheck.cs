/// <summary>
/// An element and the hero who brings it; m_IsDone marks it as used by one combo requirement.
/// </summary>
public class ElementTypeCheck
{
	public eELEMENTTYPE m_element;
	public int m_nHeroCode;
	public bool m_IsDone;

	public ElementTypeCheck(eELEMENTTYPE _eElement, int _nHeroCode = 0)
	{
		m_element = _eElement;
		m_nHeroCode = _nHeroCode;
		m_IsDone = false;
	}

	/// <summary>Clears the used mark before a new round of combo checks.</summary>
	public void Init()
	{
		m_IsDone = false;
	}
}
