/*
 * Plain data holder for respawn timing values and arrays of monsters and objects, all zeroed or
 * empty on construction.
 */
using UnityEngine;
public class RespawnData {
    public short m_shRespawnStartTime;
    public short m_shRespawnEndTime;
    public short m_shRespawnTime;
    public MonsterInfo[] m_arrMonster;
    public GameObject[] m_arrObj;

    public float m_fRespawnTime;

    public  RespawnData()
    {
        m_shRespawnEndTime = 0;
        m_shRespawnStartTime = 0;
        m_shRespawnTime = 0;
        m_fRespawnTime = 0;
        // Empty arrays rather than null, so reading Length before assignment gives zero.
        m_arrMonster = new MonsterInfo[] { };
        m_arrObj = new GameObject[] { };

    }
}
