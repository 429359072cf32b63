/*
 * Places a target GameObject next to this object's UILabel or UISprite after the text or sprite
 * changes. SetLabel and SetSprite find the widget lazily, update it, and call ResetPos. ResetPos
 * moves m_gObjTarget along X, Y or both, depending on m_eDirection, to m_fDistance beyond the
 * widget's edge. The edge is worked out from the widget's pivot, width and height, so the target
 * follows the widget as its size changes.
 */
using UnityEngine;
using Common;

public class UIDynamicWidget : MonoBehaviour
{
	public enum	eDirection
	{
		ED_NONE,
		ED_LEFT,
		ED_RIGHT,
		ED_TOP,
		ED_BOTTOM,
		ED_TOP_LEFT,
		ED_TOP_RIGHT,
		ED_BOTTOM_LEFT,
		ED_BOTTOM_RIGHT
	}

	public	GameObject	m_gObjTarget;
	public	eDirection	m_eDirection;
	public	float		m_fDistance;

	private UILabel		m_lblLabel;
	private UISprite	m_sprSprite;

	/// <summary>
	/// Bitmap font captured in Awake and put back by SetLabel when the local TrueType font is not
	/// requested.
	/// </summary>
	private UIFont		m_cOriginFont;

	void Awake()
	{
		if (null == m_lblLabel)
		{
			m_lblLabel = GetComponent<UILabel>();
			if (null != m_lblLabel)
				m_cOriginFont = m_lblLabel.bitmapFont;
		}
		if (null == m_sprSprite)
		{
			m_sprSprite = GetComponent<UISprite>();
		}
	}

	public void SetLabel(string _strText, bool _bUseLocalFont = false)
	{
		if (null == m_lblLabel)
		{
			m_lblLabel = GetComponent<UILabel>();
		}
		
		if (null == m_lblLabel)
			return;
		
		m_lblLabel.text = _strText;
		
		bool bIsReposition = false;

		if(_bUseLocalFont)
		{
			m_lblLabel.trueTypeFont = UI_Manager.CurrentLocalFont;
		}
		else
		{
			m_lblLabel.bitmapFont = m_cOriginFont;
		}
		bIsReposition = ResetPos(m_lblLabel);
	}

	public void SetLabelEffectColor(Color _colEffectColor)
	{
		if (UILabel.Effect.None != m_lblLabel.effectStyle)
		{
			m_lblLabel.effectColor = _colEffectColor;
		}
	}

	public void SetSprite(string _strAtlasPath, string _strSpriteName, bool _bScale = true)
	{
		if (null == m_sprSprite)
		{
			m_sprSprite = GetComponent<UISprite>();
		}
		
		if (null == m_sprSprite)
			return;
		
		Util.SetAtlasImg(ref m_sprSprite, _strAtlasPath, _strSpriteName, _bScale);
		
		// With scaling on, the target is not moved.
		if (true == _bScale)
			return;
		
		bool bIsReposition = ResetPos(m_sprSprite);
	}

	private bool ResetPos(UIWidget _baseObj)
	{
		if (null == m_gObjTarget)
			return false;
		
		if (eDirection.ED_NONE == m_eDirection)
			return false;
		
		// Diagonal directions fall to default and set X, then Y; Y is applied only if X succeeded,
		// which SetPosX always reports.
		switch (m_eDirection)
		{
		
		default:
			if (true == SetPosX(ref _baseObj))
			{
				if (true == SetPosY(ref _baseObj))
				{
					return true;
				}
			}
			break;
		case eDirection.ED_NONE:
			return false;
		case eDirection.ED_LEFT:
		case eDirection.ED_RIGHT:
			return SetPosX(ref _baseObj);
		case eDirection.ED_TOP:
		case eDirection.ED_BOTTOM:
			return SetPosY(ref _baseObj);
		}
		return false;
	}

