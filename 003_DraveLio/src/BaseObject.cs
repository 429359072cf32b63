/*
 * Base component for actors: holds their side, character data, status, combat flags and current
 * clip, plus a global skill cooldown. Subclasses override the virtual hooks, whose defaults do
 * nothing or return true. SetGlobalCoolTime starts a cooldown; GlobalCoolUpdate advances it by
 * Time.deltaTime and, once it has run out, asks the in-game main to move this side to its next
 * skill. GlobalCoolUpdate is protected, so a subclass has to call it every frame. The status stops
 * changing once DEAD is set.
 */
using UnityEngine;

public class BaseObject : MonoBehaviour 
{
	/// <summary>
	/// Cooldown length in seconds; set only by SetGlobalCoolTime and 0 until then.
	/// </summary>
	private float FLOAT_GLOBAL_COOLTIME;
    /// <summary>
    /// True means no cooldown is running.
    /// </summary>
    public bool m_bGlobalFree = true;
    public bool m_bUseGlobalCoolTime = true;

	public bool m_bIsAlly	             = false;

	public CharacterBase		m_cCharInfo			= null;
	public InvenHeroInfo		m_cInvenHeroInfo	= null;
	public eOBJECTACTORSTATS	m_eStats			= eOBJECTACTORSTATS.UNKNOWN;

    protected		bool		m_bIsDead           = false;
	public			bool 		m_bIsDeadPlayAni = false;
	protected		float		m_fDeadPlayAniElapsedTime = 0.0f;
	protected		bool		m_bIsInverse        = false;
	protected		bool		m_bIsCritical       = false;
	protected		bool		m_bIsDodge          = false;
	public			bool		m_bIsShieldRate			= false;
	public			bool		m_bIsRaidBoss			= false;
	public			eOBJECTACTOR_TYPE	m_eActorType	= eOBJECTACTOR_TYPE.UNKNOWN;
    public bool m_bNeedRotation = true;

	protected		eANIMATIONCLIP		m_eCurrAnimeClip	= eANIMATIONCLIP.UNKNOWN;
	protected		eANIMATIONCLIP		m_ePrevAnimeClip	= eANIMATIONCLIP.UNKNOWN;
	
	protected		FrameRateManager	m_cFrameRateMgr;
	protected		ObjectActorSkillManager		m_cObjectActorSkillMgr = null;
	
    public bool m_bEyeMixAnimation = false;         // 애니메이션 재생을 살짝 기능을 위한 변수 : 미션 총 컴포넌트용

	private float m_fElapseGlobalTime = 0f;
	public int m_nGlobalSkillIndex;
	public bool m_bSkillAnimation = false;
	public bool m_bEquipSkillPlaying = false;
	public eELEMENTTYPE m_eElementType = eELEMENTTYPE.Fire;

	public FrameRateManager getFrameRateManager{
		get {
			return m_cFrameRateMgr;
		}
	}

	public eANIMATIONCLIP CurrAnimeClip
	{
		get { return m_eCurrAnimeClip; }
		set { m_eCurrAnimeClip = value; }
	}

	
	public bool IsDead{
		get {
			return m_bIsDead;
		}
		set {
			m_bIsDead = value;
		}
	}	
	
	/// <summary>
	/// Creates the frame rate manager at 30 fps.
	/// </summary>
	public  BaseObject(){
		m_cCharInfo     = null;
		m_bIsDead       = false;
		m_bIsDodge      = false;
		m_bIsShieldRate	= false;
		m_bIsCritical   = false;
		m_bIsInverse    = false;
		m_eCurrAnimeClip= eANIMATIONCLIP.UNKNOWN;
		m_ePrevAnimeClip= eANIMATIONCLIP.UNKNOWN;
		// m_eStats starts as UNKNOWN, so the DEAD guard in setStats doesn't block this call.
		setStats( eOBJECTACTORSTATS.UNKNOWN );
		m_bIsDeadPlayAni = false;
		m_fDeadPlayAniElapsedTime = 0.0f;
		m_cFrameRateMgr	= new FrameRateManager();
		m_cFrameRateMgr.fps = 30;
        m_bNeedRotation = true;
		m_bEyeMixAnimation = false;
		m_bSkillAnimation = false;

        if (m_cFrameRateMgr == null)
        {
            Debug.LogError("Can not create frame rate manager.");
        }
	}

