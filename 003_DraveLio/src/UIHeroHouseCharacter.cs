/*
 * Shows one hero's model inside the hero house UI and animates it for the fishing, training and
 * mining spots. SetCharacter clears any previous model, builds a new one on the Graphic layer with
 * the panel's sorting order, and hooks a HeroHouseAnimationAddEvent back to this component.
 * SetCharactersMotion must follow, since it positions the model and reads it without a null check.
 * For training and mining it sets m_bAction so Update keeps replaying the action clip, while
 * fishing plays its clip once. AnimationAttackEvent and AnimationEndEvent show and hide the
 * matching effect objects, which are created lazily and reused until Init hides them.
 */
using UnityEngine;

public class UIHeroHouseCharacter : MonoBehaviour
{
    static float CHARACTER_SCALE;

    public UIPanel m_cPanel;
    public GameObject m_gObjEmotion;
    public GameObject	m_gObjEmotionBg;
    GameObject m_gObjCharacter;
	GameObject m_gObjTraining;
	GameObject m_gObjMineEffect;
	GameObject m_gObjTrainingEffect;

    InvenHeroInfo m_cInvenHeroInfo;
	bool m_bTrainiing;
	bool m_bAction;
	eHeroHouseObjectType m_eObjType;

	/// <summary>
	/// Resets to a blank state. Props and effects are only hidden so they can be reused, while the
	/// character model is destroyed at once. Both action flags are cleared so Update stops
	/// replaying clips.
	/// </summary>
	public void Init()
    {
        if( m_gObjTraining != null )
        {
            m_gObjTraining.SetActive( false );
        }
        if( m_gObjMineEffect != null )
        {
            m_gObjMineEffect.SetActive( false );
        }

        if( m_gObjTrainingEffect != null )
        {
            m_gObjTrainingEffect.SetActive( false );
        }

        if( m_gObjCharacter != null )
        {
            DestroyImmediate( m_gObjCharacter );
        }
        if ( m_gObjEmotion != null)
        {
			m_gObjEmotion.SetActive(false);
        }

		m_bTrainiing = false;
		m_bAction = false;
    }

    public void SetCharacter(InvenHeroInfo _cInvenHeroInfo)
    {
        // Init runs first, so a repeated call removes the previous model even when the new hero is
        // null.
        Init();

        if (_cInvenHeroInfo == null)
        {
            return;
        }

        m_cInvenHeroInfo = _cInvenHeroInfo;

		m_gObjCharacter = SingletonTemplate<GlobalGameObject>.Instance.GetMyCharacter(_cInvenHeroInfo, gameObject, "Graphic");
		// The move-self component is switched off so the model stays where this class places it.
		UICharacterMoveSelf cUICharSelf = m_gObjCharacter.GetComponent<UICharacterMoveSelf>();
        if ( cUICharSelf != null )
        {
            cUICharSelf.enabled = false;
        }

        // Adds the event component only when the model lacks one, then points it back at this
        // instance.
        HeroHouseAnimationAddEvent cHeroHouseAniEvent = m_gObjCharacter.GetComponent<HeroHouseAnimationAddEvent>();
        if(cHeroHouseAniEvent == null)
        {
            cHeroHouseAniEvent = m_gObjCharacter.AddComponent<HeroHouseAnimationAddEvent>();
        }
        if( cHeroHouseAniEvent != null )
        {
            cHeroHouseAniEvent.SetParent( this );
        }


        // Layer and sorting order are taken from the panel so the model draws in the UI panel's
        // order.
        Common.Util.setLayerRecursively(gameObject, LayerMask.NameToLayer("Graphic"), true);
		Common.Util.setSortingOrder(gameObject, m_cPanel.sortingOrder);

		// 140 on x and y matches the unflipped scale used by SetCharacterFlip; z stays 1.
		m_gObjCharacter.transform.localScale = new Vector3(140.0f, 140.0f, 1.0f);
    }

