/*
 * Drives one selectable hero portrait in the hero house list. SetCharacterInfo resets the slot and
 * fills it from a hero, choosing the portrait from the costume item, then the equipped avatar
 * item, then the hero's own data. Clicking a slot that is not in training selects it among its
 * sibling slots, plays a select sound and a voice line, and reports the hero to m_cStartUI. The
 * voice AudioSource is static, so all slots share it and a new voice stops the previous one.
 */
using UnityEngine;

public class UIHeroHouseCharacterSlot : MonoBehaviour 
{
    public UIHeroHouseStart m_cStartUI;

    public UISprite m_sprCharacterImg;
    public UISprite m_sprSelected;

    public UILabel m_lblLevel;
    public UILabel m_lblTraining;

    bool m_bSelected;
    /// <summary>
    /// Setting Selected also toggles the highlight sprite, which may be absent.
    /// </summary>
    public bool Selected
    {
        get
        {
            return m_bSelected;
        }
        set
        {
            m_bSelected = value;
            if (m_sprSelected != null)
            {
                m_sprSelected.enabled = m_bSelected;
            }
        }
    }
	bool m_bTraining;
	/// <summary>
	/// Training shows or hides the in-use label; a training slot ignores clicks.
	/// </summary>
	public bool Training
	{
		get
		{
			return m_bTraining;
		}
		set
		{
			m_bTraining = value;
			if ( m_lblTraining != null )
			{
				m_lblTraining.gameObject.SetActive( m_bTraining );
			}
		}
	}

	InvenHeroInfo m_cHeroInfo;
    public InvenHeroInfo GetHeroInfo()
    {
        return m_cHeroInfo;
    }

    eHeroHouseObjectType m_eObjType;
    private static AudioSource  m_VoiceAudio;

    int m_nCharUID;
    public int CharUID
    {
        get
        {
            return m_nCharUID;
        }
        set
        {
            m_nCharUID = value;
        }
    }

    /// <summary>
    /// Syncs the highlight with the default unselected state before any setter runs.
    /// </summary>
    void Awake()
    {
        if (m_sprSelected != null)
        {
            m_sprSelected.enabled = m_bSelected;
        }
    }

    /// <summary>
    /// Clears fields directly rather than through the properties, so the highlight sprite keeps its
    /// previous visibility. m_eObjType is also kept.
    /// </summary>
    void Init()
    {
        m_lblTraining.gameObject.SetActive(false);
        m_lblLevel.text = string.Empty;
        m_lblTraining.text = string.Empty;

        m_bSelected = false;
        m_bTraining = false;
        m_nCharUID = 0;
        m_cHeroInfo = null;
    }

    public void SetCharacterInfo(InvenHeroInfo cInvenHeroInfo, eHeroHouseObjectType _eObjType)
    {
        Init();

        if (cInvenHeroInfo == null)
        {
            return;
        }

        m_cHeroInfo = cInvenHeroInfo;
        // CharUID is the hero's code, which OnClick uses to match slots.
        m_nCharUID = cInvenHeroInfo.code;
        m_eObjType = _eObjType;

        ItemBase cItem = cInvenHeroInfo.GetCostumeItem();
        if (cItem == null)
        {
            InvenItemInfo cUnityInven = cInvenHeroInfo.getEquipItemInfo( EQUIPMENTTYPE.eEQUIP.AVATAR );
            if( cUnityInven != null )
            {
                cItem = cUnityInven.getItemInfo( ITEMTYPE.eBASE.AVATAR, false );
            }
        }

        if (cItem != null)
        {
            SetCharacterImg(cItem.getResPath(ObjectStats.IDX_RES_SKILL_CUTIN_ICON_1_ATLAS), cItem.getResPath(ObjectStats.IDX_RES_SKILL_CUTIN_ICON_1));
        }
        else
        {
            SetCharacterImg(cInvenHeroInfo.getHeroInfo().getResPath(ObjectStats.IDX_RES_SKILL_CUTIN_ICON_1_ATLAS), cInvenHeroInfo.getHeroInfo().getResPath(ObjectStats.IDX_RES_SKILL_CUTIN_ICON_1));
        }

        m_lblLevel.text = cInvenHeroInfo.level.ToString();
    }



    /// <summary>
    /// When the manager has no data for the type, the slot is left unchanged. Otherwise it is
    /// marked as training and the label shows that object's in-use text.
    /// </summary>
    public void SetTrainingState(eHeroHouseObjectType _eType )
    {
        HeroHouseObjectData cHeroObjData = ManagerBase<HeroHouseManager>.getInstance().GetObjectData(_eType);
        if ( cHeroObjData == null )
        {
            return ;
        }

		Training = true;
        m_lblTraining.text = cHeroObjData.m_strObjectUsing;
    }

    public void SetCharacterImg(string _strAtlasPath, string _strSpriteName)
    {
        Common.Util.SetAtlasImg(ref  m_sprCharacterImg, _strAtlasPath, _strSpriteName, false);
    }

    //슬롯 클릭하면 캐릭터 선택 가능
    void OnClick()
    {
		if ( m_bTraining == true )
		{
			return;
		}

        // Looks for the currently selected sibling. Clicking the slot that is already selected
        // ends here, with no sound or callback.
        int nOldCharUID = -1;

        UIHeroHouseCharacterSlot[] cTBHeroCharacter = (UIHeroHouseCharacterSlot[])transform.parent.GetComponentsInChildren<UIHeroHouseCharacterSlot>();
        for ( int i = 0; i <  cTBHeroCharacter.Length; ++i )
        {
            if ( cTBHeroCharacter[i].Selected == true )
            {
                nOldCharUID = cTBHeroCharacter[i].CharUID;

                if (nOldCharUID == m_nCharUID)
                {
                    return;
                }
                break;
            }
        }
		AudioSource select = sAudioManager.getInstance().EffectSoundPlay(AudioControlEffect_GUIHero.eSOUND_KEY.HERO_HOUSE_SELECT, true);
		// Stops whichever voice any slot started, then plays this hero's line for the current
		// spot.
		sAudioManager.getInstance().Stop( m_VoiceAudio );
		m_VoiceAudio = sAudioManager.getInstance().VoiceSoundPlay( UIHeroHouse.GetHeroHouseSoundKey( m_eObjType, m_nCharUID, false ), false );

        // Every slot whose CharUID equals this one becomes selected, and all others are cleared.
        for ( int i = 0; i < cTBHeroCharacter.Length; ++i )
        {
            cTBHeroCharacter[i].Selected = (cTBHeroCharacter[i].CharUID == m_nCharUID) && true;
        }
        m_cStartUI.SelectCharacter( m_cHeroInfo );
    }

    void OnDestroy()
    {
        Common.Util.Del(ref m_cHeroInfo);

        Common.Util.Del(ref m_sprCharacterImg);
        Common.Util.Del(ref m_lblLevel);
        Common.Util.Del(ref m_sprSelected);

        Common.Util.Del(ref m_lblTraining);


        // The shared voice is stopped too, even if another slot started it.
        sAudioManager.getInstance().Stop( m_VoiceAudio );
    }
}
