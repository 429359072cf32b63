/*
 * Runs a timed appear sequence and a dead sequence for the actor it is attached to, as a step
 * machine over e_STEP. Awake caches the skinned mesh, named child dummies and particle animators,
 * hides the mesh by zeroing its material color, and puts the MOUSE and hand clips on their own
 * layers. StartAppearDirection or StartDeadDirection sets the current step; Update then runs that
 * step's delegate every frame and calls Next when the step's timer runs out or the screen is
 * touched. Next spawns effects, sets the material color and picks the following step; the appear
 * chain ends in ReadyForNextWave and the dead chain in InGameWin. m_fElapseTime and m_bOnce are
 * shared by all steps and reset on every transition.
 */
using UnityEngine;

public class ActorGilgaMesh_Direction : MonoBehaviour
{

    /// <summary>
    /// Each value indexes m_cDelegate, and MAX sizes that array. Step order is fixed by the switch
    /// in Next, not by the numeric values, so adding a step means adding a case there and in
    /// Update.
    /// </summary>
    public enum e_STEP
    {
        NONE = 0,
        APPEAR_STEP_1,
        APPEAR_STEP_2,
        APPEAR_STEP_3,
        APPEAR_STEP_4,
        DEAD_STEP1,
        DEAD_STEP2,
        DEAD_STEP3,
        MAX,
    }

    /// <summary>
    /// One BaseDelegate per e_STEP, built in Awake. NONE gets an entry with no delegate set, but
    /// Update returns before using it.
    /// </summary>
    private BaseDelegate[] m_cDelegate;
    /// <summary>
    /// These timers are in seconds of m_fElapseTime. APPEAR_STEP_4 reuses the step 3 value, and
    /// every dead step reuses the step 1 value.
    /// </summary>
    private readonly float APPEAR_STEP_1_ENDTIME = 1.0f;
    private readonly float APPEAR_STEP_2_ENDTIME = 1.0f;
    private readonly float APPEAR_STEP_3_ENDTIME = 1.0f;

    /// <summary>
    /// Update does nothing unless one of these two flags is set. Nothing shown here clears them
    /// after a sequence ends.
    /// </summary>
    private bool m_bAppearDirectionStart = false;
    private bool m_bDeadDirectionStart = false;

    private ObjectActor m_cActor = null;
    private float m_fElapseTime = 0.0f;
    private e_STEP m_eStep = e_STEP.NONE;
    /// <summary>
    /// Lets a step's bubble speech appear on its first frame only. Next clears it so the following
    /// step can show its own line.
    /// </summary>
    private bool m_bOnce = false;
    /// <summary>
    /// The material color saved in Awake before the mesh is hidden. APPEAR_STEP_4 fades back to it
    /// and its exit in Next restores it exactly.
    /// </summary>
    private Color m_cOriginColor;
    private SkinnedMeshRenderer m_cSMR;
    private GameObject m_gObjEyeEffect = null;
    /// <summary>
    /// Public, but Awake overwrites it when a child named Poison_Skill_001 exists. The same holds
    /// for the marble and heal dummies.
    /// </summary>
    public GameObject m_gObjPoisonEffectDummy = null;
    private GameObject m_gObjPoisonEffect = null;
    public GameObject m_gObjMarbleEffectDummy = null;
    private GameObject m_gObjMarbleEffect = null;
    public GameObject m_gObjHealEffectDummy = null;

    private readonly string MOUSE_DUMMY_NAME = "MOUSE";
    private readonly string MARBLE_SKILL_002 = "Marble_Skill_002";
    private readonly string SKILL_ANI_DUMMY_R = "Skill_Ani_Dummy_R";
    private readonly string SKILL_ANI_DUMMY_L = "Skill_Ani_Dummy_L";
    private readonly string POISON_SKILL_001 = "Poison_Skill_001";
    private readonly string HEAL_SKILL_003 = "Heal_Skill_003";

