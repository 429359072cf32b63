/*
 * Drives a chain that reaches out along x to a target actor and then drags it back. SetToyCrain
 * must run before the first Update, because Update reads m_cTarget unchecked. While m_bCatch is
 * false, the head (m_vTargetPos) extends toward the target at SPEED units per second; catching
 * flips m_bCatch and turns on the chain effect. In the pull phase the start point tracks an
 * opposing actor, and the head retracts toward it with the target dragged alongside. The line
 * renderer's end point and ToyCrainHead both follow m_vTargetPos.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToyCrain : MonoBehaviour 
{
	/// <summary>
	/// Gap kept between the head and the target's collider edge.
	/// </summary>
	private float CRAIN_SIZE = 1.1f;
	private float SPEED = 4.0f;

	private ObjectActor m_cTarget 			= null;
	private Vector3		m_vStartPos;
	/// <summary>
	/// Current head position, read each frame by ToyCrainHead.
	/// </summary>
	[HideInInspector] public Vector3		m_vTargetPos;

	public LineRenderer m_cLineRender;
	public GameObject	m_gObjChainEffect;


	private bool		m_bCatch			= false;

	public void SetToyCrain(Vector3 _vStart, ObjectActor _cTarget)
	{
		transform.position = _vStart;
		m_vStartPos	= _vStart;
		m_cTarget	= _cTarget;

		m_cLineRender.SetPosition(0, m_vStartPos);
		m_cLineRender.useWorldSpace = true;

		m_vTargetPos = m_vStartPos;
		m_bCatch		= false;

		InGameLoader.m_listWaveDestroy.Add(gameObject);
	}
		
	void Update()
	{
		if(!m_bCatch)
		{
			float fTatget = 0;
			
			if(m_cTarget.isInverse)
			{
				// Example: target at x=10 with radius 0.5 gives fTatget 8.4; once the head reaches
				// 8.4 it snaps to 10, so fDist becomes 0 and the catch fires.
				m_vTargetPos += Vector3.right * Time.deltaTime * SPEED;

				fTatget = m_cTarget.Position.x - m_cTarget.ColliderRadius() - CRAIN_SIZE;


				if(m_vTargetPos.x >= fTatget)
				{
					m_vTargetPos.x = m_cTarget.Position.x;
				}
				else
				{
					m_vTargetPos.x = m_vTargetPos.x;
				}
			}
			else 
			{
				m_vTargetPos += Vector3.left * Time.deltaTime * SPEED;

				fTatget = m_cTarget.Position.x + m_cTarget.ColliderRadius() + CRAIN_SIZE;

				if(m_vTargetPos.x <= fTatget)
				{
					m_vTargetPos.x = m_cTarget.Position.x;
				}
				else
				{
					m_vTargetPos.x = m_vTargetPos.x;
				}
			}

			float fDist = Vector2.Distance(new Vector2(m_vTargetPos.x, 0), new Vector2(m_cTarget.Position.x, 0) );



			if(fDist <= 0.1f)
			{
				m_bCatch = true;
				// After the catch, the head is put back at the edge point so the chain ends beside
				// the target rather than at its centre.
				m_vTargetPos = new Vector3(fTatget, m_vTargetPos.y, m_vTargetPos.z);
				m_gObjChainEffect.SetActive(true);
			}
		}
		else
		{
			List<ObjectActor> listTargetList;
			if(m_cTarget.m_bIsAlly)
			{
				listTargetList = InGameLoader.m_cInGameMain.NowEnemyList;
			}
			else
			{
				listTargetList = InGameLoader.m_cInGameMain.NowAllyList;
			}

			ObjectActor cZombie = null;


			// Looks for a live, active, non-tower actor on the other side; for an ally target it
			// keeps the one with the largest x, otherwise the first valid one in list order.
			for(int i=0; listTargetList.Count > i; ++i)
			{
				ObjectActor cTarget = listTargetList[i];

				if(cTarget == null)
				{
					continue;
				}

				if(cTarget.getStats == eOBJECTACTORSTATS.DEAD
					|| !cTarget.gameObject.activeSelf)
				{
					continue;
				}


				if(cTarget.m_eHeroType == eACTOR_INGAME_TYPE.TOWER)
				{
					continue;
				}



				if(cZombie == null)
				{
					cZombie = cTarget;
				}

				if(m_cTarget.m_bIsAlly)
				{
					cZombie = (cTarget.Position.x >= cZombie.Position.x)? cTarget : cZombie;
				}
			}

			if(cZombie != null)
			{
				m_vStartPos.x = cZombie.Position.x;
			}


			float fTatget = 0;
			
			if(m_cTarget.isInverse)
			{
				m_vTargetPos += Vector3.left * Time.deltaTime * SPEED;

				// Clamp so the retracting head never passes the start point.
				m_vTargetPos.x = (m_vTargetPos.x <= m_vStartPos.x)? m_vStartPos.x : m_vTargetPos.x;

				// Reused here as the offset that places the target CRAIN_SIZE to one side of the
				// head.
				fTatget = CRAIN_SIZE;
			}
			else 
			{
				m_vTargetPos += Vector3.right * Time.deltaTime * SPEED;

				m_vTargetPos.x = (m_vTargetPos.x >= m_vStartPos.x)? m_vStartPos.x : m_vTargetPos.x;

				fTatget = -CRAIN_SIZE;
			}



			float fDist = Vector2.Distance(new Vector2(m_vTargetPos.x, 0), new Vector2(m_vStartPos.x, 0) );

			// Ends when the head is back within 0.1 of the start or no opposing actor remains,
			// lifting the PULL effect first; Unity defers Destroy to the end of the frame, so the
			// target is still moved below.
			if(fDist <= 0.1f || cZombie == null)
			{
				m_gObjChainEffect.SetActive(false);

				SkillBuffDeBuffPassive cBuff = m_cTarget.SkillMgr.GetBuffDebuff(eCONDITION_TOKEN.PULL);
				if(cBuff != null)
				{
					cBuff.Terminate();
				}

				Destroy(gameObject);
			}

			m_cTarget.Position = new Vector3(m_vTargetPos.x + fTatget, m_cTarget.Position.y, m_cTarget.Position.z);

		}

		if(m_gObjChainEffect.activeSelf)
		{
			m_gObjChainEffect.transform.position = m_cTarget.effectBody.transform.position;
		}
		m_cLineRender.SetPosition(1, m_vTargetPos);
	}

}
