using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The in-game subtitle box. TriggerDialog queues a dialog group (or custom tutorial lines) and
/// shows the first line; OnSkipStep shows the next one, and after the last line the box closes
/// and the finish delegate runs. With auto skip on, a line advances by itself after a delay.
/// </summary>
public class InGameSubtitle : MonoBehaviour
{
	public enum eSubScriptFormation
	{
		LEFT = 0,
		RIGHT = 1,
	}

	public enum eUnitType
	{
		NONE,
		HERO,
		MONSTER,
		NPC,
	}

	/// <summary>One custom (tutorial) line: portrait index, text, side and emotion.</summary>
	public class CustomSubScriptInfo
	{
		public int m_nTextureIndex;
		public string m_strDescription;
		public eSubScriptFormation m_eFormation;
		public eEmotionType m_eEmotion;
		public UIMainLobby.eLobbyMenuType m_eBuilding;
		public int m_nOrderNo;
		public float m_fDelayBegin;

		public CustomSubScriptInfo(int _nTextureIndex, string _strDescription, eSubScriptFormation _eFormation, eEmotionType _eEmotion)
		{
			m_nTextureIndex = _nTextureIndex;
			m_strDescription = _strDescription;
			m_eFormation = _eFormation;
			m_eEmotion = _eEmotion;
		}
	}

	public UILabel m_lblText = null;
	public GameObject m_gObjLeft = null;
	public GameObject m_gObjRight = null;

	private Queue<string> m_queueLine = new Queue<string>();
	private Queue<eSubScriptFormation> m_queueSide = new Queue<eSubScriptFormation>();
	private BaseDelegate.delegateFunc m_dgFinish = null;
	private bool m_bAutoSkip = false;
	private float m_fAutoSkipTime = 3.0f;
	private float m_fElapsed = 0f;

	public void Init()
	{
		m_queueLine.Clear();
		m_queueSide.Clear();
		m_dgFinish = null;
		m_bAutoSkip = false;
		m_fElapsed = 0f;
		if (m_lblText != null)
			m_lblText.text = string.Empty;
	}

	/// <summary>Shows a dialog group; false when the group is empty.</summary>
	public bool TriggerDialog(List<StageDialogInfo> _listInfo, BaseDelegate.delegateFunc _dgFinish)
	{
		Init();
		if (_listInfo == null || _listInfo.Count == 0)
			return false;
		for (int i = 0; i < _listInfo.Count; ++i)
		{
			m_queueLine.Enqueue(_listInfo[i].GetDialog());
			m_queueSide.Enqueue(_listInfo[i].MONSTER_UID < 100 ? eSubScriptFormation.LEFT : eSubScriptFormation.RIGHT);
		}
		m_dgFinish = _dgFinish;
		return ShowNext();
	}

	/// <summary>Shows the encounter dialog of the boss _nBossUID met by the hero _nCharUID.</summary>
	public bool TriggerDialog(int _nCharUID, int _nBossUID, bool _bEncounter, BaseDelegate.delegateFunc _dgFinish)
	{
		List<StageDialogInfo> listInfo = StageDialogManager.getInstance().GetGroupWithMobUID(_nBossUID,
			_bEncounter ? StageDialogInfo.eStageDialogCondition.ENCOUNTER : StageDialogInfo.eStageDialogCondition.WIN);
		return TriggerDialog(listInfo, _dgFinish);
	}

	public bool TriggerCustomDialog(List<CustomSubScriptInfo> _listInfo, BaseDelegate.delegateFunc _dgFinish)
	{
		Init();
		if (_listInfo == null || _listInfo.Count == 0)
			return false;
		for (int i = 0; i < _listInfo.Count; ++i)
		{
			m_queueLine.Enqueue(_listInfo[i].m_strDescription);
			m_queueSide.Enqueue(_listInfo[i].m_eFormation);
		}
		m_dgFinish = _dgFinish;
		return ShowNext();
	}

	public void EnableAutoSkip(bool _bEnable, float _fTime = 3.0f)
	{
		m_bAutoSkip = _bEnable;
		m_fAutoSkipTime = _fTime;
		m_fElapsed = 0f;
	}

	public void OnSkipStep()
	{
		if (ShowNext() == false)
			Finish();
	}

	/// <summary>Closes the box without running the finish delegate.</summary>
	public void OnStop()
	{
		Init();
		gameObject.SetActive(false);
	}

	public void UpdateAnchors()
	{
		if (m_lblText != null)
			m_lblText.UpdateAnchors();
	}

	void Update()
	{
		if (m_bAutoSkip == false)
			return;
		m_fElapsed += Time.deltaTime;
		if (m_fElapsed >= m_fAutoSkipTime)
		{
			m_fElapsed = 0f;
			OnSkipStep();
		}
	}

	private bool ShowNext()
	{
		if (m_queueLine.Count == 0)
			return false;
		gameObject.SetActive(true);
		eSubScriptFormation eSide = m_queueSide.Dequeue();
		if (m_gObjLeft != null)
			m_gObjLeft.SetActive(eSide == eSubScriptFormation.LEFT);
		if (m_gObjRight != null)
			m_gObjRight.SetActive(eSide == eSubScriptFormation.RIGHT);
		if (m_lblText != null)
			m_lblText.text = m_queueLine.Dequeue();
		else
			m_queueLine.Dequeue();
		m_fElapsed = 0f;
		return true;
	}

	private void Finish()
	{
		BaseDelegate.delegateFunc dgFinish = m_dgFinish;
		Init();
		gameObject.SetActive(false);
		if (dgFinish != null)
			dgFinish();
	}
}
