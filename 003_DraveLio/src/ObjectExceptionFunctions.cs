/*
 * Per-actor helper that pairs queued active skills with their targets and runs multi-clip
 * "progress" animations. ActiveSkillMotion pushes skill and target list into two queues together,
 * and an animation-end call later pops one pair to create effects and skill components.
 * SpecialSkillMotionEnd also applies stored special-motion damage. HeroSkillActiveAnimationEffect
 * records up to two progress clips under a skill key and spawns a skill circle effect for allied
 * heroes. SetProgressAnimation plays those clips one by one, and ResetProgressAnimation clears the
 * flags only after they are used up.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Constants;
using Common;

/**
인게임 중 예외처리 되는 사항들(경우에 따라 분류)
*/
public class ObjectExceptionFunctions
{
	/// <summary>
	/// Buff tokens that DestroyEtcs ends on the parent actor.
	/// </summary>
	private static eCONDITION_TOKEN[] WAVE_TERMINATE_TOKEN = {
														  eCONDITION_TOKEN.RISING
														, eCONDITION_TOKEN.DEFENCE_SUMMON
														, eCONDITION_TOKEN.ATTACK_SUMMON
														, eCONDITION_TOKEN.WALL
														, eCONDITION_TOKEN.STUN
														, eCONDITION_TOKEN.FIXED_POSITION
													   , eCONDITION_TOKEN.HEAD_BUTT
													   };

	/// <summary>
	/// Damage stored for the end of a special-skill motion. It is applied once in
	/// SpecialSkillMotionEnd and then set to zero.
	/// </summary>
	public float m_fSpecialSkillMotionDmg;
	public float m_fSpecialSkillMotionAttrDmg;

	/// <summary>
	/// These two queues stay in step because ActiveSkillMotion fills both together, so each dequeue
	/// pairs a skill with its own target list.
	/// </summary>
	private Queue<SkillInfo> m_queSkill;
	private Queue<List<ObjectActor>> m_queListTarget;

	// 액티브 스킬 관련
	private Dictionary<string, List<string>> m_dicProgressAni = null;
	public string m_strProgressAniKey;

	// 전탄 무이동
	public bool m_bKnockBackToEnd = false;

	ObjectActor m_cParentActor;
	
	public ObjectExceptionFunctions(ObjectActor _cParent)
	{
	    m_cParentActor = _cParent;
	    m_fSpecialSkillMotionDmg = 0.0f;
	    m_fSpecialSkillMotionAttrDmg = 0.0f;

	    m_bKnockBackToEnd = false;
	    if (m_queSkill == null)
	    {
	        m_queSkill = new Queue<SkillInfo>();
	    }
	    if (m_queListTarget == null)
	    {
	        m_queListTarget = new Queue<List<ObjectActor>>();
	    }
	    if (m_dicProgressAni == null)
	    {
	        m_dicProgressAni = new Dictionary<string, List<string>>();
	    }
	}

