/*
 * Animates a horizontal stacked bar of damage per element for one actor, and can slide the slot
 * vertically to a new position. SetActor binds the actor, caches the transforms of the seven bar
 * sprites and labels, and resets their lerp state. UpdateDamageInfo reads the actor's damage for
 * each element and sets each bar's goal width. Update then steps each visible bar toward its goal
 * every frame, lays the bars end to end and places their labels alternately above and below.
 * MoveGoalPosition starts an eased vertical move that Update also drives, and it needs SetActor
 * first because that is where the slot's transform is cached.
 */
using UnityEngine;

public class UIDamageInfoSlot : MonoBehaviour
{
    static float MAX_BAR_UI = 0;
    static int MAX_ELEMENT = 0;

    public UISprite[] m_sprElementBar;
    public UILabel[] m_lblElementDamage;

    private ObjectActor m_cActor;
    
    private Transform m_tm;
    private float m_fMovingElapseTime = 0;
    private bool m_bMovingTime = false;
    private Vector3 m_vOriginPos;
    private Vector3 m_vGoalPos;

    /// <summary>
    /// Cached transforms for the seven element slots, indexed by the same values that
    /// UpdateDamageInfo casts to eELEMENTTYPE.
    /// </summary>
    private Transform[] m_arrTmBar = new Transform[7];
    private Transform[] m_arrTmLabel = new Transform[7];

    /// <summary>
    /// Animation state for each element: current width, goal width, and the whole width change,
    /// which Update turns into a rate per second.
    /// </summary>
    private LerpInfo[] m_arrLerpInfo;
    private bool m_bStartUpdate = false;
    public ObjectActor Actor { get { return m_cActor; }}

    public void SetActor(ObjectActor _cActor)
    {
        m_bMovingTime = false;
        m_fMovingElapseTime = 0;
        m_tm = this.gameObject.transform;
        m_cActor = _cActor;

        if (m_arrLerpInfo == null)
            m_arrLerpInfo = new LerpInfo[7];

        // Both inspector arrays must hold at least seven entries; every bar starts enabled with an
        // origin width of zero until UpdateDamageInfo sets real goals.
        for (int i = 0; i < 7; ++i)
        {
            m_arrTmBar[i] = m_sprElementBar[i].transform;
            m_arrTmLabel[i] = m_lblElementDamage[i].transform;
            m_arrLerpInfo[i] = new LerpInfo();
            m_arrLerpInfo[i].m_nOriginWidth = 0;
            m_sprElementBar[i].enabled = true;
        }
    }

    public void UpdateDamageInfo(int _nBigger_FirstDamage, int _Totaldmg)
    {
        if (m_cActor == null) return;
        // Scales the whole stack against the largest damage, capped at 600 units: a total of 300
        // against a largest of 600 gives 300, while 900 against 600 gives 900 and is clamped to
        // 600.
        int _nMaxWidth = Mathf.FloorToInt((float)_Totaldmg / _nBigger_FirstDamage * 600);
        _nMaxWidth = (_nMaxWidth > 600) ? 600 : _nMaxWidth;
        m_bStartUpdate = true;
        for (int i = 0; i < 7; ++i)
        {
            int _Element_Damage = m_cActor.GetElementDamage((eELEMENTTYPE)i);

            // Elements with no damage lose their label and bar, and Update skips disabled bars so
            // they take no space in the stack.
            if (_Element_Damage <= 0)
            {
                m_lblElementDamage[i].text = string.Empty;
                m_sprElementBar[i].enabled = false;
                continue;
            }
            
            // The animation starts from the width the bar shows now, so a repeated update
            // continues from where the last one left off.
            m_arrLerpInfo[i].m_nOriginWidth = m_sprElementBar[i].width;

            m_lblElementDamage[i].text = Common.Util.GetCommaString(_Element_Damage);
            m_sprElementBar[i].enabled = true;
            // Each bar's share of the stack: with a max width of 300, a total of 300 and element
            // damage of 100, the goal is 100, stored as 102.
            int _nGoalWidth = Mathf.FloorToInt((float)_Element_Damage / _Totaldmg * _nMaxWidth);
            m_arrLerpInfo[i].m_nGoalWidth = _nGoalWidth + 2; //테두리 두께 추가
            // Keeping the whole difference lets Update move by difference times frame time, so a
            // bar reaches its goal in about one second, whatever the distance.
            m_arrLerpInfo[i].m_fIncreaseTickValue = (m_arrLerpInfo[i].m_nGoalWidth - m_sprElementBar[i].width);
        }
    }


