/*
 * Staggers a set of effect objects: Start hands each entry of m_gParticle to an ActiveOn coroutine
 * that waits its delay, switches it on and, given an emit-off time, later stops its emitter or
 * destroys it. Update keeps a LineRenderer's second point on this object while a MoveEffect here
 * still moves.
 */
using UnityEngine;
using System.Collections;

public class Particle_Delay : MonoBehaviour {

	public GameObject[] m_gParticle;
	public float[] m_fDelayTime;
	public float[] m_fEmitOffTime;
	
	private LineRenderer CurLineRenderer;
	private MoveEffect CurMEff;
	
	void Awake()
	{
		CurLineRenderer = gameObject.GetComponent<LineRenderer>();
	}
	// Use this for initialization
	void Start () 
	{
		if(m_gParticle.Length != 0)	//잡아줄때는 그 숫자에 맞춰 딜레이 타임을 만들어 두음 
		{
			// Only the first entry is null-checked here; m_fDelayTime and m_fEmitOffTime need at
			// least as many entries as m_gParticle.
			if(m_gParticle[0] != null)
			{
				for(int i = 0 ; i < m_gParticle.Length ; i++)
				{
					// Objects with a legacy emitter start hidden; others stay as they are.
					if(m_gParticle[i].particleEmitter != null)
					{
						m_gParticle[i].SetActive(false);
					} 
					
					float DealayTime = m_fDelayTime[i];
					float Endtime = m_fEmitOffTime[i];
					StartCoroutine(ActiveOn(i,DealayTime,Endtime));//while(DealayTime)self turn on deley
				}
			}
		}
		CurMEff = gameObject.GetComponent<MoveEffect>();
	}
	
	// Update is cal**d once per frame
	void Update () 
	{
		if(CurMEff != null)
		{
			if(CurMEff.MoveSpeed != 0)
			{
				if(CurLineRenderer != null)
				{
					CurLineRenderer.SetPosition (1, gameObject.transform.position);
				}
			}
		}
	}
	
	IEnumerator ActiveOn(int i , float CurStartTime , float CurEndTime)
	{
		if (this == null || this.gameObject.activeSelf == false)//Particle_Delay has been destroyed or Disabled
		{
			yield break;
		}
		if(m_gParticle != null)	//잡아줄때는 그 숫자에 맞춰 딜레이 타임을 만들어 두음 
		{
			if(m_gParticle.Length > i)
			{
				if(m_gParticle[i] != null)
				{
					GameObject particle = m_gParticle[i];
					
					// An emit-off time of 0 means switch on and leave running.
					if(CurEndTime == 0)
					{
						yield return new WaitForSeconds(CurStartTime);
						particle.SetActive(true);
					}
					else
					{
						yield return new WaitForSeconds(CurStartTime);
			
						// Still active after the delay means it was never hidden, so it only gets
						// a timed destroy; e.g. delay 1, off 3 destroys it 2 seconds later.
						if(particle.activeSelf)
						{
							Destroy(particle,CurEndTime-CurStartTime);
							yield break;
						}
						particle.SetActive(true);
				   
						yield return new WaitForSeconds(CurEndTime-CurStartTime);
						
						// Emitter objects stop emitting so live particles finish; others are
						// destroyed.
						if(particle.particleEmitter!= null)
						{
							particle.particleEmitter.emit = false;
						}
						else
						{
							Destroy(particle);
						}
					}
				}
			}
				
		}
		yield break;
	}
	
	public virtual void OnDestroy()
	{
		Common.Util.Del<GameObject>(ref m_gParticle);
		Common.Util.Del<MoveEffect>(ref CurMEff);
	}
}
