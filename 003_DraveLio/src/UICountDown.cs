/*
 * Shows a countdown number. Awake collects the child tweeners, disables them and hides the label.
 * Each SetCountValue with a new number sets the text, plays the count sound and restarts every
 * child tween.
 */
using UnityEngine;

public class UICountDown : MonoBehaviour 
{
	public UILabel m_lblCountText;
	
	private UITweener[] m_arrTweents;
	
	private int m_nCurrentCountValue = -1;
	
	void Awake()
	{
		Init();
	}
	
	private void Init()
	{
		if(m_arrTweents == null)
			m_arrTweents = GetComponentsInChildren<UITweener>();
		
		if(m_arrTweents != null)
		{
			for(int i = 0; i < m_arrTweents.Length; i++)
			{
				m_arrTweents[i].enabled = false;
			}
		}
		
		//--------------------- 제일 첫 카운트가 4부터 시작하는데 3이전에 보이면서 지우개 함.
		m_lblCountText.alpha = 0;
	}
	
	public void SetCountValue(int _nCountValue)
	{
		// A repeated value is ignored, so calling this every frame with the same number does not
		// replay the sound or the tweens.
		if(m_nCurrentCountValue == _nCountValue)
			return;
		
		m_nCurrentCountValue = _nCountValue;
		
		m_lblCountText.text = m_nCurrentCountValue.ToString();
		
		if(m_arrTweents != null)
		{
			AudioSource touch = sAudioManager.getInstance().EffectSoundPlay( "Ingame_Count_01", true);
			for(int i = 0; i < m_arrTweents.Length; i++)
			{
				m_arrTweents[i].ResetToBeginning();
				m_arrTweents[i].Play(true);
			}
		}
	}
}
