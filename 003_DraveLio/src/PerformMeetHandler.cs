using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs one hero-meeting cutscene (thief, magician or archer) and answers which hero classes the
/// player already has.
/// </summary>
public class PerformMeetHandler
{
	private PerformMeetBase m_cPerform = null;
	private ePerformType m_ePerformType = ePerformType.NONE;

	public PerformMeetHandler(PerformMeetBase _cPerform, ePerformType _eType)
	{
		m_cPerform = _cPerform;
		m_ePerformType = (_cPerform != null) ? _eType : ePerformType.NONE;
		if (m_cPerform != null)
			m_cPerform.SetHandler(this);
	}

	/// <summary>
	/// The cutscene running (NONE once it has finished).
	/// </summary>
	public ePerformType GetPerformType()
	{
		return m_ePerformType;
	}

	/// <summary>
	/// Advances the running cutscene by one frame.
	/// </summary>
	public void Progress()
	{
		if (m_cPerform != null)
			m_cPerform.Progress();
	}

	/// <summary>
	/// Called by the cutscene when it ends.
	/// </summary>
	public void FinishPerformance()
	{
		m_cPerform = null;
		m_ePerformType = ePerformType.NONE;
	}

	/// <summary>
	/// Whether the player owns the hero of the class (heroes are keyed by their class code).
	/// </summary>
	public static bool HasObtainedClass(COMMONTYPE.eCLASS _eClass)
	{
		Dictionary<long, InvenHeroInfo> dicHero = InvenHeroManager.getInstance().getList();
		return dicHero != null && dicHero.ContainsKey((long)_eClass);
	}

	/// <summary>
	/// How many hero classes the player owns.
	/// </summary>
	public static int HasObtainedClassCount()
	{
		Dictionary<long, InvenHeroInfo> dicHero = InvenHeroManager.getInstance().getList();
		return dicHero != null ? dicHero.Count : 0;
	}
}
