/*
 * Drives one hero character in the main lobby scene: the player can pick it up, drag it and drop
 * it, and it walks grid paths and runs timed idle, attack or UFO routines. The parent
 * UICharacterMove supplies node lookups, targets, the path request manager, scale and the other
 * characters. Init must run before anything that calls GetDiff, because GetDiff reads the parent's
 * scroll root. Each frame Update advances path following through MoveToUpdate and then runs the
 * current m_dAction routine through ActionUpdate. Reaching a path's end starts a facial, idle or
 * new-move decision, and dropping on a special node starts an attack or UFO routine.
 */
using UnityEngine;
using System;

public class UICharacterMoveSelf : AnimationAddEvent
{
    static private float DEPTH_TRIGGER_RADIOUS;
    /// <summary>
    /// Bounds in seconds for the random gap between facing flips while idling; drawn in
    /// IdleAnimationPlay and DoActtackMotion.
    /// </summary>
    static private float MAX_ROT_GAP_TIME			= 3.5f;
    static private float MIN_ROT_GAP_TIME			= 1.5f;
    /// <summary>
    /// Bounds for the length of an idle or attack phase; each draw adds the current flip gap to
    /// both ends, so a gap of 2 gives a range of 7 to 12 seconds.
    /// </summary>
    static private float MAX_NEXTMOVE_TIME			= 10;
    static private float MIN_NEXTMOVE_TIME			= 5;
    /// <summary>
    /// The UFO routine lasts this value plus 9, so 19 seconds; its scripted steps finish at 16
    /// seconds and the rest is spent flipping.
    /// </summary>
    static private float MIN_DIRECTION_UFO_TIME		= 10.0f;

    /// <summary>
    /// Animation layer indices used when KnockBack is mixed onto the left arm during the UFO
    /// routine and then returned to the base layer.
    /// </summary>
    private enum eLayerType
    {
        FIRST_LAYER			= 0,
        SECOND_LAYER		= 1,
    }
    
    public enum eOwner
    {
        MyeOwner			= 0,
        OtherOwner			= 1,            
    }
    
	public enum eTalk
	{
		GameTip				= 0 ,   
		WorldView           = 1,
		Hello_Dialogue      = 2,
	}

    /// <summary>
    /// Segment endpoints, used only to decide which way the character faces on each path leg.
    /// </summary>
    private Vector3 m_vecStartPos       = new Vector3(0, 0, 0);
    private Vector3 m_vecNextPos        = new Vector3(0, 0, 0);    

    /// <summary>
    /// Stays -1 until Init. It keys the hero inventory lookup and the voice clip name, and the
    /// value 4 selects Idle_002 instead of Idle_001.
    /// </summary>
    public int m_nUID					= -1;
    public eOwner m_eOwner				= eOwner.MyeOwner;
    
    public bool mMoving                 = false;
    /// <summary>
    /// Gate for ActionUpdate: m_dAction only runs while this is true.
    /// </summary>
    public bool mActing                 = false;

    /// <summary>
    /// Length of the current action phase and the time accumulated toward it; each routine resets
    /// the check time when it hands over.
    /// </summary>
    private float m_fMoveDoneTime       = 0f;
    private float m_fMoveDoneCheckTime  = 0f;
    
    /// <summary>
    /// Interval between facing flips and the time accumulated toward the next flip.
    /// </summary>
    private float m_fRotationTime       = 0f;
    private float m_fRotationCheckTime  = 0f;

	private UICharacterMove m_cParent	= null;

    /// <summary>
    /// Only z is used as the resting depth; Update writes it into localPosition every frame.
    /// </summary>
    private Vector3 m_vZValue = Vector3.zero;
    // The depth step of one layer of eDepth.
    private const float DEPTH_TOOLTIPVALUE = 1.0f;

    /// <summary>
    /// The per-frame routine for the current state. It is swapped between DoIdleToMoveMotion,
    /// DoActtackMotion, DoIdleToAttackMotion and DoUFOMotion.
    /// </summary>
    delegate void DoAction();
    private DoAction m_dAction          = null;

    [HideInInspector]
    public Vector3 m_vStartPosition	    = new Vector3(0, 0, 0);

    [HideInInspector]
    public bool m_bDirectingUFO         = false;

    /// <summary>
    /// Step counter of DoUFOMotion, from 0 to 8; InitUFOAction reads it to tell whether the
    /// left-hand mixing was added.
    /// </summary>
    int m_nUFO_StepIdx                  = 0;
    /// <summary>
    /// Lerp fraction from 0 to 1 for the rise and fall; it grows by half of deltaTime, so it fills
    /// in 2 seconds.
    /// </summary>
    float m_fElapseTime_PosY = 0.0f;
    Vector3 m_vecStartCharacterPos = Vector3.zero;
    GameObject m_CachedGmaeObject = null;
    [HideInInspector]
	public Node.eNodeType m_eCurrentNodeType    = Node.eNodeType.NONE;

	public int m_nAvatarUID						= 0;

    /// <summary>
    /// True only between a successful path callback and the end of that path; Update follows the
    /// path only while it is set.
    /// </summary>
    private bool m_bMovable                     = false;
    private Transform m_ThisTransform;        
    public Vector3 scrollMomentum               = Vector3.zero;
    public float momentumAmount                 = 35f;        
    /// <summary>
    /// A z factor of 0 removes drag motion along the character's local z axis.
    /// </summary>
    private Vector3 scale                       = new Vector3(1f, 1f, 0f);
    /// <summary>
    /// Drag plane built at press time; OnDrag projects each touch ray onto it.
    /// </summary>
    private Plane mPlane;
    private Vector3 mTargetPos;
	private Vector3 mLastPos;
	private UIPanel mPanel;
    private bool mPressed                       = false;
    private Bounds mBounds;
    /// <summary>
    /// Touch that started the drag; presses, releases and drags from any other touch are ignored.
    /// </summary>
    private int mTouchID;
    /// <summary>
    /// Cleared on press so the first drag event, whose mLastPos is stale, moves nothing.
    /// </summary>
    private bool mStarted                       = false;
    /// <summary>
    /// Uniform base scale from the parent; pick-up doubles it and release restores it.
    /// </summary>
    private Vector3 m_vOriginCharacterSize      = new Vector3(0,0,0);
	/// <summary>
	/// True keeps localScale.x positive and false keeps it negative; rotation itself stays fixed.
	/// </summary>
	private bool m_bFlip						= false;
	public bool Flip							{ get { return m_bFlip; } }

