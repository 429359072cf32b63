/*
 * Runs lobby characters that wander between grid nodes and shows floating damage numbers over
 * them. SetTarget caches the WALK and HERO_HOUSE_MINING nodes once, and GetTarget and
 * GetNearTarget pick from that cache, so Init must run before either is used. CreateCharacter
 * spawns a character and queues its first move through MessageHandler, whose coroutine later calls
 * SetDestination. Update checks every two seconds for characters standing on the same spot and
 * sends one of them off again. ShowDamage draws from a pool of five damage labels built lazily
 * under the scroll-view root that Init stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

public class UICharacterMove : MonoBehaviour
{
	public Transform m_trCheckLayerPoint;
	public GameObject m_gObjCharRoot = null;
	public List<UICharacterMoveSelf> m_cCharacters = new List<UICharacterMoveSelf>();

	/// <summary>
	/// Stays true until Init first creates the characters; after that, OnEnable rebuilds them on
	/// every re-enable.
	/// </summary>
	[HideInInspector]
	public bool m_bUnitSettingFirstEntered = true;

	/// <summary>
	/// Null until SetTarget runs; after that it is reused and never rebuilt while it has entries.
	/// </summary>
	Node[] m_MovePoints;

	[HideInInspector]
	public Transform m_tmDamageFontParent;
	/// <summary>
	/// Fixed pool of five; entries stay null until AddDamageFont fills them on the first
	/// ShowDamage.
	/// </summary>
	ActorDamageFont[] m_arrDamageFont = new ActorDamageFont[5];

	/// <summary>
	/// Seconds since the last overlap check; reset to 0 each time it reaches 2.
	/// </summary>
	float m_fPreventUnitsTime = 0.0f;

	GameObject m_gObjDamageFont;	

	[HideInInspector]
	public Transform m_rootScrollView;


	public Grid m_cGrid;
	public float m_fCharacterScale;

	public void SetTarget()
	{
		// A non-empty cache is kept. If the grid returns no nodes, the array stays empty and the
		// next call queries the grid again.
		if (m_MovePoints == null || m_MovePoints.Length <= 0)
		{
			List<Node> cNodeList = m_cGrid.GetNodeListByNodeType(Node.eNodeType.WALK, Node.eNodeType.HERO_HOUSE_MINING);
			m_MovePoints = new Node[cNodeList.Count];
			for (int i = 0; i < cNodeList.Count; i++)
			{
				m_MovePoints[i] = cNodeList[i];
			}
		}
	}

	public Vector3 GetTarget(Vector3 _vTarget)
	{
		Vector3 vTarget = Vector3.zero;
		if (m_MovePoints != null)
		{
			// Picks a random point whose position differs from _vTarget, or _vTarget itself when no
			// point differs. Returns Vector3.zero when points were never built.
			vTarget = m_MovePoints[Random.Range(0, m_MovePoints.Length)].worldPosition;
			if (_vTarget == vTarget)
			{
				List<Vector3> cOthers = new List<Vector3>();
				for (int i = 0; i < m_MovePoints.Length; ++i)
				{
					if (m_MovePoints[i].worldPosition != _vTarget)
						cOthers.Add(m_MovePoints[i].worldPosition);
				}
				if (cOthers.Count > 0)
					vTarget = cOthers[Random.Range(0, cOthers.Count)];
			}
		}
		return vTarget;
	}

	/// <summary>
	/// Squared distances keep the same ordering as real ones without a square root. Ties keep the
	/// earlier node. An empty point array returns null.
	/// </summary>
	public Node GetNearTarget(Vector3 _vTarget)
	{
		Node nd = null;
		float shortest = Mathf.Infinity;
		for (int i = 0; i < m_MovePoints.Length; ++i)
		{
			Vector3 direction = m_MovePoints[i].worldPosition - _vTarget;
			float distance = direction.sqrMagnitude;
			if (distance < shortest)
			{
				shortest = distance;
				nd = m_MovePoints[i];
			}
		}
		return nd;
	}
	
	public virtual void OnEnable()
	{
		// Skipped on the first enable, since Init has not created anything yet.
		if( m_bUnitSettingFirstEntered == false )
		{
			CreateCharacters();
		}
	}

	public virtual void OnDisable()
	{
		for (int i = 0; i < m_cCharacters.Count; ++i)
		{
			if (m_cCharacters[i] == null)
				continue;

			if (m_cCharacters[i].gameObject.activeSelf == false)
				continue;

			m_cCharacters[i].ResetCharacterDimention();
		}

		// Also cancels pending WaitMessageHandler delays, so no character gets a new destination
		// until MessageHandler is called again.
		StopAllCoroutines();
	}

	#region SetupCheckCharacterLayer(male, female)					

	/// <summary>
	/// Init
	/// </summary>
	/// <param name="_rootScrollView"></param>
	public virtual void Init(Transform _rootScrollView)
	{
		// Move points are cached before characters are created, so the first destinations have
		// nodes to choose from.
		m_rootScrollView = _rootScrollView;
		SetTarget();
		if (m_bUnitSettingFirstEntered == true)
		{
			CreateCharacters();
			m_bUnitSettingFirstEntered = false;
		}
	}
	#endregion

	void Update()
	{
		PreventUnitsTogether();
	}

	/// <summary>
	/// Character
	/// </summary>
	public UICharacterMoveSelf CreateCharacter(InvenHeroInfo _cInfo, int _nZOrder)
	{
		// A null info returns null and adds nothing. The first move is scheduled before the
		// character joins m_cCharacters. This works because a coroutine always pauses at its first
		// yield, even for zero seconds, so WaitMessageHandler searches the list only after the Add
		// below.
		if (_cInfo != null)
		{
			GameObject cObj = SingletonTemplate<GlobalGameObject>.Instance.GetMyCharacter(_cInfo, m_gObjCharRoot, "OwnerRenderChar");
			cObj.name = string.Format("MainCharacter_{0}", _cInfo.code);
			UICharacterMoveSelf cScript = cObj.GetComponent<UICharacterMoveSelf>();
			if (cScript == null)
			{
				cScript = cObj.AddComponent<UICharacterMoveSelf>();
			}
			cScript.enabled = true;
			// 캐릭터끼리 Z값을 다르게 설정.
			cScript.SetCharacterZValue(_nZOrder);
			cScript.SetCharacterSize( m_fCharacterScale );
			cScript.Init(this, _cInfo.code, UICharacterMoveSelf.eOwner.MyeOwner);
			MessageHandler(cScript, true);

			// avatar처리
			{
				InvenItemInfo cItem = _cInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
				if (cItem != null)
				{
					cScript.m_nAvatarUID = cItem.m_nUID;
				}
			}
			m_cCharacters.Add(cScript);

			return cScript;
		}

		return null;
	}

	/// <summary>
	/// Sorts by descending local y, with null entries moved to the end. Z values are then given by
	/// rank. The highest character gets -120, the next -240, and so on, so lower characters get
	/// more negative z.
	/// </summary>
	public void CharacterDepthSetting()
	{
		if(m_cCharacters.Count > 0)
		{
			m_cCharacters.Sort((g1, g2) =>
            {
                if ((g1 != null) && (g2 != null))
                {
                    if (g1.transform.localPosition.y > g2.transform.localPosition.y)
                        return -1;
                    else if (g1.transform.localPosition.y < g2.transform.localPosition.y)
                        return 1;
                    else
                        return 0;
                }
                else
                {
                    if (g1 == null) return (g2 == null) ? 0 : 1;
                    if (g2 == null) return -1;
                }
                return 0;
            });
			
			for (int i = 0; i < m_cCharacters.Count; ++i )
			{
				if (m_cCharacters[i])
				{
					m_cCharacters[i].SetCharacterZValue((i + 1) * -120);
				}
			}

		}
	}

	public void MessageHandler(UICharacterMoveSelf _cSelf, bool bImmediate = false)
	{
		// Unless bImmediate is true, the next move comes after a random 1 to 5 seconds.
		float fWaitTime = Random.Range(1.0f, 5.0f);
		StartCoroutine(WaitMessageHandler(_cSelf, bImmediate ? 0.0f : fWaitTime));
	}

	IEnumerator WaitMessageHandler(UICharacterMoveSelf _cSelf, float _fWaitTime)
	{
		yield return new WaitForSeconds(_fWaitTime);
		// The move happens only if the character is still in the list when the wait ends. A
		// character with m_bDirectingUFO set is left alone.
		for (int i = 0; i < m_cCharacters.Count; ++i)
		{
			if (m_cCharacters[i] == _cSelf)
			{
				if (m_cCharacters[i].m_bDirectingUFO)
				{
					break;
				}
				m_cCharacters[i].SetDestination();
				break;
			}
		}
	}

	#region PreventTogether
	/// <summary>
	/// 캐릭터들이 서로 겹쳐져 있는지 검증한다.
	/// </summary>
	void PreventUnitsTogether()
	{
		m_fPreventUnitsTime += Time.deltaTime;

		// Every pair i < j is compared once per 2-second pass. When two characters sit at almost
		// the same spot, character i is sent to a new destination at once and its inner loop
		// stops. If A and B overlap, only A moves this pass.
		if (m_fPreventUnitsTime >= 2.0f)
		{
			m_fPreventUnitsTime = 0;
			// 자기 자신과 비교하지 않는다.
			for (int i = 0; i < m_cCharacters.Count - 1; ++i)
			{
				for (int j = i + 1; j < m_cCharacters.Count; ++j)
				{
					if (m_cCharacters[i].transform == null || m_cCharacters[j].transform == null)
						continue;

					Vector2 currPos = (Vector2)m_cCharacters[i].transform.localPosition;
					Vector2 nextPos = (Vector2)m_cCharacters[j].transform.localPosition;

					if (Mathf.Approximately(Vector2.Distance(currPos, nextPos), 0.0f))
					{
						MessageHandler(m_cCharacters[i], true);
						break;
					}
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// 데미지 폰트 생성부...
	/// </summary>
	void AddDamageFont()
	{		
		// The template stays inactive and is only cloned. The clones are parented under the root
		// stored by Init, and each DamageLabel gets a reference back to its pool entry.
		if (m_gObjDamageFont == null)
		{			
			m_gObjDamageFont = Instantiate(Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, "DamageFont")) as GameObject;

			m_gObjDamageFont.name = "DamageFont";
			m_gObjDamageFont.SetActive(false);

			m_tmDamageFontParent = m_rootScrollView;
						
			for (int i = 0; i < m_arrDamageFont.Length; ++i)
			{
				m_arrDamageFont[i] = new ActorDamageFont();

				m_arrDamageFont[i].m_bUse = false;

				m_arrDamageFont[i].m_gObj = Instantiate(m_gObjDamageFont) as GameObject;
				m_arrDamageFont[i].m_gObj.name = string.Format("{0}_Parent_{1}",m_gObjDamageFont.name, i);
				Transform tmDamageFont = m_arrDamageFont[i].m_gObj.transform;

				tmDamageFont.parent = m_tmDamageFontParent;
				tmDamageFont.localScale = Vector3.one;
				tmDamageFont.localPosition = Vector3.zero;
				tmDamageFont.localRotation = Quaternion.identity;				


				m_arrDamageFont[i].m_cScript = m_arrDamageFont[i].m_gObj.GetComponent<DamageLabel>();
				m_arrDamageFont[i].m_cScript.SetDamageFontClass(m_arrDamageFont[i]);
			}
		}
	}

	ActorDamageFont GetUseableFont()
	{
		// Returns the first unused entry and activates it. When all five are in use, the last
		// entry is returned again and overwritten.
		for (int i = 0; i < m_arrDamageFont.Length; ++i)
		{
			if (m_arrDamageFont[i].m_bUse == false)
			{
				m_arrDamageFont[i].m_gObj.SetActive(true);
				return m_arrDamageFont[i];
			}
		}
		return m_arrDamageFont[m_arrDamageFont.Length-1];
	}

	public void SortDamageUI()
	{
		// Each depth type owns a band starting at type × 30, and arrSize keeps the running offset
		// inside that band. The value SetDamageUIDepth returns, minus the band base, becomes the
		// starting offset for the next label of the same type.
		int[] arrSize = new int[(int)DefineDB.eFONT_PLACE_TYPE.MAX];
		for (int i =0; i < arrSize.Length; ++i)
			arrSize[i] = 0;

		for (int i = 0; i < m_arrDamageFont.Length; ++i)
		{
			if( false == m_arrDamageFont[i].m_bUse)
				continue;

			int zType = (int)m_arrDamageFont[i].m_cScript.DepthType;
			int nDepth = zType * 30;
			
			arrSize[zType] = m_arrDamageFont[i].m_cScript.SetDamageUIDepth(nDepth + arrSize[zType]);
			arrSize[zType] = arrSize[zType] - nDepth;
		}
	}

	public virtual void ShowDamage(UICharacterMoveSelf _cSelf)
	{
		AddDamageFont ();

		InvenHeroInfo cHeroInfo = null;
		GameObject cDamageUnit = null;
		// Only MyeOwner looks up a unit. OtherOwner and undefined owners leave cDamageUnit null,
		// so nothing is shown.
		switch (_cSelf.m_eOwner) {
		case UICharacterMoveSelf.eOwner.MyeOwner:
			cHeroInfo = BaseListManager< InvenHeroManager , InvenHeroInfo , long >.getInstance().getValueWithKey(_cSelf.m_nUID);
				
			for (int j = 0; j < m_cCharacters.Count; ++j) 
			{
				if (m_cCharacters[j] != null)
				{
					if (m_cCharacters[j].m_nUID == _cSelf.m_nUID) 
					{
						cDamageUnit = m_cCharacters[j].gameObject;
						break;
					}
				}
			}
			break;
		case UICharacterMoveSelf.eOwner.OtherOwner:
			break;
		default:
			Debug.LogError("this case is not defined");
			break;
		}

		if (cDamageUnit == null) return;

		bool bIsCritical = false;

        // The integer Random.Range(0, 2) returns 0 or 1, so about half of calls are critical.
        if( UnityEngine.Random.Range( 0 , 2 ) == 0 && true )
		{
			bIsCritical = true;
		}

		ActorDamageFont cFont = GetUseableFont ();
		if( cFont != null )
		{
			// Moving up 0.8 and then down 0.5 puts the label 0.3 above the unit, with z fixed at
			// -1.
			Vector3 vPos = cDamageUnit.transform.position;
			vPos = vPos + Vector3.up * 0.8f;
			vPos.z = -1;
			vPos.y -= 0.5f;

			// 씬 마다의 위치 조정을 해준다.
			if (_cSelf.m_eCurrentNodeType == Node.eNodeType.MAIN_LOBBY_SCARE_CROW_L)
			{
				vPos.x -= 0.6f;
			}
			else if (_cSelf.m_eCurrentNodeType == Node.eNodeType.MAIN_LOBBY_SCARE_CROW_R)
			{
				vPos.x += 0.6f;
			}

			float fAttack = 0;

			// A critical multiplies final power by the CRITICAL_DAMAGE_PER stat; power 100 with
			// stat 1.5 shows 150. A normal hit shows the power itself.
			if (bIsCritical)
			{
				fAttack = cHeroInfo.getFinalPower () * cHeroInfo.getFinalStat (ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER);
				cFont.m_cScript.initDamageFont ((int)fAttack, vPos, eELEMENTTYPE.Normal, _cSelf.Flip, false);
				cFont.m_cScript.setScale (1.0f, 1.0f, 1.0f);
			}
			else
			{
				fAttack = cHeroInfo.getFinalPower () * 1.0f;
				cFont.m_cScript.initDamageFont ((int)fAttack, vPos, eELEMENTTYPE.Normal, _cSelf.Flip, false);
				cFont.m_cScript.setScale (1.0f, 1.0f, 1.0f);
			}

			cFont.m_bUse = true;

			eELEMENTTYPE eElement = cHeroInfo.getEquipAvatarAttr ();
			float fElementAttr = BaseListManager < DamageAttributeManager, DamageAttributeInfo, int >.getInstance ().GetAttributeValueElement (eElement , cHeroInfo, eELEMENTTYPE.Normal);
			// The element bonus is the extra over the base. An attack of 150 with an attribute of
			// 1.2 gives 180 − 150 = 30, shown as a second label 0.4 above the first. An attribute
			// of 1 or less shows no second label.
			float fElementVal = fAttack * fElementAttr - fAttack;
			if (fElementVal > 0)
			{
				ActorDamageFont cElementFont = GetUseableFont ();
				if (cElementFont != null)
				{
					vPos = cFont.m_gObj.transform.position;
					vPos.y += 0.4f;

					cElementFont.m_cScript.initDamageFont ((int)(fElementVal * 1.0f), vPos, eElement, _cSelf.Flip, false);
					cElementFont.m_cScript.SetTargetTm (cDamageUnit.transform);
					cElementFont.m_cScript.setScale (1.0f, 1.0f, 3.6f);
					cElementFont.m_bUse = true;
				}
			}

			// Depths are reassigned after the new labels are marked in use, so they are included.
			SortDamageUI ();
		}
	}

    /// <summary>
    /// Empty virtual hooks; the base class does nothing on pick-up or put-down.
    /// </summary>
    public virtual void OnCharacterPickUp(UICharacterMoveSelf _cSelf)
    {

    }

    public virtual void OnCharacterPutDown(UICharacterMoveSelf _cSelf)
    {

    }

	public virtual void CreateCharacters()
	{
		// The base version only empties the list; it is virtual so a subclass can fill it.
		m_cCharacters.Clear();
	}

	public virtual void OnDestroy()
	{
		if (m_cCharacters != null)
		{
			m_cCharacters.Clear();
			m_cCharacters = null;
		}

		Util.Del(ref m_gObjCharRoot);
		Util.Del(ref m_trCheckLayerPoint);
		Util.Del(ref m_MovePoints);
		Util.Del(ref m_tmDamageFontParent);
		Util.Del(ref m_arrDamageFont);
		Util.Del(ref m_gObjDamageFont);
		Util.Del(ref m_rootScrollView);
		Util.Del(ref m_cGrid);
	}
}
