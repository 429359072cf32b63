#define CHECK_ANIMATION_FRAME

using UnityEngine;
using Common;
using System.Collections;
using System.Collections.Generic;

using Delay = System.Single;

public class ActorWorldRaidBoss : ObjectRangedActor, IAI_Process {

    private readonly string PATH_WORLDBOSS_ROAR = StringsManager.PATH_WORLDBOSS_PREFIX + ResourceManager.getInstance().getValue(ResourceManager.RESOURCE_TYPE.WORLDBOSS_BOSS_ROAR);

    #region custom
    public ActorWorldRaidBoss() {

    }

    void IAI_Process.UpdateAI_AtkProcess() {
        if (GlobalVariables.g_bSpecialDirectionTiming) return;
        if (m_eCurrAnimeClip != eANIMATIONCLIP.Idle_001 && isUseSkill) return;

        if (m_bIsAttackMotion) {
#if CHECK_ANIMATION_FRAME
            if (getStats != eOBJECTACTORSTATS.DEAD && m_cCharInfo != null) {
                AttackTimer += Time.deltaTime;

                if (AttackTimer >= 100f / m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.ATTACK_SPEED)) {
                    playAnimation(eANIMATIONCLIP.Attack_001);
                    AttackTimer = 0f;
                }
            }
#endif
        }
    }

    private void Start() {
        playAnimation(eANIMATIONCLIP.Idle_001, 1.0f, false, true);
        AttackTimer = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.ATTACK_SPEED) + 1f;
        m_cTotalAbilityInfo.setStatValue(ITEMTYPE.eOPTION.ATTACK_DISTANCE, 20.0f);
        CNT_BLINK = 1;

        m_bIsRaidBoss = true;
    }

    private void Update() {
        if (m_cFrameRateMgr.update(Time.deltaTime) == false) return;
        if (GlobalVariables.g_bIsPause) return;
        if (isChange) return;

        updateActorColorBlink();
        updateHPBar();
        GlobalCoolUpdate();
    }

    protected override void updateActorColorBlink() {
        
        if (m_bIsBlink) {
            

            if (m_material == null) return;
            if (m_mrs == null) return;


            Color targetColor = Color.white;
            Color origColor = m_material.color;

            m_fBlinkElapseTime += Time.deltaTime * Time.timeScale * 5.0f * 0.5f;
            float val = Mathf.Sin(m_fBlinkElapseTime);

            targetColor.r = 0.5f + (m_colBlinkColor.r - 0.5f) * val;
            targetColor.g = 0.5f + (m_colBlinkColor.g - 0.5f) * val;
            targetColor.b = 0.5f + (m_colBlinkColor.b - 0.5f) * val;


            if (m_fBlinkElapseTime >= 1.0f) {
                m_fBlinkElapseTime = 0.0f;

                if (++m_nBlinkCount >= CNT_BLINK * 2) {
                    m_bIsBlink = false;
                    m_nBlinkCount = 0;

                    targetColor = m_colOrigin;
                }
            }

            origColor = targetColor;

            for (int i = 0; i < m_mrs.Length; i++) {
                if (m_mrs[i] == null) continue;
                if (m_mrs[i].material == null) continue;
                m_mrs[i].material.color = origColor;
            }


        }
    }

    protected override void PlayObjectAnimation(string _strClipName, float _fAnimeSpd , float _fCalcMoveSpd) {
        if (m_gObjAvatar != null) {
            if (isChange) {
                if (m_gObjAvatar.animation[_strClipName] != null) {
                    m_gObjAvatar.animation[_strClipName].blendMode = AnimationBlendMode.Blend;
                    m_gObjAvatar.animation.CrossFade(_strClipName, 0.1f);
                }
            }
        }
     
        gameObject.animation[_strClipName].blendMode = AnimationBlendMode.Blend;
        gameObject.animation.CrossFade(_strClipName, 0.1f, PlayMode.StopAll);

        animeEffectEvent();

        if (_strClipName.Equals(StringsManager.GetAnimationString(eANIMATIONCLIP.Dead))) {
            Invoke("WorldBossDead", gameObject.animation[_strClipName].length);
        }

        m_cCurAniClip = gameObject.animation.GetClip(_strClipName);
        
    }

    private void WorldBossDead() {
        InGameLoader.m_cInGameMain.SetInGameState(eINGAMESTATS.RESULT_SLOW_PLAY);
    }

    protected override void animeEndEvent() {

        m_bIsUseSkill = false;

        if (m_eCurrAnimeClip == eANIMATIONCLIP.Dead) {
            InGameLoader.m_cInGameMain.SetInGameState(eINGAMESTATS.RESULT_SLOW_PLAY);
            return;
        }

        m_bIsAttackMotion = false;

        playAnimation(eANIMATIONCLIP.Idle_001);
    }

    public void RoarEffect() {
        StartCoroutine(BossRoarEffect());
    }

    private void animeEffectEvent() {
        if (m_eCurrAnimeClip == eANIMATIONCLIP.Idle_002) {
            RoarEffect();                     
        } else if (m_eCurrAnimeClip == eANIMATIONCLIP.Att_Swing_001) {
        }
    }

    IEnumerator BossRoarEffect() {
        yield return new WaitForSeconds(0.6f);

        GameObject roarEffect = Instantiate(Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, PATH_WORLDBOSS_ROAR)) as GameObject;

        Vector3 localPos = roarEffect.transform.localPosition;
        Vector3 localScale = roarEffect.transform.localScale;
        Quaternion localRotation = roarEffect.transform.localRotation;

        roarEffect.transform.parent = effectBody.transform;

        roarEffect.transform.localPosition = localPos;
        roarEffect.transform.localScale = localScale;
        roarEffect.transform.localRotation = localRotation;

        yield break;
    }

    protected override void animeBlendTime() {

        m_bIsUseSkill = false;
        string clipName = m_eCurrAnimeClip.ToString();

        if (!string.IsNullOrEmpty(clipName)) {
            if (gameObject.animation[clipName] == null) {
                return;
            }

            if(gameObject.animation[clipName].wrapMode == WrapMode.Loop) { 
            
            } else {
                if(m_eActorType == eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS) {
                    int nBossMotion = Random.Range(0, 2);
                    switch(nBossMotion) {
                        case 0:
                            playAnimation(eANIMATIONCLIP.Idle_001);
                        break;
                        case 1:
                            playAnimation(eANIMATIONCLIP.Idle_002);
                        break;
                    }
                }
            }
        }

    }

    public override void updateHPBar() {
        base.updateHPBar();

        if (m_cUpdateHPBar != null) {
            Vector3 v3 = m_tmObjectTransform.position;
            v3.x -= 0.5f;
            v3.y = -1.575f;

            m_cUpdateHPBar.ObjTransform.position = v3;
        }
    }

    public override void animeAttackEventHandler() {

        if (isChange) return;
        if (isStun) return;
        if (isDamageChange) return;

        bool isUseProject = createAttackEffectObject();

        ObjectProjectile objectProjectile = null;
        GameObject gamePrj = m_cGameObjectPool.GetPrjEffect();
        
        if (gamePrj == null) return;

        objectProjectile = gamePrj.GetComponent<ObjectProjectile>();
        InGameLoader.Inverse(gamePrj.transform, isInverse);
        gamePrj.transform.position = new Vector3(m_tmObjectTransform.position.x - 1.0f, m_fProjectilePosY + 0.8f, gamePrj.transform.position.z);
        objectProjectile.init(this, ePROJTYPE.PROJTYPE_NORMAL, null);
        objectProjectile.m_strDmgPath = m_cCharInfo.getResPath(ObjectStats.IDX_RES_DMG_EFFECT) as string;
        Util.setLayerRecursively(gamePrj, this.gameObject.layer, true);
    }

    protected override void animeSetEvent() {
        string animeKey = StringsManager.GetAnimationString(eANIMATIONCLIP.Attack_001);
        if (gameObject.animation[animeKey] != null) {
            gameObject.animation[animeKey].wrapMode = WrapMode.Once;
            if(m_eActorType == eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS) {
                gameObject.animation[animeKey].layer = 2;
            }
        }

        animeKey = StringsManager.GetAnimationString(eANIMATIONCLIP.Attack_002);
        if (gameObject.animation[animeKey] != null) {
            gameObject.animation[animeKey].wrapMode = WrapMode.Once;
        }

        animeKey = StringsManager.GetAnimationString(eANIMATIONCLIP.Att_Breath_001);
        if (gameObject.animation[animeKey] != null) {
            gameObject.animation[animeKey].wrapMode = WrapMode.Once;
            gameObject.animation[animeKey].layer = 2;
        }

        animeKey = StringsManager.GetAnimationString(eANIMATIONCLIP.Att_Swing_001);
        if (gameObject.animation[animeKey] != null) {
            gameObject.animation[animeKey].wrapMode = WrapMode.Once;
            gameObject.animation[animeKey].layer = 2;
        }

        animeKey = StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_002);
        if (gameObject.animation[animeKey] != null) {
            gameObject.animation[animeKey].wrapMode = WrapMode.Once;
            gameObject.animation[animeKey].layer = 2;
        }

        for (int i = 12; i < 18; ++i) {
            animeKey = ((eANIMATIONCLIP)i).ToString();
            if (gameObject.animation[animeKey] != null) {
                gameObject.animation[animeKey].wrapMode = WrapMode.Once;
                gameObject.animation[animeKey].layer = 2;
            }
        }

        animeKey = StringsManager.GetAnimationString(eANIMATIONCLIP.Dodge);
        if (gameObject.animation[animeKey] != null) {
            gameObject.animation[animeKey].wrapMode = WrapMode.Once;
        }

        animeKey = StringsManager.GetAnimationString(eANIMATIONCLIP.Dead);
        if (gameObject.animation[animeKey] != null) {
            gameObject.animation[animeKey].wrapMode = WrapMode.Once;
        }

        animeKey = StringsManager.GetAnimationString(eANIMATIONCLIP.Move);
        if (gameObject.animation[animeKey] != null) {
            gameObject.animation[animeKey].wrapMode = WrapMode.Loop;
        }

        animeKey = StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_001);
        if (gameObject.animation[animeKey] != null) {
            gameObject.animation[animeKey].wrapMode = WrapMode.Loop;
        }

        gameObject.animation[animeKey].speed = 1f;
    }

    public override void SkillProcess(ref SkillInfo _cSkillInfo, ref List<ObjectActor> _listTarget, bool _bUsedBubbleSpeech = true) {
        if (m_bIsUseSkill == true) { return; }

        m_bIsUseSkill = SetSkillAnimation(ref _cSkillInfo);
        m_cSkillInfo = _cSkillInfo;
        createActiveEff(ref _cSkillInfo, ref _listTarget);
        if (m_cSkillActMsg != null) {
            Destroy(m_cSkillActMsg.gameObject);
        }
    }

    public override void createActiveEff(ref SkillInfo _cSkillInfo, ref List<ObjectActor> _listTarget) {
        if (isChange == false && isStun == false && isDamageChange == false) {
            createPrefabSkill(ref _cSkillInfo, ref _listTarget);
            StartCoroutine(DelaySkill(_cSkillInfo));
        }
    }

    IEnumerator DelaySkill(SkillInfo _cSkillInfo) {
        if (_cSkillInfo.m_fActiveEffDelay <= 0.0f) {
            yield return null;
        } else {
            yield return new WaitForSeconds(_cSkillInfo.m_fActiveEffDelay);
        }

        if (isChange == false && isStun == false && isDamageChange == false && healthPoint > 0) {
            string szPath = _cSkillInfo.getResPath(SkillInfo.IDX_RES_ACTIVE_EFF);

            if (!string.IsNullOrEmpty(szPath)) {
                if(szPath.Equals(StringsManager.PATH_WORLDBOSS_PREFIX)) {
                    yield break;
                }
                GameObject attachObject = InGameLoader.LoadPreLoadEffect(szPath, isInverse, false);

                if (attachObject != null) {
                    Transform t = attachObject.transform;

                    Vector3 localPos = t.localPosition;
                    Vector3 localScale = t.localScale;
                    Quaternion localRotation = t.localRotation;

                    attachObject.transform.parent = effectBody.gameObject.transform;

                    t.localPosition = localPos;
                    t.localScale = localScale;
                    t.localRotation = localRotation;
                }
            }

            sAudioManager.getInstance().SkillSoundPlay(_cSkillInfo.m_strSkillSoundKey);
        }
    }
    #endregion
}
