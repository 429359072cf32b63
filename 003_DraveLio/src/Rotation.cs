/*
 * Spins its GameObject about the local Z axis, starting from a random angle of 0 to 99 degrees set
 * in Awake, while m_bStart is true.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
    private Transform m_tm;
    public bool m_bStart = true;
    /// <summary>
    /// Degrees per second. At the default of 200, one full turn takes 1.8 seconds.
    /// </summary>
    public float m_fFactor = 200f;

    private static readonly System.Random s_r = new System.Random();

    void Awake()
    {
        System.Random _r = s_r;
        float fAngle = _r.Next(100);
		m_tm = gameObject.transform;
	    m_tm.Rotate(Vector3.forward, fAngle );
    }
	
	void Update ()
    {
	    if( m_bStart == false )
			return;

        m_tm.Rotate( Vector3.forward, Time.deltaTime * m_fFactor );
	}

    public void OnDestroy()
    {
        Common.Util.Del<Transform>(ref m_tm);
    }
}
