/// <summary>
/// An actor's state machine. SetState plays the state's own clip on the actor (knock-back's
/// caller plays its clip itself).
/// </summary>
public class ActorStateMachine
{
	private ObjectActor m_cActor = null;

	public ActorStateMachine(ObjectActor _cActor)
	{
		m_cActor = _cActor;
	}

	public void SetState(COMMONTYPE.eSTATE _eState, string _strClip = "")
	{
		switch (_eState)
		{
			case COMMONTYPE.eSTATE.IDLE:
				m_cActor.playAnimation(eANIMATIONCLIP.Idle_001);
				break;
			case COMMONTYPE.eSTATE.DODGE:
				m_cActor.playAnimation(eANIMATIONCLIP.Dodge);
				break;
		}
	}
}