	private bool SetPosX(ref UIWidget _baseObj)
	{
		float fCalculatePosX = 0;
		switch (_baseObj.pivot)
		{
		case UIWidget.Pivot.TopLeft:
		case UIWidget.Pivot.Left:
		case UIWidget.Pivot.BottomLeft:	
			// Direction names are matched by text, so ED_LEFT, ED_TOP_LEFT and ED_BOTTOM_LEFT all
			// place the target to the left, and any other direction places it to the right.
			if (true == m_eDirection.ToString().Contains("LEFT"))
			{
				fCalculatePosX = _baseObj.transform.localPosition.x - m_fDistance;
			}
			else
			{
				// Example: pivot Left, x 10, width 100 and distance 5 put the target at 115, past
				// the right edge.
				fCalculatePosX = _baseObj.transform.localPosition.x + _baseObj.width + m_fDistance;
			}
			break;
			
		case UIWidget.Pivot.TopRight:
		case UIWidget.Pivot.Right:
		case UIWidget.Pivot.BottomRight:	
			if (true == m_eDirection.ToString().Contains("LEFT"))
			{
				fCalculatePosX = _baseObj.transform.localPosition.x - _baseObj.width - m_fDistance;
			}
			else
			{
				fCalculatePosX = _baseObj.transform.localPosition.x + m_fDistance;
			}
			break;

		case UIWidget.Pivot.Top:
		case UIWidget.Pivot.Bottom:
		case UIWidget.Pivot.Center:
			if (true == m_eDirection.ToString().Contains("LEFT"))
			{
				// Example: a centered pivot with x 0, width 80 and distance 4 gives -44, which is
				// 4 units left of the left edge at -40.
				fCalculatePosX = _baseObj.transform.localPosition.x - _baseObj.width/2f - m_fDistance;
			}
			else
			{
				fCalculatePosX = _baseObj.transform.localPosition.x + _baseObj.width/2f + m_fDistance;
			}
			break;
		}
		// Top and Bottom pivots are centered horizontally, so they share the Center case above.
		m_gObjTarget.transform.localPosition = new Vector3(fCalculatePosX, m_gObjTarget.transform.localPosition.y, m_gObjTarget.transform.localPosition.z);
		
		return true;
	}

	private bool SetPosY(ref UIWidget _baseObj)
	{
		float fCalculatePosY = 0;
		switch (_baseObj.pivot)
		{
		case UIWidget.Pivot.TopLeft:
		case UIWidget.Pivot.Top:
		case UIWidget.Pivot.TopRight:	
			// Any direction name without TOP, including ED_BOTTOM and the bottom diagonals, places
			// the target below.
			if (true == m_eDirection.ToString().Contains("TOP"))
			{
				fCalculatePosY = _baseObj.transform.localPosition.y + m_fDistance;
			}
			else
			{
				// Example: a top pivot at y 0 with height 30 and distance 5 gives -35, which is 5
				// units under the bottom edge.
				fCalculatePosY = _baseObj.transform.localPosition.y - _baseObj.height - m_fDistance;
			}
			break;
			
		case UIWidget.Pivot.BottomLeft:	
		case UIWidget.Pivot.Bottom:	
		case UIWidget.Pivot.BottomRight:
			if (true == m_eDirection.ToString().Contains("TOP"))
			{
				fCalculatePosY = _baseObj.transform.localPosition.y + _baseObj.height + m_fDistance;
			}
			else
			{
				fCalculatePosY = _baseObj.transform.localPosition.y - m_fDistance;
			}
			break;

		case UIWidget.Pivot.Left:
		case UIWidget.Pivot.Right:
		case UIWidget.Pivot.Center:
			if (true == m_eDirection.ToString().Contains("TOP"))
			{
				fCalculatePosY = _baseObj.transform.localPosition.y + _baseObj.height/2f + m_fDistance;
			}
			else
			{
				fCalculatePosY = _baseObj.transform.localPosition.y - _baseObj.height/2f - m_fDistance;
			}
			break;
		}
		m_gObjTarget.transform.localPosition = new Vector3(m_gObjTarget.transform.localPosition.x, fCalculatePosY, m_gObjTarget.transform.localPosition.z);
		
		return true;
	}

    public void OnDestroy()
    {
        Util.Del(ref m_gObjTarget);
        Util.Del(ref m_lblLabel);
        Util.Del(ref m_sprSprite);
    }

}
