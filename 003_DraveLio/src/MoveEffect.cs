/*
 * Moves the object along its own local x axis each frame at MoveSpeed units per second, reversed
 * when Turn is set; a nonzero StopTime halts it after that many seconds.
 */
using UnityEngine;
using System.Collections;

public class MoveEffect : MonoBehaviour 
{
	public float MoveSpeed;					// Speed
	public bool Turn;					// Turn
	public bool OneDirction;			// OneDirction
	public float StopTime;				// WaitForSeconds

	
	void Start () 
	{
		if(StopTime != 0)
			StartCoroutine(MoveStop());
	}
	
	void Update () 
	{
		if(Turn)
		{
			transform.Translate(-MoveSpeed * Time.deltaTime , 0 , 0,Space.Self );
		}
		else if(!Turn)
		{
			transform.Translate(MoveSpeed * Time.deltaTime, 0 , 0 , Space.Self);
		}

	}
	
	IEnumerator MoveStop()
	{
		yield return new WaitForSeconds(StopTime);
	
		// Zeroing the speed, rather than disabling the component, leaves Update running with zero
		// movement, which Particle_Delay reads as stopped.
		MoveSpeed = 0;
		yield break;
	}
	
}
