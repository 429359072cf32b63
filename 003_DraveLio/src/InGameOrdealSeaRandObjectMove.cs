/*
 * Sets the start time and playback speed of a named clip on this object's Animation, so objects
 * that share it run out of step. For example, m_fStartPos 5 starts the clip at 25 seconds.
 */
using UnityEngine;
using App.StaticHolders;

public class InGameOrdealSeaRandObjectMove : MonoBehaviour
{
    public float m_fStartPos;
    public float m_fMoveSpeed = 1f;

	void Start ()
    {
        Animation anim = GetComponent<Animation>();
        if (anim != null)
        {
            if (anim[StringTable.Get(133007)] != null)
            {
                anim[StringTable.Get(133007)].speed = m_fMoveSpeed;
                anim[StringTable.Get(133007)].time = 30f - m_fStartPos;
            }
        }
	}
}
