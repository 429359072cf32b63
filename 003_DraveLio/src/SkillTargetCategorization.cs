/*
 * Picks the actors a skill applies to and writes them into the caller's list, replacing whatever
 * it held. SetApplyTarget clears the list, then either adds the caster alone or gathers active,
 * non-dead actors from the side chosen by the caster's m_bIsAlly and the skill's apply-target
 * kind. SetConditionActorList then narrows that pool: heal skills drop full-health actors, and the
 * list is rebuilt according to the skill's apply condition and target count. Both methods read the
 * shared InGameLoader.m_cInGameMain.
 */
using System.Collections.Generic;
using System;


/// <summary>
/// 스킬 타겟팅 납품시 죄송스러운 소스 ㅠㅠ....
/// 2차에는 타겟팅 처리를 나누기로했으나 그냥 납품 쪽입니다. 시간도 없구여
/// </summary>
public static class SkillTargetCategorization  {

	// 스킬 타겟팅 OnSkillTarget() 의 프로토타입 임
	static public void SetApplyTarget( ref ObjectActor _cActor,
											ref List<ObjectActor> _listTarget,
											ref SkillInfo _cSkillInfo)
	{
		// With no in-game main the method returns before clearing, so the caller's list keeps its
		// previous contents.
		if (InGameLoader.m_cInGameMain == null) return;

		// Cleared first so every later path leaves only this call's result; an apply-target value
		// matching no branch returns an empty list.
		_listTarget.Clear();

		if (_cSkillInfo.m_eApplyTarget == eSKILLAPPLYTARGET.SKILLAPPLYTARGET_MYSELF)
		{
			// Self-targeting bypasses SetConditionActorList, so the target count, heal and boss
			// rules do not apply here.
			_listTarget.Add(_cActor);
		}
		else if (_cSkillInfo.m_eApplyTarget == eSKILLAPPLYTARGET.SKILLAPPLYTARGET_ALLY)
		{
			List<ObjectActor> actorList;
			// The side is relative to the caster: an ally caster's allies are NowAllyList, while
			// an enemy caster's allies are NowEnemyList.
			if (_cActor.m_bIsAlly == true)
				actorList = InGameLoader.m_cInGameMain.NowAllyList;
			else
				actorList = InGameLoader.m_cInGameMain.NowEnemyList;
			
			// An empty side returns with the list empty and no condition pass, so the heal
			// fallback to the caster does not happen on this path.
			if (actorList.Count <= 0)
				return;
			
			for (int i = 0; i < actorList.Count; ++i)
			{
				// Only actors whose GameObject is active and whose state is not DEAD enter the
				// candidate pool.
				if (actorList[i].gameObject.activeSelf == true)
					if (actorList[i].getStats != eOBJECTACTORSTATS.DEAD)
						_listTarget.Add( actorList[i] );
			}
			SetConditionActorList( ref _cActor, ref _listTarget, ref _cSkillInfo );

		}
		else if (_cSkillInfo.m_eApplyTarget == eSKILLAPPLYTARGET.SKILLAPPLYTARGET_ENEMY)
		{
			List<ObjectActor> actorList;
			// Mirrors the ally branch: it picks the side opposite the caster.
			if (_cActor.m_bIsAlly == false)
				actorList = InGameLoader.m_cInGameMain.NowAllyList;
			else
				actorList = InGameLoader.m_cInGameMain.NowEnemyList;
			
			if (actorList.Count <= 0)
				return;
			
			for (int i = 0; i < actorList.Count; ++i)
			{
				if (actorList[i].gameObject.activeSelf == true)
					if (actorList[i].getStats != eOBJECTACTORSTATS.DEAD)
						_listTarget.Add( actorList[i] );
			}
			SetConditionActorList( ref _cActor, ref _listTarget, ref _cSkillInfo );

		}
	}

