/*
 * Shows one hero's portrait in the battle UI with an HP bar, a soul attribute icon and buff icons,
 * and reacts to HP changes. SetHeroSprite or SetHeroCrySprite choose the portrait and record its
 * rest scale and widget. SetHeroHP resizes the bar and, when HP changes, starts a hurt effect that
 * Update plays as a short scale pulse with a red tint, or as a grey tint once HP reaches zero.
 * SetActive resets the bar to full width and records that width, which AddBuffIcon passes on to
 * the buff list.
 */
using System;
using UnityEngine;

public class UIHeroIcon : MonoBehaviour 
{
    public UISprite m_sprHeroIcon = null;
    [HideInInspector]
    public UIWidget m_sprHeroIconWidget = null;
    public UISprite m_sprSoulAttrIcon = null;
    public UISprite m_sprHeroHP = null;
    public UILabel m_lblLevel = null;
    public float m_fPrevHeroHP;
    public float m_fElapseHurtTime = 0;
    public bool m_bPlayHurt = false;
    Vector3 m_vOriginScale;
    bool m_bDead = false;

    public BuffIconList m_cBuffIcons = null;
    public BuffIconList m_cDebuffIcons = null;
    /// <summary>
    /// Full HP bar width in widget units; SetHeroHP scales it by the HP fraction.
    /// </summary>
    public readonly int WIDTH_HPBAR = 146;
    /// <summary>
    /// Bar width captured by SetActive and handed to the buff list; it stays 0 until SetActive
    /// runs.
    /// </summary>
    int m_nHPWidth;

    public int m_nFormation;

    public GameObject m_gObjCharacterBG = null;

    void Awake()
    {
        SetLevel(0);
        // Both buff lists are switched to IsUp here, before any icon is added.
        if (m_cBuffIcons != null)
            m_cBuffIcons.IsUp = true;
        if (m_cDebuffIcons != null)
            m_cDebuffIcons.IsUp = true;
        if(m_gObjCharacterBG != null)
            m_gObjCharacterBG.SetActive(false);
    }

    public void SetActive(bool _bShow)
    {
        if (m_sprHeroIcon == null || m_sprHeroHP == null)
            return;

        m_sprHeroIcon.gameObject.SetActive(_bShow);
        m_sprHeroHP.gameObject.SetActive(_bShow);

        // Showing or hiding both resets the bar to full width and clears the dead state, so a
        // reused icon starts fresh.
        m_sprHeroHP.width = WIDTH_HPBAR;
        m_nHPWidth = m_sprHeroHP.width;

        m_bDead = false;
    }

    public void SetHeroSprite(ref InvenHeroInfo _cInven)
    {
        if (m_sprHeroIcon == null) return;

        m_sprHeroIcon.gameObject.SetActive(true);

        m_bDead = false;
        InvenItemInfo itemAvatar = _cInven.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
        // Without an equipped avatar the class picks a portrait; classes outside the five listed
        // leave the sprite unchanged.
        if (itemAvatar == null)
        {
            if (_cInven.getHeroInfo() != null)
            {
                string strAtlasFullPath = string.Empty;
                switch (_cInven.getHeroInfo().m_eClassType)
                {
                    case COMMONTYPE.eCLASS.KNIGHT:
                        strAtlasFullPath = "Avatar/Avatar_Small/Hero_Icon_Small_03";
                        break;
                    case COMMONTYPE.eCLASS.ARCHER:
                        strAtlasFullPath = "Avatar/Avatar_Small/Hero_Icon_Small_02";
                        break;
                    case COMMONTYPE.eCLASS.PRIEST:
                        strAtlasFullPath = "Avatar/Avatar_Small/Hero_Icon_Small_04";
                        break;
                    case COMMONTYPE.eCLASS.WIZARD:
                        strAtlasFullPath = "Avatar/Avatar_Small/Hero_Icon_Small_01";
                        break;
                    case COMMONTYPE.eCLASS.ROGUE:
                        strAtlasFullPath = "Avatar/Avatar_Small/Hero_Icon_Small_05";
                        break;
                }
                if (strAtlasFullPath != null)
                    if (strAtlasFullPath.Length > 0)
                    {
                        Common.Util.SetAtlasImg(ref m_sprHeroIcon, "Avatar", strAtlasFullPath);
                    }
            }
        }
        else
        {
            ItemBase item = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(itemAvatar.m_nUID);
            if(item != null)
                Common.Util.SetAtlasImg(ref m_sprHeroIcon, item.getResPath(9), item.getResPath(10));
        }

        // The current scale becomes the rest scale that the hurt pulse in Update grows from and
        // returns to.
        m_vOriginScale = m_sprHeroIcon.transform.localScale;
        if (m_sprHeroIconWidget == null)
            m_sprHeroIconWidget = m_sprHeroIcon.GetComponent<UIWidget>();

        if (m_sprHeroIconWidget == null)
            m_sprHeroIconWidget = m_sprHeroIcon.GetComponent<UIWidget>();

        // White clears any red or grey tint left from an earlier hit or death.
        if (m_sprHeroIconWidget != null)
            m_sprHeroIconWidget.color = Color.white;

        if (m_gObjCharacterBG != null)
            m_gObjCharacterBG.SetActive(true);
    }
    public void SetSoulAttributeSprite(ref InvenHeroInfo _invenHero)
    {
        if (m_sprSoulAttrIcon == null) return;
        eELEMENTTYPE _EquipAvatarAttr = _invenHero.getEquipAvatarAttr();
        if (_EquipAvatarAttr == eELEMENTTYPE.UNKNOWN)
        {
            m_sprSoulAttrIcon.gameObject.SetActive(false);
            return;
        }

        m_sprSoulAttrIcon.spriteName = UI_Manager.Instance.GetAttributeImageName(_EquipAvatarAttr);
        m_sprSoulAttrIcon.gameObject.SetActive(true);
    }