	// Special Skill
	public void SpecialSkillMotionEnd()
	{
		// 이번 턴에 변경이 일어났을 경우
		if (m_cParentActor.isChange == true)
		{
			// Buff changes made this turn are applied at the end of the motion.
			SkillBuffDeBuffPassive cModefiecation = m_cParentActor.SkillMgr.GetBuffDebuff(eCONDITION_TOKEN.MODIFICATION);
			if (cModefiecation != null)
			{
				cModefiecation.LateChange();
			}
		}

		// 이번 턴에 데미지 변경이 일어났을 경우
		if (m_cParentActor.isDamageChange == true)
		{
			SkillBuffDeBuffPassive cDmgChange = m_cParentActor.SkillMgr.GetBuffDebuff(eCONDITION_TOKEN.DAMAGE_CHANGE);
			if (cDmgChange != null)
			{
				cDmgChange.LateChange();
			}
		}

		if (m_queSkill == null || m_cParentActor == null)
			return;

		// With nothing queued, only the stored damage is applied to the parent itself, with no
		// skill info.
		if (m_queSkill.Count <= 0)
		{
			if (m_fSpecialSkillMotionDmg > 0)
			{
				m_cParentActor.updateDamage(m_fSpecialSkillMotionDmg, m_fSpecialSkillMotionAttrDmg, null, null, false, null, true, true, true, true);
				m_fSpecialSkillMotionDmg = 0;
				m_fSpecialSkillMotionAttrDmg = 1.0f;
			}

			return;
		}

		SkillInfo cSkillInfo = m_queSkill.Dequeue();
		List<ObjectActor> listTarget = m_queListTarget.Dequeue();

		if (cSkillInfo == null)
			return;

		// With stored damage, it goes to the skill's caster with the parent as source when
		// Settings.INVERSE_DMG_OBJ is set, else to the parent. No skill effects are created in
		// that case.
		if (m_fSpecialSkillMotionDmg > 0)
		{
			if (Settings.INVERSE_DMG_OBJ == true)
				cSkillInfo.m_cActor.updateDamage(m_fSpecialSkillMotionDmg, m_fSpecialSkillMotionAttrDmg, m_cParentActor, null, false, cSkillInfo, true, true, true, true);
			else
				m_cParentActor.updateDamage(m_fSpecialSkillMotionDmg, m_fSpecialSkillMotionAttrDmg, null, null, false, cSkillInfo, true, true, true, true);
			m_fSpecialSkillMotionDmg = 0;
			m_fSpecialSkillMotionAttrDmg = 1.0f;
		}
		else if (listTarget != null)
		{
			// HEAL 류의 스킬이 아니면
			if (cSkillInfo.m_eDamageType != eSKILLDAMAGETYPE.SKILLDAMAGETYPE_HEAL &&
				cSkillInfo.m_cBuffInfo != null && cSkillInfo.m_cBuffInfo.m_eToken != eCONDITION_TOKEN.DOT_HEAL && cSkillInfo.m_cBuffInfo.m_eToken != eCONDITION_TOKEN.DOT_HEAL_PER && cSkillInfo.m_cBuffInfo.m_eToken != eCONDITION_TOKEN.HEALTHPOINT_ADD)
			{
				// For skills that do not heal, ally-flagged actors are removed from the dequeued
				// list itself, which is the same list object that was enqueued.
				List<ObjectActor> listRemoveTarget = new List<ObjectActor>();
				// 해당 스킬에서 타겟으로 하는 객체중 아군이 있다면 제외
				for (int i = 0; i < listTarget.Count; ++i)
				{
					if (listTarget[i].m_bIsAlly == true)
						listRemoveTarget.Add(listTarget[i]);
				}
				for (int i = 0; i < listRemoveTarget.Count; ++i)
					listTarget.Remove(listRemoveTarget[i]);
			}

			m_cParentActor.createActiveEff(ref cSkillInfo, ref listTarget);
			InGameLoader.m_cInGameMain.AddSkillComponentAll(ref m_cParentActor, ref cSkillInfo, ref listTarget, true);
		}
	}

	/// <summary>
	/// Only the values are stored; the ref parameters are not written back.
	/// </summary>
	public void ActiveSkillMotion(ref SkillInfo _cSkillInfo, ref List<ObjectActor> _listTarget)
	{
		m_queSkill.Enqueue(_cSkillInfo);
		m_queListTarget.Enqueue(_listTarget);
	}

	// 스킬 이팩트 처리와 타겟에 대한 처리 부분
	public void ActiveSkillMotionEnd()
	{
		// While the special direction timing flag is set, the queues are left intact for a later
		// call.
		if (GlobalVariables.g_bSpecialDirectionTiming == true)
			return;

		if (m_queSkill.Count <= 0)
			return;
		if (m_queListTarget.Count <= 0)
			return;

		SkillInfo cSkillInfo = m_queSkill.Dequeue();
		List<ObjectActor> listTarget = m_queListTarget.Dequeue();

		if (cSkillInfo == null)
			return;

		// Skills flagged for cast-timing invoke are dequeued here without creating effects or
		// components.
		if (cSkillInfo.m_bIsCastTimingInvoke == false)
		{
			m_cParentActor.createActiveEff(ref cSkillInfo, ref listTarget);
			InGameLoader.m_cInGameMain.AddSkillComponentAll(ref m_cParentActor, ref cSkillInfo, ref listTarget, true);
		}
	}

	// 액티브 스킬 사용 시 애니메이션과 이펙트 처리에 관해 기록(힐러던전)
	public void HeroSkillActiveAnimationEffect(string _strSkillAni, string _strProgressAni)
	{
		if (_strProgressAni != null)
		{
			m_dicProgressAni.Clear();
			List<string> listAni = new List<string>();

			if (m_cParentActor.gameObject.animation[_strProgressAni] != null)
			{
				listAni.Add(_strProgressAni);
			}

			// The progress clip name with its last character replaced by "2", e.g. "Progress_1"
			// becomes "Progress_2". It is kept only if such a clip exists.
			_strProgressAni = string.Format("{0}2", _strProgressAni.Substring(0, _strProgressAni.Length - 1));

			if (m_cParentActor.gameObject.animation[_strProgressAni] != null)
			{
				listAni.Add(_strProgressAni);
			}

			// Recorded only if at least one clip exists; this also sets m_bKnockBackToEnd.
			if (listAni.Count > 0)
			{
				m_dicProgressAni.Add(_strSkillAni, listAni);
				m_strProgressAniKey = _strSkillAni;
				m_bKnockBackToEnd = true;
			}
		}
		// The circle effect is only for allied heroes; the clip recording above still applies to
		// everyone.
		if (m_cParentActor.m_eHeroType != eACTOR_INGAME_TYPE.HERO)
		{
			return;
		}

		if (m_cParentActor.m_bIsAlly == false)
		{
			return;
		}

		string strEffectName = null;

		if (_strSkillAni.Contains(StringsManager.GetAnimationString(eANIMATIONCLIP.Skill_Attack_001)))
		{
			strEffectName = MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, "SkillCircleMag");
		}

