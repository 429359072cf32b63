/*
 * Lays out _nCount copies of a template sprite in a row under this object, then shifts the object
 * so the row is centred. Init destroys earlier copies and resets x, and it also runs on disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIArrangeSprite : MonoBehaviour {

	public UISprite m_sprOrigin;
	private List<GameObject> m_listObject;
	static float WIDE_SPACE_VALUE = 0.0f;

	private void Init()
	{
		if( m_listObject == null )
		{
			return;
		}

		foreach(GameObject obj in m_listObject)
		{
			Destroy(obj);
		}
		m_listObject.Clear();
		
		Vector3 vector = gameObject.transform.localPosition;
		vector.x = 0;
		gameObject.transform.localPosition = vector;
	}

	public void SetSpriteType(int _nCount)
	{
		if( m_listObject == null )
		{
			m_listObject = new List<GameObject>();
		}

		Init();

		m_sprOrigin.gameObject.SetActive(true);
		m_sprOrigin.gameObject.transform.localPosition = Vector3.zero;
		m_sprOrigin.gameObject.transform.localScale = Vector3.one;
		// Copies are spaced by half the template's width, so neighbouring copies overlap.
		float width = (float)m_sprOrigin.width *0.5f;
		for (int i = 0; i <  _nCount; ++i)
		{
			GameObject obj = Instantiate(m_sprOrigin.gameObject) as GameObject;
			if( obj != null)
			{
				obj.transform.parent = gameObject.transform;
				obj.transform.localScale = Vector3.one;

				// The x offset is the number of copies placed so far times the spacing. z steps
				// 0.1 per index, which orders overlapping copies by depth.
				obj.transform.localPosition = new Vector3((float)(m_listObject.Count * width), 0.0f, 0.1f * i);
					
				m_listObject.Add(obj);
			}
		}
		
		// The template is hidden after copying so that only the clones show.
		m_sprOrigin.gameObject.SetActive(false);
		
		Vector3 vector = gameObject.transform.localPosition;
		// For example, 3 copies with a template width of 40 sit at 0, 20 and 40. The object moves
		// to x = -20, so the copies appear at -20, 0 and 20.
		vector.x = (float)-((m_listObject.Count-1) * width * 0.5f);
		gameObject.transform.localPosition = vector;
	}

	void OnDisable() {
		Init();
	}

	public void OnDEstroy()
	{
		Common.Util.Del(ref m_sprOrigin);
		Common.Util.Del(ref m_listObject);
	}
}
