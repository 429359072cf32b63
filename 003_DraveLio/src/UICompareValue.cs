/*
 * Displays the difference between a before and an after value as a colored label and an arrow.
 * Both overloads subtract before from after and pass the result to SetCompareUI. When the values
 * are equal, SetCompareUI hides the object by scaling it to zero.
 */
using UnityEngine;
using Common;

public class UICompareValue : MonoBehaviour
{
	public UISprite				m_sprArrow;
	public UIDynamicWidget		m_clblCompareValue;

	public UICompareValue()
	{
	}

	public void Init()
	{
		gameObject.SetActive(false);
	}
	
	public void SetCompareValue(int _nBeforeValue, int _nAfterValue)
	{
		int nResultValue = _nAfterValue - _nBeforeValue;
		
		SetCompareUI(nResultValue);

	}
	
	public void SetCompareValue(float _fBeforeValue, float _fAfterValue)
	{
		float fResultValue = _fAfterValue - _fBeforeValue;
		
		SetCompareUI(fResultValue);
	}

	
	private void SetCompareUI(float _fCompareResult)
	{
		if (0 == _fCompareResult)
		{
			gameObject.transform.localScale = Vector3.zero;
			return;
		}
		
		gameObject.transform.localScale = Vector3.one;
		
		// A drop shows red with the arrow turned 180 degrees and a rise shows green; the label
		// shows the absolute value, so 10 to 7 gives a red label reading +3.
		Color vColor = _fCompareResult < 0 ? Color.red : Color.green;
		
		m_clblCompareValue.m_fDistance = _fCompareResult < 0 ? 23 : 1;
		m_clblCompareValue.SetLabel(string.Format("[{0}]+{1}[-]", NGUIText.EncodeColor(vColor), Mathf.Abs(_fCompareResult)), false);
		
		m_sprArrow.color = vColor;
		
		m_sprArrow.transform.localRotation = _fCompareResult < 0 ? Quaternion.Euler (0, 0, 180) : Quaternion.identity;
		
		gameObject.SetActive(true);
	}

    public void OnDestroy()
    {
        Util.Del(ref m_sprArrow);
        Util.Del(ref m_clblCompareValue);
    }
}
