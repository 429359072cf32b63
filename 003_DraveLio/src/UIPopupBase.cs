/*
 * Base behaviour for modal popups tracked on UI_Manager's popup stack. When m_bDrawBack is set,
 * Awake builds a child "Block" object with a collider and a translucent black texture behind the
 * popup. OpenPopup activates the object, pushes it on the stack and runs the after-open delegate
 * one frame later. ClosePopup deactivates it and pops the stack. Subclasses can override these
 * virtual methods.
 */
using UnityEngine;
using System.Collections;


public class UIPopupBase : MonoBehaviour
{
	public bool m_ButtonOnly;
	bool m_bActive = true;
	public bool m_bDrawBack = true;

	protected BoxCollider m_colBack;
	protected UITexture m_texBack;
	protected GameObject m_gObjBlock;

	public BaseDelegate.delegateFunc m_dgSetAfterOpen;
	public BaseDelegate.delegateFunc m_dgSetClose;

	public bool UseEffect;
	public bool IsDoneEffect;

	public bool Active
	{
		get
		{
			return m_bActive;
		}
		set
		{
			m_bActive = value;
			gameObject.SetActive(value);
		}
	}

	public virtual void Awake()
	{
		if( m_bDrawBack == false )
			return; 

		// The collider and texture are 1280x960 and the block is scaled by 2.4, so it covers far
		// more than that area; depth -1 draws it before widgets of higher depth.
		m_gObjBlock = new GameObject();
		m_gObjBlock.transform.parent = this.transform;
		m_gObjBlock.transform.localPosition = Vector3.zero;
		m_gObjBlock.transform.localScale = new Vector3( 2.4f, 2.4f, 2.4f );
		m_gObjBlock.name = "Block";
		m_colBack = m_gObjBlock.GetComponent<BoxCollider>();
		if( m_colBack == null )
		{
			m_colBack = m_gObjBlock.AddComponent<BoxCollider>();
		}
		m_colBack.size = new Vector3( 1280f, 960f, 1 );
		m_texBack = m_gObjBlock.GetComponent<UITexture>();
		if( m_texBack == null )
		{
			m_texBack = m_gObjBlock.AddComponent<UITexture>();
		}
		MakeTexture( ref m_texBack );
		m_texBack.width = 1280;
		m_texBack.height = 960;
		m_texBack.depth = -1;
	}
	public virtual void OpenPopup()
	{
		// Both delegates are cleared on every open, so callers must assign m_dgSetAfterOpen after
		// calling OpenPopup and within the same frame.
		m_dgSetAfterOpen = null;
		m_dgSetClose = null;
		IsDoneEffect = false;
		gameObject.SetActive(true);
		UI_Manager.Instance.m_StackUIPopupBase.Push( this );
		StartCoroutine(SetAfterOpen());
	}
	IEnumerator SetAfterOpen()
	{
		// Waiting one frame gives the caller the rest of this frame to set the delegate; clearing
		// it after the call makes it fire only once.
		yield return null;
		if( m_dgSetAfterOpen != null )
		{
			m_dgSetAfterOpen.Invoke();
			m_dgSetAfterOpen = null;
		}
	}
	public virtual void ClosePopup()
	{
		// With UseEffect set, closing is ignored until IsDoneEffect becomes true; an inactive
		// popup is also ignored, so a repeated close does not pop the stack twice.
		if( UseEffect )
		{
			if( IsDoneEffect == false )
			{
				return;
			}
		}
		if( gameObject.activeSelf == false )
		{
			return;
		}
		int nSize = UI_Manager.Instance.m_StackUIPopupBase.Count;
		if( nSize > 0 )
		{
			// Deactivates this popup, then removes the top entry of the popup stack.
			Deactivate(0);
			UIPopupBase curr = UI_Manager.Instance.m_StackUIPopupBase.Pop();
		}
	}
	public virtual void Init()
	{
		gameObject.SetActive(false);
	}

	public virtual void SetBackDepth( int _nDepth )
	{
		if( m_texBack != null )
		{
			m_texBack.depth = _nDepth;
		}
	}
	void MakeTexture( ref UITexture _texture )
	{
		// Fills a 4x4 texture with black at 70% alpha; the widget stretches it to its 1280x960
		// size.
		Color color = new Color( 0, 0, 0, 0.7f );
		Texture2D tex = new Texture2D( 4, 4, TextureFormat.ARGB32, false );
		for (int x = 0; x < 4; x++)
		{
			for (int y = 0; y < 4; y++)
			{
				tex.SetPixel(x, y, color);
			}
		}
		tex.Apply();
		_texture.mainTexture = tex;
	}

	protected void OnOK()
	{
		ClosePopup();
	}

	public virtual void OnDestroy()
	{
		Common.Util.Del<BoxCollider>( ref m_colBack );
		Common.Util.Del<UITexture>( ref m_texBack );
		Common.Util.Del<GameObject>( ref m_gObjBlock );
	}

	/// <summary>
	/// Arguments are ignored; the params signature lets callers pass anything, as ClosePopup does
	/// with Deactivate(0).
	/// </summary>
	public void Deactivate( params object[] _arglist )
	{
		gameObject.SetActive(false);
	}
}