		else if (_strSkillAni.Contains(StringsManager.GetAnimationString(eANIMATIONCLIP.Skill_Attack_002)))
		{
			strEffectName = MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, "SkillCirclePhy");
		}

		if (strEffectName == null)
		{
			return;
		}
		if (0 >= strEffectName.Length)
		{
			return;
		}

		GameObject effect = Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_cParentActor.effectBody, "Prefabs/Particles/" + strEffectName, "FX");
	}

	// 진행(대쉬, 도발 등) 애니메이션 처리 부분
	public bool SetProgressAnimation()
	{
		// No recorded clips: special moving is reset and false is returned.
		if (m_dicProgressAni.Count <= 0)
		{
			m_cParentActor.m_cSpecialMovingController.SetMovingType(ENUM_MOVING_TYPE.NONE);
			return false;
		}

		if (m_dicProgressAni.ContainsKey(m_strProgressAniKey))
		{
			// With two clips left, the first plays once under STAY. After removal one remains, so
			// the next call takes the else branch.
			if (m_dicProgressAni[m_strProgressAniKey].Count > 1)
			{
				m_cParentActor.m_cSpecialMovingController.SetMovingType(ENUM_MOVING_TYPE.STAY);
				m_cParentActor.CurrAnimeClip = eANIMATIONCLIP.ProgressAni_1;
				m_cParentActor.gameObject.animation[m_dicProgressAni[m_strProgressAniKey][0]].clip.wrapMode = WrapMode.Once;
				bool bIsPlay = m_cParentActor.gameObject.animation.Play(m_dicProgressAni[m_strProgressAniKey][0]);
				m_dicProgressAni[m_strProgressAniKey].RemoveAt(0);

				return true;
			}
			else
			{
				// The last clip loops, the record and key are cleared, and any HEAD_BUTT buff is
				// started with its sound.
				m_cParentActor.m_cSpecialMovingController.SetMovingType(ENUM_MOVING_TYPE.NONE);
				m_cParentActor.CurrAnimeClip = eANIMATIONCLIP.ProgressAni_2;
				m_cParentActor.gameObject.animation[m_dicProgressAni[m_strProgressAniKey][0]].clip.wrapMode = WrapMode.Loop;
				bool bIsPlay = m_cParentActor.gameObject.animation.Play(m_dicProgressAni[m_strProgressAniKey][0]);
				m_dicProgressAni[m_strProgressAniKey].RemoveAt(0);

				m_dicProgressAni.Clear();
				m_strProgressAniKey = null;

				SkillBuffDeBuffPassive cHit = m_cParentActor.SkillMgr.GetBuffDebuff(eCONDITION_TOKEN.HEAD_BUTT);
				if (cHit != null)
				{
					sAudioManager.getInstance().BattleSoundPlay("CharSkill_8");
					cHit.m_bStart = true;
					cHit.SetConditionToken(true, false);
				}

				return true;
			}
		}
		return false;
	}

	// 전탄 무이동 추가(도발) 처리 부분
	public void DestroyEtcs()
	{
		// Each listed buff found is terminated, and the move clip is played once per terminated
		// buff.
		for (int i = 0; i < WAVE_TERMINATE_TOKEN.Length; ++i)
		{
			SkillBuffDeBuffPassive cTemp = m_cParentActor.SkillMgr.GetBuffDebuff(WAVE_TERMINATE_TOKEN[i]);
			if (cTemp != null)
			{
				cTemp.Terminate();
				bool bIsPlayAnime = m_cParentActor.playAnimation(eANIMATIONCLIP.Move, 1.0f, false, true);
			}
		}
	}

	// 전탄 무이동 추가(도발) 마무리 애니메이션 처리 부분
	public void ResetProgressAnimation()
	{
		// Runs only once every progress clip has been used and the record cleared.
		if (m_dicProgressAni.Count > 0)
			return;

		m_cParentActor.isUseSkill = false;
		m_bKnockBackToEnd = false;

		SkillBuffDeBuffPassive cHit = m_cParentActor.SkillMgr.GetBuffDebuff(eCONDITION_TOKEN.HEAD_BUTT);
		if (cHit != null)
		{
			if (cHit.m_cSkillInfo != null)
			{
				sAudioManager.getInstance().SkillSoundPlay(cHit.m_cSkillInfo.m_strSkillSoundKey);
			}
			cHit.Terminate();
		}
	}
}
