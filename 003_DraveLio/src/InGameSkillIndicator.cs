/*
 * Shows a marker that follows a target transform, stays fully opaque for one second, fades out
 * over the next second and then deactivates itself. SetTargetSkill resets both timers and the
 * alpha, so the same object can be reused.
 */
using UnityEngine;

/// <summary>
/// 스킬 기본 공격과 스킬 구분표시 클래스
/// </summary>
public class InGameSkillIndicator : MonoBehaviour
{
    public UIPanel m_cPanel;
    
    private static float LIFE;
    private float m_fTimeCheck;
    private float m_fAlphaTime;

    private Transform m_trTarget;

    // Use this for initialization
    void Start()
    {
        m_fAlphaTime = 0f;
        m_fTimeCheck = 0f;
        m_cPanel.alpha = 1f;
    }

    public void SetTargetSkill(Transform _trTarget)
    {
        m_fAlphaTime = 0.0f;
        m_fTimeCheck = 0f;
        m_cPanel.alpha = 1f;

        m_trTarget = _trTarget;
        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (m_trTarget != null)
        {
            transform.position = m_trTarget.position;
        }

        m_fTimeCheck += Time.deltaTime;
        if( m_fTimeCheck < 1f)
            return;

        m_fAlphaTime += Time.deltaTime;
        if (m_fAlphaTime >= 1.0f)
        {
            m_fAlphaTime = 1.0f;

            gameObject.SetActive(false);
        }

        // Example: 1.5 seconds after SetTargetSkill the alpha is 0.5; at 2 seconds it clamps to 0
        // and the object hides.
        m_cPanel.alpha = 1.0f - m_fAlphaTime;
    }

    void OnDestroy()
    {
    }
}
