/*
 * Draws a unit's HP bar and its debuff icons. init picks which of two bars to use. updateHPBar
 * sets that bar's width from the HP ratio at once and starts a trailing animation. Update then
 * lerps the trailing bar toward the new width over four seconds. For allies, the trail is drawn on
 * bar 1 behind bar 0. For enemies, both roles use bar 1, so the single bar itself eases down. init
 * has to be called before updateHPBar has any effect.
 */
using UnityEngine;

public class UpdateHealthPoint : MonoBehaviour
{
    private readonly int IDX_FRIEND_BAR = 0;

    private readonly int IDX_ENEMY_BAR = 1;

    public UISprite[] m_sprHealthPointBar;

    public BuffIconList m_cDeBuffIconlist;

    /// <summary>
    /// This bar is set to the new width immediately. The value -1 means init has not run yet, and
    /// updateHPBar returns early.
    /// </summary>
    private int m_nUseIdx;

    /// <summary>
    /// The full bar width. It starts at 160 and is replaced in init by the chosen bar's own width.
    /// </summary>
    private float SIZE_HEALTHPOINT_WIDTH = 160f;

    private UISprite m_sprThisSprite;

    private Transform m_tmTransform;

    private float m_fElapseTime;

    private bool m_bDecreaseHP;

    private int m_nTargetHP;

    private int m_nNowHP;

    /// <summary>
    /// The bar whose width is animated toward m_nTargetHP.
    /// </summary>
    private int m_nAnimateIdx;

    private bool m_bIsAlly;

    /// <summary>
    /// Starts both indices at -1 so the bar is inert until init assigns them.
    /// </summary>
    public UpdateHealthPoint()
    {
        m_nUseIdx = -1;
        m_nAnimateIdx = -1;
    }

    #region properties
    public Transform ObjTransform
    {
        get { return m_tmTransform; }
    }
#endregion

#region MonoBehaviour members

    void Awake() {
        m_tmTransform = this.gameObject.transform;
    }

    /// <summary>
    /// Returns 0 and ignores writes until Start has found this GameObject's UISprite.
    /// </summary>
    public int depth
    {
        get {
            if (m_sprThisSprite == null)
                return 0;

            return m_sprThisSprite.depth; 
        }
        set {
            if (m_sprThisSprite == null)
                return;

            m_sprThisSprite.depth = value;
        }
    }

    void Start()
    {
        if (m_sprHealthPointBar[IDX_FRIEND_BAR] == null || m_sprHealthPointBar[IDX_ENEMY_BAR] == null)
        {
            Debug.LogError("Please input your health point UISprite(s)");
        }

        m_sprThisSprite = gameObject.GetComponent<UISprite>();
        if (m_sprThisSprite == null)
        {
            Debug.LogError("please this script add gameObject have UISprite component");
        }

        // Enemies show only their chosen bar. Allies keep both bars enabled so the trailing bar
        // stays visible.
        if (!m_bIsAlly)
        {
            for (int i = 0; i < m_sprHealthPointBar.Length; i++)
            {
                m_sprHealthPointBar[i].enabled = m_nUseIdx == i;
            }
        }

        // Resets the HP state and draws a full bar, since a ratio of 1 means full width.
        m_nNowHP = m_nTargetHP = 1;

        updateHPBar(m_nNowHP);

        m_cDeBuffIconlist.IsUp = true;
    }

    public void init(bool _bIsEnemy, COMMONTYPE.eCLASS _eClass, int _nLevelNum)
    {
        m_bIsAlly = !_bIsEnemy;

        m_nUseIdx = _bIsEnemy ? IDX_ENEMY_BAR : IDX_FRIEND_BAR;

        // Allies trail on bar 1 behind bar 0. Enemies animate bar 1 itself.
        m_nAnimateIdx = _bIsEnemy ? m_nUseIdx : 1;

        if (m_nUseIdx <= -1 || m_nUseIdx >= m_sprHealthPointBar.Length)
        {
            Debug.LogError("Invalid Health Bar Index, IsEnemy :" + _bIsEnemy + ", Idx : " + m_nUseIdx + ", Size : " + m_sprHealthPointBar.Length);
        }

        //Destroy unnessecary Bar for Performance
        if (!m_bIsAlly)
        {
            for (int i = 0; i < m_sprHealthPointBar.Length; i++)
            {
                if (i != m_nUseIdx) {
                    Destroy(m_sprHealthPointBar[i].gameObject);
                }
            }
        }

        // Later ratios are scaled against the chosen bar's authored width.
        SIZE_HEALTHPOINT_WIDTH = (float)m_sprHealthPointBar[m_nUseIdx].width;
    }