	/// <summary>
	/// Copies the incoming list into a temporary pool, clears the list, and refills it according to
	/// m_eApplyCondition, stopping once nApplyCount actors have been added.
	/// </summary>
	static private void SetConditionActorList( ref ObjectActor _cActor,
													ref List<ObjectActor> _listTarget,
													ref  SkillInfo _cSkillInfo )
	{
		List<ObjectActor> _tmpListTarget = new List<ObjectActor>();

		int nApplyCount;

		// Zero or a negative count means no cap. For example, 5 candidates and m_nApplyTargetCount
		// 0 give nApplyCount 5. The count is taken before heal filtering, so it may exceed the
		// pool size.
		if (_cSkillInfo.m_nApplyTargetCount <=0 )
			nApplyCount = _listTarget.Count;
		else
			nApplyCount = _cSkillInfo.m_nApplyTargetCount;

		int i;

		// 힐러 스킬 체력 100%인 적은 제외
		for (i = 0; i < _listTarget.Count; ++i)
		{
			// Heal skills drop actors whose healthPoint equals fullHealthPoint; every other damage
			// type keeps all candidates.
			if (_cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL)
			{
				if (_listTarget[i].healthPoint != _listTarget[i].fullHealthPoint)
				{
					_tmpListTarget.Add(_listTarget[i]);
				}
			}
			else
				_tmpListTarget.Add(_listTarget[i]);
		}

		// 어마운 블럭 힐러스킬 예외처리 
		if (_tmpListTarget.Count <= 0 && _cSkillInfo.m_eDamageType == eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL)
		{
			// When every candidate is at full health, the caster alone becomes the heal target,
			// even if the caster was not among the candidates.
			_tmpListTarget.Add(_cActor);
		}

		_listTarget.Clear();

		// A non-heal skill whose incoming list was empty ends here with no targets.
		if (0 >= _tmpListTarget.Count) return;

		// An apply condition not handled below leaves the list empty.
		switch (_cSkillInfo.m_eApplyCondition)
		{
			// not applytarget condition
			case eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_UNKNOWN: 
			{
				for (i=0; i < _tmpListTarget.Count; ++i)
				{
					// Takes the first nApplyCount candidates in pool order, without the boss
					// knock-back filter.
					if (nApplyCount <= _listTarget.Count) break;
					_listTarget.Add( _tmpListTarget[i] );
				}
			}
			break;

			// random apply target condition
			case eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_RANDOM :
			{
				// Candidates are taken in the order ShuffleList returns them, up to the cap.
				List<ObjectActor> _listShuffleActor = Common.Util.ShuffleList( _tmpListTarget );
				for (i=0; i < _listShuffleActor.Count; ++i)
				{
					if (nApplyCount <= _listTarget.Count) break;
					// When BossExceptToken() is true, actors with m_bIsKnockBackAble false are
					// skipped; the same rule applies in every condition below.
					if (_cSkillInfo.BossExceptToken())
					{
						if (_listShuffleActor[i].m_bIsKnockBackAble == false)
							continue;
					}
					_listTarget.Add( _listShuffleActor[i] );
				}
			}
			break;

			// low hp apply target condition
			case eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_LOW_HP:
			{
				// Adds at most one actor, the lowest CurrentHPProb. Because it starts at 1.0 and
				// compares with <=, ties go to the later actor. For example, probs 0.5, 0.3, 0.3
				// pick the third. A value above 1.0 never matches.
				float _fHpPro = 1.0f;
				ObjectActor _cTargetActor = null;
				for (i=0; i < _tmpListTarget.Count; ++i)
				{
					// _listTarget stays empty during this scan, so this check only stops it when
					// nApplyCount is 0 or less.
					if (nApplyCount <= _listTarget.Count) break;
					if (_cSkillInfo.BossExceptToken())
					{
						if (_tmpListTarget[i].m_bIsKnockBackAble == false)
							continue;
					}
					if (_tmpListTarget[i].CurrentHPProb <= _fHpPro)
					{
						_cTargetActor = _tmpListTarget[i];
						_fHpPro = _tmpListTarget[i].CurrentHPProb;
					}
				}
				if (_cTargetActor != null)
					_listTarget.Add(_cTargetActor);
			}
			break;

			// high hp apply target condition
			case eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_HIGH_HP :
			{
				// Mirrors LOW_HP: it starts at 0.0 with >=, picks one actor with the highest
				// CurrentHPProb, and ties go to the later actor.
				float _fHpPro = 0.0f;
				ObjectActor _cTargetActor = null;
				for (i=0; i < _tmpListTarget.Count; ++i)
				{

					if (nApplyCount <= _listTarget.Count) break;
					
					if (_cSkillInfo.BossExceptToken())
					{
						if (_tmpListTarget[i].m_bIsKnockBackAble == false)
							continue;
					}
					if (_tmpListTarget[i].CurrentHPProb >= _fHpPro)
					{
						_cTargetActor = _tmpListTarget[i];
						_fHpPro = _tmpListTarget[i].CurrentHPProb;
					}
				}
				if (_cTargetActor != null)
					_listTarget.Add( _cTargetActor);
			}
			break;
			

			// debuff status condition
			case eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_DEBUFF :
			{
				for (i=0; i < _tmpListTarget.Count; ++i)
				{
					if (nApplyCount <= _listTarget.Count) break;
					if (_cSkillInfo.BossExceptToken())
					{
						if (_tmpListTarget[i].m_bIsKnockBackAble == false)
							continue;
					}
							
					// Adds, in pool order, actors whose SkillMgr reports at least one debuff-type
					// entry, up to the cap.
					if (0 < _tmpListTarget[i].SkillMgr.GetBuffTypeCount(eSKILLBUFFTYPE.SKILL_BUFFTYPE_DEBUFF))
					{
						_listTarget.Add( _tmpListTarget[i]);
					}
				}
			}
			break;

			// buff status condition
			case eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_BUFF :
			{
				for (i=0; i < _tmpListTarget.Count; ++i)
				{
					if (nApplyCount <= _listTarget.Count) break;
					if (_cSkillInfo.BossExceptToken())
					{
						if (_tmpListTarget[i].m_bIsKnockBackAble == false)
							continue;
					}
					
					// Same as the debuff case, but it counts buff-type entries.
					if (0 < _tmpListTarget[i].SkillMgr.GetBuffTypeCount(eSKILLBUFFTYPE.SKILL_BUFFTYPE_BUFF))
					{
						_listTarget.Add( _tmpListTarget[i]);
					}
				}
			}
			break;

			// frontline apply target condition
			case eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_FRONTLINE:
			{
				ObjectActor _cTargetActor = null;
				// Enemy-target skills sort the pool by ascending Position.x, and others by
				// descending x. Only the temporary pool is reordered.
				if (_cSkillInfo.m_eApplyTarget == eSKILLAPPLYTARGET.SKILLAPPLYTARGET_ENEMY)
				{
					_tmpListTarget.Sort(
						delegate(ObjectActor a, ObjectActor b)
						{
							return (a.Position.x).CompareTo(b.Position.x); // 낮은 순서로 정렬 
						}
					);

				}
				else 
				{
					_tmpListTarget.Sort(
						delegate(ObjectActor a, ObjectActor b)
						{
							return (b.Position.x).CompareTo(a.Position.x); // 높은 순서대로 정렬 
						}
					);
				}

				// Tower and isIlseom skips come before the cap check, so these actors never end
				// the scan. They are just passed over.
				for (i=0; i < _tmpListTarget.Count; ++i)
				{
					// eObjectInGameHerotype.TOWER 제외 때문에 반복-conti- 문은 어색해서 이렇게 처리했습니다....
					// 가독성&속도 저하가 있어서 무지성추가 따로 뺏어여....
					if (_tmpListTarget[i].m_eHeroType == eACTOR_INGAME_TYPE.TOWER)
						continue;
					else
					{
						// Only actors whose isIlseom is exactly -1 can be chosen; this filter
						// exists only in the front-line case.
						if (_tmpListTarget[i].isIlseom != -1)
							continue;

						if (nApplyCount <= _listTarget.Count) break;

						if (_cSkillInfo.BossExceptToken())
						{
							if (_tmpListTarget[i].m_bIsKnockBackAble == false)
								continue;
						}
						_cTargetActor = _tmpListTarget[i];
						_listTarget.Add(_cTargetActor);
					}
				}
			}
			break;

			// final line apply target condition
			case eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_FINALLINE:
			{
				ObjectActor _cTargetActor = null;
				// Uses the opposite sort direction to FRONTLINE for each target kind, so it takes
				// actors from the other end of the x order.
				if (_cSkillInfo.m_eApplyTarget == eSKILLAPPLYTARGET.SKILLAPPLYTARGET_ENEMY)
				{
					_tmpListTarget.Sort(
						delegate(ObjectActor a, ObjectActor b)
						{
							return (b.Position.x).CompareTo(a.Position.x); // 높은 순서로 정렬 
						}
						);
				}
				else 
				{
					_tmpListTarget.Sort(
						delegate(ObjectActor a, ObjectActor b)
						{
							return (a.Position.x).CompareTo(b.Position.x); // 낮은 순서대로 정렬 
						}
						);
				}

				// Same selection loop as FRONTLINE, but without the isIlseom filter.
				for (i=0; i < _tmpListTarget.Count; ++i)
				{
					// eObjectInGameHerotype.TOWER 제외 때문에 반복-conti- 문은 어색해서 이렇게 처리했습니다....
					// 가독성&속도 저하가 있어서 무지성추가 따로 뺏어여....
					if (_tmpListTarget[i].m_eHeroType == eACTOR_INGAME_TYPE.TOWER)
						continue;
					else
					{

						if (nApplyCount <= _listTarget.Count) break;

						if (_cSkillInfo.BossExceptToken())
						{
							if (_tmpListTarget[i].m_bIsKnockBackAble == false)
								continue;
						}
						_cTargetActor = _tmpListTarget[i];
						_listTarget.Add( _cTargetActor );
					}
				}
			}
			break;

			// high attack apply target condition
			case eSKILLAPPLYCONDITION.SKILLAPLLYCONDITION_HIGH_POWER:
			// Eight stat conditions share one selection loop; only the sort key and its direction
			// differ.
			case eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_HIGH_MAGICPOWER:
			case eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_HIGH_DEFENSE:
			case eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_HIGH_MAGICDEFENSE:
			case eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_LOW_POWER:
			case eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_LOW_MAGICPOWER:
			case eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_LOW_DEFENSE:
			case eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_LOW_MAGICDEFENSE:
			{
				ObjectActor _cTargetActor = null;

				// HIGH_* conditions sort descending and LOW_* ascending, by final power, final
				// magic power, or the physical or magic defense stat. For example, powers 30, 50,
				// 10 under HIGH_POWER with nApplyCount 2 yield 50 then 30.
				if (_cSkillInfo.m_eApplyCondition == eSKILLAPPLYCONDITION.SKILLAPLLYCONDITION_HIGH_POWER)
				{
					_tmpListTarget.Sort(
						delegate(ObjectActor a, ObjectActor b)
						{
							return (b.getInGameFinalPower()).CompareTo(a.getInGameFinalPower()); // 높은 순서대로 정렬 
						}
					);
				}
				else if (_cSkillInfo.m_eApplyCondition == eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_HIGH_MAGICPOWER)
				{
					_tmpListTarget.Sort(
						delegate(ObjectActor a, ObjectActor b)
						{
							return (b.getInGameFinalMagicPower()).CompareTo(a.getInGameFinalMagicPower()); // 높은 순서대로 정렬 
						}
					);
				}
				else if (_cSkillInfo.m_eApplyCondition == eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_HIGH_DEFENSE)
				{
					_tmpListTarget.Sort(
						delegate(ObjectActor a, ObjectActor b)
						{
							return (b.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE)).CompareTo(a.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE)); // 높은 순서대로 정렬 
						}
					);
				}
				else if (_cSkillInfo.m_eApplyCondition == eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_HIGH_MAGICDEFENSE)
				{
					_tmpListTarget.Sort(
						delegate(ObjectActor a, ObjectActor b)
						{
							return (b.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.MAGIC_DEFENSE)).CompareTo(a.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.MAGIC_DEFENSE)); // 높은 순서대로 정렬 
						}
					);
				}
				else if (_cSkillInfo.m_eApplyCondition == eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_LOW_DEFENSE)
				{
					_tmpListTarget.Sort(
						delegate(ObjectActor a, ObjectActor b)
						{
							return (a.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE)).CompareTo(b.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.PHYSICAL_DEFENSE)); // 낮은 순서로 정렬 
						}
					);
				}
				else if (_cSkillInfo.m_eApplyCondition == eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_LOW_MAGICDEFENSE)
				{
					_tmpListTarget.Sort(
						delegate(ObjectActor a, ObjectActor b)
						{
							return (a.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.MAGIC_DEFENSE)).CompareTo(b.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.MAGIC_DEFENSE)); // 낮은 순서로 정렬 
						}
					);
				}
				else if (_cSkillInfo.m_eApplyCondition == eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_LOW_POWER)
				{
					_tmpListTarget.Sort(
						delegate(ObjectActor a, ObjectActor b)
						{
							return (a.getInGameFinalPower()).CompareTo(b.getInGameFinalPower()); // 낮은 순서로 정렬 
						}
					);
				}
				else if (_cSkillInfo.m_eApplyCondition == eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_LOW_MAGICPOWER)
				{
					_tmpListTarget.Sort(
						delegate(ObjectActor a, ObjectActor b)
						{
							return (a.getInGameFinalMagicPower()).CompareTo(b.getInGameFinalMagicPower()); // 낮은 순서로 정렬 
						}
					);
				}


				// Towers are passed over and the cap is checked after them, so the first
				// nApplyCount non-tower actors in sorted order are taken, subject to the boss
				// filter.
				for (i=0; i < _tmpListTarget.Count; ++i)
				{
					// eObjectInGameHerotype.TOWER 제외 때문에 반복-conti- 문은 어색해서 이렇게 처리했습니다....
					// 가독성&속도 저하가 있어서 무지성추가 따로 뺏어여....
					if (_tmpListTarget[i].m_eHeroType == eACTOR_INGAME_TYPE.TOWER) 
					{
						continue;
					}
					else 
					{
						if (nApplyCount <= _listTarget.Count) break;
						
						if (_cSkillInfo.BossExceptToken())
						{
							if (_tmpListTarget[i].m_bIsKnockBackAble == false)
								continue;
						}
						_cTargetActor = _tmpListTarget[i];
						_listTarget.Add( _cTargetActor );
					}
				}
			}
			break;
		}
	}


}
