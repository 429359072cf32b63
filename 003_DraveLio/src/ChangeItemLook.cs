/*
 * Swaps the models hung on a character rig so its body, weapon or furniture matches what is
 * equipped. changeWeapon may first replace the whole character object through its ref parameter
 * with a costume or avatar model. It then picks a weapon resource: epic sword, then right-hand
 * item, then the hero's default item, then a per-class default path. The weapon is loaded under a
 * weapon node; archers instead have bow and arrow models passed to duplicateGameObject with their
 * hand nodes. changeMonsterWeapon repeats the weapon steps from class defaults and fixed item
 * UIDs, and changeHeroHouseTool reuses the same nodes for furniture.
 */
using UnityEngine;

/// <summary>
/// 의상이나 무구(무기,방어구)를 상황(상태)에 따라 바꾸는 도움을 준다.
/// </summary>
public static partial class ChangeItemLook
{
	/// <summary>
	/// Child node names searched for on the rig: non-archer weapons hang under the root node, and
	/// the archer quiver sits under the arrow node.
	/// </summary>
	private static string PATH_WEAPON_FIND_ROOT     	= "Dummy_Weapon";
    private static string PATH_WEAPON_FIND_BOW			= "Bow_L";
	private static string PATH_WEAPON_FIND_ARROW		= "Arrow_R";
	private static string PATH_WEAPON_EFFECT			= "Effect";
    private static string PATH_WEAPON_EFFECT_EPIC       = "Effect_LevelUpGrade";

	/// <summary>
	/// Destroys the quiver of an archer: it hangs as the first child of the Arrow_R node. Returns
	/// false when the node or the quiver is not there.
	/// </summary>
	private static bool DestroyArrow(GameObject _gObjTarget)
	{
		GameObject gObjArrow = Common.Util.getFindChild(_gObjTarget, PATH_WEAPON_FIND_ARROW, true);
		// Both a missing node and a node with no children give false, and nothing is destroyed.
		if (gObjArrow == null || gObjArrow.transform.childCount <= 0)
			return false;

		// Only the first child is removed; any later children under the node stay.
		// DestroyImmediate takes it out at once, before the next search in the same frame.
		GameObject.DestroyImmediate(gObjArrow.transform.GetChild(0).gameObject);
		return true;
	}

	/// <summary>
	/// 외형이 바뀌는 아이템인가?
	/// </summary>
	/// <param name="_eEquipType"></param>
	/// <returns></returns>
	public static bool		IsChangeLookItem	( EQUIPMENTTYPE.eEQUIP _eEquipType )
	{
		// Exactly four slots count as changing the look: avatar, right hand, left hand and epic
		// sword. Any other slot gives false.
		return ( _eEquipType == EQUIPMENTTYPE.eEQUIP.AVATAR ||  _eEquipType == EQUIPMENTTYPE.eEQUIP.RIGHT_HAND || _eEquipType == EQUIPMENTTYPE.eEQUIP.LEFT_HAND || _eEquipType == EQUIPMENTTYPE.eEQUIP.EPIC_SWORD);
	}

