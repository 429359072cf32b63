/*
 * Drives a drop-down language picker made of a header button showing the current language and a
 * grid listing the others. Start clones the template once for each code below MAX, styles the
 * first and last buttons, hides the list, then swaps the saved language into the header. Touching
 * the header toggles the list. Touching another entry swaps it with the header, stores it in
 * ChatManager and closes the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIChatLanguageGroup : MonoBehaviour {

	public UIScrollView		m_cScrollView;
	public UIGrid			m_cListContainer;
	public UIChatLanguage	m_cLanguageDummy;
	public UIChatLanguage	m_cBasicLanguage;
	public UISprite			m_sprBackground;

	readonly int LANGUAGE_BUTTON_HEIGHT = 65;      
	List<UIChatLanguage>	m_lLanguages = new List<UIChatLanguage>();
	bool					m_bOpenList = false;	

	void Awake()
	{
		// MAX marks the header as empty, so the first SetLanguage call hides the list entry that
		// receives it.
		m_cBasicLanguage.SetInfo(COMMONTYPE.eLangCode.MAX);
	} // Awake

	void Start ()
	{
		for( int i = 0; i < (int)COMMONTYPE.eLangCode.MAX; ++i )
		{
			GameObject newLanguageSlot = NGUITools.AddChild(m_cListContainer.gameObject, m_cLanguageDummy.gameObject);
			UIChatLanguage cLanguage = newLanguageSlot.GetComponent<UIChatLanguage>();
			if (cLanguage == null)
			{
				Debug.LogError("Can't find UIChatLanguage");
				// Returning here skips the layout and hiding below, leaving any created entries
				// visible.
				return;
			}
			cLanguage.SetInfo((COMMONTYPE.eLangCode)i);
			// With three codes, for example, the entries get button types 0, 1 and 2.
			if (i == 0)
				cLanguage.SetButtonType(0);
			else if (i == ((int)COMMONTYPE.eLangCode.MAX - 1))
				cLanguage.SetButtonType(2);
			else
				cLanguage.SetButtonType(1);

			newLanguageSlot.SetActive(true);
			m_lLanguages.Add(cLanguage);
		}

		m_cListContainer.Reposition();
		m_cScrollView.ResetPosition();

		m_cListContainer.gameObject.SetActive(false);
		m_sprBackground.gameObject.SetActive(false);

		// 현재 언어 코드 바인딩 시키기
		SetLanguage(ChatManager.Instance.m_eCurrentLanguage);

		// Shows at most six rows: 6 × 65 = 390 units. The count includes the entry hidden by
		// SetLanguage, so four codes give 260 even though only three rows show.
		m_sprBackground.height = Mathf.Min(6, m_lLanguages.Count) * LANGUAGE_BUTTON_HEIGHT;
	}

	void InitList()
	{
	}

	void Update () {
	
	}

	/// <summary>
	/// Swaps the header with the matching list entry, which takes the header's old code. On the
	/// first call that old code is MAX, so the entry is hidden and the grid is repositioned. If no
	/// entry matches, nothing is swapped, but ChatManager still stores the new code.
	/// </summary>
	public void SetLanguage(COMMONTYPE.eLangCode _eNewLanguage)
	{
		for (int i = 0; i < m_lLanguages.Count; ++i)
		{
			if(m_lLanguages[i].m_eLanguage == _eNewLanguage)
			{
				COMMONTYPE.eLangCode t = m_lLanguages[i].m_eLanguage;
				m_lLanguages[i].SetInfo(m_cBasicLanguage.m_eLanguage);
				if (m_cBasicLanguage.m_eLanguage == COMMONTYPE.eLangCode.MAX)
				{
					m_lLanguages[i].gameObject.SetActive(false);
					m_cListContainer.Reposition();
				}
				m_cBasicLanguage.SetInfo(t);
				break;
			}
		}

		ChatManager.Instance.m_eCurrentLanguage = _eNewLanguage;
	}

	public void ResetList()
	{
		m_bOpenList = false;
	}

	void ShowList()
	{
	}

	public void OnLanguageTouched(GameObject _gObjSender)
	{
		if (_gObjSender == null)
		{
			Debug.LogError("_gObjSender is null.");
			return;
		}

		UIChatLanguage cLanguage = _gObjSender.GetComponent<UIChatLanguage>();
		if (cLanguage == null)
		{
			Debug.LogError("Cant' find UIChatLanguage");
			return;
		}

		// Touching the header only toggles the list; touching any other entry always closes it.
		if (m_cBasicLanguage.m_eLanguage == cLanguage.m_eLanguage) 
		{
			if(m_bOpenList == true)
				m_bOpenList = false;
			else
				m_bOpenList = true;
		}		
		else
		{
			SetLanguage(cLanguage.m_eLanguage);
			m_bOpenList = false;
		}

		m_cListContainer.gameObject.SetActive(m_bOpenList);
		m_sprBackground.gameObject.SetActive(m_bOpenList);
	}
}