    /// <summary>
    /// Filled by the name scan in Awake. If no child has the matching name, it stays null and the
    /// AddMixingTransform calls receive null.
    /// </summary>
    private Transform m_tmMouse = null;
    private Transform m_tmSkill_Hand_R = null;
    private Transform m_tmSkill_Hand_L = null;
    /// <summary>
    /// Captured once in Awake, so effects instantiated later in Next are not in this array and
    /// DeadStep3 does not recolor them.
    /// </summary>
    private ParticleAnimator[] m_arrParticleAnimator = null;
    /// <summary>
    /// World-space upward offset in units added to each bubble speech after it is shown.
    /// </summary>
    private readonly float BUBBLE_SPEECH = 2.2f;
    /// <summary>
    /// True only in chapters SC_7, SC_8 and SC_12, and only while that chapter is not yet cleared.
    /// Every bubble speech below depends on it.
    /// </summary>
    private bool m_bShowBubbleSpeech = false;

    /// <summary>
    /// Caches components and sets up the mesh and clips. It starts no sequence; one of the Start
    /// methods has to be called before Update does anything.
    /// </summary>
    void Awake()
    {
        m_cActor = gameObject.GetComponent<ObjectActor>();
        // Every slot gets a fresh BaseDelegate so indexing by any step below MAX never hits a null
        // slot.
        m_cDelegate = new BaseDelegate[(int)e_STEP.MAX];
        for (int nCnt = 0; nCnt < (int)e_STEP.MAX; nCnt++)
        {
            m_cDelegate[nCnt] = new BaseDelegate();
        }

        m_cDelegate[(int)e_STEP.APPEAR_STEP_1].setDelegate(AppearStep1);
        m_cDelegate[(int)e_STEP.APPEAR_STEP_2].setDelegate(AppearStep2);
        m_cDelegate[(int)e_STEP.APPEAR_STEP_3].setDelegate(AppearStep3);
        m_cDelegate[(int)e_STEP.APPEAR_STEP_4].setDelegate(AppearStep4);
        m_cDelegate[(int)e_STEP.DEAD_STEP1].setDelegate(DeadStep1);
        m_cDelegate[(int)e_STEP.DEAD_STEP2].setDelegate(DeadStep2);
        m_cDelegate[(int)e_STEP.DEAD_STEP3].setDelegate(DeadStep3);

        m_bAppearDirectionStart = false;
        m_bDeadDirectionStart = false;

        m_eStep = e_STEP.NONE;
        m_cSMR = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        m_arrParticleAnimator = gameObject.GetComponentsInChildren<ParticleAnimator>();
        // The color has to be saved before the next line overwrites it, or there is nothing to
        // restore at the end of the appear sequence.
        m_cOriginColor = m_cSMR.material.color;
        // Transparent black, which keeps the mesh unseen until APPEAR_STEP_2 raises the alpha.
        m_cSMR.material.color = new Color(0f, 0f, 0f, 0f);

        // GetComponentsInChildren includes this object's own transform. If two children share a
        // name, the later one in the array wins.
        Transform[] arrAllTrasnfrom = (gameObject.transform).GetComponentsInChildren<Transform>();
        for (int nCount = 0; nCount < arrAllTrasnfrom.Length; nCount++)
        {
            if (MOUSE_DUMMY_NAME.Equals(arrAllTrasnfrom[nCount].name))
            {
                m_tmMouse = arrAllTrasnfrom[nCount];
            }
            else if (MARBLE_SKILL_002.Equals(arrAllTrasnfrom[nCount].name))
            {
                m_gObjMarbleEffectDummy = arrAllTrasnfrom[nCount].gameObject;
            }
            else if (POISON_SKILL_001.Equals(arrAllTrasnfrom[nCount].name))
            {
                m_gObjPoisonEffectDummy = arrAllTrasnfrom[nCount].gameObject;
            }
            else if (SKILL_ANI_DUMMY_R.Equals(arrAllTrasnfrom[nCount].name))
            {
                m_tmSkill_Hand_R = arrAllTrasnfrom[nCount];
            }
            else if (SKILL_ANI_DUMMY_L.Equals(arrAllTrasnfrom[nCount].name))
            {
                m_tmSkill_Hand_L = arrAllTrasnfrom[nCount];
            }
            else if (HEAL_SKILL_003.Equals(arrAllTrasnfrom[nCount].name))
            {
                m_gObjHealEffectDummy = arrAllTrasnfrom[nCount].gameObject;
            }
            else
            {
                continue;
            }
        }

        //마우스가 수행할 애니메이션
        {
            // Each clip gets a mixing transform, Blend mode and its own layer. A clip then moves
            // only the MOUSE or hand subtree and plays over the body animation instead of
            // replacing it.
            string szClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Mouse_Open);
            gameObject.animation[szClip].AddMixingTransform(m_tmMouse);
            gameObject.animation[szClip].blendMode = AnimationBlendMode.Blend;
            gameObject.animation[szClip].layer = (int)ShareDefine.eENIMATIONLAYER.E_ANILAYER_1;
        }

