/*
 * Gives an actor short vertical motions, advanced by an Update that its owner must call each
 * frame. SetMovingType picks the motion and restarts the timer. CRITICAL bobs the actor on a sine
 * curve around m_fCharacterOriginY, RISING eases it up to 1.5 units above OriginPosY, and
 * RISINGRESET eases it back down from that goal to the origin. RISINGRESET reuses the origin and
 * goal recorded by an earlier set, so it needs one before it.
 */
using UnityEngine;

public class ActorSpecialMovingCotroller
{
    private ENUM_MOVING_TYPE m_eMovingType;

    private float m_fElapseTime = 0f;

    //출발 지점과 도착 지점
    private ObjectActor m_cActor = null;
    private Vector3 m_vOrigin = Vector3.zero;
    private Vector3 m_vGoal = Vector3.zero;

    private bool m_bUpdate = false;

    public ActorSpecialMovingCotroller(ObjectActor _cActor)
    {
        m_cActor        = _cActor;
        m_eMovingType   = ENUM_MOVING_TYPE.NONE;
    }

    public ENUM_MOVING_TYPE MovingType()
    {
        return m_eMovingType;
    }

    public void SetMovingType(ENUM_MOVING_TYPE _eType)
    {
        m_eMovingType       = _eType;
        m_fElapseTime       = 0f;

        m_bUpdate = true;

        // RISINGRESET keeps the stored points so it returns along the path recorded by the
        // previous set.
        if(_eType != ENUM_MOVING_TYPE.RISINGRESET)
        {
            m_vOrigin           = m_cActor.Position;
            m_vOrigin.y         = m_cActor.OriginPosY;
            m_vGoal             = m_vOrigin + Vector3.up * 1.5f;
        }
    }

    public void Update()
    {
        if(!m_bUpdate) { return; }

        switch(m_eMovingType)
        {
            case ENUM_MOVING_TYPE.CRITICAL:

                // Unscaled delta times timeScale follows the game speed; the bounce factor is
                // applied here and again inside the sine argument.
                m_fElapseTime += Time.unscaledDeltaTime * Time.timeScale * InGameLoader.m_fBounceTime;
                Vector3 pos1 = m_cActor.Position;

                float v1 = Mathf.Sin(m_fElapseTime * InGameLoader.m_fBounceTime);

                // Amplitude is 0.4, so a sine of 1 puts the actor 0.4 above its origin Y.
                pos1.y  = v1 * 0.2f * 2f;
                pos1.y += m_cActor.m_fCharacterOriginY;

                // After one unit of elapsed time the actor snaps back to its origin and the motion
                // ends.
                if(m_fElapseTime >= 1f)
                {
                    pos1.y  = m_cActor.m_fCharacterOriginY;
                    m_eMovingType = ENUM_MOVING_TYPE.NONE;
                    m_fElapseTime = 0f;

                    m_bUpdate = false;
                }

                m_cActor.Position = pos1;

                break;

            case ENUM_MOVING_TYPE.RISING:

                // While the actor can't be knocked back, RISING only waits: the type and timer are
                // kept.
                if(!m_cActor.m_bIsKnockBackAble) { return; }

                m_fElapseTime += Time.unscaledDeltaTime * Time.timeScale;
                Vector3 pos2 = m_cActor.Position;
                
                if(m_fElapseTime < 1f)
                {
                    pos2.y = Ease.easeOutElastic( m_vOrigin.y, m_vGoal.y, m_fElapseTime );
                }
                else
                {
                    // Ends at the goal height, but the type stays RISING.
                    m_bUpdate   = false;
                    pos2.y      = m_vGoal.y;
                }
                
                m_cActor.Position = pos2;
                break;

            case ENUM_MOVING_TYPE.RISINGRESET :

                // Unlike RISING, RISINGRESET stops for good when the actor can't be knocked back.
                if(!m_cActor.m_bIsKnockBackAble)
                {
                    m_bUpdate       = false;
                    m_eMovingType   = ENUM_MOVING_TYPE.NONE;
                    return;
                }

                m_fElapseTime += Time.unscaledDeltaTime * Time.timeScale;
                Vector3 pos3 = m_cActor.Position;

                if(m_fElapseTime < 1f)
                {
                    pos3.y = Ease.easeOutElastic( m_vGoal.y, m_vOrigin.y, m_fElapseTime );
                }
                else
                {
                    m_bUpdate       = false;
                    m_eMovingType   = ENUM_MOVING_TYPE.NONE;
                    pos3.y          = m_vOrigin.y;
                }

                m_cActor.Position = pos3;

                break;
        }
    }
}