    public void SetAttributeSprite(ref InvenHeroInfo _invenHero)
    {
        SetSoulAttributeSprite(ref _invenHero);
        // Also records the hero's formation from the same inventory entry.
        m_nFormation = _invenHero.m_nFormation;
    }

    public void SetHeroHP(float _fCurrentHP, float _fTotalHP)
    {
        if (m_sprHeroHP == null) return;
        m_sprHeroHP.gameObject.SetActive(true);
        // Width is the HP fraction of 146: 50 of 200 HP gives 36.5, truncated to 36.
        m_sprHeroHP.width = (int)(WIDTH_HPBAR * (_fCurrentHP / _fTotalHP));

        // The hurt effect starts only when HP differs from the last value seen; since that field
        // starts at 0, the first call with positive HP also triggers it.
        if (m_fPrevHeroHP != _fCurrentHP)
        {
            m_bPlayHurt = true;
            m_fElapseHurtTime = 0;
            m_fPrevHeroHP = _fCurrentHP;
            // Zero or negative HP marks the hero dead, and Update then shows a grey tint instead
            // of the pulse.
            if (0 >= _fCurrentHP)
            {
                m_bDead = true;
            }
        }
    }

    public void SetHeroCrySprite(ref CharacterBase _characterBase)
    {
        if (m_sprHeroIcon == null) return;

        m_sprHeroIcon.gameObject.SetActive(true);

        // Uses the character's own resource paths, swapping _Normal for _Ui in the sprite name, so
        // X_Normal becomes X_Ui.
        Common.Util.SetAtlasImg(ref m_sprHeroIcon, _characterBase.getResPath(9), _characterBase.getResPath(10).Replace("_Normal", "_Ui"));

        m_vOriginScale = m_sprHeroIcon.transform.localScale;
        m_sprHeroIconWidget = m_sprHeroIcon.GetComponent<UIWidget>();

    }

    public void SetLevel(int _nLevel)
    {
        if (m_lblLevel == null) return;
        // The argument is ignored, and the label is always cleared.
        m_lblLevel.text = string.Empty;
    }

    void Update()
    {
        // Nothing runs until SetHeroHP sees an HP change.
        if (!m_bPlayHurt) return;

        if (m_bDead)
        {
            m_sprHeroIconWidget = m_sprHeroIcon.GetComponent<UIWidget>();
            if (m_sprHeroIconWidget != null)
                m_sprHeroIconWidget.color = Color.grey * 0.9f;
            m_bPlayHurt = false;
        }
        else
        {
            // Six times frame time makes the pulse last about a sixth of a second.
            m_fElapseHurtTime += Time.deltaTime * 6f;
            if (m_fElapseHurtTime < 1.0f)
            {
                // The timer stays below 1 here, so sin grows to about 0.84 and the scale rises by
                // at most about 0.084 above the rest scale.
                float sinScale = Mathf.Sin(m_fElapseHurtTime) * 0.1f;
                m_sprHeroIcon.transform.localScale = new Vector3(m_vOriginScale.x + sinScale, m_vOriginScale.y + sinScale, 1f);
                // The red tint also has alpha 0.7, since the multiplication scales every channel.
                if (m_sprHeroIconWidget != null)
                    m_sprHeroIconWidget.color = Color.red * 0.7f;
            }
            else
            {
                // When the pulse ends, colour and scale return to rest and the timer resets for
                // the next hit.
                if (m_sprHeroIconWidget != null)
                    m_sprHeroIconWidget.color = Color.white;
                m_sprHeroIcon.transform.localScale = m_vOriginScale;
                m_bPlayHurt = false;
                m_fElapseHurtTime = 0;
            }
        }
    }

    public void AddBuffIcon(BuffInfo _cBuffInfo)
    {
       // The buff list receives the HP bar width recorded by SetActive.
       if(m_cBuffIcons != null)
           m_cBuffIcons.AddSkillBuff(_cBuffInfo, m_nHPWidth);
    }

    public void AddDeBuffIcon(BuffInfo _cBuffInfo)
    {
    }

    public void AddDeBuffViewIcon(BuffInfo _cBuffInfo)
    {
        // Forwards to the buff list, not the debuff list, to start showing the icon.
        if (m_cBuffIcons != null)
            m_cBuffIcons.IconViewStart(_cBuffInfo);
    }

    public void RemoveBuffIcon(BuffInfo _cBuffInfo)
    {
        if (m_cBuffIcons != null)
            m_cBuffIcons.RemoveSkillBuff(_cBuffInfo);
    }

    public void RemoveDeBuffIcon(BuffInfo _cBuffInfo)
    {
    }

    public void OnDestroy()
    {
        Common.Util.Del<UISprite>(ref m_sprHeroIcon);
        Common.Util.Del<UIWidget>(ref m_sprHeroIconWidget);
        Common.Util.Del<UISprite>(ref m_sprSoulAttrIcon);
        Common.Util.Del<UISprite>(ref m_sprHeroHP);
        Common.Util.Del<UILabel>(ref m_lblLevel);
        Common.Util.Del<BuffIconList>(ref m_cBuffIcons);
        Common.Util.Del<BuffIconList>(ref m_cDebuffIcons);
        Common.Util.Del<GameObject>(ref m_gObjCharacterBG);
    }
};
