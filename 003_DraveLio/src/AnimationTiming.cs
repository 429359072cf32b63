using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Timed events of an animated object. CallEvents(receiver, clip) starts the events listed for
/// that clip; each one sends its message to the receiver when its time has passed.
/// </summary>
public class AnimationTiming : MonoBehaviour
{
	[System.Serializable]
	public class TimingEvent
	{
		public string m_strClip = string.Empty;
		public float m_fTime = 0f;
		public string m_strMessage = string.Empty;
	}

	public TimingEvent[] m_arrEvents = new TimingEvent[0];

	private MonoBehaviour m_cReceiver = null;
	private List<TimingEvent> m_listRunning = new List<TimingEvent>();
	private float m_fElapsed = 0f;

	public void Init()
	{
		m_cReceiver = null;
		m_listRunning.Clear();
		m_fElapsed = 0f;
	}

	public void CallEvents(MonoBehaviour _cReceiver, string _strClip)
	{
		m_cReceiver = _cReceiver;
		m_fElapsed = 0f;
		m_listRunning.Clear();
		for (int i = 0; i < m_arrEvents.Length; ++i)
		{
			if (m_arrEvents[i] != null && m_arrEvents[i].m_strClip == _strClip)
				m_listRunning.Add(m_arrEvents[i]);
		}
	}

	void Update()
	{
		if (m_cReceiver == null || m_listRunning.Count == 0)
			return;
		m_fElapsed += Time.deltaTime;
		for (int i = m_listRunning.Count - 1; i >= 0; --i)
		{
			if (m_fElapsed >= m_listRunning[i].m_fTime)
			{
				m_cReceiver.SendMessage(m_listRunning[i].m_strMessage, SendMessageOptions.DontRequireReceiver);
				m_listRunning.RemoveAt(i);
			}
		}
	}
}