        {
            string szClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Mouse_Close);
            gameObject.animation[szClip].AddMixingTransform(m_tmMouse);
            gameObject.animation[szClip].blendMode = AnimationBlendMode.Blend;
            gameObject.animation[szClip].layer = (int)ShareDefine.eENIMATIONLAYER.E_ANILAYER_1;
        }

        {
            string szClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Mouse_Talk);
            gameObject.animation[szClip].AddMixingTransform(m_tmMouse);
            gameObject.animation[szClip].blendMode = AnimationBlendMode.Blend;
            gameObject.animation[szClip].layer = (int)ShareDefine.eENIMATIONLAYER.E_ANILAYER_1;
        }

        //손이 수행할 애니메이션 
        { // Right Hand
            // Skill_Attack_001 and 002 drive the right-hand dummy and 003 the left. All three
            // share layer 2, apart from the MOUSE clips on layer 1.
            string szClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Skill_Attack_001);
            gameObject.animation[szClip].AddMixingTransform(m_tmSkill_Hand_R);
            gameObject.animation[szClip].blendMode = AnimationBlendMode.Blend;
            gameObject.animation[szClip].layer = (int)ShareDefine.eENIMATIONLAYER.E_ANILAYER_2;
        }
        { // Right Hand
            string szClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Skill_Attack_002);
            gameObject.animation[szClip].AddMixingTransform(m_tmSkill_Hand_R);
            gameObject.animation[szClip].blendMode = AnimationBlendMode.Blend;
            gameObject.animation[szClip].layer = (int)ShareDefine.eENIMATIONLAYER.E_ANILAYER_2;
        }
        { // left Hand
            string szClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Skill_Attack_003);
            gameObject.animation[szClip].AddMixingTransform(m_tmSkill_Hand_L);
            gameObject.animation[szClip].blendMode = AnimationBlendMode.Blend;
            gameObject.animation[szClip].layer = (int)ShareDefine.eENIMATIONLAYER.E_ANILAYER_2;
        }

        // Starts in the Close pose; 0 selects Mouse_Close in PlayMouseAnimation.
        PlayMouseAnimation(0);

        // Any chapter not listed leaves m_bShowBubbleSpeech false, so the sequences run without
        // speech.
        switch (GlobalVariables.g_nCurrentChapter) 
        {
		case(int)GlobalDefine.eSTORY_CHAPTER_TYPE.SC_7:
		case (int)GlobalDefine.eSTORY_CHAPTER_TYPE.SC_8:
		case (int)GlobalDefine.eSTORY_CHAPTER_TYPE.SC_12:
                if (!UserInfo.getInstance().IsCleareChapter(GlobalVariables.g_nCurrentChapter))
                {
                    m_bShowBubbleSpeech = true;
                }                     
                break;
		}
    }

    /// <summary>
    /// 애니메이션 제어 
    /// Close, Open, Talk
    /// </summary>
    public void PlayMouseAnimation(int _nType)
    {
        // 1 selects Open, 0 Close and 2 Talk. Any other value keeps string.Empty as the clip name.
        // The result of Play is stored but never read.
        string szAnimationClip = string.Empty;
        if (_nType == 1)
        {
            szAnimationClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Mouse_Open); 
        }
        else if (_nType == 0)
        {
            szAnimationClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Mouse_Close);
        }
        else if (_nType == 2)
        {
            szAnimationClip = StringsManager.GetAnimationString(eANIMATIONCLIP.Mouse_Talk);            
        }
        
        bool bAnimationPlayResult = gameObject.animation.Play(szAnimationClip);
    }

    /// <summary>
    /// 손 애니메이션 제어 
    /// </summary>
    public void PlayHandAnimation(string _strClip)
    {
        // Plays the named clip directly. With the setup in Awake, the Skill_Attack clips affect
        // only their hand subtree on layer 2.
        bool bAnimationPlayResult = gameObject.animation.Play(_strClip);
    }

    // Update is called once per frame
    void Update()
    {

        // Returns early when no sequence is running: step NONE, no delegate table, or neither
        // Start method called yet.
        if (m_cDelegate == null || m_eStep == e_STEP.NONE)
        {
            return;
        }

        if (m_cDelegate[(int)m_eStep] == null)
        {
            return;
        }

        if (!m_bAppearDirectionStart && !m_bDeadDirectionStart)
        {
            return;
        }

        // touchCount stays above zero on every frame a finger is down, so a held touch advances
        // one step per frame. DEAD_STEP3 is exempt, so the final fade always plays. After a skip,
        // the new step's delegate runs in the same frame with a freshly reset timer.
        if (Input.touchCount > 0 && m_eStep != e_STEP.DEAD_STEP3)
        {
            Next();
        }

        // The timer is reset to zero by Next, so each step measures only its own duration.
        m_fElapseTime += Time.deltaTime * Time.timeScale;
        bool bRet = m_cDelegate[(int)m_eStep].executionDelegate(new object[0]);

        // Each case calls Next once the step's timer passes its limit. For example, DEAD_STEP3
        // ends at 1.0 * 0.5 = 0.5 s, and every other step ends at 1.0 s.
        switch (m_eStep)
        {
            case e_STEP.APPEAR_STEP_1: { if (m_fElapseTime >= APPEAR_STEP_1_ENDTIME) Next(); } break;
            case e_STEP.APPEAR_STEP_2: { if (m_fElapseTime >= APPEAR_STEP_2_ENDTIME) Next(); } break;
            case e_STEP.APPEAR_STEP_3: { if (m_fElapseTime >= APPEAR_STEP_3_ENDTIME) Next(); } break;
            case e_STEP.APPEAR_STEP_4: { if (m_fElapseTime >= APPEAR_STEP_3_ENDTIME) Next(); } break;
            case e_STEP.DEAD_STEP1: { if (m_fElapseTime >= APPEAR_STEP_1_ENDTIME) Next(); } break;
            case e_STEP.DEAD_STEP2: { if (m_fElapseTime >= APPEAR_STEP_1_ENDTIME) Next(); } break;
            case e_STEP.DEAD_STEP3: { if (m_fElapseTime >= APPEAR_STEP_1_ENDTIME * 0.5f) Next(); } break;
            default: break;
        }
    }

    /// <summary>
    /// Begins the appear chain at APPEAR_STEP_1 and clears m_bOnce so the first bubble shows. Each
    /// ally that is non-null, alive and active gets its facial set from its first resource path and
    /// class type. An ally without ObjectChangeFacial is skipped.
    /// </summary>
    public void StartAppearDirection()
    {
        m_bAppearDirectionStart = true;
        m_eStep = e_STEP.APPEAR_STEP_1;
        m_bOnce = false;

        for (int i = 0; i < InGameLoader.m_cInGameMain.NowAllyList.Count; i++)
        {
            ObjectActor cTarget = InGameLoader.m_cInGameMain.NowAllyList[i];
            if (cTarget != null && cTarget.healthPoint > 0)
            {
                if (cTarget.gameObject.activeSelf)
                {
				ObjectChangeFacial cChangeFacial = cTarget.gameObject.GetComponent<ObjectChangeFacial>();
				if (cChangeFacial != null)
				{
					cChangeFacial.SetTeammanageFacial(cTarget.m_cCharInfo.getResPath(0), cTarget.m_cCharInfo.m_eClassType);
				}
			}
            }
        }

        sAudioManager.getInstance().BattleSoundPlay("mx_b15");
    }

    /// <summary>
    /// 실패연출.
    /// </summary>
    public void StartDeadDirection()
    {
        // A second call while the dead sequence is set is ignored. Otherwise it overwrites any
        // appear step in progress, since m_eStep is replaced directly.
        if (m_bDeadDirectionStart)
        {
            return;
        }

        m_bDeadDirectionStart = true;
        m_eStep = e_STEP.DEAD_STEP1;
        m_bOnce = false;
        sAudioManager.getInstance().BattleSoundPlay("mx_b16");
    }


    /// <summary>
    /// Moves the current step to its successor and resets the timer and m_bOnce. It also performs
    /// that transition's one-time work, such as spawning effects, setting colors and calling into
    /// InGameMain. At NONE it does nothing.
    /// </summary>
    public void Next()
    {

        switch(m_eStep)
        {
            case e_STEP.APPEAR_STEP_1:
                {
                    m_eStep = e_STEP.APPEAR_STEP_2;
                    m_fElapseTime = 0f;
                    m_bOnce = false;
                    string szPapers = ShareDefine.g_szPrefabPath + ShareDefine.g_szEffectPath + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)eEFFECT.EFFECT_087);
                    m_gObjEyeEffect = (GameObject)Instantiate(Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, szPapers));
					// Local values are read before parenting and written back after it. This keeps
					// the prefab's own offset, scale and rotation relative to the new parent
					// instead of its world pose. The same pattern repeats for each spawned effect.
					Vector3 v3LocalPos = m_gObjEyeEffect.transform.localPosition;
					Vector3 v3LocalScale = m_gObjEyeEffect.transform.localScale;
					Quaternion qLocalRot = m_gObjEyeEffect.transform.localRotation;

                    m_gObjEyeEffect.transform.parent = m_tmMouse;
					m_gObjEyeEffect.transform.localPosition = v3LocalPos;
					m_gObjEyeEffect.transform.localScale = v3LocalScale;
					m_gObjEyeEffect.transform.localRotation = qLocalRot;
                }

                break;

            case e_STEP.APPEAR_STEP_2:
                {
                    m_eStep = e_STEP.APPEAR_STEP_3;
                    m_fElapseTime = 0f;
                    m_bOnce = false;
                    // Alpha 1 here matches where AppearStep2's fade ends, so a touch skip still
                    // leaves the mesh fully shown.
                    m_cSMR.material.color = new Color(0f, 0f, 0f, 1f);

                    string szPapers = ShareDefine.g_szPrefabPath + ShareDefine.g_szEffectPath + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)eEFFECT.EFFECT_089);
					m_gObjMarbleEffect = (GameObject)Instantiate(Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, szPapers));

					Vector3 v3LocalPos = m_gObjMarbleEffect.transform.localPosition;
					Vector3 v3LocalScale = m_gObjMarbleEffect.transform.localScale;
					Quaternion qLocalRot = m_gObjMarbleEffect.transform.localRotation;

                    // Parented under dummies found in Awake. The marble and poison effects are
                    // stored in fields, and SetParticleEmmiter and DeadStep1 later dereference
                    // them without a null check.
                    m_gObjMarbleEffect.transform.parent = m_gObjMarbleEffectDummy.transform;
					m_gObjMarbleEffect.transform.localPosition = v3LocalPos;
					m_gObjMarbleEffect.transform.localScale = v3LocalScale;
					m_gObjMarbleEffect.transform.localRotation = qLocalRot;

                    // 독 이펙트 
                    szPapers = ShareDefine.g_szPrefabPath + ShareDefine.g_szEffectPath + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)eEFFECT.EFFECT_080);
					m_gObjPoisonEffect = (GameObject)Instantiate(Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, szPapers));

					v3LocalPos = m_gObjPoisonEffect.transform.localPosition;
					v3LocalScale = m_gObjPoisonEffect.transform.localScale;
					qLocalRot = m_gObjPoisonEffect.transform.localRotation;

                    m_gObjPoisonEffect.transform.parent = m_gObjPoisonEffectDummy.transform;
					m_gObjPoisonEffect.transform.localPosition = v3LocalPos;
					m_gObjPoisonEffect.transform.localScale = v3LocalScale;
					m_gObjPoisonEffect.transform.localRotation = qLocalRot;
                }

                break;

            case e_STEP.APPEAR_STEP_3:
                {
                    m_eStep = e_STEP.APPEAR_STEP_4;
                    m_fElapseTime = 0f;
                    m_bOnce = false;
                    // White here is overwritten by APPEAR_STEP_4, which lerps from the current
                    // color toward m_cOriginColor.
                    m_cSMR.material.color = Color.white;
                  
                    AudioSource cSoundPlayer = sAudioManager.getInstance().EffectSoundPlay("skill_buf", true);

                    string szPapers = ShareDefine.g_szPrefabPath + ShareDefine.g_szEffectPath + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)eEFFECT.EFFECT_091);
					GameObject gObjGailgaOne = (GameObject)Instantiate(Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, szPapers));

					Vector3 v3LocalPos = gObjGailgaOne.transform.localPosition;
					Vector3 v3LocalScale = gObjGailgaOne.transform.localScale;
					Quaternion qLocalRot = gObjGailgaOne.transform.localRotation;

                    gObjGailgaOne.transform.parent = m_cActor.effectBody.transform;
					gObjGailgaOne.transform.localPosition = v3LocalPos;
					gObjGailgaOne.transform.localScale = v3LocalScale;
					gObjGailgaOne.transform.localRotation = qLocalRot;
                        

                    // The background swap is skipped for objects whose name contains
                    // g_szBossField3Skin3Gailgame. Otherwise ChangeBG runs one second later by
                    // name through Invoke, so renaming that method breaks this call.
                    if (!gameObject.name.Contains(ShareDefine.g_szBossField3Skin3Gailgame))
                    {
                        this.Invoke("ChangeBG", 1f);
                    }
                }
                
                break;

            case e_STEP.APPEAR_STEP_4:
                {
                    m_eStep = e_STEP.NONE;
                    m_fElapseTime = 0f;
                    m_bOnce = false;
                    // Sets the exact color, because the Lerp in AppearStep4 may not reach it
                    // before a timeout or touch.
                    m_cSMR.material.color = m_cOriginColor;

                    InGameLoader.m_cInGameMain.ReadyForNextWave();
                }

                break;

            // DEAD_STEP1 sets the mesh to black before entering DEAD_STEP2, whose delegate fades
            // it from black toward transparent.
            case e_STEP.DEAD_STEP1:
                {
                    m_eStep = e_STEP.DEAD_STEP2;
                    m_fElapseTime = 0f;
                    m_bOnce = false;
                    m_cSMR.material.color = Color.black;
                }
                break;

            case e_STEP.DEAD_STEP2:
                {
                    m_eStep = e_STEP.DEAD_STEP3;
                    m_fElapseTime = 0f;
                    m_bOnce = false;
                }
                break;

            case e_STEP.DEAD_STEP3:
                {
                    m_eStep = e_STEP.NONE;
                    m_fElapseTime = 0f;
                    m_bOnce = false;
                    // The dead chain ends in InGameWin, not a loss call; nothing runs after it
                    // because the step is now NONE.
                    InGameLoader.m_cInGameMain.InGameWin();
                }
                break;

            default:
                {
                }
                break;
        }
    }
    /// <summary>
    /// Shows the first bubble line once, with rotation zeroed and raised by BUBBLE_SPEECH. It
    /// returns early if Awake found no ObjectActor.
    /// </summary>
    private void AppearStep1(params object[] _arglist)
    {
        if (m_cActor == null)
        {
            return;
        }

        if(m_bShowBubbleSpeech)
        {     
            if (m_bOnce == false)
            {
                GameObject gObjbubble = m_cActor.ShowBubbleSpeech(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings((int)eSTRING_DEFINE.eSTRING_DEFINE_1000296));
                m_bOnce = true;
                m_cActor.BubbleSpeech().eulerAngles = new Vector3(0, 0, 0);
                m_cActor.BubbleSpeech().position += Vector3.up * BUBBLE_SPEECH;
            }            
        }
    }

    /// <summary>
    /// Fades the mesh in by using elapsed seconds directly as alpha. At 0.5 s the color is
    /// (0,0,0,0.5), and at the 1.0 s limit it is opaque.
    /// </summary>
    private void AppearStep2(params object[] _arglist)
    {
        if (m_bShowBubbleSpeech)
        {
            if (m_bOnce == false)
            {
                GameObject gObjbubble = m_cActor.ShowBubbleSpeech(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings((int)eSTRING_DEFINE.eSTRING_DEFINE_1000297));
                m_bOnce = true;
                m_cActor.BubbleSpeech().eulerAngles = new Vector3(0, 0, 0);
                m_cActor.BubbleSpeech().position += Vector3.up * BUBBLE_SPEECH;
            }
        
        }    
        m_cSMR.material.color = new Color(0f, 0f, 0f, m_fElapseTime);
    }
    /// <summary>
    /// Empty: this step only waits out its timer while the effects spawned on entry play.
    /// </summary>
    private void AppearStep3(params object[] _arglist)
    {
    }
    /// <summary>
    /// Color.Lerp clamps t to 0..1 and starts from the current color each frame, so the approach
    /// speeds up as m_fElapseTime grows. It reaches m_cOriginColor once t is 1.
    /// </summary>
    private void AppearStep4(params object[] _arglist)
    {
        if (m_bShowBubbleSpeech)
        {
            if (m_bOnce == false)
            {
                GameObject gObjbubble = m_cActor.ShowBubbleSpeech(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings((int)eSTRING_DEFINE.eSTRING_DEFINE_1000298));
                m_bOnce = true;
                m_cActor.BubbleSpeech().eulerAngles = new Vector3(0, 0, 0);
                m_cActor.BubbleSpeech().position += Vector3.up * BUBBLE_SPEECH;
            }
        }   
        m_cSMR.material.color = Color.Lerp(m_cSMR.material.color, m_cOriginColor, m_fElapseTime);
    }

    /// <summary>
    /// Applies _bShow to the poison and marble effects only when their root emitter is still
    /// emitting, so this cannot turn emission back on once it is off. The eye effect is set
    /// unconditionally when present. The poison and marble effects must already exist, which
    /// happens on entering APPEAR_STEP_3.
    /// </summary>
    public void SetParticleEmmiter(bool _bShow)
    {
        if (m_gObjPoisonEffect.particleEmitter.emit)
        {
            ParticleEmitter[] arrParticleEmitter;
            m_gObjPoisonEffect.particleEmitter.emit = _bShow;
            arrParticleEmitter = m_gObjPoisonEffect.GetComponentsInChildren<ParticleEmitter>();
            // A null array returns from the whole method, which would also skip the marble and eye
            // effects after it.
            if(arrParticleEmitter == null)
            {
                return;
            }
            {
                foreach(ParticleEmitter cParticleEmitter in arrParticleEmitter)
                {
                    cParticleEmitter.emit = _bShow;
                }
            }
        }
        if (m_gObjMarbleEffect.particleEmitter.emit)
        {
            m_gObjMarbleEffect.particleEmitter.emit = _bShow;
            ParticleEmitter[] arrParticleEmitter;
            arrParticleEmitter = m_gObjMarbleEffect.GetComponentsInChildren<ParticleEmitter>();
            if (arrParticleEmitter == null)
            {
                return;
            }
            {
                foreach (ParticleEmitter cParticleEmitter in arrParticleEmitter)
                {
                    cParticleEmitter.emit = _bShow;
                }
            }
        }
        if (m_gObjEyeEffect != null)
        {
            ParticleEmitter[] arrParticleEmitter;
            arrParticleEmitter = m_gObjEyeEffect.GetComponentsInChildren<ParticleEmitter>();
            if (arrParticleEmitter == null)
            {
                return;
            }
            {
                foreach (ParticleEmitter cParticleEmitter in arrParticleEmitter)
                {
                    cParticleEmitter.emit = _bShow;
                }
            }
        }
    }

    /// <summary>
    /// Shows its line once, stops the poison and marble emitters the same way
    /// SetParticleEmmiter(false) does, minus the eye effect, and lerps the mesh toward black.
    /// </summary>
    public void DeadStep1(params object[] _arglist)
    {
        if (m_bShowBubbleSpeech)
        {
            if (m_bOnce == false)
            {
                GameObject gObjbubble = m_cActor.ShowBubbleSpeech(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings((int)eSTRING_DEFINE.eSTRING_DEFINE_1000299));
                m_bOnce = true;
                m_cActor.BubbleSpeech().eulerAngles = new Vector3(0, 0, 0);
                m_cActor.BubbleSpeech().position += Vector3.up * BUBBLE_SPEECH;
            }
        }

        if (m_gObjPoisonEffect.particleEmitter.emit)
        {
            ParticleEmitter[] arrParticleEmitter;
            m_gObjPoisonEffect.particleEmitter.emit = false;
            arrParticleEmitter = m_gObjPoisonEffect.GetComponentsInChildren<ParticleEmitter>();
            if (arrParticleEmitter == null)
            {
                return;
            }
            {
                foreach (ParticleEmitter cParticleEmitter in arrParticleEmitter)
                {
                    cParticleEmitter.emit = false;
                }
            }
        }
        if (m_gObjMarbleEffect.particleEmitter.emit)
        {
            m_gObjMarbleEffect.particleEmitter.emit = false;
            ParticleEmitter[] arrParticleEmitter;
            arrParticleEmitter = m_gObjMarbleEffect.GetComponentsInChildren<ParticleEmitter>();
            if (arrParticleEmitter == null)
            {
                return;
            }
            {
                foreach (ParticleEmitter cParticleEmitter in arrParticleEmitter)
                {
                    cParticleEmitter.emit = false;
                }
            }
        }
        m_cSMR.material.color = Color.Lerp(m_cSMR.material.color, Color.black, m_fElapseTime);
    }

    /// <summary>
    /// SetParticleEmmiter(false) runs only inside the one-time bubble branch, so without bubble
    /// speech it is not called here. DeadStep3 calls it every frame anyway.
    /// </summary>
    public void DeadStep2(params object[] _arglist)
    {
        if (m_bShowBubbleSpeech)
        {
            if (m_bOnce == false)
            {
                GameObject gObjbubble = m_cActor.ShowBubbleSpeech(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings((int)eSTRING_DEFINE.eSTRING_DEFINE_1000300));
                m_bOnce = true;
                m_cActor.BubbleSpeech().eulerAngles = new Vector3(0, 0, 0);
                m_cActor.BubbleSpeech().position += Vector3.up * BUBBLE_SPEECH;

                SetParticleEmmiter(false);
            }    
           
        }          
        m_cSMR.material.color = Color.Lerp(m_cSMR.material.color, new Color(0f, 0f, 0f, 0f), m_fElapseTime);
    }

    /// <summary>
    /// Fades the mesh toward transparent and replaces every cached animator's color keys with black
    /// at alpha 1 - elapsed. At 0.25 s that is 0.75. The step ends at 0.5 s, so the keys get down
    /// to about 0.5 before InGameWin.
    /// </summary>
    public void DeadStep3(params object[] _arglist)
    {          
        m_cSMR.material.color = Color.Lerp(m_cSMR.material.color, new Color(0f, 0f, 0f, 0f), m_fElapseTime);
        for (int i = 0; i < m_arrParticleAnimator.Length; i++)
        {
            Color[] color = new Color[m_arrParticleAnimator[i].colorAnimation.Length];
            for (int nCnt = 0; nCnt < color.Length; nCnt++)
            {
                color[nCnt] = new Color(0f, 0f, 0f, 1f - m_fElapseTime);
            }
            m_arrParticleAnimator[i].colorAnimation = color;
        }

        SetParticleEmmiter(false);
    }

    /// <summary>
    /// Swaps the active background only when the main object casts to InGameMain and both
    /// background objects are set. In any other case it does nothing.
    /// </summary>
    private void ChangeBG()
    {
        InGameMain cCastMain = InGameLoader.m_cInGameMain as InGameMain;
        if (cCastMain != null)
        {
            if (cCastMain.m_gObjChangeBg != null)
            {
                if (cCastMain.m_gObjChangeOriginBg != null)
                {
                    cCastMain.m_gObjChangeBg.SetActive(true);
                    cCastMain.m_gObjChangeOriginBg.SetActive(false);
                }
            }
        }
    }
}
