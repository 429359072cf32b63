/*
 * Adds a widget to its GameObject on Awake: a background texture at m_nDepth when m_bDrowBack is
 * set, otherwise a plain UIWidget; clicks are only logged.
 */
using UnityEngine;

public class UIBlockPanel : MonoBehaviour 
{
	public int					m_nDepth;
	public bool					m_bDrowBack;
    
	void Awake()
	{
		if (m_bDrowBack)
		{
			UITexture t = this.gameObject.AddComponent<UITexture> ();
			if (null != t)
			{
				Common.Util.MakeBGTexture (ref t, this.m_nDepth);
			}
		}
		else
		{
			UIWidget t = this.gameObject.AddComponent<UIWidget>();
		}
	}       

	void OnClick()
	{
		Debug.Log ("block panel is clicked");
	}	
}
