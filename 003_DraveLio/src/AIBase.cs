using System.Collections.Generic;

/// <summary>
/// Base of the per-actor skill processes: the owning actor, the skill it runs and the delay
/// events the process drives.
/// </summary>
public class AIBase
{
	protected const string SKILL_NULL = "SkillInfo is null.";
	protected const string SKILL_USE = "{0}!";

	protected ObjectActor m_cActor = null;
	public SkillInfo m_cSkillInfo = null;
	protected List<DelayEvent> m_listDelay = new List<DelayEvent>();

	public AIBase(ObjectActor _cActor)
	{
		m_cActor = _cActor;
	}
}
