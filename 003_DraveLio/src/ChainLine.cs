/*
 * Draws a line from a starter actor toward a target. After a half-second delay, the line's tip
 * travels toward the target, latches on and follows it until EndStart pulls it back. SetChainLine
 * must run first to bind both actors and collapse the line onto the starter. Update then moves the
 * tip through its extend, hold and retract phases and keeps the chain effect on the target's
 * effectBody. When the tip is fully retracted, Update ends the target's RISING buff and destroys
 * the object.
 */
using UnityEngine;

public class ChainLine : MonoBehaviour
{
	private ObjectActor m_cStarter;
	private ObjectActor m_cTarget;

	private Vector3 m_vStartPos;
	[HideInInspector]public Vector3 m_vTargetPos;

	public LineRenderer m_cLineRender;

	public GameObject m_gObjChainEffect;

	private bool m_bCatch;

	/// <summary>
	/// Tip speed in world units per second; with a 0.016 s frame the tip extends 0.16 units, and
	/// retracts 0.32 since retraction doubles it.
	/// </summary>
	private float SPEED = 10f;

	private bool m_bUpdateStart;
	private bool m_bEndStart;

	public void SetChainLine(ObjectActor _cStart, ObjectActor _cTarget)
	{
		m_cStarter = _cStart;

		gameObject.transform.position = m_cStarter.Position;

		m_vStartPos = m_cStarter.Position;
		m_cTarget = _cTarget;

		m_vStartPos.y += 0.5f;

		m_cLineRender.SetPosition(0, m_vStartPos);
		m_cLineRender.SetPosition(1, m_vStartPos);

		m_cLineRender.useWorldSpace = true;

		m_vTargetPos = m_vStartPos;

		// UpdateStart clears m_bEndStart; an EndStart call made before this fires starts the update itself.
		Invoke("UpdateStart", 0.5f);

		m_bCatch = false;

		InGameLoader.m_listWaveDestroy.Add(this.gameObject);
	}

	public void UpdateStart()
	{
		m_bUpdateStart = true;
		m_bEndStart = false;
	}

	public void EndStart()
	{
		CancelInvoke("UpdateStart");
		UpdateStart();
		m_bEndStart = true;
		m_gObjChainEffect.SetActive(false);
	}

	private void Update()
	{
		if (!m_bUpdateStart)
			return;

		m_vStartPos = m_cStarter.Position;
		m_vStartPos.y += 0.5f;

		Vector3 vTargetPos = m_cTarget.Position;
		vTargetPos.y += 0.3f;

		if (!m_bCatch)
		{
			Vector3 vDiff = vTargetPos - m_vStartPos;
			vDiff.Normalize();
			
			m_vTargetPos += vDiff * Time.deltaTime * SPEED;

			if (m_cTarget.isInverse)
			{
				// Once the tip comes within the target's collider radius on the approach side, its
				// x snaps to the target x, so the distance check below reaches zero and the catch
				// fires; isInverse mirrors which side counts as the approach.
				m_vTargetPos.x = (m_vTargetPos.x >= vTargetPos.x - m_cTarget.ColliderRadius()) ? vTargetPos.x : m_vTargetPos.x;
			}
			else
			{
				m_vTargetPos.x = (m_vTargetPos.x <= vTargetPos.x + m_cTarget.ColliderRadius()) ? vTargetPos.x : m_vTargetPos.x;
			}

			// Only x is compared, so differences in y and z never block a catch.
			float fDistance = Vector2.Distance(new Vector2(m_vTargetPos.x, 0f), new Vector2(vTargetPos.x, 0f));

			if (fDistance <= 0.1f)
			{
				m_bCatch = true;
				m_vTargetPos = vTargetPos;

				if(m_gObjChainEffect.activeSelf == false)
				{
					m_gObjChainEffect.SetActive(true);
				}
			}
		}
		else
		{
			if (!m_bEndStart)
			{
				m_vTargetPos = vTargetPos;
			}
		}

		// Retraction heads back to the raised start point and finishes on the same x-only 0.1
		// threshold.
		if(m_bEndStart)
		{
			Vector3 vDiff = m_vStartPos - m_vTargetPos;
			vDiff.Normalize();
			
			m_vTargetPos += vDiff * Time.deltaTime * SPEED * 2f;

			if (m_cTarget.isInverse)
			{
				m_vTargetPos.x = (m_vTargetPos.x <= m_vStartPos.x) ? m_vStartPos.x : m_vTargetPos.x;
			}
			else
			{
				m_vTargetPos.x = (m_vTargetPos.x >= m_vStartPos.x) ? m_vStartPos.x : m_vTargetPos.x;
			}
			
			
			float fDistance = Vector2.Distance(new Vector2(m_vTargetPos.x, 0f), new Vector2(m_vStartPos.x, 0f));
			
			if (fDistance <= 0.1f)
			{
				m_gObjChainEffect.SetActive(false);
				
				SkillBuffDeBuffPassive cBuffDebuff = m_cTarget.SkillMgr.GetBuffDebuff(eCONDITION_TOKEN.RISING);
				
				if (cBuffDebuff != null)
				{
					cBuffDebuff.Terminate();
				}
				
				// Destroy takes effect at the end of the frame, so the line is still written below
				// this frame; clearing m_bUpdateStart stops any later Update from running the
				// chain.
				Destroy(gameObject);
				
				m_bUpdateStart = false;
			}
		}

		if(m_gObjChainEffect.activeSelf)
		{
			m_gObjChainEffect.transform.position = m_cTarget.effectBody.transform.position;
		}

		m_cLineRender.SetPosition(0, m_vStartPos);
		m_cLineRender.SetPosition(1, m_vTargetPos);
	}
}
