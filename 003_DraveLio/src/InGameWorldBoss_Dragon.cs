/*
 * Runs a dragon world boss's entrance. Init starts a coroutine that waits one second, starts the
 * appear color sequence and a roar, then runs NextMotion. NextMotion plays a sound and an attack
 * animation with idle queued behind it, and arms m_fDirectionEnd. Update then advances that timer
 * until OnAllDone marks the appearance finished. BossAppear, while m_bEventPlay is set and the
 * boss is right of the stop point, eases it toward that point and repeats the appear and motion
 * steps when it arrives.
 */
using System.Collections;
using UnityEngine;

public class InGameWorldBoss_Dragon : InGameWorldBoss
{
    /// <summary>
    /// Counts BossAppear calls since Awake; it scales the lerp fraction, so the approach speeds up
    /// every frame.
    /// </summary>
    int nCount;
    readonly float FLOAT_BOSS_MOVE_STOP_X = 4f;

    InGameWorldBossMaterial m_cMaterial_Idle002;
    InGameWorldBossMaterial m_cMaterial_Dead;
    InGameWorldBossMaterial m_cMaterial_Appear;
    
    float m_fDirectionEnd;

    public override void Awake()
    {
        base.Awake();

        nCount = 0;

        // The null checks keep a repeated Awake from adding more material components; each Add
        // supplies a number and a color entry for that component's sequence.
        if (m_cMaterial_Appear == null)
        {
            m_cMaterial_Appear = gameObject.AddComponent<InGameWorldBossMaterial>();
            m_cMaterial_Appear.Add(0.3f, Color.gray);
        }

        if (m_cMaterial_Idle002 == null)
        {
            m_cMaterial_Idle002 = gameObject.AddComponent<InGameWorldBossMaterial>();
            m_cMaterial_Idle002.Add(0f, Color.gray);
            m_cMaterial_Idle002.Add(0.5f, Color.white);
            m_cMaterial_Idle002.Add(0.9f, Color.gray);
        }

        if (m_cMaterial_Dead == null)
        {
            m_cMaterial_Dead = gameObject.AddComponent<InGameWorldBossMaterial>();
            m_cMaterial_Dead.Add(0f, Color.gray);
            m_cMaterial_Dead.Add(0.7f, Color.white);
            m_cMaterial_Dead.Add(0.8f, new Color(0.1f, 0.1f, 0.1f));
        }
    }

    public override void Start()
    {
        m_tmTM = gameObject.transform;
        m_tmTM.position = new Vector3( FLOAT_BOSS_MOVE_STOP_X, -0.54f, 1);
        m_bEventPlay = false;
    }

    public override void Init()
    {
        IsAppearEventFinish = false;

        StartCoroutine(StartBossEvent());
    }

    IEnumerator StartBossEvent()
    {
        yield return new WaitForSeconds(1f);
        m_bEventPlay = true;

        m_cMaterial_Appear.StartMaterialAni();

        ActorWorldRaidBoss cBoss = gameObject.GetComponent<ActorWorldRaidBoss>();
        if (cBoss != null)
        {
            cBoss.RoarEffect();
        }

        StartCoroutine(NextMotion());
    }

    protected override void BossAppear()
    {
        if (!m_bEventPlay)
            return;

        nCount++;

        if (m_tmTM.position.x > FLOAT_BOSS_MOVE_STOP_X)
        {
            // Example: at 60 frames per second with nCount 30, ease is 30 × 0.0167 × 0.1 ≈ 0.05,
            // so the boss covers about 5% of the remaining gap this frame.
            float ease = nCount * Time.deltaTime * 0.1f;
            m_tmTM.position = Vector3.Lerp(m_tmTM.position, new Vector3(FLOAT_BOSS_MOVE_STOP_X, -0.21f, 0.5f), ease);

            // Within 0.1 of the stop x, the boss snaps to the exact point and m_bEventPlay is
            // cleared, so this arrival block runs only once.
            if( m_tmTM.position.x < FLOAT_BOSS_MOVE_STOP_X + 0.1f )
            {
                m_bEventPlay = false;

                m_tmTM.position = new Vector3(FLOAT_BOSS_MOVE_STOP_X, -0.21f, 0.5f);

                m_cMaterial_Appear.StartMaterialAni();

                StartCoroutine(NextMotion());
            }
        }
    }

    IEnumerator NextMotion()
    {
        yield return new WaitForSeconds(0.3f);

        sAudioManager.getInstance().BattleSoundPlay(228997);

        ObjectActor cObjectActor = gameObject.GetComponent<ObjectActor>();
        if (cObjectActor != null)
        {
            cObjectActor.playAnimation(eANIMATIONCLIP.Skill_Attack_004);
            gameObject.animation.CrossFadeQueued(StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_001), 0.5f);
            // Any value at or above 0.01 arms the timer in Update; 0 leaves it idle.
            m_fDirectionEnd = 0.01f;
        }
    }

    public override void Update()
    {
        base.Update();

        if (m_fDirectionEnd >= 0.01f)
        {
            m_fDirectionEnd += Time.deltaTime;
            // Starting from 0.01, the timer passes 3 after about 2.99 seconds. OnAllDone then sets
            // it back to 0, which disarms it.
            if (m_fDirectionEnd > 3f)
            {
                OnAllDone();
            }
        }
    }

    void animeAppearEventEnd()
    {
        if (!m_bEventPlay)
        {
            return;
        }
    }

    void Idle002_Start()
    {
        m_cMaterial_Idle002.StartMaterialAni();
    }

    void Dead_Start()
    {
        m_cMaterial_Dead.StartMaterialAni();
    }

    public void Terminate()
    {
    }

    void OnAllDone()
    {
        m_bAllEventEnd = true;
        m_bAppearEventFinish = true;
        m_fDirectionEnd = 0f;
    }
}