    void Update()
    {
        if (m_bStartUpdate)
        {
            int nOffsetX = 0;
            bool bFixYpos = true;
            for (int i = 0; i < 7; ++i)
            {
                if (!m_sprElementBar[i].enabled) continue;
                
                int boostCount;
                if (m_arrLerpInfo[i].m_nOriginWidth > m_arrLerpInfo[i].m_nGoalWidth)
                {
                    // Any nonzero step rounds up to at least 1; for example, a difference of 100
                    // at 0.016 s gives a step of 2. Unscaled time keeps bars moving regardless of
                    // the time scale.
                    m_sprElementBar[i].width = boostCount = m_arrLerpInfo[i].m_nOriginWidth -= Mathf.CeilToInt(Mathf.Abs(m_arrLerpInfo[i].m_fIncreaseTickValue * Time.unscaledDeltaTime));
                }
                else if (m_arrLerpInfo[i].m_nOriginWidth < m_arrLerpInfo[i].m_nGoalWidth)
                {
                    m_sprElementBar[i].width = boostCount = m_arrLerpInfo[i].m_nOriginWidth += Mathf.CeilToInt(Mathf.Abs(m_arrLerpInfo[i].m_fIncreaseTickValue * Time.unscaledDeltaTime));
                }

                //ClampCheck
                if (m_arrLerpInfo[i].m_fIncreaseTickValue > 0)
                {
                    // Snapping to the goal stops the rounded-up step from overshooting it.
                    if (m_sprElementBar[i].width >= m_arrLerpInfo[i].m_nGoalWidth) m_sprElementBar[i].width = m_arrLerpInfo[i].m_nOriginWidth = m_arrLerpInfo[i].m_nGoalWidth;
                }
                else 
                {
                    if (m_sprElementBar[i].width <= m_arrLerpInfo[i].m_nGoalWidth) m_sprElementBar[i].width = m_arrLerpInfo[i].m_nOriginWidth = m_arrLerpInfo[i].m_nGoalWidth;
                }

                //Pos Change
                Vector3 _vPos = Vector3.zero;
                // Bars sit end to end from x = 0, each shifted by the summed widths of the enabled
                // bars before it.
                _vPos.x = nOffsetX;
                m_arrTmBar[i].localPosition = _vPos;
                
                _vPos = m_arrTmLabel[i].localPosition;
                _vPos.x = m_sprElementBar[i].width;
                // Labels alternate above and below their bar, and the toggle flips only for
                // enabled bars.
                if (bFixYpos)
                    _vPos.y = m_arrTmBar[i].localPosition.y + m_sprElementBar[i].height;
                else
                    _vPos.y = m_arrTmBar[i].localPosition.y - m_sprElementBar[i].height;
                m_arrTmLabel[i].localPosition = _vPos;
                nOffsetX += m_sprElementBar[i].width;
                bFixYpos = !bFixYpos;
            }
        }


        if (!m_bMovingTime) return;
        // Doubling unscaled time makes the eased move last about half a second.
        m_fMovingElapseTime += Time.unscaledDeltaTime * 2.0f;

        float fLendPosY = Ease.easeInOutBack(m_vOriginPos.y, m_vGoalPos.y, m_fMovingElapseTime);
        

        // Past 1, the move ends by snapping to the full goal vector, not just its y, and clearing
        // the moving flag.
        if (m_fMovingElapseTime <= 1)
        {
            Vector3 vPos = m_tm.localPosition;
            vPos.y = fLendPosY;
            m_tm.localPosition = vPos;
        }
        else
        {
            m_fMovingElapseTime = 0;
            m_bMovingTime = false;
            m_tm.localPosition = m_vGoalPos;
        }
    }

    public void MoveGoalPosition(Vector3 _vPos)
    {
        // Starts from the current local position, so calling again mid-move restarts the ease from
        // where the slot is now.
        m_vOriginPos = m_tm.localPosition;
        m_vGoalPos = _vPos;
        m_bMovingTime = true;
        m_fMovingElapseTime = 0;
    }

    void OnDestroy()
    {
        Common.Util.Del<UISprite>(ref m_sprElementBar);
        Common.Util.Del<UILabel>(ref m_lblElementDamage);
        Common.Util.Del<Transform>(ref m_arrTmBar);
        Common.Util.Del<Transform>(ref m_arrTmLabel);
        Common.Util.Del<LerpInfo>(ref m_arrLerpInfo);
        Common.Util.Del<ObjectActor>(ref m_cActor);
    }
}