	private AudioSource m_cAudioSourceVoice		= null;
	private AudioSource m_cAudioSourceUFO		= null;

    /// <summary>
    /// World units per second for MoveTowards along the path.
    /// </summary>
    private float speed;
    /// <summary>
    /// Waypoints in grid space without the scroll offset. It is null when no path is being
    /// followed, and IdleAnimationPlay does nothing while it is set.
    /// </summary>
    private Vector3[] path;
    private int targetIndex;
    private Vector3 m_vWayPoint;

    private UIBaseInstance m_cCurrentContent;

    /// <summary>
    /// Sets the field defaults. The x of m_vZValue is the ITEM_TOOLTIP depth times a step of 1, and
    /// z starts at 0 until SetCharacterZValue.
    /// </summary>
    public UICharacterMoveSelf() : base() 
    { 
        m_vZValue = new Vector3((float)eDepth.ITEM_TOOLTIP * (float)DEPTH_TOOLTIPVALUE,0f,0f);

        scrollMomentum              = Vector3.zero;
        momentumAmount              = 35f;

        scale                       = new Vector3(1f, 1f, 0f);

        speed = 0.5f;
        m_vecStartCharacterPos = Vector3.zero;
    }    

    /// <summary>
    /// Caches the transform and game object; later methods rely on m_ThisTransform being set here.
    /// </summary>
    private void Awake ()
    {        
        m_ThisTransform = transform;
        m_CachedGmaeObject = gameObject;
    }

	/// <summary>
	/// Sizes the sphere collider from the absolute x scale, since a flip makes x negative. A scale
	/// of 200 gives a radius of 0.3, and the center is lifted by the radius so the sphere rests on
	/// the character's base. Needs a SphereCollider on the object.
	/// </summary>
	private void Start () 
	{
		SphereCollider collider					= m_ThisTransform.GetComponent<SphereCollider>();
		collider.radius							= Mathf.Abs(m_ThisTransform.localScale.x * 0.0015f);
		Vector3 centerVec						= collider.center;
		centerVec.y								= collider.radius;
		collider.center							= centerVec;

        // Attack_001 plays once at half speed, so DoActtackMotion has to restart it each time it
        // stops.
        animation[StringsManager.GetAnimationString(eANIMATIONCLIP.Attack_001)].speed = 0.5f;   
        animation[StringsManager.GetAnimationString(eANIMATIONCLIP.Attack_001)].wrapMode = WrapMode.Once;   
	}

	/// <summary>
	/// A null argument leaves the previous content in place.
	/// </summary>
	public void SetCurrentContent(UIBaseInstance _cInst)
    {
        if (_cInst == null)
            return;
        m_cCurrentContent = _cInst;
    }

    /// <summary>
    /// Pick-up feedback: hide the tooltip, play KnockBack, double the size, tell the parent, and
    /// lift the character toward the camera. The effect sound depends on UID, and UIDs outside 1 to
    /// 5 get none. Any voice still playing is stopped first, so only one voice source is ever held.
    /// </summary>
    private void DoCharacterTouchEvent()
    {
		GameTooltip.Hide();
        bool bRtn   = Common.Util.playAnimation(gameObject, eANIMATIONCLIP.KnockBack);
        SetCharacterSize(m_vOriginCharacterSize * 2f);
        m_cParent.OnCharacterPickUp(this);
        Vector3 vPick                   = m_ThisTransform.position;
        // y jumps to the touch hit point and z goes to -7, while x stays put.
        vPick.y                         = UICamera.lastHit.point.y;
        vPick.z                         = -7f;
        m_ThisTransform.position        = vPick;        

        // Raises the sorting order above the other characters while held; release sets it back to
        // MainCharacter.
        Common.Util.setSortingOrder(gameObject, (int)eMainLobbyDepth.TouchCharacter);

        switch(m_nUID)
        {
		case 1:
		case 3:
            AudioSource as1                     = sAudioManager.getInstance().EffectSoundPlay("5", true);
            break;
		case 2:
		case 4:
		case 5:
            AudioSource as2                     = sAudioManager.getInstance().EffectSoundPlay("7", true);
            break;
        }

        if (m_cAudioSourceVoice != null)
        {            
            sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
            m_cAudioSourceVoice = null;    
        }
        // Random.Range with ints excludes the upper bound, so the first number is 1 to 10 and the
        // second is the UID.
        m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay(string.Format("5{0}_{1}", UnityEngine.Random.Range(0, 10) + 1, m_nUID), false);
    }

	/// <summary>
	/// The incoming size sets the x sign, so the flip is applied again to keep the facing.
	/// </summary>
	private void SetCharacterSize(Vector3 _vSize)
	{
		m_ThisTransform.localScale = new Vector3(_vSize.x, _vSize.y, _vSize.z);
		SetCharacterFlip(m_bFlip);
	}