	/// <summary>
	/// 가구 오브젝트를 변경하는 함수.
	/// </summary>
	/// <param name="_gObjTarget">랜더링될 오브젝트(로드하여 붙임).</param>
	/// <param name="_eClass">히어로 직업 클래스</param>
	/// <param name="_cInvenHeroInfo">히어로 정보</param>
	/// <param name="_strToolName">가구 이름</param>
    public static void changeHeroHouseTool(ref GameObject _gObjTarget, COMMONTYPE.eCLASS _eClass, InvenHeroInfo _cInvenHeroInfo, string _strToolName)
    {
		// The resource path is the furniture folder prefix followed by the tool name, e.g. a tool
		// named "Desk" loads PATH_HOME_FURNITURE + "Desk".
		string			strFullResName		= RenderingManager.PATH_HOME_FURNITURE + _strToolName;

        GameObject obFindToolSet = null;
        // Archers clear the "left" node if it exists and otherwise the "right" node, never both.
        // Other classes clear the weapon root node.
        if (_eClass == COMMONTYPE.eCLASS.ARCHER)
        {
            obFindToolSet = Common.Util.getFindChild(_gObjTarget, "left", true);
            if (obFindToolSet)
            {
                Common.Util.removeChildObjectAll(obFindToolSet);
            }
            else
            {
                obFindToolSet = Common.Util.getFindChild(_gObjTarget, "right", true);
                if (obFindToolSet)
                {
                    Common.Util.removeChildObjectAll(obFindToolSet);
                }
            }
        }
        else
        {
            obFindToolSet = Common.Util.getFindChild(_gObjTarget, PATH_WEAPON_FIND_ROOT, true);
            if (obFindToolSet)
            {
                Common.Util.removeChildObjectAll(obFindToolSet);
            }
        }
        // The model is loaded under whichever node was found and cleared, then renamed to the bare
        // tool name instead of the full resource path.
        GameObject gObjTool = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, obFindToolSet, strFullResName);
        if (gObjTool != null)
            gObjTool.name = _strToolName;
        // Re-applies the target's own layer to its whole hierarchy so the newly attached furniture
        // renders on the same layer as the character.
        Common.Util.setLayerRecursively(_gObjTarget, _gObjTarget.layer, true);
    }

	/// <summary>
	/// 무기를 교체한다.
	/// 해꼭지 : 궁수의 경우 활 문제는 는 Bow_L의 첫번째 자식에서, 화살에 파티클이 붙은 문제는 화살은 Arrow_R 첫번째 자삭에 쿼이버(quiver)가 붙음
	/// </summary>
	/// <param name="_gObjTarget">교체하려는 게임오브젝트</param>
	/// <param name="_refInvenHeroInfo">장착중인 게임 정보</param>
    public static void changeWeapon(ref GameObject _gObjTarget, COMMONTYPE.eCLASS _eClass, InvenHeroInfo _cInvenHeroInfo, int _nUID = -1, bool _bCheckAvatar = true)
    {
        // A null target only logs; nothing is loaded and the ref is left as it is.
        if (_gObjTarget == null)
        {
            Debug.LogError("changeWeapon. there is no find target character");
            return;
        }

        GameObject gFindHandNodeFrom = null;
        GameObject gFindHandNodeTo = null;
        EquipmentInfo equipResultInfo = null;
        bool bAvatarLoaded = false;

        // The target is forced active while nodes are searched and models loaded. The saved state
        // is put back on the non-archer path and after bow or crossbow wiring. Every other archer
        // exit leaves the target active.
        bool bTragetActiveState = _gObjTarget.activeSelf;
        _gObjTarget.SetActive(true);

        string szDefaultResPath = "";

        // The class default is the character folder plus a per-class string from ResourceManager.
        // A class not listed keeps the empty path.
        switch (_eClass)
        {
            case COMMONTYPE.eCLASS.KNIGHT: //기사
                szDefaultResPath = RenderingManager.PATH_CHARACTER + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ITEMTYPE.eBASE.AVATAR, ResourceManager.VALUE_STRING.AVATAR_RES_DEFAULT_KNIGHT_PIERCING);
                break;

            case COMMONTYPE.eCLASS.PRIEST: //승려
                szDefaultResPath = RenderingManager.PATH_CHARACTER + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ITEMTYPE.eBASE.AVATAR, ResourceManager.VALUE_STRING.AVATAR_RES_DEFAULT_PRIEST_PIERCING);
                break;

            case COMMONTYPE.eCLASS.ROGUE: //도적
                szDefaultResPath = RenderingManager.PATH_CHARACTER + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ITEMTYPE.eBASE.AVATAR, ResourceManager.VALUE_STRING.AVATAR_RES_DEFAULT_ROGUE_PIERCING);
                break;

            case COMMONTYPE.eCLASS.WIZARD: //마법사
                szDefaultResPath = RenderingManager.PATH_CHARACTER + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ITEMTYPE.eBASE.AVATAR, ResourceManager.VALUE_STRING.AVATAR_RES_DEFAULT_WIZARD_PIERCING);
                break;

            case COMMONTYPE.eCLASS.ARCHER: //궁수
                szDefaultResPath = RenderingManager.PATH_CHARACTER + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ITEMTYPE.eBASE.AVATAR, ResourceManager.VALUE_STRING.AVATAR_RES_DEFAULT_ARCHER_PIERCING);
                break;
        }

        if (szDefaultResPath == null)
        {
            Debug.LogError("changeWeapon. there is no avatar class (" + _eClass.ToString());
        }

        // Only a positive UID enters here, so the default -1 and 0 go straight to the inventory
        // path. The body is replaced only when the item is an avatar, _bCheckAvatar is set and the
        // target has a parent, because the new model is loaded under that parent.
        if (_nUID > 0)
        {
            equipResultInfo = ManagerBase<ItemManager>.getInstance().getItem<EquipmentInfo>(_nUID);
            if (equipResultInfo != null && _bCheckAvatar && equipResultInfo.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
            {
                // The new model is loaded as a sibling of the old one, under the same parent.
                Transform tf = _gObjTarget.transform.parent;

                if (tf != null)
                {
                    // 새로운 게임오브젝트를 로드합니다.
                    GameObject gObject = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, tf.gameObject, equipResultInfo.getResPath(0), _gObjTarget.tag);
                    if (gObject != null)
                    {
                        // 기존의 정보를 최대한 복사합니다.
                        gObject.layer = _gObjTarget.layer;
                        gObject.name = _gObjTarget.name;
                        gObject.transform.localPosition = _gObjTarget.transform.localPosition;
                        gObject.transform.localRotation = _gObjTarget.transform.localRotation;
                        gObject.transform.localScale = _gObjTarget.transform.localScale;

                        // 기존 게임 오브젝트는 파괴하고, 대신 새로 만든 오브젝트를 참조하도록 합니다.
                        GameObject.DestroyImmediate(_gObjTarget);

                        // The new object takes over the old layer, name, tag and local transform,
                        // so it sits where the old one sat in the hierarchy.
                        gObject.transform.parent = tf;
                        // Writing through the ref hands the caller the new object; the old
                        // reference now points to a destroyed object.
                        _gObjTarget = gObject;
                        bAvatarLoaded = true;
                    }
                }
            }

            // Cleared whether or not a reload happened, so the weapon search below starts fresh.
            // The costume or avatar block runs only when no avatar was loaded from the UID.
            equipResultInfo = null;
        }
        
		// After the UID block equipResultInfo is always null, so this test comes down to whether
		// an avatar was loaded from the UID.
		if ( equipResultInfo == null && !bAvatarLoaded )
		{
			InvenItemInfo	invenAvatar		= null;	
			// A worn costume takes priority over the item in the avatar slot.
			if ( _cInvenHeroInfo.costumeCode > 0 )
			{
				equipResultInfo		= _cInvenHeroInfo.GetCostumeItem() as EquipmentInfo;
			}
			else
			{
				invenAvatar = _cInvenHeroInfo.getEquipItemInfo( EQUIPMENTTYPE.eEQUIP.AVATAR );

				if (invenAvatar != null)
				{
					equipResultInfo = invenAvatar.getItemInfo(ITEMTYPE.eBASE.AVATAR, false) as EquipmentInfo;
				}
			}

			// This reload does the same swap as the UID path, but it does not set bAvatarLoaded.
			if (equipResultInfo != null && _bCheckAvatar)
			{
				Transform tf = _gObjTarget.transform.parent;
				
				if (tf != null)
				{
					// 새로운 게임오브젝트를 로드합니다.
					GameObject gObject = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, tf.gameObject, equipResultInfo.getResPath(0), _gObjTarget.tag);
					if (gObject != null)
					{
						// 기존의 정보를 최대한 복사합니다.
						gObject.layer = _gObjTarget.layer;
						gObject.name = _gObjTarget.name;
						gObject.transform.localPosition = _gObjTarget.transform.localPosition;
						gObject.transform.localRotation = _gObjTarget.transform.localRotation;
						gObject.transform.localScale = _gObjTarget.transform.localScale;

						// 기존 게임 오브젝트는 파괴하고, 대신 새로 만든 오브젝트를 참조하도록 합니다.
						GameObject.DestroyImmediate(_gObjTarget);

						gObject.transform.parent = tf;
						_gObjTarget = gObject;
					}
				}
			}
			
			// Cleared so the weapon choice below starts from nothing whether or not a body was
			// loaded.
			equipResultInfo = null;
		}

		// Weapon priority: an equipped epic sword wins over the right-hand item.
		if ( equipResultInfo == null )
		{
			//전설장착중이면 전설로 준다.
			InvenItemInfo infoEpicSword = _cInvenHeroInfo.getEquipItemInfo( EQUIPMENTTYPE.eEQUIP.EPIC_SWORD );
			
			if ( infoEpicSword != null )
			{
				equipResultInfo = infoEpicSword.getItemInfo( ITEMTYPE.eBASE.EPIC_SWORD , false ) as EquipmentInfo;
			}
		}
		
		if ( equipResultInfo == null )
		{
			InvenItemInfo invenWeapon = _cInvenHeroInfo.getEquipItemInfo( EQUIPMENTTYPE.eEQUIP.RIGHT_HAND );
			if (invenWeapon != null)
			{
				equipResultInfo = invenWeapon.getItemInfo(ITEMTYPE.eBASE.EQUIPMENT, false) as EquipmentInfo;
			}
		}

        string szResultAvatarPath = "";
		if ( equipResultInfo != null )
		{
			// In this code resource index 1 is the weapon model and index 0 the body model.
			szResultAvatarPath = equipResultInfo.getResPath( 1 );
		}		
				
		// Only a null path falls back here. When no item was found the path stays "", and this
		// block is skipped; the load-failure fallback below then applies if that load returns
		// null.
		if ( szResultAvatarPath == null )
        {
            // Falls back to the hero's default equipment item found by hero code. If that item has
            // no path either, the class default path is used. If the hero is not found, the path
            // stays null.
            HeroInfo heroInfo = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(_cInvenHeroInfo.code);
            if (heroInfo != null)
            {
                equipResultInfo = ManagerBase<ItemManager>.getInstance().getItem<EquipmentInfo>(heroInfo.m_nDefaultEquipItemUID);
                if (equipResultInfo != null)
                {
                    szResultAvatarPath = equipResultInfo.getResPath(1);
                }

                if (szResultAvatarPath == null)
                {
                    szResultAvatarPath = szDefaultResPath;
                }
            }
        }

        if (_eClass == COMMONTYPE.eCLASS.ARCHER) //궁수
        {
            // Archers carry the bow in the "left" node, which is emptied before the weapon model
            // is loaded under it.
            gFindHandNodeFrom = Common.Util.getFindChild(_gObjTarget, "left", true);
            if (gFindHandNodeFrom)
            {
                Common.Util.removeChildObjectAll(gFindHandNodeFrom);
            }

            gFindHandNodeTo = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gFindHandNodeFrom, szResultAvatarPath);
            // On a failed load, tries the hero's default item, then the class default path. In
            // that last case equipResultInfo is nulled, so no bow or crossbow wiring follows.
            if (gFindHandNodeTo == null)
            {
                szResultAvatarPath = "";

                HeroInfo heroInfo = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(_cInvenHeroInfo.code);
                if (heroInfo != null)
                {
                    equipResultInfo = ManagerBase<ItemManager>.getInstance().getItem<EquipmentInfo>(heroInfo.m_nDefaultEquipItemUID);
                    if (equipResultInfo != null)
                    {
                        szResultAvatarPath = equipResultInfo.getResPath(1);
                    }
                }

                gFindHandNodeTo = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gFindHandNodeFrom, szResultAvatarPath);
                if (gFindHandNodeTo == null)
                {
                    gFindHandNodeTo = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gFindHandNodeFrom, szDefaultResPath);
                    szResultAvatarPath = szDefaultResPath;
                    equipResultInfo = null;
                }         
            }

            // The log says which of the two nodes was missing.
            if (gFindHandNodeFrom == null || gFindHandNodeTo == null)
            {
                Debug.LogError("changeWeapon. there is no find parent left hand, right hand gFindHandNodeFrom = " + (gFindHandNodeFrom == null ? "null" : "not null") + " gFindHandNodeTo =" + (gFindHandNodeTo == null ? "null" : "not null"));
                return;
            }

            if (gFindHandNodeFrom != null)
            {
                if (gFindHandNodeTo != null)
                {
                    // The layer is pushed down again so the new weapon model renders with the
                    // character.
                    Common.Util.setLayerRecursively(_gObjTarget, _gObjTarget.layer, true);
                }
            }
            
            // A class-default weapon has no item info, so this return also skips the idle clip
            // below.
            if (equipResultInfo == null)
                return;

            // A detail of NOTUSE, or a path that contains "bow" in any letter case, forces BOW.
            // For example, a path "Weapons/Archer_Bow_03" lowers to "weapons/archer_bow_03" and
            // matches.
            if (equipResultInfo.m_eDetail == EQUIPMENTTYPE.eDETAIL.NOTUSE || szResultAvatarPath.ToLower().Contains("bow"))
            {
                equipResultInfo.m_eDetail = EQUIPMENTTYPE.eDETAIL.BOW;
            }

            // Only BOW and CROSSBOW are wired and restore the saved active state. Any other detail
            // falls through to the idle clip with the target left active.
            switch (equipResultInfo.m_eDetail)
            {
                case EQUIPMENTTYPE.eDETAIL.BOW:
                    // The left node and the loaded bow are passed to duplicateGameObject, and the
                    // left node itself is destroyed afterwards.
                    bool bRet1 = Common.Util.duplicateGameObject(gFindHandNodeFrom, ref gFindHandNodeTo);
                    GameObject.DestroyImmediate(gFindHandNodeFrom);

                    gFindHandNodeFrom = Common.Util.getFindChild(_gObjTarget, "right", true);
                    if (gFindHandNodeFrom == null)
                    {
                        Debug.LogError("changeWeapon. Not find a name called 'right'");
                        return;
                    }

                    //화살만 따로 불러오자.
                    GameObject gFindHandNodeArrow = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gFindHandNodeFrom.transform.parent.gameObject, szResultAvatarPath + "/Arrow");
                    if (gFindHandNodeArrow == null)
                    {
                        Debug.LogError("changeWeapon. there is no find parent arrow, gFindHandNodeArrow = " + (gFindHandNodeArrow == null ? "null" : "not null"));
                        return;
                    }

                    // The "right" node is passed to duplicateGameObject with the loaded arrow and
                    // then destroyed, as with the bow.
                    bool bRet = Common.Util.duplicateGameObject(gFindHandNodeFrom, ref gFindHandNodeArrow);
                    GameObject.DestroyImmediate(gFindHandNodeFrom);
                    _gObjTarget.SetActive(bTragetActiveState);
                    break;

                // Here the "right" node is searched inside the loaded crossbow model, not on the
                // character. The arrow is loaded under that node.
                case EQUIPMENTTYPE.eDETAIL.CROSSBOW:

                    //무기는 뭐 이름이 약속되었다 치고 뭔 고생을 하심 '-')...
                    GameObject gFindHandNodeTemp = Common.Util.getFindChild(gFindHandNodeTo, "right", true);
                    if (gFindHandNodeTemp == null)
                    {
                        Debug.LogError("changeWeapon. there is 화살을 붙일(가져올) pc_chr_arm_R_zoomP' ");
                        return;
                    }

                    //화살만 따로 불러오자.
                    GameObject gFindNodeCross = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gFindHandNodeTemp, szResultAvatarPath + "/Arrow");
                    if (gFindNodeCross == null)
                    {
                        Debug.LogError("changeWeapon. there is no find parent cross arrow, gFindNodeCross = " + (gFindNodeCross == null ? "null" : "not null"));
                        return;
                    }

                    // The crossbow's own "right" node is destroyed after being passed to
                    // duplicateGameObject with the arrow. After that, the left node is paired with
                    // the crossbow model and the quiver is removed.
                    bool bRet2 = Common.Util.duplicateGameObject(gFindHandNodeTemp, ref gFindNodeCross);
                    GameObject.DestroyImmediate(gFindHandNodeTemp);

                    //따라서 화살 붙이기 성공했으면 활을 변경해 주자 '^^')...
                    bool bRet3 = Common.Util.duplicateGameObject(gFindHandNodeFrom, ref gFindHandNodeTo);

                    //쿼이버 : 화살통을 파괴해 주자, 반드시 DestroyImmediate 를 사용할것.
                    bool bRet4 = DestroyArrow(_gObjTarget);

                    GameObject.DestroyImmediate(gFindHandNodeFrom);

                    _gObjTarget.SetActive(bTragetActiveState);


                    break;
            }

            // The idle clip suffix starts as "Skeleton" and is replaced by the last segment of the
            // avatar body path. For example, "Character/Archer_Girl_02" gives "Archer_Girl_02",
            // which contains "Girl" and so becomes "Archer_Girl".
            string szResultAvatarIdleAni = "Skeleton";

            if (_cInvenHeroInfo != null)
            {
                // This reads the avatar slot even when a costume is worn, so the costume does not
                // choose the idle clip.
                InvenItemInfo invenAvatar = _cInvenHeroInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
                if (invenAvatar != null)
                {
                    EquipmentInfo avatarInfo = ManagerBase<ItemManager>.getInstance().getEquipmentInfo(invenAvatar.m_nUID);
                    if (avatarInfo != null)
                    {
                        string strResPathAvatar = avatarInfo.getResPath(0);
                        if (strResPathAvatar != null)
                        {
                            if (strResPathAvatar.Length > 0)
                            {
                                string[] strAry = strResPathAvatar.Split('/');
                                if (strAry != null)
                                {
                                    szResultAvatarIdleAni = strAry[strAry.Length - 1];
                                }

                                if (szResultAvatarIdleAni.Contains("Boy"))
                                {
                                    szResultAvatarIdleAni = "Archer_Boy";
                                }
                                else if (szResultAvatarIdleAni.Contains("Girl"))
                                {
                                    szResultAvatarIdleAni = "Archer_Girl";
                                }
                            }
                        }
                    }
                }
            }

            string szIdleAni = StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_001);

            // GetClip gives null for a missing clip, which tests false, so the generic Idle_001
            // name is used. For example, the clip "Idle_001_Archer_Girl" is played only if the
            // legacy Animation component has it.
            if (_gObjTarget.animation.GetClip("Idle_001_" + szResultAvatarIdleAni))
            {
                szIdleAni = "Idle_001_" + szResultAvatarIdleAni;
            }

            bool bRet5 = _gObjTarget.animation.Play(szIdleAni);
        }
        else
        {
            // Non-archer weapons hang under the weapon root node, which is emptied first.
            gFindHandNodeFrom = Common.Util.getFindChild(_gObjTarget, PATH_WEAPON_FIND_ROOT, true);
            if (gFindHandNodeFrom)
            {
                //이름의 존재했던 모든 자식노드를 파괴한다.
                Common.Util.removeChildObjectAll(gFindHandNodeFrom);
            }

            gFindHandNodeTo = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gFindHandNodeFrom, szResultAvatarPath);
            //혹시라도 널이 들어올 가능성을 대비한다. 널인데 바로 접근하면 에러던짐.
            if (gFindHandNodeTo == null)
            {
                szResultAvatarPath = "";

                // Same fallback chain as the archer branch: the hero's default item first, then
                // the class default path.
                HeroInfo heroInfo = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(_cInvenHeroInfo.code);
                if (heroInfo != null)
                {
                    equipResultInfo = ManagerBase<ItemManager>.getInstance().getItem<EquipmentInfo>(heroInfo.m_nDefaultEquipItemUID);
                    if (equipResultInfo != null)
                    {
                        szResultAvatarPath = equipResultInfo.getResPath(1);
                    }
                }

                gFindHandNodeTo = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gFindHandNodeFrom, szResultAvatarPath);
                if (gFindHandNodeTo == null)
                {
                    gFindHandNodeTo = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gFindHandNodeFrom, szDefaultResPath);
                    szResultAvatarPath = szDefaultResPath;
                    equipResultInfo = null;
                }          
            }

            if (gFindHandNodeFrom != null)
            {
                if (gFindHandNodeTo != null)
                {
                    Common.Util.setLayerRecursively(_gObjTarget, _gObjTarget.layer, true);
                }
            }

            // On this branch the saved active state is always put back, whatever the load outcome.
            _gObjTarget.SetActive(bTragetActiveState);
        }

		//나머지 제대로 안되어도 검은건 갈아 입혀주어야한다.
		if ( gFindHandNodeTo != null )
        {
            // Both branches reach this unless the archer branch returned early. BookExp is shown
            // only for a polished right-hand item with a non-zero set option UID. Neither object
            // is ever hidden here, so a previous true state stays.
            GameObject gFindToolGo = Common.Util.getFindChild(gFindHandNodeTo, "BookExp", false);
            InvenItemInfo itemInfo = _cInvenHeroInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.RIGHT_HAND);

            if (itemInfo != null)
            {
                if (itemInfo.m_bIsPolished)   //연마감이 검은색 책
                {
                    if (itemInfo.m_nSetOptionUID != 0)
                    {
                        if (gFindToolGo != null)
                        {
                             gFindToolGo.SetActive(true);   
                        }
                    }
                }
            }
            itemInfo = null;
            // BookExp_Legend is shown whenever any epic sword is equipped, regardless of the
            // weapon model that was loaded.
            itemInfo = _cInvenHeroInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.EPIC_SWORD);

            gFindToolGo = null;
            gFindToolGo = Common.Util.getFindChild(gFindHandNodeTo, "BookExp_Legend", false);

            if (itemInfo != null)
            {
                if (gFindToolGo != null)
                {
                    gFindToolGo.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 마을에서 몬스터 용 무기교체
    /// </summary>
    public static void changeMonsterWeapon(ref GameObject _gObjTarget, COMMONTYPE.eCLASS _eClass,int _nUID = -1, bool _bCheckAvatar = true)
    {
        // Same null guard and log text as changeWeapon.
        if (_gObjTarget == null)
        {
            Debug.LogError("changeWeapon. there is no find target character");
            return;
        }

        GameObject gFindHandNodeFrom = null;
        GameObject gFindHandNodeTo = null;
        EquipmentInfo equipResultInfo = null;

        // The target is forced active while nodes are searched; the saved state is put back on the
        // non-archer path, on the archer path when no item info is used, and after crossbow
        // wiring.
        bool bTragetActiveState = _gObjTarget.activeSelf;
        _gObjTarget.SetActive(true);

        string szDefaultResPath = "";

        switch (_eClass)
        {
            case COMMONTYPE.eCLASS.KNIGHT: //기사
                szDefaultResPath = RenderingManager.PATH_CHARACTER + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ITEMTYPE.eBASE.AVATAR, ResourceManager.VALUE_STRING.AVATAR_RES_DEFAULT_KNIGHT_PIERCING);
                break;

            case COMMONTYPE.eCLASS.PRIEST: //승려
                szDefaultResPath = RenderingManager.PATH_CHARACTER + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ITEMTYPE.eBASE.AVATAR, ResourceManager.VALUE_STRING.AVATAR_RES_DEFAULT_PRIEST_PIERCING);
                break;

            case COMMONTYPE.eCLASS.ROGUE: //도적
                szDefaultResPath = RenderingManager.PATH_CHARACTER + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ITEMTYPE.eBASE.AVATAR, ResourceManager.VALUE_STRING.AVATAR_RES_DEFAULT_ROGUE_PIERCING);
                break;

            case COMMONTYPE.eCLASS.WIZARD: //마법사
                szDefaultResPath = RenderingManager.PATH_CHARACTER + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ITEMTYPE.eBASE.AVATAR, ResourceManager.VALUE_STRING.AVATAR_RES_DEFAULT_WIZARD_PIERCING);
                break;

            case COMMONTYPE.eCLASS.ARCHER: //궁수
                szDefaultResPath = RenderingManager.PATH_CHARACTER + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue((int)ITEMTYPE.eBASE.AVATAR, ResourceManager.VALUE_STRING.AVATAR_RES_DEFAULT_ARCHER_PIERCING);
                break;
        }

        // Unlike changeWeapon, the weapon path starts from the class default, not from inventory
        // items.
        string szResultAvatarPath = szDefaultResPath;

        int equipUID = 0;
            
        // Each class maps to a fixed item UID. It serves as the archer fallback weapon and as the
        // source of the idle-clip name. A class not listed keeps 0.
        switch (_eClass)
        {
            case COMMONTYPE.eCLASS.KNIGHT: //기사
                equipUID = 111500110;
                break;

            case COMMONTYPE.eCLASS.ROGUE: //도적
                equipUID = 114500110;
                break;

            case COMMONTYPE.eCLASS.ARCHER: //궁수
                equipUID = 118500110;
                break;

            case COMMONTYPE.eCLASS.WIZARD: //마법사
                equipUID = 116500110;
                break;

            case COMMONTYPE.eCLASS.PRIEST: //승려
                equipUID = 113500110;
                break;
        }

        // Non-archers load the class default straight under the weapon root, with no fallback if
        // the load fails.
        if (_eClass != COMMONTYPE.eCLASS.ARCHER) //궁수가 아닐때.
        {
            gFindHandNodeFrom = Common.Util.getFindChild(_gObjTarget, PATH_WEAPON_FIND_ROOT, true);
            if (gFindHandNodeFrom)
            {
                //이름의 존재했던 모든 자식노드를 파괴한다.
                Common.Util.removeChildObjectAll(gFindHandNodeFrom);
            }

            gFindHandNodeTo = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gFindHandNodeFrom, szDefaultResPath);
            if (gFindHandNodeFrom != null)
            {
                if (gFindHandNodeTo != null)
                {
                    Common.Util.setLayerRecursively(_gObjTarget, _gObjTarget.layer, true);
                }
            }


            _gObjTarget.SetActive(bTragetActiveState);

        }
        else
        {
            gFindHandNodeFrom = Common.Util.getFindChild(_gObjTarget, "left", true);
            if (gFindHandNodeFrom)
            {
                Common.Util.removeChildObjectAll(gFindHandNodeFrom);
            }

            // The archer load first tries the class default path. If it succeeds, equipResultInfo
            // stays null and the method returns below without bow wiring.
            gFindHandNodeTo = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gFindHandNodeFrom, szResultAvatarPath);
            // Only when the default load fails is the fixed-UID item tried, and only a successful
            // load of that item leads to bow or crossbow wiring.
            if (gFindHandNodeTo == null)
            {
                szResultAvatarPath = "";

                equipResultInfo = ManagerBase<ItemManager>.getInstance().getItem<EquipmentInfo>(equipUID);
                if (equipResultInfo != null)
                {
                    szResultAvatarPath = equipResultInfo.getResPath(1);
                }

                gFindHandNodeTo = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gFindHandNodeFrom, szResultAvatarPath);
                if (gFindHandNodeTo == null)
                {
                    gFindHandNodeTo = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gFindHandNodeFrom, szDefaultResPath);
                    szResultAvatarPath = szDefaultResPath;
                    equipResultInfo = null;
                }
            }

            // A missing node or model returns silently and leaves the target active.
            if (gFindHandNodeFrom == null || gFindHandNodeTo == null)
            {
                return;
            }

            if (gFindHandNodeFrom != null)
            {
                if (gFindHandNodeTo != null)
                {
                    Common.Util.setLayerRecursively(_gObjTarget, _gObjTarget.layer, true);
                }
            }

            // Unlike changeWeapon, this early return puts the saved active state back first.
            if (equipResultInfo == null)
            {
                _gObjTarget.SetActive(bTragetActiveState);
                return;
            }

            if (equipResultInfo.m_eDetail == EQUIPMENTTYPE.eDETAIL.NOTUSE || szResultAvatarPath.ToLower().Contains("bow"))
            {
                equipResultInfo.m_eDetail = EQUIPMENTTYPE.eDETAIL.BOW;
            }

            switch (equipResultInfo.m_eDetail)
            {
                // After this case the target stays active; only the CROSSBOW case restores the
                // saved state.
                case EQUIPMENTTYPE.eDETAIL.BOW:
                    bool bRet1 = Common.Util.duplicateGameObject(gFindHandNodeFrom, ref gFindHandNodeTo);
                    GameObject.DestroyImmediate(gFindHandNodeFrom);

                    gFindHandNodeFrom = Common.Util.getFindChild(_gObjTarget, "right", true);
                    if (gFindHandNodeFrom == null)
                    {
                        Debug.LogError("changeWeapon. Not find a name called 'right'");
                        return;
                    }

                    //화살만 따로 불러오자.
                    GameObject gFindHandNodeArrow = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gFindHandNodeFrom.transform.parent.gameObject, szResultAvatarPath + "/Arrow");
                    if (gFindHandNodeArrow == null)
                    {
                        return;
                    }

                    bool bRet = Common.Util.duplicateGameObject(gFindHandNodeFrom, ref gFindHandNodeArrow);
                    GameObject.DestroyImmediate(gFindHandNodeFrom);
                    break;

                case EQUIPMENTTYPE.eDETAIL.CROSSBOW:

                    //무기는 뭐 이름이 약속되었다 치고 뭔 고생을 하심 '-')...
                     GameObject gFindHandNodeTemp = Common.Util.getFindChild(gFindHandNodeTo, "right", true);
                    if (gFindHandNodeTemp == null)
                    {
                        return;
                    }

                    //화살만 따로 불러오자.
                    GameObject gFindNodeCross = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gFindHandNodeTemp, szResultAvatarPath + "/Arrow");
                    if (gFindNodeCross == null)
                    {
                        return;
                    }

                    bool bRet2 = Common.Util.duplicateGameObject(gFindHandNodeTemp, ref gFindNodeCross);
                    GameObject.DestroyImmediate(gFindHandNodeTemp);

                    //따라서 화살 붙이기 성공했으면 활을 변경해 주자 '^^')...
                    bool bRet3 = Common.Util.duplicateGameObject(gFindHandNodeFrom, ref gFindHandNodeTo);

                    //쿼이버 : 화살통을 파괴해 주자, 반드시 DestroyImmediate 를 사용할것.
                    bool bRet4 = DestroyArrow(_gObjTarget);
                    GameObject.DestroyImmediate(gFindHandNodeFrom);

                    _gObjTarget.SetActive(bTragetActiveState);


                    break;
            }

            string szResultAvatarIdleAni = "Skeleton";

            // The idle clip name comes from the body path of the fixed-UID item, split on '/' and
            // reduced to "Archer_Boy" or "Archer_Girl" when those words appear.
            EquipmentInfo invenAvatar = ManagerBase<ItemManager>.getInstance().getEquipmentInfo(equipUID);
            if (invenAvatar != null)
            {
                string strResPathAvatar = invenAvatar.getResPath(0);
                if (strResPathAvatar != null)
                {
                    if (strResPathAvatar.Length > 0)
                    {
                        string[] strAry = strResPathAvatar.Split('/');
                        if (strAry != null)
                        {
                            szResultAvatarIdleAni = strAry[strAry.Length - 1];
                        }

                        if (szResultAvatarIdleAni.Contains("Boy"))
                        {
                            szResultAvatarIdleAni = "Archer_Boy";
                        }
                        else if (szResultAvatarIdleAni.Contains("Girl"))
                        {
                            szResultAvatarIdleAni = "Archer_Girl";
                        }
                    }
                }
            }

            string szIdleAni = StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_001);

            // Falls back to the generic Idle_001 clip name when the avatar-specific clip is
            // missing from the legacy Animation component.
            if (_gObjTarget.animation.GetClip("Idle_001_" + szResultAvatarIdleAni))
            {
                szIdleAni = "Idle_001_" + szResultAvatarIdleAni;
            }

            bool bRet5 = _gObjTarget.animation.Play(szIdleAni);
        }
    }
}
