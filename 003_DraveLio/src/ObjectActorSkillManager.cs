/*
 * Keeps the skill state for one actor in four lists: castable skill objects, buff/debuff/passive
 * components, normal skill processes and special passives. AddSkill sorts each incoming SkillInfo
 * into one of these lists by its kind. Update ticks the skill objects and normal processes every
 * frame while the game state allows it. The cooldown methods push timers to each skill's button.
 * The buff region queries, refreshes and terminates buff components, and AddSkillComponent uses
 * IsDuplicateBuffSkill to refresh an existing effect rather than stack a second one. Most entry
 * points return early once the owning actor is marked DEAD.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectActorSkillManager
{
	/// <summary>
	/// Castable skills. AddSkill usually sets each entry's m_nSkillIndex to the list position the
	/// entry takes when it is added.
	/// </summary>
	public List<SkillObject> m_listSkill = null;
    /// <summary>
    /// Buff, debuff and passive components. Every method in the buff region searches this list.
    /// </summary>
    public List<SkillBuffDeBuffPassive> m_listBuffTableSkill = null;
    /// <summary>
    /// Skill processes applied to this actor through AddSkillComponent; Update ticks them each
    /// frame.
    /// </summary>
    public List<SkillNormalProcess> m_listNormalSkill = null;

    /// <summary>
    /// Special passive components that were attached to the actor's GameObject by AddSkill.
    /// </summary>
    public List<SpecialPassive> m_listSpecialPassive = null;

    public static float TOTAL_GLOBAL_COOLTIME = 1f;

    /// <summary>
    /// The owning actor. Its DEAD state gates most methods, and the buff lookups go through its
    /// SkillMgr.
    /// </summary>
    ObjectActor m_cActor = null;

    /// <summary>
    /// The fields start as null, so every check here passes and all four lists begin empty.
    /// </summary>
    public ObjectActorSkillManager(ObjectActor _cActor)
    {
		if( null == m_listSkill )
		{
			m_listSkill = new List<SkillObject>();
		}

        if (null == m_listBuffTableSkill)
        {
            m_listBuffTableSkill = new List<SkillBuffDeBuffPassive>();
        }

        if (null == m_listNormalSkill )
        {
            m_listNormalSkill = new List<SkillNormalProcess>();
        }

        if (null == m_listSpecialPassive)
        {
            m_listSpecialPassive = new List<SpecialPassive>();
        }

        m_cActor = _cActor;

		
    } // public ObjectActorSkillManager(ObjectActor _cActor)
    /// <summary>
    /// Routes a skill by kind. A passive skill adds nothing here. A special passive becomes a
    /// component. Any other skill becomes a SkillObject built from _Actor, which is passed
    /// separately from m_cActor. Nothing happens if the owner is null or dead.
    /// </summary>
    public void AddSkill(ref ObjectActor _Actor, ref SkillInfo _cSkillInfo, int _nIdx = 0)
    {
        if (m_cActor != null)
        {
            if (m_cActor.getStats == eOBJECTACTORSTATS.DEAD)
                return;
        }

        if (_cSkillInfo != null)
        {
            if (m_cActor != null)
            {
                if (_cSkillInfo.isPassiveSkill())
                {
                }
                else if(_cSkillInfo.isSpecialPassive())
                {
                    // The component lives on the owner's GameObject, so Unity drives it; this
                    // manager only keeps a reference for CheckSpecialPassive.
                    SpecialPassive sp = m_cActor.gameObject.AddComponent<SpecialPassive>();

                    if (sp != null)
                    {
                        sp.SetSkillInfo(_cSkillInfo, m_cActor);
                        m_listSpecialPassive.Add(sp);
                    }
                }
                else
                {
                    SkillObject so = new SkillObject(_Actor);

                    if (m_listSkill == null)
                        m_listSkill = new List<SkillObject>();

                    bool bIsAlly = false;

                    // In world boss mode, an actor without hero info gets no skill at all; only
                    // the log line runs.
                    if (GlobalVariables.g_eGameMode == eGAMEMODE.WORLD_BOSS)
                    {
                        if (_Actor.m_cInvenHeroInfo != null)
                        {
                            if (_Actor.m_bIsAlly) //전담마크 아군
                            {
                                if (_cSkillInfo != null)
                                {
                                    so.WorldBossSetSkillObjectInfo(_Actor, _cSkillInfo);
                                    // The index equals the position before Add: the third skill
                                    // added gets 2. getNextSkillIndex returns these values.
                                    so.m_nSkillIndex = m_listSkill.Count;
                                    m_listSkill.Add(so);
                                }
                            }
                            else //보스
                            {
                                if (_cSkillInfo != null)
                                {
                                    so.SetSkillObjectInfo(_Actor, _cSkillInfo, false, false);
                                    so.m_nSkillIndex = m_listSkill.Count;
                                    m_listSkill.Add(so);
                                }
                            }
                        }
                        else
                            Debug.Log("AddSkill : _Actor.m_cInvenHeroInfo is null");
                    }
                    else
                    {
                        if (_Actor.m_cInvenHeroInfo != null)
                        {
                            // Outside world boss mode, the actor's ally flag is passed through,
                            // together with the caller's _nIdx.
                            bIsAlly = _Actor.m_bIsAlly;
                            if (_cSkillInfo != null)
                            {
                                so.SetSkillObjectInfo(_Actor, _cSkillInfo, bIsAlly, false, _nIdx);
                                so.m_nSkillIndex = m_listSkill.Count;
                                m_listSkill.Add(so);
                            }
                        }
                        else
                        {
                            // Without hero info, bIsAlly stays false, the last flag is true, and
                            // m_nSkillIndex is left at whatever SkillObject gives it.
                            so.SetSkillObjectInfo(_Actor, _cSkillInfo, bIsAlly, true);
                            m_listSkill.Add(so);
                        }
                    }
                  }

                // The sound is loaded for every non-null skill on a living owner, passive skills
                // included.
                if(_cSkillInfo != null)
                    sAudioManager.getInstance().LoadSkillSoundWithKey(_cSkillInfo.m_strSkillSoundKey);

           }
       }
    } // public void AddSkill(ref ObjectActor _Actor, ref SkillInfo _cSkillInfo, int _nIdx = 0)

    /// <summary>
    /// Picks one skill to act first. When auto-play is off, equipment skills are left alone. Every
    /// other skill is disabled and becomes a candidate. Only the chosen candidate is then changed
    /// again: an equipment skill (possible only with auto-play on) is re-enabled and becomes the
    /// actor's global skill index, and any other skill gets the first-cooldown flag.
    /// </summary>
    public void SetRandomFirstCool()
    {
		if( null == m_listSkill )
		{
			return;
		}
		if( m_listSkill.Count <= 0 )
		{
			return;
		}
		
		int nCountSkill = m_listSkill.Count;
        List<SkillObject> autoStartList = new List<SkillObject>();
        for(int i = 0; i < nCountSkill; i++)
        {
            if (GlobalVariables.g_bAutoSkillPlay == false)
            {
                if (m_listSkill[i].m_bIsEquipmentSkill == true)
                    continue;
            }
            m_listSkill[i].SkillEnable = false;

            autoStartList.Add(m_listSkill[i]);
        }

        nCountSkill = autoStartList.Count;

        if (nCountSkill <= 0)
            return;

        // The int overload excludes the maximum. With two candidates the result is 0 or 1.
        int nRandom = UnityEngine.Random.Range(0, nCountSkill);
		if( true == autoStartList[nRandom].m_bIsEquipmentSkill )
		{
            autoStartList[nRandom].SkillEnable = true;
			m_cActor.m_nGlobalSkillIndex = autoStartList[nRandom].m_nSkillIndex;
        }
        else
        {
            autoStartList[nRandom].m_bFirstCoolTime = true;
        }
    }

    /// <summary>
    /// The guards are ordered so that nothing ticks during a wave move, a pause, the win pose,
    /// owner death, a missing in-game main object or a state in which skills are not allowed.
    /// </summary>
    public void Update()
    {
        if (GlobalVariables.g_bIsMovingWave == true)
            return;

        if (GlobalVariables.g_bIsPause == true)
            return;

        if (GlobalVariables.g_eInGameState == eINGAMESTATS.WIN_POSE_SET_POSITION)
            return;

        if (GlobalVariables.g_eGameMode == eGAMEMODE.BATTLE_STORY)
        {
        }

        if (m_cActor != null)
        {
            if (m_cActor.getStats == eOBJECTACTORSTATS.DEAD)
                return;
        }

        if (InGameLoader.m_cInGameMain == null)
            return;

        if (InGameLoader.m_cInGameMain.IsAbleSkillState() == false)
            return;

		if( null != m_listSkill )
		{
			// Count is read on every pass, so a skill added during SkillUpdate is ticked in the
			// same frame.
			for (int i = 0; i < m_listSkill.Count; ++i)
			{
				if( null != m_listSkill[i] )
				{
					if( m_cActor != null )
						m_listSkill[i].SkillUpdate();
				}
			}
		}

        if( null != m_listNormalSkill )
        {
            for (int i = 0; i < m_listNormalSkill.Count; ++i)
                m_listNormalSkill[i].Update();
            
        }
    } // public void Update()

    /// <summary>
    /// Gives the cast skill its own cooldown and every other button the global cooldown. Example:
    /// casting UID 5 at level 2 puts the entry UID 5 level 2 on m_fCoolTime with flags (true,
    /// false). Entries UID 5 level 1 and UID 7 get m_fGlobalCoolTime with flags (false, true).
    /// Skills without a button are skipped.
    /// </summary>
    public void startCoolTimeAll(ref SkillInfo m_cSkillInfo)
	{
		if( null == m_listSkill )
		{
			return;
		}
		
        for(int i = 0; i < m_listSkill.Count; i++)
        {
			if( null != m_listSkill[i] )
			{
				if( m_cActor != null )
				{
					if( m_listSkill[i].SkillBtn != null )
					{
						if(m_listSkill[i].m_cSkillInfo.m_nUID == m_cSkillInfo.m_nUID)
						{
							if( m_listSkill[i].m_cSkillInfo.m_shLevel == m_cSkillInfo.m_shLevel )
							{
								m_listSkill[i].SkillBtn.startCoolDownTime(m_cSkillInfo.m_fCoolTime, true, false);
							}
							else
							{
								m_listSkill[i].SkillBtn.startCoolDownTime(m_cSkillInfo.m_fGlobalCoolTime, false, true);
							}
	                    }
	                    else
	                    {
	                        m_listSkill[i].SkillBtn.startCoolDownTime(m_cSkillInfo.m_fGlobalCoolTime, false, true);
	                    }
	                }
	            }
	        }
		}
    } // public void startCoolTimeAll()

    /// <summary>
    /// Applies the same global cooldown to every skill that has a button, with the flags used for
    /// non-cast skills in startCoolTimeAll.
    /// </summary>
    public void startGlobalCoolTime(float _fGlobalCoolTime)
    {
        if (null == m_listSkill)
        {
            return;
        }

        for (int i = 0; i < m_listSkill.Count; i++)
        {
            if (null != m_listSkill[i])
            {
                if (m_cActor != null)
                {
                    if (m_listSkill[i].SkillBtn != null)
                    {
                        m_listSkill[i].SkillBtn.startCoolDownTime(_fGlobalCoolTime, false, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Employed actors are never changed here. Entries of type special passive are skipped.
    /// </summary>
    public void SetAutoSkill(bool _bState, bool _bButtonEvent)
    {
		if( null == m_listSkill )
		{
			return;
		}
		
		if( true == m_cActor.m_bIsEmployed )
		return;
		
		for(int i = 0; i < m_listSkill.Count; i++)
        {
            if (m_listSkill[i].m_cSkillInfo.m_eType == eSKILLTYPE.SKILLTYPE_SPECIAL_PASSIVE)
                continue;

            if (m_listSkill[i].m_bIsEquipmentSkill == true)
            {
                // For equipment skills, auto-start and the first-cooldown flag follow the
                // requested state together.
                m_listSkill[i].IsAutoStart = _bState; //옵션이나 장비에 붙어있는 자동발동 정책
                m_listSkill[i].m_bFirstCoolTime = _bState;
            }
            
            // Turning auto off through a button event re-enables every remaining skill and clears
            // both first-cooldown values. This undoes the disabling that SetRandomFirstCool did.
            if((false == _bState) && (true == _bButtonEvent)) 
            {
                m_listSkill[i].SkillEnable = true;
                m_listSkill[i].m_bFirstCoolTime = false;
                m_listSkill[i].m_fFirstRandomCooltime = 0.0f;
            }
        }
    } // public void SetAutoSkill(bool _bState, bool _bButtonEvent)

    #region Buff, DeBuff Process
    /// <summary>
    /// Counts the entries whose buff info has the given type. Entries without skill info or buff
    /// info are not counted; an empty list gives 0.
    /// </summary>
    public int GetBuffTypeCount(eSKILLBUFFTYPE _eBuffType)
    {
        int nCount = 0;

        for (int i = 0; i < m_listBuffTableSkill.Count; ++i)
        {
            if (m_listBuffTableSkill[i].m_cSkillInfo == null) continue;
            if (m_listBuffTableSkill[i].m_cSkillInfo.m_cBuffInfo == null) continue;

            if (m_listBuffTableSkill[i].m_cSkillInfo.m_cBuffInfo.m_eBuffType == _eBuffType)
                ++nCount;
        }

        return nCount;
    }

    /// <summary>
    /// Returns the first value other than -1 in list order. -1 means no entry reported the option,
    /// which includes an empty list.
    /// </summary>
    public int GetBuffValue(ITEMTYPE.eOPTION _eOption)
    {
        int nValue = -1;

        for (int i = 0; i < m_listBuffTableSkill.Count; ++i)
        {
            if (m_listBuffTableSkill[i].m_cSkillInfo == null) continue;

            if (m_listBuffTableSkill[i].m_cSkillInfo.m_cBuffInfo == null) continue;

            nValue = m_listBuffTableSkill[i].m_cSkillInfo.m_cBuffInfo.getBuffValueFromOption(_eOption);
            
            if (nValue != -1)
                return nValue;
        }

        return nValue;
    }

    /// <summary>
    /// Find returns only the first entry with the key, so only that entry is terminated; a second
    /// entry with the same key stays.
    /// </summary>
    public void BuffRemove(int _nUniqueKey)
    {
        SkillBuffDeBuffPassive cFindDeBuffTable = m_cActor.SkillMgr.m_listBuffTableSkill.Find(delegate(SkillBuffDeBuffPassive _find)
        {
            return _find.m_cSkillInfo.m_nUniqueKey.Equals(_nUniqueKey);
        });

        if (cFindDeBuffTable != null)
            cFindDeBuffTable.Terminate();
    }

    /// <summary>
    /// Returns the first entry with the key, or null when none has it.
    /// </summary>
    public SkillBuffDeBuffPassive GetBuffDebuff(int _nUniqueKey)
    {
        SkillBuffDeBuffPassive cFindDeBuffTable = m_cActor.SkillMgr.m_listBuffTableSkill.Find(delegate(SkillBuffDeBuffPassive _find)
        {
            return _find.m_cSkillInfo.m_nUniqueKey.Equals(_nUniqueKey);
        });

        if (cFindDeBuffTable != null)
            return cFindDeBuffTable;

        return null;
    }

    /// <summary>
    /// Matches the component's own m_eToken. IsCondition checks the token in the buff info instead.
    /// </summary>
    public SkillBuffDeBuffPassive GetBuffDebuff(eCONDITION_TOKEN _eToken)
    {
        SkillBuffDeBuffPassive cFindDeBuffTable = m_cActor.SkillMgr.m_listBuffTableSkill.Find(delegate(SkillBuffDeBuffPassive _find)
        {
            return _find.m_eToken.Equals(_eToken);
        });

        if (cFindDeBuffTable != null)
            return cFindDeBuffTable;

        return null;
    }

    /// <summary>
    /// True as soon as any entry's buff info carries the token. Null entries and entries without
    /// info are skipped.
    /// </summary>
    public bool IsCondition(eCONDITION_TOKEN _type)
    {
        for (int i = 0; i < m_listBuffTableSkill.Count; i++ )
        {
            if (m_listBuffTableSkill[i] == null) continue;
            if (m_listBuffTableSkill[i].m_cSkillInfo == null) continue;
            if (m_listBuffTableSkill[i].m_cSkillInfo.m_cBuffInfo == null) continue;
            if (m_listBuffTableSkill[i].m_cSkillInfo.m_cBuffInfo.m_eToken.Equals(_type))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Runs only while the owner is not marked DEAD, and calls SpoilEarn on each weapon, armor or
    /// jewel spoil entry.
    /// </summary>
    public void DebuffDeadProcess()
    {
        if (m_cActor != null)
        {
            if (m_cActor.getStats == eOBJECTACTORSTATS.DEAD)
                return;
        }

        for( int i = 0 ; i < m_listBuffTableSkill.Count ; i++ )
        {
            if (m_listBuffTableSkill[i].m_cSkillInfo == null) continue;

            if (m_listBuffTableSkill[i].m_cSkillInfo.m_cBuffInfo == null) continue;
            
            // Token() is read from the component, not from the buff info.
            switch (m_listBuffTableSkill[i].Token())
            {
                case eCONDITION_TOKEN.WEAPON_SPOIL:
                case eCONDITION_TOKEN.ARMOR_SPOIL:
                case eCONDITION_TOKEN.JEWEL_SPOIL:
                    m_listBuffTableSkill[i].SpoilEarn();
                    break;
            }
        }
    }

    /// <summary>
    /// Terminates the entries that report a buff type. Nothing happens if the owner is already
    /// dead.
    /// </summary>
    public void BuffClear()
    {
        if (m_cActor != null)
        {
            if (m_cActor.getStats == eOBJECTACTORSTATS.DEAD)
                return;
        }

        for (int i = 0; i < m_listBuffTableSkill.Count; i++)
        {
            if (m_listBuffTableSkill[i].m_cSkillInfo == null) continue;

            if (m_listBuffTableSkill[i].m_cSkillInfo.m_cBuffInfo == null) continue;

            if(m_listBuffTableSkill[i].IsBuffType())
            {
                m_listBuffTableSkill[i].Terminate();
            }
        }
    }

    /// <summary>
    /// Unlike BuffClear, this has no owner-death check, so debuffs are cleared even on a dead
    /// actor.
    /// </summary>
    public void DeBuffClear()
    {
        for (int i = 0; i < m_listBuffTableSkill.Count; i++)
        {
            if (m_listBuffTableSkill[i].m_cSkillInfo == null) continue;

            if (m_listBuffTableSkill[i].m_cSkillInfo.m_cBuffInfo == null) continue;
           
            if(m_listBuffTableSkill[i].IsDeBuffType())
            {
                m_listBuffTableSkill[i].Terminate();
            }
        }
    }
    #endregion // DeBuffProcess

    /// <summary>
    /// Returns -1 when nothing matches, the list is empty or the owner is dead. Returns 0 when an
    /// entry has the same buff UID, and 1 when an entry has the same token and
    /// IsCheckUpdateConditionToken accepts it. Both matches refresh that entry, and the first match
    /// in list order decides.
    /// </summary>
    public int IsDuplicateBuffSkill(ref SkillInfo _cSkillInfo)
    {
        if (m_listBuffTableSkill == null)
            return -1;

        if (m_listBuffTableSkill.Count <= 0)
            return -1;

        if (m_cActor != null)
        {
            if (m_cActor.getStats == eOBJECTACTORSTATS.DEAD)
                return -1;
        }

        for(int i = 0; i < m_listBuffTableSkill.Count; i++)
        {
            if (m_listBuffTableSkill[i].m_cSkillInfo == null) continue;

            if (m_listBuffTableSkill[i].m_cSkillInfo.m_cBuffInfo == null) continue;
            
            if (m_listBuffTableSkill[i].m_cSkillInfo.m_cBuffInfo.m_nUID == _cSkillInfo.m_nBuffUID)
            {
                m_listBuffTableSkill[i].RefreshState(true);
                return 0;
            }

            // The token check reads the incoming skill's m_cBuffInfo, so an incoming buff skill is
            // expected to carry buff info.
            if (m_listBuffTableSkill[i].m_cSkillInfo.m_cBuffInfo.m_eToken.Equals(_cSkillInfo.m_cBuffInfo.m_eToken))
            {
                if (m_listBuffTableSkill[i].IsCheckUpdateConditionToken(ref _cSkillInfo))
                {
                    m_listBuffTableSkill[i].RefreshState(true);
                    return 1;
                }
            }
        } // end for문

        return -1;
    }

    /// <summary>
    /// Applies an incoming skill to this actor. Nothing happens if the owner is dead or the
    /// attacker has no health left.
    /// </summary>
    public void AddSkillComponent(ref ObjectActor _AtkActor, ref SkillInfo _cSkillInfo, bool _bIsBuffDebuffPassive)
    {
        if (m_cActor != null)
        {
            if (m_cActor.getStats == eOBJECTACTORSTATS.DEAD)
                return;
        }

        if (_AtkActor.healthPoint <= 0) return;

        if (_bIsBuffDebuffPassive == true)
        {
            int nResult = IsDuplicateBuffSkill(ref _cSkillInfo);

            // A result of 0 means the existing entry was already refreshed. A result of 1 still
            // adds a new component, flagged m_bIsNoneCondition. A result of -1 adds one with the
            // flag false.
            if (nResult == 0)//Data가 존재하면 리필만하고 패스
                return;

            // This method adds the component to the GameObject but does not put it in
            // m_listBuffTableSkill.
            SkillBuffDeBuffPassive cBuffDebuffPassive = m_cActor.gameObject.AddComponent<SkillBuffDeBuffPassive>();

            if (cBuffDebuffPassive != null)
            {
                cBuffDebuffPassive.m_bIsNoneCondition = (nResult == 1) ? true : false;
                cBuffDebuffPassive.SetSkillBuffDeBuff(ref _AtkActor, ref _cSkillInfo);
            }
        }
        else
        {
            // The process is bound to the owner and joins the owner's normal list, which Update
            // ticks.
            SkillNormalProcess cSkillNormal = new SkillNormalProcess(m_cActor);

            cSkillNormal.SetSkillNormalInfo(ref _AtkActor, ref _cSkillInfo);
     
            m_cActor.SkillMgr.m_listNormalSkill.Add(cSkillNormal);
        }
    }

    /// <summary>
    /// First terminates each normal process whose skill actor is dead or whose DestroyWaveSkill
    /// returns true. Buff entries are processed only when the list is non-empty and the owner is
    /// alive.
    /// </summary>
    public void DestroyWaveTiming()
    {
        if (m_listNormalSkill != null)
        {
            for (int i = 0; i < m_listNormalSkill.Count; i++)
            {
                if (m_listNormalSkill[i] == null) continue;
                if (m_listNormalSkill[i].m_cSkillActor == null)
                    continue;

                if (m_listNormalSkill[i].m_cSkillActor.getStats == eOBJECTACTORSTATS.DEAD || m_listNormalSkill[i].DestroyWaveSkill())
                    m_listNormalSkill[i].Terminate();
            }
        }

        if (m_listBuffTableSkill == null)
            return;

        if (m_listBuffTableSkill.Count <= 0)
            return;

        if (m_cActor != null)
        {
            if (m_cActor.getStats == eOBJECTACTORSTATS.DEAD)
                return;
        }

        for (int i = 0; i < m_listBuffTableSkill.Count; ++i)
        {
            if (m_listBuffTableSkill[i] == null) continue;
            if (m_listBuffTableSkill[i].m_cSkillInfo == null) continue;

            // An entry whose animation speed works out above 1 is ended: its slash-run effect is
            // destroyed, it is terminated and the owner's animation speed is refreshed. The return
            // means any entries after it are not examined in this call.
            float fAniSpeed = SkillAnimationCategorization.SetSkillAnimationSpeed(ref m_listBuffTableSkill[i].m_cSkillInfo);
            
            if (fAniSpeed > 1f)
            {
                m_listBuffTableSkill[i].DestroySlashRunEffect();
                m_listBuffTableSkill[i].Terminate();
                m_cActor.RefreshAnimationSpd();
                return;
            }

            // Fixed-position and modification effects are terminated; all other tokens are kept.
            switch (m_listBuffTableSkill[i].Token())
            {
                case eCONDITION_TOKEN.FIXED_POSITION:
                case eCONDITION_TOKEN.MODIFICATION:
                    m_listBuffTableSkill[i].Terminate();
                    break;
            }
        }
    }

    /// <summary>
    /// Passes the same arguments to each special passive and stops at the first one that accepts
    /// them, so later ones are not asked.
    /// </summary>
    public bool CheckSpecialPassive(params object[] _arglist)
    {
        if (null == m_listSpecialPassive)
            return false;

        if (m_listSpecialPassive.Count <= 0)
            return false;

        for (int i = 0; i < m_listSpecialPassive.Count; ++i)
        {
            if (m_listSpecialPassive[i].CheckSpecialPassive(_arglist))
                return true;
        }

        return false;
    }

    /// <summary>
    /// True only for buff info with the DOT or NONE token. A missing skill or missing buff info
    /// gives false. No manager state is read.
    /// </summary>
    public bool IsTowerAbleBuffDebuff(ref SkillInfo _cSkillInfo)
    {
        if (_cSkillInfo == null)
            return false;

        if (_cSkillInfo.m_cBuffInfo == null)
            return false;

        if (_cSkillInfo.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.DOT || _cSkillInfo.m_cBuffInfo.m_eToken == eCONDITION_TOKEN.NONE)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// For allies, returns the m_nSkillIndex of a random eligible skill, preferring inactive ones.
    /// With auto-play off, equipment skills are not eligible.
    /// </summary>
    public int getNextSkillIndex()
    {
        int nSkillIndex = 0;

        if (m_cActor.m_bIsAlly == true)
        {
            List<int> notActiveSkillList = new List<int>();

            for (int i = 0; i < m_listSkill.Count; i++)
            {
                if (GlobalVariables.g_bAutoSkillPlay == false)
                {
                    if (m_listSkill[i].m_bIsEquipmentSkill == true)
                        continue;
                }

                if (m_listSkill[i].IsActive == true)
                    continue;

                notActiveSkillList.Add(i);

            }

            if (notActiveSkillList.Count > 0)
            {
                int nRandom = UnityEngine.Random.Range(0, notActiveSkillList.Count);

                nSkillIndex = m_listSkill[notActiveSkillList[nRandom]].m_nSkillIndex;
                return nSkillIndex;
            }

            // Every eligible skill is active, so the choice falls back to any eligible skill; with
            // none eligible the result is 0.
            notActiveSkillList.Clear();

            for (int i = 0; i < m_listSkill.Count; i++)
            {
                if (GlobalVariables.g_bAutoSkillPlay == false)
                {
                    if (m_listSkill[i].m_bIsEquipmentSkill == true)
                        continue;
                }
                notActiveSkillList.Add(i);
            }

            if (notActiveSkillList.Count <= 0)
                return 0;

            int idx = UnityEngine.Random.Range(0, notActiveSkillList.Count);

            nSkillIndex = m_listSkill[notActiveSkillList[idx]].m_nSkillIndex;
            return nSkillIndex;
        }
        else
        {
            // For non-allies this is a random list position, not an m_nSkillIndex. An empty list
            // gives Range(0, 0), which returns 0.
            nSkillIndex = UnityEngine.Random.Range(0, m_listSkill.Count);
        }
        return nSkillIndex;
    }
}
