/*
 * Shows another player's hero in the in-game world-boss party list. SetActor sets the element
 * icon, a name trimmed to 68 units, and the profile icon. If the actor has no inventory hero data,
 * the slot shows as dead instead. Update then resizes the HP bar every frame from the actor's
 * current HP ratio.
 */
using UnityEngine;
using COMMONTYPE;

public class UIWorldBossInGameHeroSlot : MonoBehaviour
{
    public static float WIDTH_BAR;
    public UISprite m_sprProfile;
    public UISprite m_sprElement;
    public UISprite m_sprBar;
    public UISprite m_sprDead;
    
    public UILabel m_lblName;

    [HideInInspector]
    public ObjectActor m_cActor = null;

#region function

    /// <summary>
    /// Takes the actor before the first HP update so the bar is sized right away.
    /// </summary>
    public void SetActor(ObjectActor _cActor, string _strName)
    {
        m_cActor = _cActor;
        UpdateHpBar();

        if( m_cActor.m_cInvenHeroInfo != null)
        {
            eELEMENTTYPE _eType = m_cActor.m_cInvenHeroInfo.getEquipAvatarAttr();
            m_sprElement.enabled = true;
            m_sprElement.spriteName = UI_Manager.Instance.GetAttributeImageName(_eType);

            m_lblName.text = _strName;
            int nSize = _strName.Length;
            bool bChk = false;
            // Same trimming as elsewhere: one character is removed per pass until the name fits 68
            // units, then "..." is added.
            while (m_lblName.printedSize.x > 68f)
            {
                m_lblName.text = m_lblName.text.Substring(0, nSize--);
                bChk = true;
            }
            if (bChk == true)
                m_lblName.text = string.Format("{0}...", m_lblName.text);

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

        // On death the bar is hidden and the dead marker shown. The width below is still written
        // each frame.
        if (m_cActor.getStats.Equals(eOBJECTACTORSTATS.DEAD))
        {
            m_sprBar.enabled = false;
            m_sprDead.enabled = true;
        }

        // Bar width is the HP ratio times 57, rounded up. For example, a ratio of 0.5 gives
        // ceil(28.5) = 29, so any HP above zero shows at least 1.
        m_sprBar.width = Mathf.CeilToInt(m_cActor.CurrentHPProb * 57f);
    }
#endregion
}
