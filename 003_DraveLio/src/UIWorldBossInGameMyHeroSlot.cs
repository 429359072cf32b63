/*
 * Shows the local player's own hero bar during the world-boss fight. Init finds the player's
 * account by user sequence, takes its actor, and sets the element and profile icons. Update then
 * resizes a wide HP bar every frame. If the account is missing, the whole slot removes itself.
 */
using UnityEngine;
using COMMONTYPE;

public class UIWorldBossInGameMyHeroSlot : MonoBehaviour
{
    public static float WIDTH_BAR;
    public UISprite m_sprProfile;
    public UISprite m_sprElement;
    public UISprite m_sprBar;
    public UISprite m_sprDead;

    [HideInInspector]
    public ObjectActor m_cActor = null;

    #region function

    public void Init()
    {
        TCP_UserInfo _tgtInfo = SingletonTemplate<GlobalGameObject>.Instance.getTCP_Account(UserInfo.getInstance().userSequnce());
        if (_tgtInfo == null)
        {
            // With no matching account the slot cannot show anything, so its GameObject is
            // destroyed.
            Destroy(this.gameObject);
            return;
        }

        m_cActor = _tgtInfo.m_cActor;
        UpdateHpBar();

        if (m_cActor.m_cInvenHeroInfo != null)
        {
            eELEMENTTYPE _eType = m_cActor.m_cInvenHeroInfo.getEquipAvatarAttr();
            m_sprElement.enabled = true;
            m_sprElement.spriteName = UI_Manager.Instance.GetAttributeImageName(_eType);

            UI_Manager.Instance.SetHeroIcon(m_cActor.m_cCharInfo as HeroInfo, ref m_sprProfile);

        }
        else
        {
            m_sprElement.enabled = false;
            m_sprProfile.enabled = false;
            m_sprDead.enabled = true;
            m_sprBar.enabled = false;
        }

    }
    void Update()
    {
        UpdateHpBar(); // Hp 연동 UI Update
    }

    void UpdateHpBar()
    {
        if (m_cActor == null)
            return;

        // Unlike the party slots, death activates the dead marker's GameObject and leaves the bar
        // enabled.
        if (m_cActor.getStats == eOBJECTACTORSTATS.DEAD)
        {
            m_sprDead.gameObject.SetActive(true);
        }
        // The full bar is 592 units wide. A ratio of 0.25 gives 148.
        m_sprBar.width = Mathf.CeilToInt(m_cActor.CurrentHPProb * 592f);
    }
    #endregion
}
