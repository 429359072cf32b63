/*
 * Runs a ranged raid boss whose death ends in a one-second fade-out that moves the game to its
 * result state. Start places projectiles slightly higher, starts idling and marks the actor as a
 * raid boss. StartDeadDirection arms the fade and resets alpha to fully opaque. Each later
 * UpdateDeadAlpha call advances that fade, brings in one pooled death effect halfway through, and
 * triggers RESULT_SLOW_PLAY at the end. The DeadProcess coroutine does the death bookkeeping and
 * plays the Dead clip.
 */
using UnityEngine;
using Common;
using System.Collections;
using System.Collections.Generic;

public class ActorWorldRaidBoss_Dark : ObjectRangedActor {

    /// <summary>
    /// Latch for the fade: set by StartDeadDirection and cleared when the fade finishes, so a
    /// repeated start call while fading is ignored.
    /// </summary>
    private bool m_bDeadAlphaStart;
    private float m_fAlphaElapseTime;
    /// <summary>
    /// Once set, this is not cleared anywhere shown, so the death effect is spawned at most once
    /// per actor.
    /// </summary>
    private bool m_bDeadEffectVisible;

    #region custom
    public ActorWorldRaidBoss_Dark() {
        AttackTimer = 0f;
        m_bDeadAlphaStart = false;
        m_fAlphaElapseTime = 0f;
        m_bDeadEffectVisible = false;
    }

    private void Start() {
        m_fProjectileAddPosY = 0.2f;
        RefreshAnimationSpd();
        playAnimation(eANIMATIONCLIP.Idle_001);
        // Primes the timer one unit above the attack-speed stat, for example stat 2 gives 3.
        AttackTimer = m_cTotalAbilityInfo.getStatValue(ITEMTYPE.eOPTION.ATTACK_SPEED) + 1f;
        m_bIsRaidBoss = true;
    }

    public override void updateHPBar() {
        base.updateHPBar();

        if (m_cUpdateHPBar != null) {
            // With no HP node, the bar sits at a fixed height of -0.525, 0.5 left of the actor.
            // With a node, it follows the node's height too.
            if (m_tmHPNode == null) {
                Vector3 v3 = m_tmObjectTransform.position;
                v3.x -= 0.5f;
                v3.y = -0.525f;

                m_cUpdateHPBar.ObjTransform.position = v3;
            } else {
                Vector3 v3 = m_tmHPNode.position;
                v3.x -= 0.5f;

                m_cUpdateHPBar.ObjTransform.position = v3;
            }
        }
    }

    public override void StartDeadDirection() {
        if (m_bDeadAlphaStart) { return; }

        m_bDeadAlphaStart = true;
        m_fAlphaElapseTime = 0f;
        m_bIsBlink = false;

        Renderer[] tempRenderes = m_mrs;
        if (tempRenderes != null) {
            for (int i = 0; i < tempRenderes.Length; ++i) {
                // Only materials with an "_Alpha" property are touched; other renderers keep their
                // colour.
                if (tempRenderes[i].material.HasProperty("_Alpha")) {
                    Color color = tempRenderes[i].material.color;
                    color.a = 1f;
                    tempRenderes[i].material.color = color;
                }
            }
        }
    }

