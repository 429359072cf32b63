using UnityEngine;

/// <summary>
/// 버튼 누를 때, 계속 통신
/// </summary>

public class UIPressingEvent : MonoBehaviour
{
	/// <summary>
	/// 대상 오브젝트
	/// </summary>
	public GameObject m_Target = null;

	/// <summary>
	/// 버튼 pressed 시
	/// </summary>
	public string m_strPressFuncName;

	/// <summary>
	/// 버튼 release 시
	/// </summary>
	public string m_strReleaseFuncName;

	/// <summary>
	/// Two separate UIButtonMessage components are needed because each one holds a single trigger.
	/// </summary>
	private UIButtonMessage m_cPressMsg;
	private UIButtonMessage m_cReleaseMsg;

	public bool m_bIncludeChildren = false;

	void Awake()
	{
		if (null == m_cPressMsg)
		{
			// 버튼 누를 때 이벤트 처리
			m_cPressMsg = gameObject.AddComponent<UIButtonMessage>();
		}

		if (null == m_cReleaseMsg)
		{
			// 버튼 땔 때 이벤트 처리
			m_cReleaseMsg = gameObject.AddComponent<UIButtonMessage>();
		}

		// 이벤트 타입
		m_cPressMsg.trigger = UIButtonMessage.Trigger.OnPress;
		m_cReleaseMsg.trigger = UIButtonMessage.Trigger.OnRelease;

		// 이벤트 명
		m_cPressMsg.functionName = m_strPressFuncName;
		m_cReleaseMsg.functionName = m_strReleaseFuncName;

		// Function names and includeChildren are copied only here, so later changes to those
		// public fields have no effect. The target can still be changed through SetEventTarget.
		m_cPressMsg.includeChildren = m_cReleaseMsg.includeChildren = m_bIncludeChildren;

		// 이벤트 타겟 설정
		SetEventTarget(m_Target);
	}

	/// <summary>
	/// 이벤트에 반응할 타겟 설정
	/// </summary>
	public void SetEventTarget(GameObject _gObjTarget)
	{
		// Keeps m_Target and both messages pointing at the same object.
		m_Target = m_cPressMsg.target = m_cReleaseMsg.target = _gObjTarget;
	}

    public void OnDestroy()
    {
        Common.Util.Del(ref m_Target);
        Common.Util.Del(ref m_cPressMsg);
        Common.Util.Del(ref m_cReleaseMsg);
    }
}