    /// <summary>
    /// NGUI press callback. On press down it starts a drag only if none is active: it cancels path
    /// following and action, records the touch and builds the drag plane. On release, only for the
    /// same touch, it snaps the character to the nearest node and reacts to that node's type.
    /// </summary>
    void OnPress(bool pressed)
    {
        if (m_bDirectingUFO == true)
            return;

        if (enabled == false)
            return;

        if (m_ThisTransform == null)
            return;

        if (enabled && NGUITools.GetActive(gameObject))
        {
            if (pressed)
            {
                if (mPressed == false)
                {
                    m_bMovable			= false;
                    path				= null;
                    targetIndex			= 0;
                    mTouchID			= UICamera.currentTouchID;
                    mPressed			= true;
                    mStarted			= false;
                    mActing				= false;
                    DoCharacterTouchEvent();                    
                    
                    Transform trans     = UICamera.currentCamera.transform;
                    // The plane faces back along the panel's rotation, or the camera's if there is
                    // no panel, and passes through the hit point, so drags slide parallel to the
                    // screen.
                    mPlane				= new Plane((((mPanel != null) ? mPanel.cachedTransform.rotation : trans.rotation) * Vector3.back), UICamera.lastHit.point);                    
                }
            }
            else if (mPressed && mTouchID == UICamera.currentTouchID)
            {
                mPressed                    = false;
                
                SetCharacterSize(m_vOriginCharacterSize);
				Common.Util.setSortingOrder(gameObject, (int)eMainLobbyDepth.MainCharacter);
                m_cParent.CharacterDepthSetting(); // depth 재정렬을 해준다.                
                // Node positions are stored without the scroll view offset, so the offset is
                // subtracted before the lookup and added back after.
                Vector3 vDiff               = GetDiff();

                Node Target                 = m_cParent.GetNearTarget(m_ThisTransform.position - vDiff);
                m_vStartPosition            = Target.worldPosition + vDiff;
                m_eCurrentNodeType          = Target.eType;
                // Depth goes back to the resting z instead of the -7 used while held.
                m_ThisTransform.position    = new Vector3(m_vStartPosition.x, m_vStartPosition.y, m_vZValue.z);                

                bool bIsDirectingUFO        = UIMainLobbyWorld.getInstance().IsUFODirecting();
                // Scarecrow node: attack right away for a random time. The character faces right
                // for the left scarecrow (flip true) and left for the right one.
                if (Target.eType == Node.eNodeType.MAIN_LOBBY_SCARE_CROW_L ||
                    Target.eType == Node.eNodeType.MAIN_LOBBY_SCARE_CROW_R)
                {
                    mActing     = true;
                    m_dAction   = new DoAction(DoActtackMotion);

                    m_fMoveDoneCheckTime   = 0f;                                        
                    // Uses whatever flip gap is current, so with a gap of 2 the attack lasts 7 to
                    // 12 seconds.
                    m_fMoveDoneTime        = UnityEngine.Random.Range(MIN_NEXTMOVE_TIME + m_fRotationTime, MAX_NEXTMOVE_TIME + m_fRotationTime);
                    SetCharacterFlip(Target.eType == Node.eNodeType.MAIN_LOBBY_SCARE_CROW_L);
                }
                else if (bIsDirectingUFO == false && Target.eType == Node.eNodeType.MAIN_LOBBY_MISTERY_CIRCLE)
                {
                    UIMainLobbyWorld.getInstance().m_gObjMisteryCircle.SetActive(true);

                    m_bDirectingUFO             = true;
                    mActing                     = true;

                    m_dAction                   = new DoAction(DoUFOMotion);
                    m_fRotationTime             = 0.45f;
                    m_fMoveDoneCheckTime        = 0f;
                    m_fMoveDoneTime             = MIN_DIRECTION_UFO_TIME + 9.0f;
                    m_nUFO_StepIdx              = 0;

					if (m_nUID == 4)
						Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Idle_002);
					else
						Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Idle_001);

                    // Sets the world-wide flag so no other character starts a UFO routine at the
                    // same time.
                    UIMainLobbyWorld.getInstance().m_bIsUFODirecting = true;
                }

				else if (Target.eType == Node.eNodeType.HERO_HOUSE_TRAININNG || 
					Target.eType == Node.eNodeType.HERO_HOUSE_FISHING || 
					Target.eType == Node.eNodeType.HERO_HOUSE_MINING)
				{
					// Hero house nodes only switch to idle; mActing stays false from the press and
					// no path is requested, so the character waits there.
					if (m_nUID == 4)
						Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Idle_002);
					else
						Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Idle_001);
				}
                else
                {
                    // Any other node sends the character walking to a new target.
                    StartMove();
                }

                // The parent is told of the drop after every branch.
                m_cParent.OnCharacterPutDown(this);
            }
        }
    }
    
    /// <summary>
    /// Restores the default weapon, scale and depth, clears the action, and requests a path from
    /// the nearest node. In the main lobby it also shows a random game tip balloon.
    /// </summary>
    public void StartMove()
	{
		CharacterWeaponRevert();
		mActing					= false;
		m_fMoveDoneCheckTime	= 0.0f;
		m_fRotationCheckTime	= 0.0f;
		RequestPath();

		if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_MAIN_LOBBY)
		{
			OnTalk(eTalk.GameTip);
		}		
	}

    /// <summary>
    /// Cancels the held state and returns the character to its base size and default look.
    /// </summary>
    public void ResetCharacterDimention()
    {
        mPressed        = false;
        SetCharacterSize(m_vOriginCharacterSize);
        CharacterWeaponRevert();
    }

    /// <summary>
    /// Follows the active touch by projecting it onto mPlane and moving by the change since the
    /// last projected point.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        if (mPressed && mTouchID == UICamera.currentTouchID)
        {
            if (enabled && NGUITools.GetActive(gameObject) && m_ThisTransform != null)
            {
                // Lets NGUI decide from the drag distance whether the release still counts as a
                // click.
                UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
				Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
                float dist = 0f;

                if (mPlane.Raycast(ray, out dist))
                {
                    Vector3 currentPos = ray.GetPoint(dist);
                    Vector3 offset = currentPos - mLastPos;
                    mLastPos = currentPos;

                    if (!mStarted)
                    {
                        mStarted = true;
                        offset = Vector3.zero;
                    }

                    if (offset.x != 0f || offset.y != 0f)
                    {
                        // Goes into local space, drops the local z part through scale, and returns
                        // to world space.
                        offset = m_ThisTransform.InverseTransformDirection(offset);
                        offset.Scale(scale);
                        offset = m_ThisTransform.TransformDirection(offset);

                        // The multiplier of 1 leaves the drag speed equal to the finger's.
                        float fSpeedValue       = 1f; //if drag, character’s move speed
                        offset.Set(offset.x * fSpeedValue, offset.y * fSpeedValue, offset.z);
                    }

                    Move(offset);
                }
            }
        }
    }

    /// <summary>
    /// With a panel, the character goes to the accumulated target and local x and y are rounded to
    /// whole units; without one, the delta is added directly.
    /// </summary>
    void Move(Vector3 worldDelta)
    {
        if (mPanel != null)
        {            
            mTargetPos += worldDelta;
            m_ThisTransform.position = mTargetPos;
            Vector3 pos = m_ThisTransform.localPosition;
            pos.x = Mathf.Round(pos.x);
            pos.y = Mathf.Round(pos.y);
            m_ThisTransform.localPosition = pos;
        }
        else
        {
            m_ThisTransform.position += worldDelta;
        }
    }

    /// <summary>
    /// Public way to start wandering again; it does nothing while the character is held.
    /// </summary>
    public void SetDestination()
    {
        if (gameObject == null)
            return;

        if (mPressed)
            return;

        mActing				= false;
        m_fMoveDoneCheckTime = m_fRotationCheckTime	= 0f;
		RequestPath();
    }

	/// <summary>
	/// Plays Move and asks the parent's path manager for a route from the nearest node to a target
	/// chosen by the parent. Both ends use z 0 in grid space, and the answer arrives in
	/// OnPathFound.
	/// </summary>
	private void RequestPath()
	{
		Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Move);

		Vector3 vDiff					= GetDiff();
		m_vStartPosition				= m_cParent.GetNearTarget(m_ThisTransform.position - vDiff).worldPosition;
		Vector3 vStartPos				= m_vStartPosition;
		vStartPos.z                     = 0.0f;
		Vector3 vEndPos					= m_cParent.GetTarget(vStartPos);
		vEndPos.z						= 0.0f;
		m_cParent.m_cGrid.m_cPathRequestManager.RequestPath(vStartPos, vEndPos, OnPathFound);
	}

    /// <summary>
    /// Returns all per-session state to defaults, including dropping the parent, so Init can reuse
    /// the object.
    /// </summary>
    private void InitVariables()
    {
        m_vecStartPos           = Vector3.zero;
        m_vecNextPos            = Vector3.zero;
        m_nUID					= -1;
        mMoving                 = false;
        mActing                 = false;

        m_fMoveDoneTime = m_fMoveDoneCheckTime  = m_fRotationTime = m_fRotationCheckTime	= 0f;
        m_cParent		= null;
        m_dAction		= null;

        mTargetPos					= Vector3.zero;
        mLastPos					= Vector3.zero;
        mPressed                    = false;
        mStarted                    = false;

        targetIndex					= 0;
        path						= null;        
        m_bMovable                  = false;
        mActing                     = false;
    }

    /// <summary>
    /// Binds the character to its parent and UID, places it at the parent's target for the origin
    /// plus the scroll offset, sets the base size and starts idling.
    /// </summary>
    public void Init(UICharacterMove _cParent, int _nUID, eOwner _eOwner = eOwner.MyeOwner)
    {
        InitVariables();

        m_cParent           = _cParent;
        m_nUID              = _nUID;
        m_eOwner            = _eOwner;
        Vector3 vDiff       = GetDiff();
        // GetDiff reads m_cParent, so it must come after the parent is assigned.
        m_vStartPosition    = m_cParent.GetTarget(Vector3.zero) + vDiff;
        m_ThisTransform.position = m_vStartPosition;
        
        m_vOriginCharacterSize      = new  Vector3(m_cParent.m_fCharacterScale, m_cParent.m_fCharacterScale, m_cParent.m_fCharacterScale);
		if (m_nUID == 4)
			Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Idle_002);
		else
			Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Idle_001);
    }

    /// <summary>
    /// The new depth takes effect on the next Update, which writes z into localPosition every
    /// frame.
    /// </summary>
    public void SetCharacterZValue(float _nZValue)
    {
        m_vZValue.z = _nZValue;
    }

    /// <summary>
    /// Idle routine: flips at each interval, and when the phase ends it hands control to the
    /// parent's MessageHandler and stops acting. With a gap of 2 and a length of 9, flips happen
    /// near 2, 4, 6 and 8 and the handoff at 9.
    /// </summary>
    private void DoIdleToMoveMotion()
    {
        m_fMoveDoneCheckTime += Time.deltaTime;
        m_fRotationCheckTime += Time.deltaTime;

        if (m_fRotationCheckTime >= m_fRotationTime)
        {
            SetCharacterFlip(!m_bFlip);
            m_fRotationCheckTime = 0f;
        }

        if (m_fMoveDoneCheckTime >= m_fMoveDoneTime)
        {
            m_cParent.MessageHandler(this, false);
            m_fMoveDoneCheckTime = 0f;
            m_fRotationCheckTime = 0f;


            mActing = false;
        }
    }

    /// <summary>
    /// Idle between attacks. The end check sits inside the flip branch, so the next attack starts
    /// at the first flip after the length has passed. With a gap of 2 and a length of 8.5, the
    /// attack restarts at about 10 seconds.
    /// </summary>
    private void DoIdleToAttackMotion()
    {
        m_fMoveDoneCheckTime += Time.deltaTime;
        m_fRotationCheckTime += Time.deltaTime;

        if (m_fRotationCheckTime >= m_fRotationTime)
        {
            SetCharacterFlip(!m_bFlip);
            m_fRotationCheckTime = 0f;

            if (m_fMoveDoneCheckTime >= m_fMoveDoneTime)
            {
                mActing			= true;
                m_dAction       = new DoAction(DoActtackMotion);
                m_fMoveDoneCheckTime = 0f;
                m_fMoveDoneTime = UnityEngine.Random.Range(MIN_NEXTMOVE_TIME + m_fRotationTime, MAX_NEXTMOVE_TIME + m_fRotationTime);
                // Faces the scarecrow again, since the idle flips may have left the character
                // turned the other way.
                SetCharacterFlip(m_eCurrentNodeType == Node.eNodeType.MAIN_LOBBY_SCARE_CROW_L);
            }
        }
    }

    /// <summary>
    /// Replays the once-only attack clip whenever it stops, until the phase ends. It then switches
    /// to the idle-between-attacks routine with newly drawn gap and length.
    /// </summary>
    private void DoActtackMotion()
    {        
        if (!animation.IsPlaying(StringsManager.GetAnimationString(eANIMATIONCLIP.Attack_001)))
            Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Attack_001);
        m_fMoveDoneCheckTime        += Time.deltaTime;

        if (m_fMoveDoneCheckTime >= m_fMoveDoneTime)
        {            
            m_dAction				= new DoAction(DoIdleToAttackMotion);
            m_fMoveDoneCheckTime	= 0f;
            m_fRotationCheckTime	= 0f;
            m_fRotationTime			= UnityEngine.Random.Range(MIN_ROT_GAP_TIME, MAX_ROT_GAP_TIME);
            m_fMoveDoneTime			= UnityEngine.Random.Range(MIN_NEXTMOVE_TIME + m_fRotationTime, MAX_NEXTMOVE_TIME + m_fRotationTime);

			if (m_nUID == 4)
				Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Idle_002);
			else
				Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Idle_001);
			mActing					= true;
        }
    }

    /// <summary>
    /// Cancels this character's UFO routine, but only if both this character and the world flag say
    /// it is running.
    /// </summary>
    public void InitUFOAction()
    {
        if (UIMainLobbyWorld.getInstance().m_bIsUFODirecting == false || m_bDirectingUFO == false)
            return;

        m_bDirectingUFO             = false;
        mActing                     = false;

        // 손을 들고 있을 경우 다시 제 자리로
        if (m_nUFO_StepIdx > 5)
        {
            // Looks up the left hand by its joint path under this object; if the path is missing,
            // the mixing step is skipped.
            GameObject LJoint = Common.Util.getFindChild(this.gameObject, "L_Shoulder/L_Elbow/L_Hand", false);
            if (LJoint != null)
            {
                string name = StringsManager.GetAnimationString(eANIMATIONCLIP.KnockBack);
                this.gameObject.animation[name].blendMode = AnimationBlendMode.Blend;
                this.gameObject.animation[name].wrapMode = WrapMode.Default;
                this.gameObject.animation[name].layer = (int)eLayerType.FIRST_LAYER;
                this.gameObject.animation[name].RemoveMixingTransform(LJoint.transform);
            }
        }

		if (m_nUID == 4)
			Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Idle_002);
		else
			Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Idle_001);

        // The Unity object test skips the stop when no UFO sound has been played.
        if (m_cAudioSourceUFO)
        {
            sAudioManager.getInstance().Stop(m_cAudioSourceUFO);
        }
    }

    /// <summary>
    /// Scripted UFO routine keyed to seconds since the drop. Flips until 3 s. The UFO appears at 1
    /// s, then a sound plays. From 3 to 5 s the character rises 230 units and then is parked
    /// off-screen. The UFO returns at 12 s, and from 14 to 16 s the character comes down with a
    /// raised hand. The routine then flips until it ends at 19 s. The checks run in order in one
    /// call, so several steps can advance in one frame.
    /// </summary>
    private void DoUFOMotion()
    {
        m_fMoveDoneCheckTime += Time.deltaTime;

        if (m_nUFO_StepIdx == 0 || m_nUFO_StepIdx == 1)
        {
            if (m_fMoveDoneCheckTime < 3.0f)
            {
                m_fRotationCheckTime += Time.deltaTime;
                if (m_fRotationCheckTime >= m_fRotationTime)
                {
                    SetCharacterFlip(!m_bFlip);
                    m_fRotationCheckTime = 0f;
                }
            }
        }

        if (m_nUFO_StepIdx == 0 && m_fMoveDoneCheckTime >= 1.0f)
        {
            m_nUFO_StepIdx++;

			// Turns the effect off first so turning it on always happens again, even if it was
			// left active.
			if (UIMainLobbyWorld.getInstance().m_gObjUFO_Appear.activeSelf == true)
				UIMainLobbyWorld.getInstance().m_gObjUFO_Appear.SetActive(false);
			UIMainLobbyWorld.getInstance().m_gObjUFO_Appear.SetActive(true);

			if (UIMainLobbyWorld.getInstance().m_arrUFOTweeners != null)
			{
				for (int i = 0; i < UIMainLobbyWorld.getInstance().m_arrUFOTweeners.Length; ++i)
				{
					UIMainLobbyWorld.getInstance().m_arrUFOTweeners[i].enabled = true;
					UIMainLobbyWorld.getInstance().m_arrUFOTweeners[i].ResetToBeginning();
					UIMainLobbyWorld.getInstance().m_arrUFOTweeners[i].Play(true);
				}

				// After all tweeners restart, the first Light_rays tweener with no delay is reset
				// and played once more, and the loop stops there.
				for(int i=0;i<UIMainLobbyWorld.getInstance().m_arrUFOTweeners.Length;++i)
				{
					if (UIMainLobbyWorld.getInstance().m_arrUFOTweeners[i].gameObject.name == "Light_rays") 
					{
						if (UIMainLobbyWorld.getInstance ().m_arrUFOTweeners [i].delay == 0.0f) 
						{
							UIMainLobbyWorld.getInstance ().m_arrUFOTweeners [i].ResetToBeginning ();
							UIMainLobbyWorld.getInstance ().m_arrUFOTweeners [i].Play (true);
							break;
						}
					}
				}
			}
        }

        if (m_nUFO_StepIdx == 1 && m_fMoveDoneCheckTime > 1.0f)
        {
            m_nUFO_StepIdx++;
            m_cAudioSourceUFO = sAudioManager.getInstance().EffectSoundPlay("94", true);
        }

        if (m_nUFO_StepIdx == 2 && m_fMoveDoneCheckTime > 3.0f)
        {
            m_nUFO_StepIdx++;        
            UIMainLobbyWorld.getInstance().m_gObjUFO_HeroIn.SetActive(true);

            m_fElapseTime_PosY = 0.0f;
            m_vecStartCharacterPos = transform.localPosition;

            bool bRtn = Common.Util.playAnimation(gameObject, eANIMATIONCLIP.KnockBack);

            m_cAudioSourceUFO = sAudioManager.getInstance().EffectSoundPlay("95", true);
        }

        // The fraction grows by half of deltaTime, so at 4 s y is start plus 115 and at 5 s it
        // reaches start plus 230.
        if (m_nUFO_StepIdx == 3 && m_fMoveDoneCheckTime > 3.0f && m_fMoveDoneCheckTime < 5.0f)
        {
            m_fElapseTime_PosY += Time.deltaTime * 0.5f;
            if (m_fElapseTime_PosY > 1.0f)
                m_fElapseTime_PosY = 1.0f;

            float lerpYPos = Mathf.Lerp(m_vecStartCharacterPos.y, m_vecStartCharacterPos.y + 230.0f, m_fElapseTime_PosY);
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, 
                                                                  lerpYPos,
                                                                  this.gameObject.transform.localPosition.z);
        }

        if (m_nUFO_StepIdx == 3 && m_fMoveDoneCheckTime >= 5.0f)
        {
            m_nUFO_StepIdx++;
            // Moves the character far away instead of deactivating it, so Update and this routine
            // keep running.
            this.gameObject.transform.localPosition = new Vector3(10000.0f, 10000.0f, 10000.0f);
            UIMainLobbyWorld.getInstance().m_gObjUFO_HeroIn.SetActive(false);

            m_cAudioSourceUFO = sAudioManager.getInstance().EffectSoundPlay("96", true);
        }

        if (m_nUFO_StepIdx == 4 && m_fMoveDoneCheckTime >= 12.0f)
        {
            m_nUFO_StepIdx++;

			if(UIMainLobbyWorld.getInstance().m_gObjUFO_Appear.activeSelf == true)
				UIMainLobbyWorld.getInstance().m_gObjUFO_Appear.SetActive(false);
			UIMainLobbyWorld.getInstance().m_gObjUFO_Appear.SetActive(true);

			if (UIMainLobbyWorld.getInstance().m_arrUFOTweeners != null)
			{
				for (int i = 0; i < UIMainLobbyWorld.getInstance().m_arrUFOTweeners.Length; ++i)
				{
					UIMainLobbyWorld.getInstance().m_arrUFOTweeners[i].enabled = true;
					UIMainLobbyWorld.getInstance().m_arrUFOTweeners[i].ResetToBeginning();
					UIMainLobbyWorld.getInstance().m_arrUFOTweeners[i].Play(true);
				}
			}
        }

        if (m_nUFO_StepIdx == 5 && m_fMoveDoneCheckTime > 13.0f)
        {
            m_nUFO_StepIdx++;
            m_cAudioSourceUFO = sAudioManager.getInstance().EffectSoundPlay("94", true);
        }

        if (m_nUFO_StepIdx == 6 && m_fMoveDoneCheckTime > 14.0f)
        {
            m_nUFO_StepIdx++;
            UIMainLobbyWorld.getInstance().m_gObjUFO_HeroOut.SetActive(true);

            m_fElapseTime_PosY = 0.0f;
            // Starts the descent from the top of the earlier rise, placed there at once.
            m_vecStartCharacterPos = new Vector3(m_vecStartCharacterPos.x,
                                                 m_vecStartCharacterPos.y + 230.0f,
                                                 m_vecStartCharacterPos.z);
            transform.localPosition = m_vecStartCharacterPos;

            // Tries Idle_002 and falls back to Idle_001 if that clip does not play.
            if (!Common.Util.playAnimation(this.gameObject, eANIMATIONCLIP.Idle_002, 1.0f))
                Common.Util.playAnimation(this.gameObject, eANIMATIONCLIP.Idle_001, 1.0f);

            // 손을 들고 있어야 할 경우
            GameObject LJoint = Common.Util.getFindChild(this.gameObject, "L_Shoulder/L_Elbow/L_Hand", false);
            // KnockBack loops on the second layer, mixed only into the left-hand chain, so the
            // hand stays raised over the idle body.
            if (LJoint != null)
            {
                string name = StringsManager.GetAnimationString(eANIMATIONCLIP.KnockBack);
                this.gameObject.animation[name].blendMode = AnimationBlendMode.Blend;
                this.gameObject.animation[name].wrapMode = WrapMode.Loop;
                this.gameObject.animation[name].layer = (int)eLayerType.SECOND_LAYER;
                this.gameObject.animation[name].AddMixingTransform(LJoint.transform);
                bool bRtn = this.gameObject.animation.Play(name);
            }

            m_cAudioSourceUFO = sAudioManager.getInstance().EffectSoundPlay("95", true);
        }

        if (m_nUFO_StepIdx == 7 && m_fMoveDoneCheckTime > 14.0f && m_fMoveDoneCheckTime < 16.0f)
        {
            m_fElapseTime_PosY += Time.deltaTime * 0.5f;
            if (m_fElapseTime_PosY > 1.0f)
                m_fElapseTime_PosY = 1.0f;

            // Mirrors the rise: it comes down 230 units over 2 s and ends at the original height
            // at 16 s.
            float lerpYPos = Mathf.Lerp(m_vecStartCharacterPos.y, 
                                        m_vecStartCharacterPos.y - 230.0f,
                                        m_fElapseTime_PosY);
            this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x,
                                                                  lerpYPos,
                                                                  this.gameObject.transform.localPosition.z);
        }

        if (m_nUFO_StepIdx == 7 && m_fMoveDoneCheckTime >= 16.0f)
        {
            m_nUFO_StepIdx++;
            UIMainLobbyWorld.getInstance().m_gObjUFO_HeroOut.SetActive(false);

            m_fRotationCheckTime = 0f;
            m_cAudioSourceUFO = sAudioManager.getInstance().EffectSoundPlay("96", true);
        }

        // Between 16 s and the 19 s end, the character only flips in place.
        if (m_nUFO_StepIdx == 8 && m_fMoveDoneCheckTime < m_fMoveDoneTime)
        {
            m_fRotationCheckTime += Time.deltaTime;
            if (m_fRotationCheckTime >= m_fRotationTime)
            {
                SetCharacterFlip(!m_bFlip);
                m_fRotationCheckTime = 0f;
            }
        }
        

        // End of the routine: undo the hand mixing, idle, clear the world UFO flag, hide the
        // circle, unlock touches and hand control to the parent.
        if (m_fMoveDoneCheckTime >= m_fMoveDoneTime)
        {
            // 상태 풀어주기
            mActing = false;

            GameObject LJoint = Common.Util.getFindChild(this.gameObject, "L_Shoulder/L_Elbow/L_Hand", false);
            if (LJoint != null)
            {
                string name = StringsManager.GetAnimationString(eANIMATIONCLIP.KnockBack);
                this.gameObject.animation[name].blendMode = AnimationBlendMode.Blend;
                this.gameObject.animation[name].wrapMode = WrapMode.Default;
                this.gameObject.animation[name].layer = (int)eLayerType.FIRST_LAYER;
                this.gameObject.animation[name].RemoveMixingTransform(LJoint.transform);
            }

			if (m_nUID == 4)
				Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Idle_002);
			else
				Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Idle_001);

            UIMainLobbyWorld.getInstance().m_bIsUFODirecting = false;
			UIMainLobbyWorld.getInstance().m_gObjMisteryCircle.SetActive(false);
            m_bDirectingUFO = false;
            m_cParent.MessageHandler(this, false);
            m_fMoveDoneCheckTime = 0f;
            m_fRotationCheckTime = 0f;
        }
    }

	private void ShowDamage()
	{
		m_cParent.ShowDamage(this);
	}

    /// <summary>
    /// Runs the current routine only while acting; a null routine is skipped.
    /// </summary>
    public void ActionUpdate()
    {
        if (mActing == false)
            return;
        
        if (m_dAction != null)
            m_dAction();
    }

	/// <summary>
	/// Facing is carried only by the sign of x scale, with rotation always fixed at 180 degrees on
	/// y. Scale (2,2,2) with false becomes (-2,2,2), and true turns it back, keeping the size.
	/// </summary>
	public void SetCharacterFlip(bool _bFlip)
	{
		//캐릭터가 보이는 쪽으로 회전시킨다
		m_ThisTransform.rotation			= Quaternion.Euler(0, 180f, 0);
		Vector3 vScale						= m_ThisTransform.localScale;

		if (_bFlip == true)
		{
			if (vScale.x < 0)
				vScale.x					*= -1f;
		}
		else
		{
			// The repeated false test always holds here, so only the x > 0 check matters.
			if (_bFlip == false && vScale.x > 0)
				vScale.x					*= -1f;
		}

		m_ThisTransform.localScale			= vScale;
		m_bFlip								= _bFlip;
	}

	/// <summary>
	/// Uniform resize that keeps the facing; it does nothing before Awake has cached the transform.
	/// </summary>
	public void SetCharacterSize(float _fSize)
	{
		if (m_ThisTransform != null)
		{
			m_ThisTransform.localScale = new Vector3(_fSize, _fSize, _fSize);
			SetCharacterFlip(m_bFlip);
		}
	}

	/// <summary>
	/// Shows a balloon tooltip with a random text for the talk type; nothing is shown while held or
	/// when the lookup is empty.
	/// </summary>
	public void OnTalk(eTalk _eTalk)
	{
		if (mPressed)
			return;

		if (m_ThisTransform != null)
		{
			string strDescription			= string.Empty;

			switch (_eTalk)
			{
			case eTalk.GameTip:
				{
					// Range(1, 11) gives 1 to 10, appended to the key prefix of this talk type.
					strDescription			= MultiTypeBaseListManager<StringsManager>.getInstance().getDescriptions(string.Format("516_5{0}", UnityEngine.Random.Range(1, 11)));
					if (string.IsNullOrEmpty(strDescription) == false)
						GameTooltip.Show(eTooltipType.BALLOON, strDescription, m_ThisTransform);
				}
				break;
			case eTalk.WorldView:
				{
					strDescription			= MultiTypeBaseListManager<StringsManager>.getInstance().getDescriptions(string.Format("516_6{0}", UnityEngine.Random.Range(1, 11)));
					if (string.IsNullOrEmpty(strDescription) == false)
						GameTooltip.Show(eTooltipType.BALLOON, strDescription, m_ThisTransform);
				}
				break;
			case eTalk.Hello_Dialogue:
				{
					strDescription			= MultiTypeBaseListManager<StringsManager>.getInstance().getDescriptions(string.Format("516_4{0}", UnityEngine.Random.Range(1, 11)));
					if (string.IsNullOrEmpty(strDescription) == false)
						GameTooltip.Show(eTooltipType.BALLOON, strDescription, m_ThisTransform);
				}
				break;
			}
		}		
	}	

    /// <summary>
    /// Starts the idle routine with new random timings, but only when no path is active. It also
    /// serves as the end callback of the facial animation.
    /// </summary>
    private void IdleAnimationPlay()
    {
        if (path != null)
			return;

		m_dAction				= new DoAction(DoIdleToMoveMotion);
		m_fMoveDoneCheckTime	= 0f;
		m_fRotationCheckTime	= 0f;
		m_fRotationTime			= UnityEngine.Random.Range(MIN_ROT_GAP_TIME, MAX_ROT_GAP_TIME);
		m_fMoveDoneTime			= UnityEngine.Random.Range(MIN_NEXTMOVE_TIME + m_fRotationTime, MAX_NEXTMOVE_TIME + m_fRotationTime);
		
		if (m_nUID == 4)
			Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Idle_002);
		else
			Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Idle_001);
		mActing					= true;        
    }

    /// <summary>
    /// Stops the voice clip, if the audio manager exists, and forgets it.
    /// </summary>
    public void AudioVoiceInit()
    {
        if (sAudioManager.getInstance() != null)
        {            
            sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
        }

		m_cAudioSourceVoice	= null;
    }

	/// <summary>
	/// Path callback. On failure or an empty result it logs and leaves m_bMovable false, so the
	/// character is not moved. Otherwise it faces the first point and starts following it.
	/// </summary>
	private void OnPathFound(Vector3[] newPath, bool pathSuccessful)
	{
        if (pathSuccessful == false)
        {
            Debug.LogError(">>>>>>길 못 찾음..Grid에서 해당 좌표가 유효한 Node(이동 가능한 Node)인지 확인해 볼 것.");
            return;
        }

        if (newPath == null || newPath.Length <= 0)
        {
            Debug.LogError(">>>>>>못 찾은게 아니라 그냥 없는 상황...알려지지 않은 상황임.....");
            return;
        }

        path                = newPath;
        Vector3 vDiff       = GetDiff();
        // Path points lack the scroll offset, so it is added before comparing with the world
        // position.
        Vector3 vFirstPoint = path[0];        
        m_vecStartPos       = m_ThisTransform.position;
        m_vecNextPos        = vFirstPoint + vDiff;
        // Faces right (true) unless the next point lies to the left.
        SetCharacterFlip(m_vecStartPos.x > m_vecNextPos.x ? false : true);        

        m_vWayPoint         = path[0];        
        m_bMovable          = true;
	}

    /// <summary>
    /// Steps toward the current waypoint at speed per second, keeping the current z. When it
    /// arrives it moves on to the next waypoint, and after the last one it clears the path and
    /// picks the next event.
    /// </summary>
    private void MoveToUpdate()
    {                
        Vector3 vDiff = GetDiff();

        if (animation.IsPlaying(StringsManager.GetAnimationString(eANIMATIONCLIP.Move)))
            Common.Util.playAnimation(gameObject, eANIMATIONCLIP.Move);

        vDiff = GetDiff();        
        Vector3 vDesPos = m_vWayPoint + vDiff;
        vDesPos.z = m_ThisTransform.position.z;
               
        // Unity's Vector3 equality allows a tiny tolerance, and MoveTowards lands exactly on the
        // target, so arrival is detected.
        if (m_ThisTransform.position == vDesPos)
        {
            targetIndex++;
            if (targetIndex >= path.Length)
            {
                // The path is cleared before StartCharacterEventMotion because IdleAnimationPlay
                // does nothing while a path is set.
                path        = null;
                targetIndex = 0;     
                
                StartCharacterEventMotion();
                m_bMovable  = false;
                return;
            }

            m_vWayPoint     = path[targetIndex];
            m_vecStartPos   = m_ThisTransform.position;
            m_vecNextPos    = m_vWayPoint + vDiff;            
            SetCharacterFlip(m_vecStartPos.x > m_vecNextPos.x ? false : true);            
        }
        
        vDesPos = m_vWayPoint + vDiff;
        vDesPos.z = m_ThisTransform.position.z;
        m_ThisTransform.position = Vector3.MoveTowards(m_ThisTransform.position, vDesPos, speed * Time.deltaTime);
    }

    /// <summary>
    /// 일정 확률에 따라 캐릭터 이벤트를 ize 한다
    /// </summary>
    private void StartCharacterEventMotion()
    {
        //목적지의 노드를 구한다
        Node cNearTarget					= m_cParent.GetNearTarget(m_ThisTransform.position - GetDiff());

        #region 목적지의 동일 노드 점유여부 체크
        //목적지에 이미 캐릭터가 있는지 체크한다
        for (int i = 0; i < m_cParent.m_cCharacters.Count; ++i)
        {
            // The character's own entry in the parent's list is skipped.
            if (this == m_cParent.m_cCharacters[i])
                continue;

            // Only node types are compared, so any other character whose node has the same type
            // sends this one walking again.
            if (cNearTarget.eType == m_cParent.m_cCharacters[i].m_eCurrentNodeType)
            {
                StartMove();
                return;
            }
        }
        #endregion 목적지의 동일 노드 점유여부 체크

        #region 70% 확률로 표정 바꾸기
		// The int range gives 1 to 99, and 69 of those are below 70, so a face change happens
		// about 70% of the time.
		int Facial_Rand_Number				= UnityEngine.Random.Range(1, 100);
		if (Facial_Rand_Number < 70)
		{
			// The facial change needs both the component and the inventory entry; when it is done,
			// IdleAnimationPlay starts idling.
			ObjectChangeFacial cFacial		= this.gameObject.GetComponent<ObjectChangeFacial>();
			if (cFacial != null)
			{
                InvenHeroInfo cInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(m_nUID);
                if (cInfo != null)
                {
                    cFacial.SetAnimationEndDelegate(IdleAnimationPlay);
                    cFacial.SetMainLobbyFacial(cInfo.getHeroInfo().getResPath(0), cInfo.getHeroInfo().m_eClassType);
                }
			}
		}
        else
        {
            IdleAnimationPlay();
        }
        #endregion 70% 확률로 표정 바꾸기
    }
    
	/// <summary>
	/// Held characters are skipped so the drag owns their position. Otherwise path following runs
	/// before the action routine, and the resting depth is forced every frame.
	/// </summary>
	void Update()
	{
		if (mPressed)
			return;

        if (m_bMovable == true)
            MoveToUpdate();

        ActionUpdate();

        Vector3 vLocPos			= m_ThisTransform.localPosition;
        vLocPos.z               = m_vZValue.z;        
        m_ThisTransform.localPosition = vLocPos;
	}

    /// <summary>
    /// Stops the voice before the references are released.
    /// </summary>
    private void OnDestroy()
    {
        AudioVoiceInit();        
        Common.Util.Del<UICharacterMove>(ref m_cParent);
        Common.Util.Del<DoAction>(ref m_dAction);
        Common.Util.Del<Transform>(ref m_ThisTransform);    
        Common.Util.Del<UIPanel>(ref mPanel);        
        Common.Util.Del<GameObject>(ref m_CachedGmaeObject);        
    }   

	/// <summary>
	/// Maps the scroll root's world position into this character's local space and back, so the
	/// result is that root position in world space, the offset between grid space and on-screen
	/// positions.
	/// </summary>
	private Vector3 GetDiff()
	{
		Vector3 vDiff			= m_cParent.m_rootScrollView.position;
		vDiff					= transform.InverseTransformVector(vDiff);
		vDiff					= transform.TransformVector(vDiff);
		return vDiff;
	}

	/// <summary>
	/// Puts back the hero's default weapon, then reapplies depth, parent scale and lobby sorting
	/// order. If the UID has no inventory entry, it returns before any of that.
	/// </summary>
	private void CharacterWeaponRevert()
	{
		InvenHeroInfo cHeroInfo	= BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(m_nUID);
		if (cHeroInfo == null)
			return;

		HeroInfo cDefaultHeroInfo	= cHeroInfo.getHeroInfo();
		ChangeItemLook.changeWeapon(ref m_CachedGmaeObject, cDefaultHeroInfo.m_eClassType, cHeroInfo, -1, false);

        SetCharacterZValue(m_vZValue.z);
        SetCharacterSize(m_cParent.m_fCharacterScale);
        Common.Util.setSortingOrder(m_CachedGmaeObject, (int)eMainLobbyDepth.MainCharacter);
	}

    /// <summary>
    /// Animation event during the attack clip: in the main lobby it asks the parent to show damage,
    /// then runs the base handling.
    /// </summary>
    protected override void  animeAttackEvent() 
    {
        eUI_InstanceType cType              = UI_Manager.Instance.UI_CurInstanceType;
        switch (cType)
		{            
		case eUI_InstanceType.EUI_MAIN_LOBBY:
			{
				ShowDamage();
			}
			break;
		}
        base.animeAttackEvent();
    }

    /// <summary>
    /// These overrides add nothing and only pass through to AnimationAddEvent.
    /// </summary>
    protected override void  animeEndEvent() 
    {
        base.animeEndEvent();
    }

    protected override void  animeBlendTime()
    { 
        base.animeBlendTime();
    }

    protected override void OnAllDone()
    {
        base.OnAllDone();
    }

    protected override void Idle002_Start()
    {
        base.Idle002_Start();
    }

    protected override void Dead_Start()
    {
        base.Dead_Start();
    }

    protected override void animeAppearEventEnd()
    {
        base.animeAppearEventEnd();
    }
}
