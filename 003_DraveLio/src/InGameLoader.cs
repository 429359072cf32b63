/*
 * Sets up and tears down the shared objects of a battle scene and clones effects, projectiles and
 * damage labels from them. LoadInGameObjects must run before the other loaders: it creates the
 * hidden drop-coin and damage-number templates, the preload container and its list, and the number
 * fonts. It also picks the game-mode component and hides the in-game control objects, remembering
 * them so they can be shown again. AddPreLoad keeps inactive prefab copies named by path, with an
 * optional "_Inv" variant, and the Load functions clone them or read assets straight from the
 * bundle. Terminate reverses the setup. The rest groups monster UIDs by wave from the monster
 * table and turns gained items into reward rows.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All state is static and outlives scenes. Terminate destroys the objects but leaves the fields
/// set, and Unity's overloaded null check treats a destroyed object as null, so the next
/// LoadInGameObjects creates them again.
/// </summary>
public static class InGameLoader
{
    /// <summary>
    /// Slots of AUTO_OPEN_UI that open a hero screen tab on the next lobby visit. Slots 2 to 4 are
    /// the world map's, so these follow them.
    /// </summary>
    public enum eAUTO_OPEN_UI
    {
        INVENTORY = 5,
        SOUL_MANAGE = 6,
        HERO_MANAGE = 7,
    }

    /// <summary>
    /// Slots of AUTO_OPEN_UI the main lobby serves. The week raid return sets slot 0 (EUI_MAIN_LOBBY)
    /// and the guide quest button slot 2 (EUI_ADVENTURE_STAGE); 2 to 4 are the world map's hero manage
    /// and soul craft slots.
    /// </summary>
    public enum eAutoOpen
    {
        WeekDungeon = 0,
        /// <summary>
        /// GuildQuest and ManageHero both have the value 2, so either name reads and writes the
        /// same AUTO_OPEN_UI flag.
        /// </summary>
        GuildQuest = 2,
        ManageHero = 2,
        SoulCrete = 3,
        HeroLevelup = 4,
    }

    #region Const Values
    public static string                STR_OBJ_NAME_BLINK_MAT = "M_Blink";
    public static string                PATH_DAMAGE_NUMBER = "Prefabs/DamageNum";
    public static string                PATH_DAMAGE_PLANE = "EffectPrefab/Fx_Nums";
    public static string                PATH_DROP_ITEM = "DropCoin_Item";
    // Name given to loaded graphic effects.
    public static string                PREFIX_GRAPHIC_EFFECT_LAYER = "Graphic";
    // Zoom button sprite while a forced camera blocks zooming.
    public static string                ZOOM_CANCEL_SPRITE_NAME = "Zoom_Cancel";
    public static int                   ARENA_WIN_POINT = 3;
    public static int                   ARENA_LOSE_POINT = 1;
    public static float                 CHARACTER_MAX_Z_POS = 2f;
    /// <summary>
    /// Evaluated once, when the class's static fields are initialised. It joins the object resource
    /// folder with the path column that the resource table holds for the ally belt key, so that
    /// table must already be loaded then, and later table changes are not picked up.
    /// </summary>
    public static string                PATH_IFF_BELT_ALLY = ObjectConstValues.OBJECTRESOURCE_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue( ( int )ResourceManager.Column.ResourcePath, ObjectConstValues.IFF_BELT_ALLY );

    /// <summary>
    /// One flag per UI instance type, indexed by the enum values above.
    /// </summary>
    public static bool[]                AUTO_OPEN_UI = new bool[(int)eUI_InstanceType.EUI_MAX];
    /// <summary>
    /// Names that LoadInGameObjects looks up and hides at the start of a battle. Each one found is
    /// recorded in m_listInActiveObjs so ActiveControlObjs(true) can show it again.
    /// </summary>
    public static string[]              STR_ACTIVE_CONTROL_LIST = new string[] {
                                            NGUIManager.STR_OBJ_NAME_STICK,
                                            Define.OBJ_NAME_SkillBtnPanel_UI,
                                            Define.OBJ_NAME_Gold_UI,
                                            NGUIManager.STR_OBJ_NAME_Pause_UI,
                                            NGUIManager.STR_OBJ_NAME_PlayerPortrait_UI,
                                            NGUIManager.STR_OBJ_NAME_EnemyPortrait_UI,
                                            NGUIManager.STR_OBJ_NAME_Panel_Skill_Avo,
                                            NGUIManager.STR_OBJ_NAME_PowerBar,
                                            NGUIManager.STR_OBJ_NAME_ComboEffect,
                                            NGUIManager.STR_OBJ_NAME_Prefab_Cursor,
                                            NGUIManager.STR_OBJ_NAME_Boss_Info,
                                            NGUIManager.STR_OBJ_NAME_SkillDescription,
                                        };
    #endregion

    #region Static Variables
    /// <summary>
    /// Hidden instance of the drop-coin prefab, made once per load.
    /// </summary>
    public static GameObject            m_gObjDropItem      = null;
    /// <summary>
    /// Hidden damage-number instance; LoadDamageFont and LoadDamagePlane both clone it, so it must
    /// exist before either is called.
    /// </summary>
    public static GameObject            m_gObjDamageFont    = null;
    /// <summary>
    /// Terminate destroys each non-null entry and empties the list. Nothing here creates or fills
    /// it.
    /// </summary>
    public static List<ObjectProjectile> m_listProjectiles  = null;
    /// <summary>
    /// Inactive prefab copies parented under m_gObjPreloadContainer and named after their resource
    /// path, with "_Inv" appended for inverse variants. The loaders find entries by exact name.
    /// </summary>
    public static List<GameObject>      m_listPreLoadings   = null;
    /// <summary>
    /// Mode-specific main component chosen by the game-mode switch in LoadInGameObjects; LoadStage
    /// uses it to return to the main UI on failure.
    /// </summary>
    public static InGameMainBase        m_cInGameMain       = null;
    public static Camera                m_camUIRoot         = null;

    private static GameObject m_gObjBackground = null;
    /// <summary>
    /// The first read finds the scene object named BG and caches it together with its
    /// BG_AniEff_State; later reads return the cache. The setter replaces only the object, and
    /// m_cBgAniEffState keeps whatever was cached before.
    /// </summary>
    public static   GameObject  gObjBackground
    {
        get
        {
            if( m_gObjBackground == null )
            {
                m_gObjBackground = GameObject.Find("BG");
                m_cBgAniEffState = m_gObjBackground.GetComponent<BG_AniEff_State>();
            }
            return m_gObjBackground;
        }
        set
        {
            m_gObjBackground = value;
        }
    }
    public static BG_AniEff_State m_cBgAniEffState = null;

    public static GameObject            m_gObjGoldIcon      = null;
    public static List<GameObject>      m_listInActiveObjs  = null;
    public static List<GameObject>      m_listWaveDestroy   = null;
    public static GameObject            m_gObjDmgFontParent = null;
    /// <summary>
    /// Keyed by the int value of the number type; LoadImageFont fills it and DestroyFonts destroys
    /// the copies and sets it back to null.
    /// </summary>
    public static Dictionary<int, UIFont>
                                        m_listImageFonts    = null;
    public static GameObject            m_gObjPreloadContainer = null;
    public static InGameStarter         m_cInGameStarter = null;
    public static bool                  m_bIsBossDead = false;
    public static UISprite              m_sprZoomCamUI = null;
    /// <summary>
    /// Reciprocal of the knock-back time less 0.05 s, set at each load.
    /// </summary>
    public static float                 m_fBounceTime = 0f;
    public static bool                  m_bIsBossSkillDirectionTiming = false;

    public static Transform             m_tmNpc;
    /// <summary>
    /// World units per pixel of the UI camera, set at load.
    /// </summary>
    public static float                 m_PixelRatio;
    #endregion

//-----------------------------------------------------------------------------
// Object Loader
//-----------------------------------------------------------------------------
//---------------------------------------------------------
// In Game Load to Start
//---------------------------------------------------------
    public static void LoadInGameObjects()
    {
        // For example, a knock-back time of 0.3 gives 1 / 0.25 = 4. This is float division, so a
        // time of exactly 0.05 yields infinity rather than an exception.
        m_fBounceTime = 1f / ( Settings.TIME_KNOCK_BACK - 0.05f );
        // Clearing the fonts first matters because LoadImageFont uses Dictionary.Add, which throws
        // on a key left over from an earlier load.
        DestroyFonts();

        GameTooltip.ActiveOffAll();

        // Load Drop Item
        if( m_gObjDropItem == null ) 
        {
            // Created only when missing. An instance destroyed by Terminate counts as null here,
            // so each battle after a Terminate gets a new one.
            m_gObjDropItem = Object.Instantiate( Common.Util.getObject<GameObject>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, "DropCoins" ) ) as GameObject;
        }
        // The template stays hidden so that only its clones appear in the scene.
        m_gObjDropItem.SetActive( false );

        // Load Damage Number
        if( m_gObjDamageFont == null )
        {
            m_gObjDamageFont = Object.Instantiate( Common.Util.getObject<GameObject>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, "DmgNum" ) ) as GameObject;
        }
        m_gObjDamageFont.SetActive( false );

        // gameobject prealoading container
        if( m_gObjPreloadContainer == null )
        {
            // Created at the scene root; the transform is then reset so preloaded children sit at
            // the origin.
            m_gObjPreloadContainer = new GameObject( Define.BASE_PRELOAD_NAME );
        }
        if( m_listPreLoadings == null )
        {
            m_listPreLoadings = new List<GameObject>();
        }

        if( m_gObjDmgFontParent == null )
        {
            // Looked up only when no parent is cached. LoadDamageFont attaches labels under it and
            // Terminate destroys it.
            m_gObjDmgFontParent = GameObject.Find( Define.OBJ_NAME_UI_TARGETED_DAMAGE );
        }

        // setup preload pos
        m_gObjPreloadContainer.transform.localPosition = Vector3.zero;
        m_gObjPreloadContainer.transform.localRotation = Quaternion.identity;
        m_gObjPreloadContainer.transform.localScale = Vector3.one;

        m_bIsBossDead = false;

        // 카메라 바운싱 값 구하기
        GameObject gobjRoot = GameObject.Find( Define.UI_ROOT );
        if( gobjRoot != null )
        {
            GameObject gobjUICamera = Common.Util.getFindChild( gobjRoot, Define.OBJ_NAME_UI_MAIN_CAMERA, false );
            // The UI camera's orthographic height is twice its orthographicSize, so dividing by
            // the pixel height gives world units per pixel. For example, a size of 1 at 720 pixels
            // gives 2 / 720 ≈ 0.00278.
            if( gobjUICamera != null )
            {
                m_camUIRoot = gobjUICamera.GetComponent<Camera>();
                if( m_camUIRoot == null )
                {
                    Debug.Log( "m_camUIRoot is null" );
                }
                // 픽셀당 viewport단위
                m_PixelRatio = ((float)( m_camUIRoot.orthographicSize * 2f / (float)m_camUIRoot.pixelHeight ));
            }
        }

        // 웨이브 타이밍 객체
        if( m_listWaveDestroy == null )
        {
            m_listWaveDestroy = new List<GameObject>();
        }

        // Without the main object, the method returns here. The mode component, control hiding,
        // fonts and camera update are then all skipped.
        GameObject gobjTmp = GameObject.Find( Define.InGameMain );
        if( gobjTmp == null )
        {
            Debug.LogError( "gobjMain - gobjMain is null!!!!!!!!!" );
            return;
        }

        // Modes without a case leave m_cInGameMain holding whatever the previous load set. In
        // NORMAL mode, the test flag on InGameStarter selects the test component instead of the
        // normal one.
        switch( GlobalVariables.g_eGameMode )
        {
            case eGAMEMODE.NORMAL:
                if(InGameStarter.m_bTest)
                    m_cInGameMain = gobjTmp.GetComponent<InGameMainTest>();
                else
                    m_cInGameMain = gobjTmp.GetComponent<InGameMain>();
                break;

            case eGAMEMODE.WEEK_RAID:
                m_cInGameMain = gobjTmp.GetComponent<InGameMainWeekRaid>();
                break;

            case eGAMEMODE.ORDEAL_SEA:
                m_cInGameMain = gobjTmp.GetComponent<InGameMainOrdealSea>();
                break;

            case eGAMEMODE.WORLD_BOSS:
                m_cInGameMain = gobjTmp.GetComponent<InGameMainWorldBoss>();
                break;

            case eGAMEMODE.INFINITY_TOWER:
                m_cInGameMain = gobjTmp.GetComponent<InGameMainInfinityTower>();
                break;

            case eGAMEMODE.BATTLE_STORY:
                m_cInGameMain = gobjTmp.GetComponent<BattleStory>();
                break;

            case eGAMEMODE.DEFENCE:
                m_cInGameMain = gobjTmp.GetComponent<InGameMainDefense>();
                break;
        }

        if( m_listInActiveObjs == null )
        {
            m_listInActiveObjs = new List<GameObject>();
        }

        // 인게임 Controll Objects 끄기
        for( int i = 0; i < STR_ACTIVE_CONTROL_LIST.Length; i++ )
        {
            // GameObject.Find returns only active objects, so a control that is already hidden is
            // neither found nor recorded, and ActiveControlObjs will not show it later.
            gobjTmp = GameObject.Find( STR_ACTIVE_CONTROL_LIST[i] );
            if( gobjTmp != null )
            {
                gobjTmp.SetActive( false );
                m_listInActiveObjs.Add( gobjTmp );
            }
        }

        // Returns before fonts and camera updates when no component matched the mode.
        if( m_cInGameMain == null )
        {
            Debug.LogError( "InGameMainBase is null!!!!!!!" );
            return;
        }

        // Tries indices 0 to 9. An index that matches no number type in LoadImageFont adds
        // nothing.
        for( int i = 0; i < 10; i++ )
        {
            LoadImageFont( i );
        }

        // Unity returns an empty array when no object has the tag. Each tagged object with an
        // UpdateCamera gets one cameraUpdate call with 0.
        GameObject[] gobjsUpdateCam = GameObject.FindGameObjectsWithTag( Define.TAG_WORLD_MAIN_CAMERA );
        if( gobjsUpdateCam != null )
        {
            for( int i = 0; i < gobjsUpdateCam.Length; i++ )
            {
                UpdateCamera cUpdateCam = gobjsUpdateCam[i].GetComponent<UpdateCamera>();
                if( cUpdateCam != null )
                {
                    cUpdateCam.cameraUpdate( 0f );
                }
            }
        }
    }

    /// <summary>
    /// Extension on int that copies the font asset for one number type out of the font bundle and
    /// stores the copy under that type, creating the dictionary on first use. Types without a case
    /// are ignored. A type that is already stored makes Add throw ArgumentException, so
    /// DestroyFonts must run before reloading.
    /// </summary>
    public static void LoadImageFont( this int _nType )
    {
        if( m_listImageFonts == null ) m_listImageFonts = new Dictionary<int, UIFont>();

        switch( _nType )
        {
            case ( int )INGAME_NUM_TYPE.NUM_CAPABILITY:
                m_listImageFonts.Add( _nType, Object.Instantiate( Common.Util.getObject<UIFont>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_FONT, "Cap_Font_UI" ) ) as UIFont );
                break;
            case ( int )INGAME_NUM_TYPE.NUM_CAPABILITY_RESULT:
                m_listImageFonts.Add( _nType, Object.Instantiate( Common.Util.getObject<UIFont>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_FONT, "Result_Font_UI_2" ) ) as UIFont );
                break;

            case ( int )INGAME_NUM_TYPE.NUM_HIT:
                m_listImageFonts.Add( _nType, Object.Instantiate( Common.Util.getObject<UIFont>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_FONT, "Hit_Font_UI" ) ) as UIFont );
                break;

            case ( int )INGAME_NUM_TYPE.NUM_BONUS_GOLD:
                m_listImageFonts.Add( _nType, Object.Instantiate( Common.Util.getObject<UIFont>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_FONT, "BonusGold_Font_UI" ) ) as UIFont );
                break;

            case ( int )INGAME_NUM_TYPE.NUM_BONUS_EXP:
                m_listImageFonts.Add( _nType, Object.Instantiate( Common.Util.getObject<UIFont>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_FONT, "BonusExp_Font_UI" ) ) as UIFont );
                break;

            case ( int )INGAME_NUM_TYPE.NUM_BONUS_SOCIAL_EXP:
                m_listImageFonts.Add( _nType, Object.Instantiate( Common.Util.getObject<UIFont>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_FONT, "BonusSpExp_Font_UI" ) ) as UIFont );
                break;

            case ( int )INGAME_NUM_TYPE.NUM_BONUS_TOTAL_EXP:
                m_listImageFonts.Add( _nType, Object.Instantiate( Common.Util.getObject<UIFont>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_FONT, "ResultTotalExp_Font_UI" ) ) as UIFont );
                break;

            case ( int )INGAME_NUM_TYPE.NUM_RESULT_HP:
                m_listImageFonts.Add( _nType, Object.Instantiate( Common.Util.getObject<UIFont>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_FONT, "ResultHp_Font_UI" ) ) as UIFont );
                break;

            case ( int )INGAME_NUM_TYPE.NUM_RESULT_MP:
                m_listImageFonts.Add( _nType, Object.Instantiate( Common.Util.getObject<UIFont>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_FONT, "ResultMp_Font_UI" ) ) as UIFont );
                break;

            case ( int )INGAME_NUM_TYPE.NUM_INGAME_GOLD:
                m_listImageFonts.Add( _nType, Object.Instantiate( Common.Util.getObject<UIFont>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_FONT, "CurrencyNum_Font_UI" ) ) as UIFont );
                break;
        }
    }

    /// <summary>
    /// Shows the hidden controls again first, then destroys the templates, projectiles, preloaded
    /// copies, fonts and container, and finally the wave objects. Object.Destroy takes effect at
    /// the end of the frame, so the objects still exist until then.
    /// </summary>
    public static void Terminate()
    {
        ActiveControlObjs( true );

        if( m_gObjDropItem != null )
        {
            Object.Destroy( m_gObjDropItem );
        }

        if( m_gObjDamageFont != null )
        {
            Object.Destroy( m_gObjDamageFont );
        }

        if( m_gObjGoldIcon != null )
        {
            Object.Destroy( m_gObjGoldIcon );
        }

        if( m_gObjDmgFontParent != null )
        {
            Object.Destroy( m_gObjDmgFontParent );
        }
        
        if( m_listProjectiles != null )
        {
            for( int i = 0; i < m_listProjectiles.Count; i++ )
            {
                if( m_listProjectiles[i] != null )
                {
                    Object.Destroy( m_listProjectiles[i] );
                }
            }
            // The list is kept and emptied rather than set to null, so it can be reused.
            m_listProjectiles.Clear();
        }

        if( m_listPreLoadings != null )
        {
            for( int i = 0; i < m_listPreLoadings.Count; i++ )
            {
                Object.Destroy( m_listPreLoadings[i] );
            }
            m_listPreLoadings.Clear();
        }
        // This leaves m_listImageFonts null, and the next LoadImageFont creates a new dictionary.
        DestroyFonts();

        if( m_gObjPreloadContainer != null )
        {
            Object.Destroy( m_gObjPreloadContainer );
        }

        Common.Util.Del<InGameStarter>( ref m_cInGameStarter );

        DestroyWaveTiming();
    }

    /// <summary>
    /// Destroys only the font copies made by LoadImageFont, not the bundle assets they were copied
    /// from.
    /// </summary>
    public static void DestroyFonts()
    {
        if( m_listImageFonts != null )
        {
            foreach( KeyValuePair<int, UIFont> keyfont in m_listImageFonts )
            {
                Object.Destroy( keyfont.Value );
            }

            m_listImageFonts.Clear();
            m_listImageFonts = null;
        }
    }

    /// <summary>
    /// Only recorded objects that are currently inactive are set, so a call with true shows the
    /// hidden controls and leaves visible ones untouched. Null entries, such as objects destroyed
    /// since they were recorded, are skipped.
    /// </summary>
    public static void ActiveControlObjs( bool _bActive )
    {
        // 인게임 Controll Objects 끄기
        if( m_listInActiveObjs != null )
        {
            for( int i = 0; i < m_listInActiveObjs.Count; i++ )
            {
                if( m_listInActiveObjs[i] != null )
                {
                    if( !m_listInActiveObjs[i].activeSelf )
                     {
                            m_listInActiveObjs[i].SetActive( _bActive );
                     }
                }
            }
        }
    }
    /// <summary>
    /// Destroys whatever other code has put in m_listWaveDestroy, then empties the list but keeps
    /// it for the next wave.
    /// </summary>
    public static void DestroyWaveTiming()
    {
        if( m_listWaveDestroy == null ) return;
        for( int i = 0; i < m_listWaveDestroy.Count; i++ )
        {
            if( m_listWaveDestroy[i] != null )
            {
                Object.Destroy( m_listWaveDestroy[i] );
            }
        }
        m_listWaveDestroy.Clear();
    }
    //---------------------------------------------------------


//---------------------------------------------------------
// Preloading
//---------------------------------------------------------
    public static void AddPreLoad( string _strPath, bool _bCheckInv = false)
    {
        // Null, empty and bare resource-folder paths are ignored. m_listPreLoadings and the
        // container must already exist, because the code below uses them without null checks.
        if( _strPath == null ) return;
        if( _strPath.Length <= 0 ) return;
        if( _strPath.Equals( ObjectConstValues.OBJECTRESOURCE_PATH ) ) return;

        GameObject  gobjData    = null;
        string      strInversePath = string.Empty;
        GameObject  gobj        = null;
        GameObject  result      = null;
        string      tmpPath     = string.Empty;

        if( _bCheckInv ) // checking inversed resource
        {
            // make inversed path
            strInversePath = string.Format( "{0}_Inv", _strPath );
            // find if already in preload
            result = m_listPreLoadings.Find( go => go.name.Equals( strInversePath ) );
            // With _bCheckInv, the "<path>_Inv" variant is tried first. If it is already preloaded
            // nothing happens; if the bundle has it, only the inverse copy is made and the plain
            // path is not loaded. For example, "Fx/Hit" looks for "Fx/Hit_Inv".
            if( result != null ) { return; }

            // not found
            gobjData = Common.Util.getObject<GameObject>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, strInversePath );
            // tmpPath records which of the two names was loaded, so the copy gets that name.
            tmpPath = strInversePath;
        }
        // not found. fine normal resource
        if( gobjData == null )
        {
            // find if already in preload
            result = m_listPreLoadings.Find( go => go.name.Equals( _strPath ) );
            // A plain path that is already preloaded is not loaded twice, so each name appears at
            // most once.
            if( result != null ) { return; }

            // ready to load prefab data
            gobjData = Common.Util.getObject<GameObject>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, _strPath );
            // A path with no asset in the graphic bundle is skipped without a log.
            if( gobjData == null )
            {
                return;
            }
            tmpPath = _strPath;
        }

        // instantiate
        gobj = Object.Instantiate( gobjData ) as GameObject;
        if( gobj == null ) return;
        
        // Instantiate appends "(Clone)" to the name, so the copy is renamed to the path; the name
        // lookups in the loaders depend on this.
        gobj.name = tmpPath;

        gobj.SetActive( false );
        // The copy is kept inactive under the container. Because it is there, Terminate can
        // destroy it through the list and through the container.
        gobj.transform.parent = m_gObjPreloadContainer.transform;
        m_listPreLoadings.Add( gobj );

    }
//---------------------------------------------------------


//---------------------------------------------------------
// Special case Load
//---------------------------------------------------------
    public static GameObject LoadProjectileWithScript( out ObjectProjectile _objProjScript, string _strPath, ObjectActor _cActor )
    {
        // Clones a preloaded projectile for an actor. _cActor must not be null. When the actor is
        // inverse, the "_Inv" copy is preferred and the plain one is the fallback. If neither was
        // preloaded, it returns null with _objProjScript null.
        GameObject      result      = null;
        string          inversePath = string.Empty;
        GameObject      gobject     = null;
        GameObject      gobjRes     = null;

        _objProjScript = null;

        if( _strPath == null ) {return result;}
        if( _strPath.Length <= 0 ) {return result;}
        if( _strPath.Equals( ObjectConstValues.OBJECTRESOURCE_PATH ) ) {return result;}
        
        if( _cActor.isInverse )
        {
            inversePath = string.Format( "{0}_Inv", _strPath );
            gobject = m_listPreLoadings.Find( go => go.name.Equals( inversePath ) );
        }
        if( gobject == null )
        {
            gobject = m_listPreLoadings.Find( go => go.name.Equals( _strPath ) );
        }

        if( gobject == null )
        {
            return null;
        }

        // instantiate
        gobjRes = Object.Instantiate( gobject ) as GameObject;
        // The preloaded source is inactive, so the clone starts inactive and is switched on below.
        if( gobjRes == null ) return null;


        gobjRes.SetActive( true );
        // The parent setter keeps the world position, so the prefab's own local offset is saved
        // and reapplied after reparenting under the projectile node.
        Transform tm = gobjRes.transform;
        Vector3 localPos = tm.localPosition;
        if( _cActor.projectileNode != null )
        {
            tm.parent = _cActor.projectileNode.transform;
        }
        tm.localPosition = localPos;
        
        // Flips the clone to match the actor's facing, including an inverse copy.
        tm.Inverse( _cActor.isInverse );

        // This is null when the prefab has no ObjectProjectile component.
        _objProjScript = gobjRes.GetComponent<ObjectProjectile>();

        return gobjRes;
    }

    /// <summary>
    /// Loads straight from the graphic bundle instead of the preload list and tags the result with
    /// the combo tag. For an inverse actor, an asset at the path plus the inverse extension is used
    /// when it exists; only the plain-path fallback is flipped with Inverse.
    /// </summary>
    public static GameObject LoadProjectileSkill( out ObjectProjectile _objProjScript, string _strPath, ObjectActor _cActor )
    {
        GameObject result = null;

        _objProjScript = null;

        if( _strPath == null ) {return result;}
        if( _strPath.Length <= 0 ) {return result;}
        if( _strPath.Equals( ObjectConstValues.OBJECTRESOURCE_PATH ) ) {return result;}

        // load skill projectiles
        if( _cActor.isInverse )
        {
            // PrefabExists returns a UnityEngine.Object, whose bool conversion is false for null
            // or destroyed objects.
            Object gobjData = Common.Util.PrefabExists( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, _strPath + ComboManager.INVERSE_PROJ_PATH_EXT );
            // inverse projecile
            if( gobjData )
            {
                result = Common.Util.LoadGameObjectNotInitWithScript<ObjectProjectile>( out _objProjScript, _cActor.projectileNode, gobjData, ComboManager.tagComboType );
            }
        }
        // not found inverse projectile
        if( result == null )
        {
            // The out script is overwritten here, so it always describes the object that is
            // returned.
            result = Common.Util.LoadGameObjectNotInitWithScript<ObjectProjectile>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, out _objProjScript, _cActor.projectileNode, _strPath, ComboManager.tagComboType );

            Transform tm = result.transform;
            tm.Inverse( _cActor.isInverse );

        }

        return result;
    }

    /// <summary>
    /// Clones the damage-number template made in LoadInGameObjects and returns it active. The clone
    /// is tagged as a world effect, attached under the damage-font parent when one was found, and
    /// given identity local transform values, so it sits at the parent's origin until the caller
    /// moves it.
    /// </summary>
    public static GameObject LoadDamageFont( out DamageLabel _script )
    {
        _script = null;

        GameObject result = Object.Instantiate( m_gObjDamageFont ) as GameObject;
        // With `as GameObject`, a clone of another type also reaches this check as null.
        if( result == null ) return null;
        result.SetActive( true );

        Transform tm = result.transform;
        // tag name
        result.tag = ObjectConstValues.STR_WORLD_EFFECT;
        // set parent
        if( m_gObjDmgFontParent != null )
        {
            tm.parent = m_gObjDmgFontParent.transform;
        }
        // init transforms
        tm.localScale = Vector3.one;
        // Because this is reset after parenting, the clone takes its position and scale from the
        // parent, not from the template.
        tm.localPosition = Vector3.zero;
        tm.localRotation = Quaternion.identity;

        _script = result.GetComponent<DamageLabel>();

        return result;
    }

    /// <summary>
    /// Clones the same damage-number template as LoadDamageFont but reads its Damage_Plane
    /// component, which is null if the template has none. No parent is set and the scale is kept.
    /// </summary>
    public static GameObject LoadDamagePlane( out Damage_Plane _script )
    {
        _script = null;

        GameObject result = Object.Instantiate( m_gObjDamageFont ) as GameObject;
        if( result == null ) return null;
        result.SetActive( true );

        Transform tm = result.transform;
        // tag name
        result.tag = ObjectConstValues.STR_WORLD_EFFECT;
        // init transforms
        tm.localPosition = Vector3.zero;
        // With no parent, local values are world values, so the clone starts at the world origin
        // with no rotation.
        tm.localRotation = Quaternion.identity;

        _script = result.GetComponent<Damage_Plane>();

        return result;
    }

    /// <summary>
    /// Loads an effect from the graphic bundle onto _ObjAttach and tags it as a world effect. For
    /// an inverse actor, the asset at the path plus the inverse extension is used when it exists,
    /// and the plain path otherwise. Nothing is flipped here.
    /// </summary>
    public static GameObject LoadToActorFromPath( string _strPath, ObjectActor _cActor, GameObject _ObjAttach, bool _bInverseType = true )
    {
        GameObject result = null;

        if( _strPath == null ) {return result;}
        if( _strPath.Length <= 0 ) {return result;}
        if( _strPath.Equals( ObjectConstValues.OBJECTRESOURCE_PATH ) ) {return result;}

        Object gobjInv = null;
        if( _cActor.isInverse ) // inverse version check
        {
            gobjInv = Common.Util.PrefabExists( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, _strPath + ComboManager.INVERSE_PROJ_PATH_EXT );
        }

        if( gobjInv )
        {
            // Used only when the inverse asset exists; a failed load leaves result null, and the
            // plain path is tried next.
            result = Common.Util.LoadGameObjectNotInit( _ObjAttach, gobjInv, ObjectConstValues.STR_WORLD_EFFECT );
        }

        if( result == null )
        {
            result = Common.Util.LoadGameObjectNotInit( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, _ObjAttach, _strPath, ObjectConstValues.STR_WORLD_EFFECT );
        }

        return result;
    }

    /// <summary>
    /// Same as LoadToActorFromPath, but the path comes from the resource table. The path column for
    /// the key is prefixed with the object resource folder, so a key whose column holds "Fx/Slash"
    /// loads OBJECTRESOURCE_PATH + "Fx/Slash". An empty key or an empty table value returns null.
    /// </summary>
    public static GameObject LoadToActorFromKey( string _strResKey, ObjectActor _cActor, GameObject _ObjAttach, bool _bInverseType = true )
    {
        GameObject result = null;

        if( _strResKey == null ) {return result;}
        if( _strResKey.Length <= 0 ) {return result;}

        string tmppath = MultiTypeBaseListManager<ResourceManager>.getInstance().getValue( 
            ( int )ResourceManager.Column.ResourcePath, _strResKey );
        if( tmppath == null ) return result;
        if( tmppath.Length <= 0 ) return result;
        string strPath = ObjectConstValues.OBJECTRESOURCE_PATH + tmppath;

        Object gobjInv = null;
        if( _cActor.isInverse ) // inverse version check
        {
            gobjInv = Common.Util.PrefabExists( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, strPath + ComboManager.INVERSE_PROJ_PATH_EXT );
        }

        if( gobjInv )
        {
            result = Common.Util.LoadGameObjectNotInit( _ObjAttach, gobjInv, ObjectConstValues.STR_WORLD_EFFECT );
        }

        if( result == null )
        {
            result = Common.Util.LoadGameObjectNotInit( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, _ObjAttach, strPath, ObjectConstValues.STR_WORLD_EFFECT );
        }

        return result;
    }

    /// <summary>
    /// Returns an active clone of a preloaded effect with no parent set, leaving placement to the
    /// caller. With _bInverse the "_Inv" copy is preferred; with _bCheckInv as well, a missing
    /// "_Inv" copy is loaded from the bundle and added to the preload list, so later calls find it
    /// by name. Otherwise, or if nothing is found, the plain name is used, and null is returned
    /// when it was not preloaded either.
    /// </summary>
    public static GameObject LoadPreLoadEffect( string _strPath, bool _bInverse, bool _bCheckInv = false )
    {
        GameObject  result          = null;
        string      inversePath     = string.Empty;
        GameObject  gobject         = null;
        GameObject  gobjRes         = null;

        if( _strPath == null ) {return result;}
        if( _strPath.Length <= 0 ) {return result;}
        if( _strPath.Equals( ObjectConstValues.OBJECTRESOURCE_PATH ) ) {return result;}
        
        if( _bInverse )
        {
            inversePath = string.Format( "{0}_Inv", _strPath );
            gobject = m_listPreLoadings.Find( go => go.name.Equals( inversePath ) );

            if( gobject == null && _bCheckInv )
            {
                Object gobjRes_tmp = null;
                // check if have inversed resource
                gobjRes_tmp = Common.Util.getObject<GameObject>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, inversePath );
                // if have resource, do inversed preload
                if( gobjRes_tmp != null )
                {
                    // The new preload copy is named by the inverse path so later lookups match it,
                    // and it is kept inactive under the container like those made by AddPreLoad.
                    gobject = Object.Instantiate( gobjRes_tmp ) as GameObject;
                    gobject.name = inversePath;

                    gobject.SetActive( false );
                    gobject.transform.parent = m_gObjPreloadContainer.transform;

                    m_listPreLoadings.Add( gobject );
                }
            }
        }
        if( gobject == null )
        {
            gobject = m_listPreLoadings.Find( go => go.name.Equals( _strPath ) );
        }

        if( gobject == null )
        {
            return null;
        }

        // instantiate
        gobjRes = Object.Instantiate( gobject ) as GameObject;
        // The preloaded copy stays inactive; only this clone is switched on.
        if( gobjRes == null ) return null;
        
        gobjRes.SetActive( true );

        return gobjRes;
    }
//---------------------------------------------------------

//-----------------------------------------------------------------------------
// Dummy
//-----------------------------------------------------------------------------
    public static void TestDummyModify( int _nType, float _fValue )
    {
    }

//-----------------------------------------------------------------------------
// Value Parsing
//-----------------------------------------------------------------------------

    public static void GetGainItem( ref Dictionary<int, int> _dicGains, ref List<Dictionary<string, object>> _listGains )
    {
        // Turns item-UID to count pairs into reward rows with "UID" and "Count" keys appended to
        // _listGains, which must not be null. Items that the item manager does not return are
        // skipped, and nothing is added when it returns none.
        Dictionary<string, object> dicTmp = null;

        ItemBase cItem = null;

        List<int> listItemUID = new List<int>();
        foreach( KeyValuePair<int, int> keyGains in _dicGains )
        {
            if( !listItemUID.Contains( keyGains.Key ) ) listItemUID.Add( keyGains.Key );
        }
        // All items are fetched in one call, which is why the UIDs are gathered first.
        Dictionary<int, ItemBase> dicItems = ManagerBase<ItemManager>.getInstance().getItems( listItemUID );
        listItemUID = null;

        if( dicItems == null || dicItems.Count <= 0 ) return;

        foreach( KeyValuePair<int, int> keyGains in _dicGains )
        {
            if( !dicItems.ContainsKey( keyGains.Key ) ) continue;
            
            object objTmp = dicItems[keyGains.Key];
            if( objTmp == null )continue;
            cItem = objTmp as ItemBase;
            if( cItem == null ) continue;

            // This relies on object.ToString returning the full type name, which holds only if the
            // item class does not override it. Equipment is split into single rows: {1001: 3}
            // gives three rows with Count 1 each. Any other item gives one row with Count 3.
            if( objTmp.ToString().Equals( "dotUnity.Item.ItemEquip" ) )
            {
                for( int i = 0; i < keyGains.Value; i++ )
                {
                    dicTmp = new Dictionary<string, object>();
                    dicTmp.Add( "UID", (int)keyGains.Key );
                    dicTmp.Add( "Count", 1 );

                    _listGains.Add( dicTmp );
                }
            }
            else
            {
                dicTmp = new Dictionary<string, object>();
                dicTmp.Add( "UID", keyGains.Key );
                dicTmp.Add( "Count", keyGains.Value );

                _listGains.Add( dicTmp );
            }
        }
        // Clears the dictionary returned by the manager; only the local reference is dropped.
        dicItems.Clear(); 
        dicItems = null;
    }

//-----------------------------------------------------------------------------
// Monster Loading
//-----------------------------------------------------------------------------
    public static void LoadStage( ref ChapterInfo _cChapter, ref StageInfo _cStageInfo )
    {
        // Resolves the current chapter and stage from the global ids. If the chapter is missing or
        // the stage index is -1, the refs are left as they were and the game returns to the main
        // UI, when a main component is set. The stage info is stored globally even when it is
        // null, and only a log reports that.
        _cChapter = ManagerBase<StageManager>.getInstance().getItem<ChapterInfo>( 3, GlobalVariables.g_nCurrentChapter );
        if( _cChapter == null )
        {
            Debug.Log( "-- InGameStarter - LoadStart - ChapterInfo null" );
            if( m_cInGameMain != null ) m_cInGameMain.ReturnUIMain(); 

            return;
        }

        int nStageIdx = _cChapter.getStageUIDfromStageUID( GlobalVariables.g_nCurrentStageUID );
        if( nStageIdx <= -1 )
        {
            Debug.Log( "-- InGameStarter - LoadStart - nStageIdx null" );
            if( m_cInGameMain != null ) m_cInGameMain.ReturnUIMain();

            return;
        }

        _cStageInfo = ManagerBase<StageManager>.getInstance().getItem<StageInfo>( 1, nStageIdx );
        GlobalVariables.g_cStageInfo = _cStageInfo;
        if( _cStageInfo == null )
        {
            Debug.Log( "-- InGameStarter - LoadStart - StageInfo null _ nStageIdx : " + nStageIdx );
        }
    }

    /// <summary>
    /// A null stage returns before Clear, so the caller's dictionary keeps its earlier contents.
    /// </summary>
    public static void LoadMonster( ref Dictionary<int, List<int>> _dicTotalMonsterList, StageInfo _cStageInfo, eMonsterAppearMode _eMode = eMonsterAppearMode.ADVENTURE )
    {
        if( _cStageInfo == null )
        {
            return;
        }

        // Monsters matching chapter, stage index, difficulty and appear mode are grouped as wave
        // index to UID list. The UIDs in a wave follow the table's enumeration order.
        _dicTotalMonsterList.Clear();
        Dictionary<int, MonsterInfo> dicTmp = ManagerBase<MonsterManager>.getInstance().getItemsAll<int, MonsterInfo>( 0 );
        foreach( KeyValuePair<int, MonsterInfo> keyMonInfo in dicTmp )
        {
            if( keyMonInfo.Value.m_nChapter != _cStageInfo.m_nChapter ) continue;
            if( keyMonInfo.Value.m_nStageIdx != _cStageInfo.m_nStageIdx ) continue;
            if( keyMonInfo.Value.m_eDifficult != _cStageInfo.m_eLvOfDifficulty ) continue;
            if( keyMonInfo.Value.m_eAppearMode != _eMode ) continue;

            if( _dicTotalMonsterList.ContainsKey( keyMonInfo.Value.m_nWaveIdx ) )
            {
                _dicTotalMonsterList[keyMonInfo.Value.m_nWaveIdx].Add( keyMonInfo.Value.m_nUID );
            }
            else
            {
                List<int> listTmp = new List<int>();
                listTmp.Add( keyMonInfo.Value.m_nUID );
                _dicTotalMonsterList.Add( keyMonInfo.Value.m_nWaveIdx, listTmp );
            }
        }
    }

    /// <summary>
    /// Infinity tower monsters belong to the tower stage whose UID equals the monster UID divided
    /// by 100, modulo 10000. With integer division, UID 1234501 gives 12345, then 2345, so it
    /// matches tower stage 2345. A null stage returns before the dictionary is cleared.
    /// </summary>
    public static void LoadMonster( ref Dictionary<int, List<int>> _dicTotalMonsterList, InfinityTowerStageInfo _cInfinityTowerStageInfo, eMonsterAppearMode _eMode = eMonsterAppearMode.INFINITY_TOWER )
    {
        if( _cInfinityTowerStageInfo == null )
        {
            return;
        }

        _dicTotalMonsterList.Clear();
        int tmp = _cInfinityTowerStageInfo.m_nUID;
        Dictionary<int, MonsterInfo> dicTmp = ManagerBase<MonsterManager>.getInstance().getItemsAll<int, MonsterInfo>( 0 );
        foreach( KeyValuePair<int, MonsterInfo> keyMonInfo in dicTmp )
        {
            if( keyMonInfo.Value.m_eAppearMode != _eMode ) continue;
            if( ( keyMonInfo.Value.m_nUID / 100 % 10000 ) != tmp ) continue;

            if( _dicTotalMonsterList.ContainsKey( keyMonInfo.Value.m_nWaveIdx ) )
            {
                _dicTotalMonsterList[keyMonInfo.Value.m_nWaveIdx].Add( keyMonInfo.Value.m_nUID );
            }
            else
            {
                List<int> listTmp = new List<int>();
                listTmp.Add( keyMonInfo.Value.m_nUID );
                _dicTotalMonsterList.Add( keyMonInfo.Value.m_nWaveIdx, listTmp );
            }
        }
    }

    /// <summary>
    /// Uses every monster with the given appear mode, with no stage filter, grouped by wave index.
    /// </summary>
    public static void LoadMonster( ref Dictionary<int, List<int>> _dicTotalMonsterList, eMonsterAppearMode _eMode = eMonsterAppearMode.BATTLE_STORY )
    {
        _dicTotalMonsterList.Clear();
        Dictionary<int, MonsterInfo> dicTmp = ManagerBase<MonsterManager>.getInstance().getItemsAll<int, MonsterInfo>( 0 );
        foreach( KeyValuePair<int, MonsterInfo> keyMonInfo in dicTmp )
        {
            if( keyMonInfo.Value.m_eAppearMode != _eMode ) continue;
            if( _dicTotalMonsterList.ContainsKey( keyMonInfo.Value.m_nWaveIdx ) )
            {
                _dicTotalMonsterList[keyMonInfo.Value.m_nWaveIdx].Add( keyMonInfo.Value.m_nUID );
            }
            else
            {
                List<int> listTmp = new List<int>();
                listTmp.Add( keyMonInfo.Value.m_nUID );
                _dicTotalMonsterList.Add( keyMonInfo.Value.m_nWaveIdx, listTmp );
            }
        }
    }
//-------------------------------------------------------------------------
// Common Functions
//-------------------------------------------------------------------------
    public static void SetpowerPenalty( this float _fPowerGapValue )
    {
        // Extension that picks the first penalty row, in array order, whose powerGap is at least
        // the given value. With gaps {10, 20, 30}, a value of 15 picks index 1. When no row
        // qualifies, the last index is used, so 35 picks 2 and an empty table gives -1.
        for( int i = 0; i < Settings.POWER_PENALTY.Length; i++ )
        {
            if( _fPowerGapValue <= Settings.POWER_PENALTY[i].powerGap )
            {
                Settings.POWER_PENALTY_TYPE = (int)i;
                Debug.Log( Settings.POWER_PENALTY[i].powerGap + " | " + Settings.POWER_PENALTY[i].powerPenalty + " | " + Settings.POWER_PENALTY[i].viewColor );

                return;
            }
        }

        Settings.POWER_PENALTY_TYPE = (int)( Settings.POWER_PENALTY.Length - 1 );
    }

    /// <summary>
    /// Flips a transform for an inverse actor and keeps the y scale magnitude, so calling it twice
    /// with the same flag changes nothing. Scaling y by -1 and then rotating 180° about z turns (x,
    /// y) into (-x, y), which mirrors the object left to right. Passing false restores a z rotation
    /// of 0 and a positive y scale.
    /// </summary>
    public static void Inverse( this Transform _tm, bool _bIsInverse )
    {
        Vector3 localRot = _tm.localEulerAngles;
        Vector3 localScale = _tm.localScale;
        if( _bIsInverse )
        {
            localRot.z = -180.0f;
            localScale.y = -1.0f * Mathf.Abs( localScale.y );
        }
        else
        {
            localRot.z = 0.0f;
            localScale.y = 1.0f * Mathf.Abs( localScale.y );
        }
        _tm.localEulerAngles = localRot;
        _tm.localScale = localScale;
    }

    /// <summary>
    /// Sets the zoom button sprite for zoom indices 0, 1 and 2. Any other index leaves the sprite
    /// unchanged, and nothing happens when no sprite is assigned.
    /// </summary>
    public static void SetZoomCamUI()
    {
        if( m_sprZoomCamUI != null )
        {
            switch( Settings.FOV_ZOOM_IN_INDEX )
            {
                case 0:
                    m_sprZoomCamUI.spriteName = NGUIManager.STR_OBJ_NAME_ZOOM0;
                    break;
                case 1:
                    m_sprZoomCamUI.spriteName = NGUIManager.STR_OBJ_NAME_ZOOM2;
                    break;
                case 2:
                    m_sprZoomCamUI.spriteName = NGUIManager.STR_OBJ_NAME_ZOOM3;
                    break;
            }
        }
    }

    /// <summary>
    /// Extension that walks the clip enum and returns the first clip that is present and playing.
    /// It looks clips up by the StringsManager string but checks playing by the enum name.
    /// </summary>
    public static AnimationClip GetCurrentPlayClip( this Animation _anim )
    {
        AnimationClip clip = null;
        for( int i = 0; i < (int)eANIMATIONCLIP.MAX; i++ )
        {
            clip = _anim.GetClip( StringsManager.GetAnimationString((eANIMATIONCLIP)i) );
            if( clip != null )
            {
                if( _anim.IsPlaying( ((eANIMATIONCLIP)i).ToString() ) )
                    return clip;
            }
        }
        // When no clip is playing, this returns what GetClip gave for the last enum value, which
        // can be null or a clip that is not playing.
        return clip;
    }
}