    public override void UpdateDeadAlpha() {
        if (m_bDeadAlphaStart == false) { return; }

        m_fAlphaElapseTime += Time.deltaTime;
        Renderer[] tempRenderes = m_mrs;

        // Elapsed time is capped at 1, so alpha falls linearly from 1 to 0 and never below. After
        // 0.25 s alpha is 0.75.
        float val = Mathf.Min(1f, m_fAlphaElapseTime);
        if (tempRenderes != null) {
            for (int i = 0; i < tempRenderes.Length; ++i) {
                if (tempRenderes[i].material.HasProperty("_Alpha")) {
                    Color color = tempRenderes[i].material.color;
                    color.a = 1f - val;
                    tempRenderes[i].material.color = color;
                }
            }
        }

        // Waits until half the fade has passed. If the pool returns null, the next call tries
        // again.
        if (m_gObjEffectParent != null && m_bDeadEffectVisible == false && m_fAlphaElapseTime >= 0.5f) {
            GameObject gameDeadEffect = m_cGameObjectPool.GetDeadEffect();
            if (gameDeadEffect != null) {
                Transform t = gameDeadEffect.transform;
                Vector3 localPosition = t.localPosition;

                t.parent = m_gObjEffectParent.transform;

                // Keeps the effect's own local y and z but uses the actor's world x as its local x
                // under the new parent.
                t.localPosition = new Vector3(m_tmObjectTransform.position.x, localPosition.y, localPosition.z);
                m_bDeadEffectVisible = true;
            }
        }

        // Resetting the latch and timer here stops later calls from firing the state change again.
        if (m_fAlphaElapseTime >= 1f) {
            m_bDeadAlphaStart = false;
            m_fAlphaElapseTime = 0f;

            InGameLoader.m_cInGameMain.SetInGameState(eINGAMESTATS.RESULT_SLOW_PLAY);
        }
    }

    protected override IEnumerator DeadProcess() {
        // Waits 30% of the knock-back time before reporting the death.
        yield return new WaitForSeconds(Settings.TIME_KNOCK_BACK * 0.3f);

        if (m_tmObjectTransform != null) {
            if (InGameLoader.m_cInGameMain != null) {
                ObjectActor tempActor = (ObjectActor)this;
                InGameLoader.m_cInGameMain.updateDead(ref tempActor, m_tmObjectTransform.position, m_bIsAlly);
            }
        }

        if (m_cUpdateHPBar != null) {
            m_cUpdateHPBar.getGameObject().SetActive(false);
        }

        // Looks up the paired avatar by ActorID in the ally or enemy list, depending on side. If
        // the key is absent, nothing is terminated.
        if (isChange || isDamageChange) {
            ObjectAvatar damageAvatar = null;

            if (m_bIsAlly) {
                if (InGameLoader.m_cInGameMain.m_cAvatarAllyList.ContainsKey(this.ActorID)) {
                    damageAvatar = InGameLoader.m_cInGameMain.m_cAvatarAllyList[this.ActorID] as ObjectAvatar;
                }
            } else {
                if (InGameLoader.m_cInGameMain.m_cAvatarEnemyList.ContainsKey(this.ActorID)) {
                    damageAvatar = InGameLoader.m_cInGameMain.m_cAvatarEnemyList[this.ActorID] as ObjectAvatar;
                }
            }

            if (damageAvatar != null) {
                damageAvatar.Terminate();
            }
        }

        playAnimation(eANIMATIONCLIP.Dead);
        m_bIsDeadPlayAni = false;
        if (m_cStayActor != null) {
            m_cStayActor.TriggerStay = false;
            m_cStayActor = null;
        }

        ObjectRangedActor thisActor = (ObjectRangedActor)this;

        if (thisActor != null) {
            thisActor.ExtensionActorManager.SetDisappearAll();
        }

        sAudioManager.getInstance().BattleSoundPlay("mo/monster/common_bgm");
    }

    protected override void PlayObjectAnimation(string _strClipName, float _fAnimeSpd, float _fCalcMoveSpd) {
        // The avatar mirrors the clip only while isChange is set and the avatar has that clip.
        if (m_gObjAvatar != null) {
            if (isChange) {
                if (m_gObjAvatar.animation[_strClipName] != null) {
                    m_gObjAvatar.animation[_strClipName].blendMode = AnimationBlendMode.Blend;
                    m_gObjAvatar.animation.CrossFade(_strClipName, 0.1f);
                }
            }
        }

        gameObject.animation[_strClipName].blendMode = AnimationBlendMode.Blend;
        gameObject.animation.CrossFade(_strClipName, 0.1f);

        m_cCurAniClip = gameObject.animation.GetClip(_strClipName);
    }
    #endregion
}
