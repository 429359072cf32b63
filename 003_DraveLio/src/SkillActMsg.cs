/*
 * Shows a speech bubble over a battle actor in one of three styles (ally, regular enemy or boss),
 * sizes its background to the message, and animates its scale in and out. Init picks the style,
 * destroys the widgets of the other two styles, sizes the background and tail, starts the bubble
 * collapsed on x and sets the first animation step. Update then runs a small state machine over
 * eDIRECTION_STEP until it reaches NONE, when it deactivates the object and fires the finish
 * delegate once. UpdateBubblePosition moves the parent transform to the actor and, once per Init,
 * chooses a side that keeps the bubble inside the camera view.
 */
using UnityEngine;
using Common;

public class SkillActMsg : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances: each Init with a non-empty message adds 5, and the background takes
    /// createRef while the label and tail take createRef + 1, so each newer bubble draws above
    /// older ones.
    /// </summary>
    private static int createRef = 0;

    public UISprite m_sprAllyBg;
    public UILabel m_lblAllyMsg;
    public UISprite m_sprAllyTail;
    public UISprite m_sprEnemyBg;
    public UILabel m_lblEnemyMsg;
    public UISprite m_sprEnemyTail;
    public UISprite m_sprEnemyBossBg;
    public UILabel m_lblEnemyBossMsg;
    public UISprite m_sprEnemyBossTail;

    /// <summary>
    /// Despite the name, this is how long the TALK_APPEAR step lasts; Init copies it from
    /// _fCloseTime.
    /// </summary>
    private float m_fScaleDownTime;
    private float m_fElapseTime;
    /// <summary>
    /// When false, Update holds the bubble at full scale every frame and never advances the step,
    /// so the finish delegate never fires.
    /// </summary>
    private bool m_bAutoOff;

	/// <summary>
	/// Full-size scale, (3,3,1) from Init; SKILL_APPEAR overwrites it with the scale it ended on,
	/// so SKILL_DISAPPEAR shrinks from there.
	/// </summary>
	private Vector3 m_vOriginScale;
    /// <summary>
    /// Collapsed scale: x is 0, y and z match the origin scale from Init.
    /// </summary>
    private Vector3 m_vTargetScale;
    private static float SCALE_BUBBLE;

    private eDIRECTION_STEP m_eStep;

    /// <summary>
    /// Padding in pixels added to the label width to get the background width, then added again
    /// when computing m_fWidthSpace.
    /// </summary>
    readonly int ADD_WIDTH = 42;
    private Transform m_tm;
    private Transform m_tmParent;
    /// <summary>
    /// Tail of the active style; m_vTailLocalPosition keeps its Init position so
    /// UpdateBubblePosition can mirror it.
    /// </summary>
    private Transform m_tmTail;
    private Vector3 m_vTailLocalPosition;
    /// <summary>
    /// Cleared by Init and set by UpdateBubblePosition, so the side choice is made only on the
    /// first position update after each Init.
    /// </summary>
    private bool m_bSetUpdatePosition;

    /// <summary>
    /// Half of (background width + ADD_WIDTH), used for horizontal offsets. The boss branch never
    /// sets it, so it keeps its earlier value, 0 after Awake.
    /// </summary>
    private float m_fWidthSpace;

    private bool m_bFlexible;

    /// <summary>
    /// Called with 0 when TALK_VIEW or SKILL_DISAPPEAR finishes, then cleared, so it runs at most
    /// once per registration.
    /// </summary>
    private BaseDelegate.delegateFunc m_dgFinishFunc;

    public eDIRECTION_STEP Step()
    {
        return m_eStep;
    }

    public void SetFinishDelegate(BaseDelegate.delegateFunc _func)
    {
        m_dgFinishFunc = _func;
    }

	// Use this for initialization
	void Awake () 
	{
        m_sprAllyBg.gameObject.SetActive(false);
        m_lblAllyMsg.gameObject.SetActive(false);
        m_sprEnemyBg.gameObject.SetActive(false);
        m_lblEnemyMsg.gameObject.SetActive(false);

        m_fElapseTime = 0f;
        m_fWidthSpace = 0f;
        m_fScaleDownTime = 1f;
        m_bAutoOff = true;

		m_tm = gameObject.transform;

        m_eStep = eDIRECTION_STEP.NONE;
	}

    public void SetFlexibility(bool _bFlexible = true)
    {
        m_bFlexible = _bFlexible;
    }

    /// <summary>
    /// A null or empty message returns before anything changes, so the step stays as it was and no
    /// depth is used up.
    /// </summary>
    public void Init(bool _bLong, bool _bAlly, string _strMsg, bool _bSkillType, bool _bAutoOff = true, float _fCloseTime = 1f, bool _bBoss = false)
    {
        if (null == _strMsg || 0 >= _strMsg.Length)
        {
            return;
        }

        gameObject.SetActive(true);

        // Cached because UpdateBubblePosition moves the parent to the actor and places this
        // transform relative to it.
        m_tmParent = m_tm.parent;
        m_bSetUpdatePosition = false;

        if (_bAlly)
        {
            m_sprAllyBg.gameObject.SetActive(true);
            m_lblAllyMsg.gameObject.SetActive(true);

            m_sprAllyBg.depth = createRef;
            m_lblAllyMsg.depth = createRef + 1;
            m_sprAllyTail.depth = createRef + 1;

            // Destroys the widgets of the enemy and boss styles so only the ally set remains under
            // this object.
            Destroy(m_sprEnemyBg.gameObject);
            Destroy(m_lblEnemyMsg.gameObject);
            Destroy(m_sprEnemyTail.gameObject);
            Destroy(m_sprEnemyBossBg.gameObject);
            Destroy(m_lblEnemyBossMsg.gameObject);
            Destroy(m_sprEnemyBossTail.gameObject);

			m_lblAllyMsg.text = _strMsg;
			// Width example: a 100 px label gives a 142 px background, and m_fWidthSpace = (142 +
			// 42) * 0.5 = 92.
			Vector2 vTextSize = m_lblAllyMsg.localSize;
			int nAllyWidth = Mathf.CeilToInt(vTextSize.x);
			m_sprAllyBg.width = nAllyWidth + ADD_WIDTH;
			
			m_fWidthSpace = ((float)m_sprAllyBg.width + ADD_WIDTH) * .5f;

			m_sprAllyTail.gameObject.SetActive(true);
            
            m_tmTail = m_sprAllyTail.transform;
            Vector3 vPos = m_tmTail.localPosition;
            // Moves the tail right by m_fWidthSpace minus its own width, e.g. 92 - 20 = 72 for a
            // 20 px tail; the result is stored so it can be mirrored later.
            vPos.x += m_fWidthSpace - (float)m_sprAllyTail.width;
            m_tmTail.localPosition = m_vTailLocalPosition = vPos;
            
            // A long bubble stretches the tail to 1.5 on y; otherwise its scale is reset to 1.
            if (_bLong)
            {
                m_tmTail.localScale = new Vector3(1f, 1.5f, 1f);
            }
            else
            {
                m_tmTail.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        else
        {
            Destroy(m_sprAllyBg.gameObject);
            Destroy(m_lblAllyMsg.gameObject);
            Destroy(m_sprAllyTail.gameObject);

            if (_bBoss)
            {
                Destroy(m_sprEnemyBg.gameObject);
                Destroy(m_lblEnemyMsg.gameObject);
                Destroy(m_sprEnemyTail.gameObject);

                m_sprEnemyBossBg.gameObject.SetActive(true);
                m_lblEnemyBossMsg.gameObject.SetActive(true);

                m_sprEnemyBossBg.depth = createRef;
                m_lblEnemyBossMsg.depth = createRef + 1;
                m_sprEnemyBossTail.depth = createRef + 1;

                m_sprEnemyBossTail.gameObject.SetActive(true);

                m_tmTail = m_sprEnemyBossTail.transform;
                if (_bLong)
                {
                    m_tmTail.localScale = new Vector3(1f, 1.5f, 1f);
                }
                else
                {
                    m_tmTail.localScale = new Vector3(1f, 1f, 1f);
                }

                m_lblEnemyBossMsg.text = _strMsg;
                int nWidth = Mathf.CeilToInt(m_lblEnemyBossMsg.localSize.x);
                
				// The boss background gets 195 px beyond the usual padding; its tail keeps its
				// prefab position and m_fWidthSpace is left unchanged.
				m_sprEnemyBossBg.width = nWidth + ADD_WIDTH + 195;
            }
            else
            {
                Destroy(m_sprEnemyBossBg.gameObject);
                Destroy(m_lblEnemyBossMsg.gameObject);
                Destroy(m_sprEnemyBossTail.gameObject);

                m_sprEnemyBg.gameObject.SetActive(true);
                m_lblEnemyMsg.gameObject.SetActive(true);

                m_sprEnemyBg.depth = createRef;
                m_lblEnemyMsg.depth = createRef + 1;
                m_sprEnemyTail.depth = createRef + 1;

                m_lblEnemyMsg.text = _strMsg;
                // The regular enemy background also follows the label height, with 30 px of
                // vertical padding.
                int nHeight = m_lblEnemyMsg.height;
                m_sprEnemyBg.height = nHeight + 30;

                int nLabelWidth = Mathf.CeilToInt(m_lblEnemyMsg.width);
                m_sprEnemyBg.width = nLabelWidth + ADD_WIDTH;

                m_fWidthSpace = ((float)m_sprEnemyBg.width + ADD_WIDTH) * .5f;

                m_tmTail = m_sprEnemyTail.transform;
                Vector3 vPos = m_tmTail.localPosition;
                vPos.x += m_fWidthSpace - (float)m_sprEnemyTail.width;
                m_tmTail.localPosition = m_vTailLocalPosition = vPos;
            
                m_sprEnemyTail.gameObject.SetActive(true);
                if (_bLong)
                {
                    m_tmTail.localScale = new Vector3(1f, 1.5f, 1f);
                }
                else
                {
                    m_tmTail.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        }

        m_bAutoOff = _bAutoOff;
        // Reserves five depth slots for this bubble, so the next bubble draws above it.
        createRef += 5;

        m_fElapseTime = 0f;
        m_vOriginScale = new Vector3(3f, 3f, 1f);
        // Starts collapsed to zero width at full height, so both animation paths grow it out
        // horizontally.
        m_tm.localScale = m_vTargetScale = new Vector3(0f, m_vOriginScale.y, m_vOriginScale.z);

        Vector3 vec = Vector3.zero;
        if (_bAlly)
        {
            // Initial offset away from the actor: with m_fWidthSpace 92, an ally bubble starts at
            // x = -(276 + 100) = -376 and an enemy bubble at +376, then 50 lower.
            vec.x -= m_fWidthSpace * 3f + 100f;
        }
        else
        {
            vec.x += m_fWidthSpace * 3f + 100f;
        }
        vec.y -= 50f;

        m_tm.localPosition = vec;

        // Skill bubbles use the elastic animation on unscaled time; talk bubbles use a lerp on
        // scaled time.
        if (_bSkillType)
        {
            m_eStep = eDIRECTION_STEP.SKILL_APPEAR;
        }
        else
        {
            m_eStep = eDIRECTION_STEP.TALK_APPEAR;
        }

        m_fScaleDownTime = _fCloseTime;
    }

    void Update()
    {
        if (m_eStep == eDIRECTION_STEP.NONE)
        {
            return;
        }

        // A bubble that does not close itself is snapped to full size each frame and stays in its
        // current step.
        if (m_bAutoOff == false)
        {
            m_tm.localScale = m_vOriginScale;
            return;
        }

        switch (m_eStep)
        {
            case eDIRECTION_STEP.TALK_APPEAR:
                {
                    m_fElapseTime += Time.deltaTime;

                    // Each frame lerps from the current scale toward full size with factor 4 ×
                    // elapsed, which clamps at 1 after 0.25 s; the bubble then holds full size
                    // until m_fScaleDownTime has passed.
                    float t = m_fElapseTime * 4f;

                    if (m_fElapseTime < m_fScaleDownTime)
                    {
                        m_tm.localScale = Vector3.Lerp(m_tm.localScale, m_vOriginScale, t);
                    }
                    else
                    {
                        m_tm.localScale = m_vOriginScale;
                        m_fElapseTime = 0f;
                        m_eStep = eDIRECTION_STEP.TALK_VIEW;
                    }
                }
                break;
            case eDIRECTION_STEP.TALK_VIEW:
                {
                    m_fElapseTime += Time.deltaTime;

                    // The factor 40 × elapsed collapses x to 0 within 0.025 s, but the step ends,
                    // hides the object and calls back only once 1 s has passed.
                    float t = m_fElapseTime * 40f;

                    if (m_fElapseTime < 1f)
                    {
                        m_tm.localScale = Vector3.Lerp(m_vOriginScale, m_vTargetScale, t);
                    }
                    else
                    {
                        m_tm.localScale = m_vTargetScale;
                        m_fElapseTime = 0f;
                        m_eStep = eDIRECTION_STEP.NONE;
                        gameObject.SetActive(false);

                        // Called after the object is deactivated; clearing it afterward stops a
                        // later completion from calling it again.
                        if (m_dgFinishFunc != null)
                        {
                            m_dgFinishFunc(0);
                            m_dgFinishFunc = null;
                        }
                    }
                }
                break;
            case eDIRECTION_STEP.SKILL_APPEAR:
                {
                    // Unscaled time keeps skill bubbles animating even when Time.timeScale is
                    // slowed or zero.
                    m_fElapseTime += Time.unscaledDeltaTime;

                    float fx = Ease.easeOutElastic(0f, m_vOriginScale.x, m_fElapseTime);
                    float fy = Ease.easeOutElastic(0f, m_vOriginScale.y, m_fElapseTime);

                    // Each axis adds half the elapsed seconds to the eased value, so the bubble
                    // keeps growing slightly while the easing settles.
                    m_tm.localScale = new Vector3(fx + (m_fElapseTime * 0.5f), fy + (m_fElapseTime * 0.5f), 1f);

                    if (m_fElapseTime > 1f)
                    {
                        m_vOriginScale = m_tm.localScale;
                        m_fElapseTime = 0f;
                        m_eStep = eDIRECTION_STEP.SKILL_DISAPPEAR;
                    }
                }
                break;
            case eDIRECTION_STEP.SKILL_DISAPPEAR:
                {
                    m_fElapseTime += Time.unscaledDeltaTime;

                    // t reaches 1 after 0.25 s of unscaled time, so the shrink lasts a quarter
                    // second.
                    float t = m_fElapseTime * 4f;

                    if (t < 1f)
                    {
                        float fx = Ease.easeInBack(m_vOriginScale.x, 0f, t);
                        float fy = Ease.easeInBack(m_vOriginScale.y, 0f, t);

                        m_tm.localScale = new Vector3(fx, fy, 1f);
                    }
                    else
                    {
                        m_tm.localScale = m_vTargetScale;
                        m_fElapseTime = 0f;
                        m_eStep = eDIRECTION_STEP.NONE;
                        gameObject.SetActive(false);

                        if (m_dgFinishFunc != null)
                        {
                            m_dgFinishFunc(0);
                            m_dgFinishFunc = null;
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Inactive bubbles are skipped, so calling this every frame for a closed bubble does nothing.
    /// </summary>
    public void UpdateBubblePosition(ObjectActor _cActor)
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }

        // Every branch sets the parent's world z to -9.
        float fLayer = -9f;

        // Raid bosses anchor 2 units above the actor when it has no HPNode, or at the HPNode
        // otherwise, and recenter the bubble on that point.
        if (_cActor.m_eActorType == eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS)
        {
            if (_cActor.HPNode == null)
            {
                Vector3 vPos = _cActor.Position + (Vector3.up * 2f);
                vPos.z = fLayer;

                m_tmParent.position = vPos;
            }
            else
            {
                Vector3 vPos = _cActor.HPNode.position;
                vPos.z = fLayer;

                m_tmParent.position = vPos;
            }
            
            m_tm.localPosition = Vector3.zero;
        }
        else if (_cActor.m_eActorType == eOBJECTACTOR_TYPE.eCHAPTER_BOSS)
        {
            if (_cActor.HPNode == null)
            {
                Vector3 vPos = _cActor.Position + (Vector3.up * 1f);
                vPos.z = fLayer;

                m_tmParent.position = vPos;
            }
            else
            {
                Vector3 vPos = _cActor.HPNode.position;
                vPos.z = fLayer;

                m_tmParent.position = vPos;
            }
            
            m_tm.localPosition = Vector3.zero;
        }
        else
        {
            // An even m_nUIIconIndex raises the anchor to 1.4 units instead of 1 when the actor
            // has no HPNode.
            bool bChaosAC = (_cActor.m_nUIIconIndex % 2 == 0);
            
            Vector3 vPlacePos = Vector3.zero;
            if (_cActor.HPNode == null)
            {
                vPlacePos = _cActor.Position + (Vector3.up * (bChaosAC ? 1.4f:1f));
                // The y nudge depends on the current scale: at full scale 3 it adds 0.2, which the
                // next line cancels; at scale 0 the net shift is -0.3.
                vPlacePos.y += (m_tm.localScale.y - 1f) * 0.1f;
                vPlacePos.y -= 0.2f;
                vPlacePos.z = fLayer;
            }
            else
            {
                vPlacePos = _cActor.HPNode.position;
                vPlacePos.y += (m_tm.localScale.y - 1f) * 0.1f;
                vPlacePos.y -= 0.2f;
                vPlacePos.z = fLayer;
            }

            m_tmParent.position = vPlacePos;
        }

		// This block runs once after each Init for every actor type, including after a boss branch
		// has just recentered the bubble.
		if (m_bSetUpdatePosition == false)
		{
			Vector3 vChkPos = m_tm.position;
			if (_cActor.m_bIsAlly)
			{
				// Tests the bubble's far edge: m_fWidthSpace × 3 (written as 2 × 3 × 0.5) times
				// InGameLoader.m_PixelRatio, e.g. 92 × 3 = 276 before the ratio.
				vChkPos.x -= m_fWidthSpace * 2f * 3f * 0.5f * InGameLoader.m_PixelRatio;
			}
			else
			{
				vChkPos.x += m_fWidthSpace * 2f * 3f * 0.5f * InGameLoader.m_PixelRatio;
			}
			
			Vector3 vViewPortPos = Camera.main.WorldToViewportPoint(vChkPos);

			Vector3 vec = Vector3.zero;

			// If that edge falls outside the viewport, the bubble goes on the opposite side, and
			// the tail is rotated 180° on y and moved to its negated x so it still points at the
			// actor.
			if (vViewPortPos.x < 0f || vViewPortPos.x > 1f)
			{
				if (_cActor.m_bIsAlly)
				{
                    vec.x += m_fWidthSpace * 3f;
				}
				else
				{
                    vec.x -= m_fWidthSpace * 3f;
				}
				vec.y -= 50f;

				m_tm.localPosition = vec;

                Vector3 vTailPos = m_vTailLocalPosition;
                vTailPos.x *= -1f;
                if (m_tmTail != null)
                {
                    m_tmTail.localEulerAngles = new Vector3(0f, 180f, 0f);
                    m_tmTail.localPosition = vTailPos;
                }
			}
			else
			{
				// If the edge fits, the bubble stays on its usual side at m_fWidthSpace × 3;
				// unlike Init's placement, there is no extra 100.
				if (_cActor.m_bIsAlly)
				{
					vec.x -= m_fWidthSpace * 3f;
				}
				else
				{
					vec.x += m_fWidthSpace * 3f;
				}
				vec.y -= 50f;
				
				m_tm.localPosition = vec;
			}
			
			// Fixes the side until the next Init clears the flag.
			m_bSetUpdatePosition = true;
        }
	}

    /// <summary>
    /// Passes each widget reference and the cached transform to Util.Del by reference, including
    /// those Init already destroyed.
    /// </summary>
    public void OnDestroy()
    {
        Util.Del<UISprite>(ref m_sprAllyBg);
        Util.Del<UILabel>(ref m_lblAllyMsg);
        Util.Del<UISprite>(ref m_sprAllyTail);
        Util.Del<UISprite>(ref m_sprEnemyBg);
        Util.Del<UILabel>(ref m_lblEnemyMsg);
        Util.Del<UISprite>(ref m_sprEnemyTail);
        Util.Del<UISprite>(ref m_sprEnemyBossBg);
        Util.Del<UILabel>(ref m_lblEnemyBossMsg);
        Util.Del<UISprite>(ref m_sprEnemyBossTail);

        Util.Del<Transform>(ref m_tm);
    }
}
