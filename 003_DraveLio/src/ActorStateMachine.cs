/// <summary>
/// The state an actor's state machine was last set to, and the clip it plays for it. SetState
/// plays the given clip name (or the state's own clip when none is given) on the actor.
/// </summary>
public class ActorStateMachine
{
	private ObjectActor m_cActor = null;
	public COMMONTYPE.eSTATE m_eState;

	public ActorStateMachine(ObjectActor _cActor)
	{
		m_cActor = _cActor;
	}

	public void SetState(COMMONTYPE.eSTATE _eState, string _strClip = "")
	{
		m_eState = _eState;
		if (m_cActor == null)
			return;

		eANIMATIONCLIP eClip;
		if (string.IsNullOrEmpty(_strClip) == false && System.Enum.TryParse<eANIMATIONCLIP>(_strClip, out eClip))
		{
			m_cActor.playAnimation(eClip);
			return;
		}

		switch (_eState)
		{
			case COMMONTYPE.eSTATE.IDLE:
				m_cActor.playAnimation(eANIMATIONCLIP.Idle_001);
				break;
			case COMMONTYPE.eSTATE.KNOCKBACK:
				m_cActor.playAnimation(eANIMATIONCLIP.KnockBack);
				break;
			case COMMONTYPE.eSTATE.DODGE:
				m_cActor.playAnimation(eANIMATIONCLIP.Dodge);
				break;
		}
	}
}
