using UnityEngine;

/// <summary>
/// The battle-start banner. m_dgComplete is called when the banner ends; by default it starts the
/// battle, a mode waiting for a server signal calls it itself.
/// </summary>
public class UIInGameBattleStart : MonoBehaviour
{
	public delegate void CompleteFunc();

	public UITweener m_twBanner = null;
	public CompleteFunc m_dgComplete = null;

	void Awake()
	{
		m_dgComplete = OnComplete;
	}

	public void Play()
	{
		gameObject.SetActive(true);
		if (m_twBanner != null)
		{
			m_twBanner.ResetToBeginning();
			m_twBanner.PlayForward();
		}
	}

	private void OnComplete()
	{
		gameObject.SetActive(false);
		if (InGameLoader.m_cInGameMain != null)
			InGameLoader.m_cInGameMain.SetInGameStart();
	}
}