    /// <summary>
    /// Takes an HP ratio from 0 to 1 and converts it to a width. With a width of 160, a ratio of
    /// 0.5 gives 80. The trailing animation restarts only if the new width differs from the
    /// trailing bar's current one.
    /// </summary>
    public void updateHPBar(float _fHpRatio)
    {

        if (m_nUseIdx <= -1 || m_nUseIdx >= m_sprHealthPointBar.Length)
        {
            return;
        }

        // At zero or below, the main bar is hidden. Its width is still set, to 0.
        if (_fHpRatio <= 0f)
        {
            m_sprHealthPointBar[m_nUseIdx].enabled = false;
        }

        // The trailing bar's width is read before the main bar is changed. For enemies they are
        // the same bar, so this captures the old width that the animation eases away from.
        m_nNowHP = m_sprHealthPointBar[m_nAnimateIdx].width;
        m_sprHealthPointBar[m_nUseIdx].width = (int)Mathf.RoundToInt(_fHpRatio * (float)SIZE_HEALTHPOINT_WIDTH);
        m_nTargetHP = m_sprHealthPointBar[m_nUseIdx].width;

        if (m_nTargetHP != m_nNowHP)
        {
            m_fElapseTime = 0f;
            m_bDecreaseHP = true;
        }
    }

    /// <summary>
    /// Lerps the trailing bar from m_nNowHP to m_nTargetHP. At the end it copies the main bar's
    /// width exactly and stops.
    /// </summary>
    void Update()
    {
        if (!m_bDecreaseHP)
        {
            return;
        }

        // Progress moves by a quarter of delta time, so a full animation lasts 4 seconds. The int
        // cast truncates each step.
        m_fElapseTime += Time.deltaTime * 0.25f;
        if (m_fElapseTime >= 1f)
        {
            m_sprHealthPointBar[m_nAnimateIdx].width = m_sprHealthPointBar[m_nUseIdx].width;
            m_fElapseTime = 0f;
            m_bDecreaseHP = false;
        }
        else
        {
            m_sprHealthPointBar[m_nAnimateIdx].width = (int)Mathf.Lerp(m_nNowHP, m_nTargetHP, m_fElapseTime);
        }

    }

    public GameObject getGameObject()
    {
        return gameObject;
    }

    /// <summary>
    /// Debuff icons are laid out against the current full bar width.
    /// </summary>
    public void SetDebuffIconHpBar(BuffInfo _cInfo)
    {
        if (m_cDeBuffIconlist != null)
        {
            m_cDeBuffIconlist.AddSkillBuff(_cInfo, (int)SIZE_HEALTHPOINT_WIDTH);
        }
    }

    public void RemoveDebuffIconHpBar(BuffInfo _cInfo)
    {
        if (m_cDeBuffIconlist != null)
        {
            m_cDeBuffIconlist.RemoveSkillBuff(_cInfo);
        }
    }

    public void ViewSkillIcon( BuffInfo _cInfo )
    {
        if (m_cDeBuffIconlist != null)
        {
            m_cDeBuffIconlist.IconViewStart(_cInfo);
        }
    }

    public void OnDestroy()
    {
        Common.Util.Del<BuffIconList>(ref m_cDeBuffIconlist);
        Common.Util.Del<UISprite>(ref m_sprHealthPointBar);
        Common.Util.Del<UISprite>(ref m_sprThisSprite);
        Common.Util.Del<Transform>(ref m_tmTransform);
    }

#endregion
}