    void Update()
	{
		// While an action is on, each frame checks the clip and restarts it once it stops. This
		// turns the one-shot attack and pick clips into a loop.
		if ( m_bAction == true )
		{
			switch ( m_eObjType )
			{
			case eHeroHouseObjectType.TRAINING_ROOM:
				DoAttackAction();
				break;
			case eHeroHouseObjectType.MINIMG:
				DoMiningAction();
				break;
			}
		}
	}

	/// <summary>
	/// Places the model and emotion icon for the chosen spot and starts its clip. _bTraining picks
	/// the working clip over idle, and _bComplete shows the emotion icon. m_bAction is cleared
	/// first and set again only for training or mining while working.
	/// </summary>
	public void SetCharactersMotion( eHeroHouseObjectType _eObjType, bool _bTraining, bool _bComplete = false )
    {
		m_bTrainiing = _bTraining;
		m_bAction = false;
        if (m_gObjEmotion != null)
        {
			m_gObjEmotion.SetActive(_bComplete);
		}
        m_eObjType = _eObjType;

        switch ( _eObjType )
        {
			//낚시
        case eHeroHouseObjectType.FISHERY:
            {
                m_gObjCharacter.transform.localPosition = new Vector3(33.0f, -4.0f, 0.0f);

                if (m_gObjEmotion != null)
                {
					m_gObjEmotion.transform.localPosition = new Vector3(-56.0f, 92.0f, 0.0f);
					// The emotion background is turned 180 degrees on Y here, while the other two
					// spots reset it to identity.
					m_gObjEmotionBg.transform.localRotation = Quaternion.Euler(0.0f, 180, 0.0f);
				}

				// false gives an x scale of -140, mirroring the model compared with the training
				// and mining spots.
				SetCharacterFlip(false);
				if ( _bTraining == true )
				{
					if ( m_cInvenHeroInfo != null )
					{
						HeroInfo heroInfo = m_cInvenHeroInfo.getHeroInfo();
						ChangeItemLook.changeHeroHouseTool(ref m_gObjCharacter, heroInfo.m_eClassType, m_cInvenHeroInfo, eANIMATIONCLIP.Room_Fishing_Rod.ToString());
					}

					// Played once here; fishing never sets m_bAction, so Update does not replay
					// it.
					Common.Util.playAnimation(m_gObjCharacter, eANIMATIONCLIP.Room_Fishing_Rod, 0f);
				}
			}
            break;
            //수련하기
        case eHeroHouseObjectType.TRAINING_ROOM:
            {

				// The training ground is loaded and instantiated only on the first training call,
				// then parented at a fixed offset. Later calls just reactivate the copy that Init
				// hid.
				if( m_gObjTraining == null )
				{
					m_gObjTraining = Common.Util.getObject<GameObject>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_HEROHOUSE, "Training_Ground_Round_01" ); 
					m_gObjTraining = Instantiate(m_gObjTraining) as GameObject;
                    m_gObjTraining.transform.parent = this.gameObject.transform;
                    m_gObjTraining.transform.localPosition = new Vector3( 55.0f, -32.0f, 0.0f );

                    Common.Util.setLayerRecursively(m_gObjTraining, LayerMask.NameToLayer("Graphic"), true);
                    Common.Util.setSortingOrder(m_gObjTraining, m_cPanel.sortingOrder);
                }
				else 
				{
					m_gObjTraining.SetActive( true );
				}


				m_gObjCharacter.transform.localPosition = new Vector3(-34.0f, -28.0f, 0.0f);

				if (m_gObjEmotion != null)
				{
					m_gObjEmotion.transform.localPosition = new Vector3(60.0f, 85.0f, 0.0f);
					m_gObjEmotionBg.transform.localRotation = Quaternion.identity;
				}

                SetCharacterFlip(true);

				if( _bTraining == true )
				{
					// Half speed and WrapMode.Once make each swing end, so the IsPlaying check in
					// DoAttackAction restarts it on the next frame.
					m_gObjCharacter.animation[StringsManager.GetAnimationString(eANIMATIONCLIP.Attack_001)].speed = 0.5f;
					m_gObjCharacter.animation[StringsManager.GetAnimationString(eANIMATIONCLIP.Attack_001)].wrapMode = WrapMode.Once;
					m_bAction = true;
				}
            }
            break;
        //채광
        case eHeroHouseObjectType.MINIMG:
            {
				m_gObjCharacter.transform.localPosition = new Vector3(-20.0f, -13.0f, 0.0f);

				if (m_gObjEmotion != null)
				{
					m_gObjEmotion.transform.localPosition = new Vector3(75.0f, 85.0f, 0.0f);
					m_gObjEmotionBg.transform.localRotation = Quaternion.identity;
				}
				SetCharacterFlip(true);
				if ( _bTraining == true )
				{
					if ( m_cInvenHeroInfo != null )
					{
						HeroInfo heroInfo = m_cInvenHeroInfo.getHeroInfo();
						ChangeItemLook.changeHeroHouseTool(ref m_gObjCharacter, heroInfo.m_eClassType, m_cInvenHeroInfo, eANIMATIONCLIP.Room_Mine_Pick.ToString());
					}
					m_bAction = true;
				}
            }
            break;
        }

