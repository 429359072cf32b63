/*
 * Skill slot for result screens that shows a skill level with a "+N" or "MAX" gain label and can
 * tween that label. SetPreResultSkillSlot, called with either a SkillInfo or a UID, clamps the
 * resulting level to the skill's max and reduces the added amount by the overflow.
 * SetResultSkillSlot shows a final level and replays the level-up tweens. Init hides the whole
 * slot, so it stays hidden until one of these methods turns it on.
 */
using UnityEngine;
using Common;

public class UIResultSkillSlot : UIAvatarSkill_BaseSlot {

	public GameObject m_gObjSkillLvUP;
	UITweener[] m_arrTwSkillUpList;

	[HideInInspector]
	public short m_shOriSkillLv;
	[HideInInspector]
	public short m_shAddedSkillLv;

	void Awake() {
		// Tweens are gathered once, including those on inactive children, and disabled so that
		// they run only when SetResultSkillSlot plays them.
		m_arrTwSkillUpList = m_gObjSkillLvUP.GetComponentsInChildren<UITweener>(true);

		if (m_arrTwSkillUpList != null) {
			for (int i = 0; i < m_arrTwSkillUpList.Length; ++i) {
				m_arrTwSkillUpList[i].enabled = false;
			}
		}
	}

	public override void Init () {
		base.Init ();

		gameObject.SetActive (false);
		m_gObjSkillLvUP.SetActive (false);
		m_shOriSkillLv = 0;
		m_shAddedSkillLv = 0;
	}
	
	public void SetPreResultSkillSlot (SkillInfo _cSkillInfo, short _shResultLv, short _shAddLv) {
		if (_cSkillInfo == null) {
			return;
		}

		// A call with no gain records the starting level.
		if (_shAddLv == 0) {
			m_shOriSkillLv = _shResultLv;
		}

		//이미 최대치면... 누적이 없어야한다..
		bool bIsMax = false;
		// For example, with max 10, result 12 and added 5: added becomes 5 - (12 - 10) = 3, the
		// result becomes 10, and the label shows MAX.
		if (_cSkillInfo.m_shMaxLevel <= _shResultLv) {
			_shAddLv -= (short)(_shResultLv - _cSkillInfo.m_shMaxLevel);//결과물 보다 많이 누적이 되면 다시 깍아준다
			_shResultLv = _cSkillInfo.m_shMaxLevel;
			bIsMax = true;
		}

		_cSkillInfo.m_shLevel = _shResultLv;
		SetSkillSlot(_cSkillInfo);
		
		//이미 최대치면... 누적이 없어야한다..
		if (_shAddLv <= 0) {
			return;
		}

		gameObject.SetActive (true);
		m_shAddedSkillLv = _shAddLv;

		//max치 도달시 누적량 부분을 디스플레이한다.
		UILabel lvlblUp = m_gObjSkillLvUP.GetComponent<UILabel>();
		if (lvlblUp != null) {
			m_gObjSkillLvUP.SetActive (true);
			if (bIsMax) {
				lvlblUp.text = "MAX";
			}
			else {
				lvlblUp.text = string.Format("+{0}", _shAddLv);
			}
		}
	}
	public void SetPreResultSkillSlot (int _nUid, short _shResultLv, short _shAddLv) {
		// The manager's entry is cloned before its level is overwritten.
		SkillInfo sSkillInfo = ManagerBase<SkillManager>.getInstance().getItem<SkillInfo>(0, _nUid);
		if (null == sSkillInfo) {
			return;
		}
		sSkillInfo = sSkillInfo.Clone ();

		//누적이 전혀 없다면 연출없다.
		if (sSkillInfo.m_shMaxLevel <= _shResultLv && _shAddLv <= 0) {
			return;
		}
		gameObject.SetActive (true);

		//이미 최대치면... 누적이 없어야한다..
		bool bIsMax = false;
		if (sSkillInfo.m_shMaxLevel <= _shResultLv) {
			_shAddLv -= (short)(_shResultLv - sSkillInfo.m_shMaxLevel);//결과물 보다 많이 누적이 되면 다시 깍아준다
			_shResultLv = sSkillInfo.m_shMaxLevel;
			bIsMax = true;
		}

		sSkillInfo.m_shLevel = _shResultLv;
		SetSkillSlot(sSkillInfo);
		m_shAddedSkillLv = _shAddLv;

		//max치 도달시 누적량 부분을 디스플레이한다.
		UILabel lvlblUp = m_gObjSkillLvUP.GetComponent<UILabel>();
		if (lvlblUp != null) {
			m_gObjSkillLvUP.SetActive (true);
			if (bIsMax) {
				lvlblUp.text = "MAX";
			}
			else {
				lvlblUp.text = string.Format("+{0}", _shAddLv);
			}
		}
	}

	public void SetResultSkillSlot (SkillInfo _cSkillInfo, bool _bIsUP) {
		gameObject.SetActive (true);

		SetSkillSlot(_cSkillInfo);
		// ResetToBeginning before Play(true) restarts each tween from its start on every call.
		m_gObjSkillLvUP.gameObject.SetActive (_bIsUP);
		if (!_bIsUP) {
			return;
		}

		if (m_arrTwSkillUpList != null) {
			for (int i = 0; i < m_arrTwSkillUpList.Length; ++i) {
				m_arrTwSkillUpList[i].ResetToBeginning ();
				m_arrTwSkillUpList[i].Play (true);
			}
		}
	}

	public override void OnDestroy() {

		Util.Del (ref m_gObjSkillLvUP);
		Util.Del (ref m_arrTwSkillUpList);

		//Sprite
		Util.Del (ref m_sprAvatarSkillImg);
		Util.Del (ref m_sprMark);
		//Label
		Util.Del (ref m_lblSkillLv);
		//string
		Util.Del (ref m_strAvatarSkillName);
		Util.Del (ref m_strSkillDesc);
		Util.Del (ref m_strAtlasPath);
		Util.Del (ref m_strSpriteName);

		base.OnDestroy();
	}

}
