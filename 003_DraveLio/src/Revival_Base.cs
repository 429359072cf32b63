/*
 * Base for revival directions; subclasses override these hooks and share m_fElapseTime.
 */
using UnityEngine;

public class Revival_Base : MonoBehaviour
{
	protected float m_fElapseTime;

	protected virtual void Awake()
	{
	}

	public virtual void StartRevivalDirection(ActorRevival _cRevival)
	{
	}

	protected virtual void Update()
	{
	}
}
