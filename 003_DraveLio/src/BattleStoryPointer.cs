using UnityEngine;

/// <summary>
/// The pointing hand of the story battle. SetEvent moves it onto a button and shows it; when that
/// button is clicked the hand hides and the finish delegate runs once.
/// </summary>
public class BattleStoryPointer : MonoBehaviour
{
	private BaseDelegate.delegateFunc m_dgFinish = null;
	private UIButton m_cTargetButton = null;
	private EventDelegate m_cClickDelegate = null;

	public void SetOnFinishDelegate(BaseDelegate.delegateFunc _dgFinish)
	{
		m_dgFinish = _dgFinish;
	}

	public void SetEvent(GameObject _gObjTarget)
	{
		if (_gObjTarget == null)
			return;

		transform.position = _gObjTarget.transform.position;
		gameObject.SetActive(true);

		m_cTargetButton = _gObjTarget.GetComponent<UIButton>();
		if (m_cTargetButton == null && _gObjTarget.transform.parent != null)
			m_cTargetButton = _gObjTarget.transform.parent.GetComponent<UIButton>();
		if (m_cTargetButton != null)
		{
			m_cClickDelegate = new EventDelegate(OnTargetClick);
			m_cClickDelegate.oneShot = true;
			m_cTargetButton.onClick.Add(m_cClickDelegate);
		}
	}

	private void OnTargetClick()
	{
		gameObject.SetActive(false);
		m_cTargetButton = null;
		m_cClickDelegate = null;
		if (m_dgFinish != null)
			m_dgFinish();
	}
}
