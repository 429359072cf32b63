using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a character model and receives its animation clips' events, passing each on to the
/// actor given with Init (the actor's handler of the same name). Subclasses add their own handling.
/// </summary>
public class AnimationAddEvent : MonoBehaviour
{
	protected ObjectActor m_cActor = null;

	public void Init(ObjectActor _cActor)
	{
		m_cActor = _cActor;
	}

	/// <summary>
	/// Passes the event to the actor when it lives on another object (no loop back to this one).
	/// </summary>
	private void PassToActor(string _strEvent)
	{
		if (m_cActor == null || m_cActor.gameObject == gameObject)
			return;
		m_cActor.gameObject.SendMessage(_strEvent, SendMessageOptions.DontRequireReceiver);
	}

	protected virtual void animeAttackEvent()		{ PassToActor("animeAttackEvent"); }
	protected virtual void animeEndEvent()			{ PassToActor("animeEndEvent"); }
	protected virtual void animeBlendTime()			{ PassToActor("animeBlendTime"); }
	protected virtual void animeAppearEventEnd()	{ PassToActor("animeAppearEventEnd"); }
	protected virtual void OnAllDone()				{ PassToActor("OnAllDone"); }
	protected virtual void Idle002_Start()			{ PassToActor("Idle002_Start"); }
	protected virtual void Dead_Start()				{ PassToActor("Dead_Start"); }
}
