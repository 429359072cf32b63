using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the summoned actors of one caster. CheckExtensionActor prepares one summon per
/// summoning skill the caster gets (a supporter for ATTACK_SUMMON, a defence-only actor for the
/// wall tokens); GetExtensionActorList hands them out and moves them to the playing list, and
/// SetDisappearAll ends every playing one.
/// </summary>
public class ExtensionActorManager
{
	private ObjectActor m_cOwner = null;
	private Dictionary<EXTENSION_TYPE, List<ExtensionActorInterface>> m_dicReady = new Dictionary<EXTENSION_TYPE, List<ExtensionActorInterface>>();
	private Dictionary<EXTENSION_TYPE, List<ExtensionActorInterface>> m_dicPlay = new Dictionary<EXTENSION_TYPE, List<ExtensionActorInterface>>();

	/// <summary>True for buff tokens that summon an actor instead of showing an effect.</summary>
	public static bool IsExtensionType(eCONDITION_TOKEN _eToken)
	{
		switch (_eToken)
		{
			case eCONDITION_TOKEN.ATTACK_SUMMON:
			case eCONDITION_TOKEN.DEFENCE_SUMMON:
			case eCONDITION_TOKEN.WALL:
			case eCONDITION_TOKEN.PHYSICAL_WALL:
			case eCONDITION_TOKEN.MAGIC_WALL:
				return true;
		}
		return false;
	}

	private static EXTENSION_TYPE GetType(eCONDITION_TOKEN _eToken)
	{
		return _eToken == eCONDITION_TOKEN.ATTACK_SUMMON ? EXTENSION_TYPE.E_RANGE_ATTACK : EXTENSION_TYPE.E_DEFENSE_ONLY;
	}

	private List<ExtensionActorInterface> GetList(Dictionary<EXTENSION_TYPE, List<ExtensionActorInterface>> _dic, EXTENSION_TYPE _eType)
	{
		List<ExtensionActorInterface> list;
		if (_dic.TryGetValue(_eType, out list) == false)
		{
			list = new List<ExtensionActorInterface>();
			_dic.Add(_eType, list);
		}
		return list;
	}

	public void Init(ObjectActor _cOwner)
	{
		m_cOwner = _cOwner;
	}

	/// <summary>Prepares the summon of a summoning skill; other skills are ignored.</summary>
	public void CheckExtensionActor(SkillInfo _cSkillInfo, bool _bIsEnemy)
	{
		if (_cSkillInfo == null || _cSkillInfo.m_cBuffInfo == null || IsExtensionType(_cSkillInfo.m_cBuffInfo.m_eToken) == false)
			return;
		if (m_cOwner == null)
			return;

		string strPath = _cSkillInfo.getResPath(SkillInfo.IDX_RES_ACTIVE_EFF);
		GameObject gObj = InGameLoader.LoadPreLoadEffect(strPath, _bIsEnemy);
		if (gObj == null)
			return;

		ExtensionActorInterface iActor;
		EXTENSION_TYPE eType = GetType(_cSkillInfo.m_cBuffInfo.m_eToken);
		if (eType == EXTENSION_TYPE.E_RANGE_ATTACK)
			iActor = gObj.AddComponent<ObjectSupportActor>();
		else
			iActor = gObj.AddComponent<ObjectDefenseOnlyActor>();
		iActor.SetParentSkillInfo(_cSkillInfo);
		gObj.SetActive(false);
		GetList(m_dicReady, eType).Add(iActor);
	}

	/// <summary>The prepared summons of the skill; they count as playing from now on.</summary>
	public List<ExtensionActorInterface> GetExtensionActorList(EXTENSION_TYPE _eType, SkillInfo _cSkillInfo)
	{
		List<ExtensionActorInterface> listReady = GetList(m_dicReady, _eType);
		List<ExtensionActorInterface> listResult = new List<ExtensionActorInterface>();
		for (int i = listReady.Count - 1; i >= 0; --i)
		{
			SkillInfo cInfo = listReady[i].GetSkillInfo();
			if (cInfo != null && cInfo.m_nUID == _cSkillInfo.m_nUID)
			{
				listResult.Add(listReady[i]);
				GetList(m_dicPlay, _eType).Add(listReady[i]);
				listReady.RemoveAt(i);
			}
		}
		return listResult;
	}

	public List<ExtensionActorInterface> GetPlayExtensionActorList(EXTENSION_TYPE _eType)
	{
		return GetList(m_dicPlay, _eType);
	}

	public void SetDisappearAll()
	{
		foreach (KeyValuePair<EXTENSION_TYPE, List<ExtensionActorInterface>> kvp in m_dicPlay)
		{
			List<ExtensionActorInterface> list = new List<ExtensionActorInterface>(kvp.Value);
			for (int i = 0; i < list.Count; ++i)
				list[i].SetDisappear();
			kvp.Value.Clear();
		}
	}
}
