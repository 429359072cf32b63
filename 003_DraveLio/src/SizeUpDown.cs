/*
 * Makes its GameObject pulse in size each frame. The scale it had at Awake is multiplied by a sine
 * wave, and no axis is allowed to drop below 1.
 */
using UnityEngine;

public class SizeUpDown : MonoBehaviour
{
    private Transform m_tmTransform;

    private float m_fElapseTime;

    private Vector3 m_vOriginScale;

    private float m_fSpeed = 5f;
    private float m_fValueSize = 0.1f;

    void Awake()
    {
        m_tmTransform = this.gameObject.transform;

        m_vOriginScale = m_tmTransform.localScale;

        m_fElapseTime = 0f;
    }

    void Update()
    {
        m_fElapseTime += Time.deltaTime;
        // With speed 5 and amplitude 0.1, the scale swings between 0.9x and 1.1x of the original
        // over a cycle of 2π/5, about 1.26 seconds.
        float fSIn = Mathf.Sin(m_fElapseTime * m_fSpeed) * m_fValueSize;
        Vector3 vCalculate = m_vOriginScale + (m_vOriginScale * fSIn);

        // Each axis is clamped to at least 1. With an original scale of 1, the object grows to 1.1
        // and stays at 1 through the shrinking half of each cycle.
        m_tmTransform.localScale = new Vector3(Mathf.Max(vCalculate.x, 1f), Mathf.Max(vCalculate.y, 1f), Mathf.Max(vCalculate.z, 1f));
    }

    public void OnDestroy()
    {
        Common.Util.Del<Transform>(ref m_tmTransform);
    }
}
