/*
 * Fills one row of a damage-ranking list for a player's actor. It shows the trimmed nickname, a
 * hero icon with element and level, and the rank with the contribution percent. When the rank
 * changes, MoveGoalPosition shows an up or down arrow for half a second. Then Update slides the
 * row to its new position along an arc. The caller sets m_nRank and calls SetRankUI to refresh the
 * rank display. SetRankParent lifts the rank sprites out of the row's hierarchy.
 */
using UnityEngine;

public class UIWorldBossDamageInfoSlot : MonoBehaviour
{
    public UILabel m_lblName;
    public UILabel m_lblRank;
    public UILabel m_lblContributePer;
    public UISprite m_sprRank_1_3;
    public UISprite m_sprRank_4_12;
    public UISprite m_sprRankUp;
    public UISprite m_sprRankDown;

    private ObjectActor m_cActor;
    private Transform m_tm;
    private float m_fMovingElapseTime;
    private bool m_bMovingTime;
    private bool m_bUp;
    private Vector3 m_vOriginPos;
    private Vector3 m_vGoalPos;

    private UIBasicHeroSlot m_cHeroSlot;

    public ObjectActor Actor { get { return m_cActor; } }
    public int m_nRank = 0;

    // Use this for initialization
    void Awake()
    {
        m_tm = transform;
    }

    /// <summary>
    /// Looks up the account by the actor's GameObject name. If no account is found, it logs and
    /// returns, and the row is left unchanged.
    /// </summary>
    public void SetActor(ObjectActor _cActor, eELEMENTTYPE _eType)
    {
        TCP_UserInfo _userInfo = SingletonTemplate<GlobalGameObject>.Instance.getTCP_Account(_cActor.name);
        if (_userInfo == null)
        {
            Debug.LogError("없는 액터 => ");
            return;
        }

        m_lblName.text = _userInfo.m_cAck_Account.nickname;

        int nSize = _userInfo.m_cAck_Account.nickname.Length;
        bool bChk = false;

        // Drops one trailing character per pass until the label renders within 90 units. If any
        // trimming happened, it appends "...".
        while (m_lblName.printedSize.x > 90f)
        {
            m_lblName.text = m_lblName.text.Substring(0, nSize--);
            bChk = true;
        }

        if (bChk == true)
            m_lblName.text = string.Format("{0}...", m_lblName.text);

        // The hero slot prefab is loaded only on the first call, so later calls reuse it. It is
        // parented to this row with zero offset and unit scale.
        if (m_cHeroSlot == null)
        {
            GameObject _HeroSlotGameObj = Common.Util.LoadGameObjectWithScript<UIBasicHeroSlot>(
                AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cHeroSlot, null,
                "Prefabs/InGame/WorldBossDamage/UIWorldBossDamageHeroSlot", "WorldBossDamageHeroSlot", true);

            m_cHeroSlot.gameObject.transform.parent = m_tm;
            m_cHeroSlot.gameObject.transform.localPosition = Vector3.zero;
            m_cHeroSlot.gameObject.transform.localScale = Vector3.one;
        }

        // Cancels any movement in progress so a re-used row starts at rest.
        m_bMovingTime = false;
        m_fMovingElapseTime = 0f;

        m_tm = gameObject.transform;
        m_cActor = _cActor;

        m_sprRankUp.enabled = false;
        m_sprRankDown.enabled = false;

        if (m_cHeroSlot.m_sprElement != null)
        {
            m_cHeroSlot.m_sprElement.enabled = true;
            m_cHeroSlot.m_sprElement.spriteName = UI_Manager.Instance.GetAttributeImageName(_eType);
        }

        // Actors without inventory hero data show level 1.
        if (_cActor.m_cInvenHeroInfo != null)
            m_cHeroSlot.m_lblLevel.text = _cActor.m_cInvenHeroInfo.level.ToString();
        else
            m_cHeroSlot.m_lblLevel.text = "1";

        UI_Manager.Instance.SetHeroIcon(_cActor.m_cCharInfo as HeroInfo, ref m_cHeroSlot.m_sprProfile);
    }