    private void Awake()
    {
        m_nGlobalSkillIndex = 1;
        m_bEquipSkillPlaying = false;
    }

    public void SetGlobalCoolTime(float _fCoolTime)
    {
        FLOAT_GLOBAL_COOLTIME   = _fCoolTime;
        m_fElapseGlobalTime     = 0f;
        m_bGlobalFree           = false;
    }

    /// <summary>
    /// The skill manager updates every frame, even when no cooldown runs. The timer advances only
    /// while a cooldown is active and at least one skill exists; at 60 fps a 2 second cooldown
    /// takes about 120 frames, then calls getNextSkillIndex once and frees the cooldown.
    /// </summary>
    protected void GlobalCoolUpdate()
    {
        if (m_cObjectActorSkillMgr == null)
            return;

        m_cObjectActorSkillMgr.Update();

		if(m_bGlobalFree)
			return;

		// With an empty skill list the timer freezes and m_bGlobalFree stays false.
		if(m_cObjectActorSkillMgr.m_listSkill.Count <= 0)
			return;

		m_fElapseGlobalTime += Time.deltaTime;

        if ( m_fElapseGlobalTime >= FLOAT_GLOBAL_COOLTIME )
        {
            if ( InGameLoader.m_cInGameMain != null )
                InGameLoader.m_cInGameMain.getNextSkillIndex( m_bIsAlly );
            
            m_fElapseGlobalTime = 0f;
            m_bGlobalFree = true;
        }
    }
	
    public eOBJECTACTORSTATS getStats { 
		get { 
			return m_eStats; 
		} 
	}
	
    /// <summary>
    /// DEAD is final: once set, every later call is ignored, and nothing in this class clears it.
    /// </summary>
    public void setStats( eOBJECTACTORSTATS _eStats ) {
        if ( m_eStats == eOBJECTACTORSTATS.DEAD ) {
            return;
        }
        m_eStats = _eStats;
    }

    public bool isInverse {
        get {
            return m_bIsInverse;
        }
    }

    public bool isCritical
    {
        get { return m_bIsCritical; }
        set { m_bIsCritical = value; }
    }


    public virtual void ActorWaveStart() { }

    public bool isDodge {
        get {
            return m_bIsDodge;
        }
    }
	
    public virtual bool init() { 
		return true;
	}
    
    public virtual void updateObject() 
    {
    }
    
    public virtual void move() 
    { 
    }
    
    protected virtual bool animationEventHandler() 
    {
        return true;
    }
    
    public virtual void objectInverse( bool _bIsInverse, bool _bIsCollisionInverse = true )
    {
        // Index 0 means normal facing and 1 means inverted, used with Define.DIR_SCALE and
        // DIR_ROTATION.
        int index = ( _bIsInverse == false ) ? ( 0 ) : ( 1 );

        if (m_bNeedRotation)
        {
            // Taking Abs first means the sign comes only from DIR_SCALE, so repeated calls give
            // the same result; a scale.x of -2 with a DIR_SCALE x of 1 gives 2.
            Vector3 scale = gameObject.transform.localScale;
            scale.x = Mathf.Abs(scale.x) * Define.DIR_SCALE[index].x;
            scale.y = Mathf.Abs(scale.y) * Define.DIR_SCALE[index].y;
            scale.z = Mathf.Abs(scale.z) * Define.DIR_SCALE[index].z;
            gameObject.transform.localScale = scale;          
			
            // Resetting to identity before Rotate stops rotations from adding up across calls.
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.Rotate( Define.DIR_ROTATION[index] );
        }
        // The flag is updated even when m_bNeedRotation is false and the transform is left alone.
        m_bIsInverse = _bIsInverse;
	}
	
	/// <summary>
	/// Shorthand for speed 1, no Unity speed and no overlap.
	/// </summary>
	public virtual bool playAnimation( eANIMATIONCLIP _eAnimeClip ) {
        return playAnimation(_eAnimeClip, 1f, false, false);
    }	

    /// <summary>
    /// The base version plays nothing and reports success.
    /// </summary>
    public virtual bool playAnimation(eANIMATIONCLIP _eAnimeClip, float _fAnimeSpd, bool _bIsUnityAnimeSpd = false, bool _bIsOverlap = false)
    {
        return true;
    }

    public virtual void OnDestroy() { 
    }
}
