/*
 * Turns an actor into a loaded avatar prefab and later restores it. LoadPrefab resolves and loads
 * the prefab, registers it in the ally or enemy avatar table under the actor's ID, prepares the
 * knockback clip and calls ChangeAvatar(false). That call hides the actor's own renderers and
 * particle emitters and attaches the avatar and HP plane to the actor. Terminate runs the reverse:
 * ChangeAvatar(true) re-enables what was hidden, using the emitter array cached by the earlier
 * hide call. It then unregisters the avatar and deactivates it, for the snow-man and slime effect
 * types after spawning a follow-up object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;

public partial class ObjectAvatar
{
    // Avatar prefabs: the resource key's path under the avatar folder, loaded under this name.
    private const string OBJECT_AVATAR_PREFAB_PATH_FORMAT = "Prefabs/Avatar/{0}";
    /// <summary>
    /// Passed to Util.LoadGameObject as the file name or extension argument for every avatar prefab
    /// load, here and in Terminate.
    /// </summary>
    private const string OBJECT_AVATAR_PREFAB_FILE_EXTENSION = "Avatar";

	public ObjectAvatar()
    {
        m_arPe = null;
    }
    /// <summary>
    /// The finalizer only resets fields. It does not deactivate or destroy the Unity object, so
    /// cleanup must go through Terminate.
    /// </summary>
    ~ObjectAvatar()
    {
        m_gObj = null;
        m_strObjName = string.Empty;
        m_tmBody = null;
        m_strChangeEffectPath = string.Empty;
        m_cParentActor = null;
        m_arPe = null;
    }

    /// <summary>
    /// Returns false only when the prefab fails to load. In that case nothing is registered and the
    /// actor stays unchanged, although m_cParentActor is already set.
    /// </summary>
    public bool LoadPrefab( string _strPath, ObjectActor _cParentActor )
    {
        m_cParentActor = _cParentActor;

        // The key is first mapped through the resource manager, and the result fills the format. A
        // key resolving to "Foo" loads "Prefabs/Avatar/Foo".
        string strPath = string.Format(OBJECT_AVATAR_PREFAB_PATH_FORMAT,
                MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(0, _strPath));
        m_gObj = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, strPath, 
                                    OBJECT_AVATAR_PREFAB_FILE_EXTENSION, true);

        if (m_gObj == null)
            return false;

        m_gObj.SetActive(true);
        // Stores the unresolved key, not the resolved path. Terminate derives a second key from it
        // by string editing.
        m_strObjName = _strPath;

        GameObject goBody = Util.getFindChild(m_gObj, "Body", false);
        if ( goBody != null )
        {
            m_tmBody = goBody.transform;
        }

        // The ContainsKey guards keep a second load for the same ActorID from adding a duplicate
        // entry. The first registered avatar stays in the table.
        if (m_cParentActor.m_bIsAlly)
        {
            if (!InGameLoader.m_cInGameMain.m_cAvatarAllyList.ContainsKey(m_cParentActor.ActorID))
                InGameLoader.m_cInGameMain.m_cAvatarAllyList.Add(m_cParentActor.ActorID, this);
        }
        else
        {
            if (!InGameLoader.m_cInGameMain.m_cAvatarEnemyList.ContainsKey(m_cParentActor.ActorID))
                InGameLoader.m_cInGameMain.m_cAvatarEnemyList.Add(m_cParentActor.ActorID, this);
        }

        m_cParentActor.m_gObjAvatar = m_gObj;
        
        AnimationEvent animEvent = new AnimationEvent();
        animEvent.functionName = "animeEndEvent";
        
        if (m_gObj.animation != null)
            m_gObj.animation.Play(StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_001));

        AvatarObject avatarObject = m_gObj.GetComponent<AvatarObject>();
        if (avatarObject == null)
            avatarObject = m_gObj.AddComponent<AvatarObject>();

        string strKnockBack = StringsManager.GetAnimationString(eANIMATIONCLIP.KnockBack);
        if (m_gObj.animation != null)
        {
            // The event fires shortly before the clip ends. For a 0.5 s clip it sits at 0.46 s and
            // is dispatched by name to scripts on the avatar object.
            if (m_gObj.animation[strKnockBack] != null)
            {
                // knockback시간이 0.04초 과한것으로 보임
                animEvent.time = (m_gObj.animation[strKnockBack].length - 0.04f);
                m_gObj.animation[strKnockBack].wrapMode = WrapMode.Once;
                m_gObj.animation[strKnockBack].clip.AddEvent(animEvent);
            }
        }

        // The actor's root object is passed, so the hide step covers every renderer and emitter
        // under the actor.
        ChangeAvatar(m_cParentActor.gameObject, false);

        return true;
    }

    /// <summary>
    /// With bReset false the actor's visuals are hidden and the avatar is attached. With bReset
    /// true they are shown again and the HP plane is returned to the actor.
    /// </summary>
    public void ChangeAvatar( GameObject _gParent, bool bReset )
    {
        // Passing true includes inactive children, so renderers disabled earlier are found again
        // on reset.
        Renderer[] rdList = _gParent.GetComponentsInChildren<Renderer>( true );

        m_cParentActor.isAttackMotion = false;

        if (rdList != null)
        {
            for (int i = 0; i < rdList.Length; ++i)
            {
                // Renderers whose name contains "HP_Green" are never toggled, so the health bar
                // stays visible in both states.
                if (rdList[i].name.Contains("HP_Green"))
                    continue;

                rdList[i].renderer.enabled = bReset;
            }
        }

        if (!bReset)
        {
            // The emitters are cached only when hiding, and without inactive children. The reset
            // call reuses this array, because emitters it deactivated would no longer be found.
            m_arPe = _gParent.GetComponentsInChildren<ParticleEmitter>();
        }
		
        if (m_arPe != null)
        {
            for (int i = 0; i < m_arPe.Length; ++i)
            {
                if (m_arPe[i] == null)
                    continue;

                if( m_arPe[i].gameObject != null )
                    m_arPe[i].gameObject.SetActive( bReset );

                m_arPe[i].emit = bReset;
                m_arPe[i].enabled = bReset;
            }
        }

        if (!bReset)
        {
            // 라이더S의 Actor의 회전값을 받지 않음
            if (m_cParentActor.m_eActorType != eOBJECTACTOR_TYPE.eWORLD_RAIDBOSS
                && m_cParentActor.m_cCharInfo.m_eClassType != COMMONTYPE.eCLASS.GILGAMESH)
            {
                m_gObj.transform.localRotation = m_cParentActor.ActorTransform.localRotation;
                if (m_tmBody != null)
                {
                    m_tmBody.localRotation = m_cParentActor.effectBody.transform.localRotation;
                }
            }

            // Scale is copied before parenting. Then localPosition is set to zero, which puts the
            // avatar on the actor's origin.
            m_gObj.transform.localScale = m_cParentActor.ActorTransform.localScale;
            m_gObj.transform.parent = m_cParentActor.ActorTransform;
            m_gObj.transform.localPosition = Vector3.zero;

            // 길레스피의 경우 눈 아바타가 올라가 있어 HP에 방해가 됬었음. Y가 0이되도록 고친다
            if(m_cParentActor.m_cCharInfo.m_eClassType == COMMONTYPE.eCLASS.GILGAMESH)
            {
                Vector3 vecPos = m_cParentActor.Position;
                vecPos.y = 0;
                // This sets a world position after the local reset. It keeps x and z from the
                // actor and forces y to 0.
                m_gObj.transform.position = vecPos;
            }

            GameObject HPNode = Common.Util.getFindChild(m_gObj, "HPNode", false);
            if (HPNode != null)
            {
                // The HP plane follows the avatar's "HPNode" child if one exists. Otherwise it
                // stays where it was.
                m_cParentActor.updateHP_Plane.gameObject.transform.parent = HPNode.transform;

                // While g_bSpecialDirectionTiming is set, the plane keeps its current local offset
                // instead of snapping to the node.
                if (!GlobalVariables.g_bSpecialDirectionTiming)
                {
                    m_cParentActor.updateHP_Plane.gameObject.transform.localPosition = Vector3.zero ;
                }
            }

            {
                // A pooled texture plane is placed one unit above the actor. It is skipped when
                // the pool returns none.
                Texture_Plane cPlane = InGameLoader.m_cInGameMain.DamageFontManager().GetUseableTexturePlane();
                if (cPlane != null)
                {
                    cPlane.SetPosition( m_cParentActor.Position + Vector3.up );
                    cPlane.SetTexture( "font_skill_attack", ePLANE_TYPE.eINGAME_FONT, true );
                }
            }
        }
        else
        {
            m_cParentActor.updateHP_Plane.gameObject.transform.parent = m_cParentActor.HPNode;
            if (!GlobalVariables.g_bSpecialDirectionTiming)
            {
                m_cParentActor.updateHP_Plane.gameObject.transform.localPosition = Vector3.zero;
            }

            // This plays on the actor's own Animation, not the avatar's, since the actor is
            // visible again.
            m_cParentActor.animation.Play(StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_001));
        }
    }

    /// <summary>
    /// Null or empty paths return before anything is stored, so m_strChangeEffectPath keeps its
    /// previous value.
    /// </summary>
    public void LoadChangeEffect( string _strPath, bool _bTerminate=false )
    {
        if (_strPath == null ) return;
        if (_strPath.Length <= 0) return;

        // Backslashes become forward slashes, so "Fx\\Spark" becomes "Fx/Spark". The normalized
        // path is stored so Terminate can load it again.
        _strPath = _strPath.Replace(@"\", "/");
        m_strChangeEffectPath = _strPath;

        GameObject gObj = InGameLoader.LoadPreLoadEffect(_strPath, false, false);
        if (gObj == null)
            return;

        // The local pose is saved first because assigning parent keeps the world pose and rewrites
        // local values. Restoring it applies the prefab's own offset relative to effectBody.
        Vector3 vecPos = gObj.transform.localPosition;
        Vector3 vecScale = gObj.transform.localScale;
        Quaternion quatRot = gObj.transform.localRotation;

        gObj.transform.parent = m_cParentActor.effectBody.transform;
        gObj.transform.localPosition = vecPos;
        gObj.transform.localScale = vecScale;
        gObj.transform.localRotation = quatRot;
    }

    public void Terminate()
    {
        // Without a parent actor or a loaded avatar there is nothing to undo, so repeated or
        // premature calls return early.
        if(m_cParentActor == null)
        {
            return;
        }

        if (m_gObj == null)
            return;

        ChangeAvatar(m_cParentActor.gameObject, true);
        LoadChangeEffect(m_strChangeEffectPath, true);

        m_arPe = null;

        if (m_cParentActor.m_bIsAlly)
            InGameLoader.m_cInGameMain.m_cAvatarAllyList.Remove(m_cParentActor.ActorID);
        else
            InGameLoader.m_cInGameMain.m_cAvatarEnemyList.Remove(m_cParentActor.ActorID);

        AvatarObject avatarObject = m_gObj.GetComponent<AvatarObject>();
        if (avatarObject != null)
            avatarObject.Terminate();

        EffectAnimationController ctrl = m_gObj.GetComponent<EffectAnimationController>();
        if(ctrl!=null)
        {
            if(ctrl.m_eType==eEFFECT_ANIMATION_TYPE.SNOW_MAN || ctrl.m_eType==eEFFECT_ANIMATION_TYPE.SLIME)
            {
                // The last character of the stored key is dropped and the rest fills both slots. A
                // key "Abc1" gives "Abccaper_Source/AbcCaper", which is then resolved like in
                // LoadPrefab.
                string strCasperName = string.Format("{0}caper_Source/{0}Caper",m_strObjName.Remove(m_strObjName.Length - 1, 1));
                string strPath = string.Format(OBJECT_AVATAR_PREFAB_PATH_FORMAT,
                        MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(0, strCasperName));

                GameObject gObj = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, strPath, 
                                             OBJECT_AVATAR_PREFAB_FILE_EXTENSION, true);

                Vector3 vecPos = gObj.transform.localPosition;
                Vector3 vecScale = gObj.transform.localScale;
                Quaternion quatRot = gObj.transform.localRotation;

                gObj.transform.parent = m_cParentActor.effectBody.transform;
                // The spawned object keeps its local x, y, scale and rotation under effectBody,
                // but z is forced to -1.
                vecPos.z=-1;
                gObj.transform.localPosition = vecPos;
                gObj.transform.localScale = vecScale;
                gObj.transform.localRotation = quatRot;

                if(ctrl.m_eType==eEFFECT_ANIMATION_TYPE.SNOW_MAN)
                {
                    gObj.transform.Rotate(new Vector3(0,180,0));
                }
            }
        }

        // The avatar is only deactivated, not destroyed. Clearing the name makes the object look
        // unloaded.
        m_gObj.SetActive(false);
        m_strObjName = string.Empty;
    }

    ///////////////////////////////////////////////////////////////////////////////
    
    public GameObject m_gObj;
    public string m_strObjName;
    public Transform m_tmBody;
    /// <summary>
    /// Set by LoadChangeEffect and read by Terminate.
    /// </summary>
    string m_strChangeEffectPath;

    /////////////////////////////////////////
    
    public ObjectActor m_cParentActor;

    /// <summary>
    /// Holds the emitters from the last hide call until Terminate clears it. Emitters that were
    /// destroyed in between are skipped by the null check.
    /// </summary>
    ParticleEmitter[] m_arPe ;
};