    /// <summary>
    /// Moves each rank sprite three levels up its hierarchy. It keeps the same localPosition
    /// numbers, which are now relative to the new parent, and resets the scale to 1.
    /// </summary>
    public void SetRankParent()
    {
        if (m_sprRank_1_3 != null)
        {
            Vector3 _vTemp = m_sprRank_1_3.transform.localPosition;
            m_sprRank_1_3.transform.parent = m_sprRank_1_3.transform.parent.parent.parent;
            m_sprRank_1_3.transform.localScale = Vector3.one;
            m_sprRank_1_3.transform.localPosition = _vTemp;
        }

        if (m_sprRank_4_12 != null)
        {
            Vector3 _vTemp = m_sprRank_4_12.transform.localPosition;
            m_sprRank_4_12.transform.parent = m_sprRank_4_12.transform.parent.parent.parent;
            m_sprRank_4_12.transform.localScale = Vector3.one;
            m_sprRank_4_12.transform.localPosition = _vTemp;
        }

    }
    /// <summary>
    /// Ranks 1 to 3 use the medal sprite "Ranking_No{rank}". Any other value, including 0 or a
    /// negative one, shows the number in the label. The percent is reset to 0% through
    /// SetRankFont(0).
    /// </summary>
    public void SetRankUI()
    {
        SetRankFont(0);
        if ((0 < m_nRank) && (m_nRank <= 3))
        {
            m_lblRank.enabled = false;
            m_sprRank_4_12.enabled = false;
            m_sprRank_1_3.gameObject.SetActive(true);
            m_sprRank_1_3.enabled = true;
            m_sprRank_1_3.spriteName = string.Format("Ranking_No{0}", m_nRank);
        }
        else
        {
            m_sprRank_1_3.enabled = false;
            m_sprRank_4_12.gameObject.SetActive(true);
            m_lblRank.enabled = true;
            m_lblRank.text = m_nRank.ToString();
        }
    }

    public void SetRankFont(int _nPer)
    {
        // Top-three ranks get a larger 36-point yellow percent. All others get a 28-point pale
        // yellow.
        if ((0 < m_nRank) && (m_nRank <= 3))
        {
            m_lblContributePer.fontSize = 36;
            m_lblContributePer.color = new Color(250f/255f,243f/255f,60f/255f);
        }
        else
        {
            m_lblContributePer.fontSize = 28;
            m_lblContributePer.color = new Color(255f/255f,253/255f,209/255f);            
        }
        m_lblContributePer.text = string.Format("{0}%", _nPer);
    }
    /// <summary>
    /// Runs only after DelayMovingTime has set m_bMovingTime. It animates from the position
    /// captured in MoveGoalPosition to the goal.
    /// </summary>
    void Update()
    {
        if (m_bMovingTime == false)
            return;

        // Time runs at double speed and ignores timeScale, so the move takes 0.5 real seconds even
        // while the game is paused or slowed.
        m_fMovingElapseTime += Time.unscaledDeltaTime * 2f;
        float _fPosX = Ease.easeInOutBack(m_vOriginPos.x, m_vGoalPos.x, m_fMovingElapseTime);
        // Sin(t·π) is 0 at both ends and peaks at t = 0.5. The row bows 20 units up or down
        // mid-move and lands back on its original y.
        float _fPosY = m_fMovingElapseTime * Mathf.PI;
        if (m_fMovingElapseTime <= 1f)
        {
            Vector3 _vTemp = m_tm.localPosition;
            _vTemp.x = _fPosX;
            
            if (m_bUp == true)
                _vTemp.y = m_vOriginPos.y + Mathf.Sin(_fPosY) * 20f;
            else
                _vTemp.y = m_vOriginPos.y - Mathf.Sin(_fPosY) * 20f;

            m_tm.localPosition = _vTemp;
        }
        else
        {
            m_fMovingElapseTime = 0f;
            m_bMovingTime = false;
            m_tm.localPosition = m_vGoalPos;
        }
    }

    /// <summary>
    /// Records where the move starts and ends, and shows the matching arrow. The move itself begins
    /// 0.5 seconds later through Invoke.
    /// </summary>
    public void MoveGoalPosition(Vector3 _vPos, bool _bUp, int _nRank)
    {
        m_vOriginPos = m_tm.localPosition;
        m_vGoalPos = _vPos;
        m_fMovingElapseTime = 0f;
        m_bUp = _bUp;
        m_nRank = _nRank;
        if (_bUp == true)
        {
            m_sprRankUp.enabled = true;
        }
        else
        {
            m_sprRankDown.enabled = true;
        }
        Invoke("DelayMovingTime", 0.5f);
    }

    /// <summary>
    /// Starts the Update animation and hides both arrows at the same moment.
    /// </summary>
    void DelayMovingTime()
    {
        m_bMovingTime = true;
        m_sprRankUp.enabled = false;
        m_sprRankDown.enabled = false;
    }

    void OnDestroy()
    {
        Common.Util.Del<ObjectActor>(ref m_cActor);
    }
}