        // Plays the idle clip when not working. A hero whose code is 4 uses Idle_002, and every
        // other hero uses Idle_001.
        if (_bTraining == false)
        {
            //캐릭터 idle 모션
            if (m_cInvenHeroInfo.code == 4)
            {
                Common.Util.playAnimation( m_gObjCharacter, eANIMATIONCLIP.Idle_002, 0f );
            }
            else
            {
				Common.Util.playAnimation( m_gObjCharacter, eANIMATIONCLIP.Idle_001, 0f );
			}
        }		
    }

	/// <summary>
	/// Returns quietly if the model is gone. Otherwise it starts Attack_001 only when the clip is
	/// not already playing, so a swing in progress is never cut off.
	/// </summary>
	void DoAttackAction()
	{
		if ( m_gObjCharacter == null )
		{
			return ;
		}

		if (m_gObjCharacter.animation.IsPlaying(StringsManager.GetAnimationString(eANIMATIONCLIP.Attack_001)) == false)
		{
			//캐릭터 Attack1 모션
			Common.Util.playAnimation( m_gObjCharacter, eANIMATIONCLIP.Attack_001, 0f );
		}
	}
	/// <summary>
	/// Same pattern as DoAttackAction, applied to the pick clip.
	/// </summary>
	void DoMiningAction()
	{
		if (m_gObjCharacter == null)
		{
			return;
		}

		if (m_gObjCharacter.animation.IsPlaying(StringsManager.GetAnimationString(eANIMATIONCLIP.Room_Mine_Pick)) == false)
		{
			//채광. 곡괭이.
			Common.Util.playAnimation( m_gObjCharacter, eANIMATIONCLIP.Room_Mine_Pick, 0f );
		}
	}

    /// <summary>
    /// Rebuilds the hero's weapon look through changeWeapon, then gives the model a fixed sorting
    /// order of 104 rather than the panel's.
    /// </summary>
    void CharacterWeaponRevert()
    {
        if (m_cInvenHeroInfo != null)
        {
            HeroInfo heroInfo = m_cInvenHeroInfo.getHeroInfo();
            ChangeItemLook.changeWeapon(ref m_gObjCharacter, heroInfo.m_eClassType, m_cInvenHeroInfo, -1, false);
            Common.Util.setSortingOrder(m_gObjCharacter, 104);
        }
    }

    /// <summary>
    /// Y rotation is always set to 180, and direction comes from the sign of the x scale. For
    /// example, _bRight false gives (-140, 140, 1).
    /// </summary>
    void SetCharacterFlip(bool _bRight)
    {
        m_gObjCharacter.transform.rotation = Quaternion.Euler(0.0f, 180, 0.0f);
        if (_bRight)
        {
            m_gObjCharacter.transform.localScale = new Vector3(140.0f, 140.0f, 1.0f);
        }
        else
        {
            m_gObjCharacter.transform.localScale = new Vector3(-140.0f, 140.0f, 1.0f);
        }
    }

	/// <summary>
	/// Does nothing unless SetCharactersMotion was last called with _bTraining true. For training
	/// it replays the ground's animation from the start and shows the training particles under the
	/// ground. For mining it shows the mine particles at a fixed offset. Both effects are created
	/// on first need and kept for reuse.
	/// </summary>
	public void AnimationAttackEvent()
	{
		if ( m_bTrainiing == false )
		{
			return ;
		}

		switch ( m_eObjType )
		{
		case eHeroHouseObjectType.TRAINING_ROOM:
			{
				// m_eObjType becomes TRAINING_ROOM only through SetCharactersMotion, and that case
				// creates m_gObjTraining when it is missing.
				Animation		ani			= m_gObjTraining.GetComponent<Animation>();
				if( ani == null )
				{
					Debug.LogError( "Training_Ground 에 animation 컴포넌트가 없다." );
					return;
				}

				// Calling Stop before Play makes the ground restart even if its previous animation
				// is still running.
				ani.Stop();
				ani.Play();

                if (m_gObjTrainingEffect == null)
                {
                    m_gObjTrainingEffect = Instantiate(Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_Particles_001, "Particle_Training")) as GameObject;
                    m_gObjTrainingEffect.transform.parent = m_gObjTraining.transform;
                    m_gObjTrainingEffect.transform.localPosition = new Vector3(0.0f, 0.0f, 0.3f);

                    Common.Util.setLayerRecursively(m_gObjTrainingEffect, LayerMask.NameToLayer("Graphic"), true);
                    Common.Util.setSortingOrder(m_gObjTrainingEffect, m_cPanel.sortingOrder);
                }
                m_gObjTrainingEffect.SetActive( true );
			}
			break;							
		case eHeroHouseObjectType.MINIMG:
			{
				// 이펙트를 활성화 시킨다.
				if( m_gObjMineEffect == null )
                {
					m_gObjMineEffect = Instantiate(Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_Particles_001, "Particle_Battle_Mine")) as GameObject;
					m_gObjMineEffect.transform.parent = this.gameObject.transform; 
					m_gObjMineEffect.transform.localPosition = new Vector3( 65.0f, -2.0f, 0.0f );

					Common.Util.setLayerRecursively(m_gObjMineEffect, LayerMask.NameToLayer("Graphic"), true);
					Common.Util.setSortingOrder(m_gObjMineEffect, m_cPanel.sortingOrder);
				}
				
                m_gObjMineEffect.SetActive(true);
			}
			break;
		}
	}


	/// <summary>
	/// Hides the effect for the current spot. The implicit bool check skips effects that were never
	/// created or were destroyed.
	/// </summary>
	public void AnimationEndEvent()
	{
		if ( m_bTrainiing == false )
		{
			return ;
		}

		switch ( m_eObjType )
		{
		case eHeroHouseObjectType.TRAINING_ROOM:
			if(m_gObjTrainingEffect)
            {
				m_gObjTrainingEffect.SetActive( false );
			}
			break;
		case eHeroHouseObjectType.MINIMG:
			if(m_gObjMineEffect)
            {
				m_gObjMineEffect.SetActive(false);
			}			
			break;
		}
	}

    /// <summary>
    /// Every held reference, including the panel and hero info, is passed to Common.Util.Del on
    /// teardown.
    /// </summary>
    void OnDestroy( )
    {
        Common.Util.Del(ref m_cPanel);
        Common.Util.Del(ref m_gObjEmotion);
        Common.Util.Del(ref m_gObjEmotionBg);
        Common.Util.Del(ref m_gObjCharacter);
        Common.Util.Del(ref m_gObjTraining);
        Common.Util.Del(ref m_gObjMineEffect);
        Common.Util.Del(ref m_gObjTrainingEffect);
        Common.Util.Del(ref m_cInvenHeroInfo);
    }
}
