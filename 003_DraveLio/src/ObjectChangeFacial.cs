/*
 * Swaps a character's face node for a prefab loaded from an asset bundle, plays the matching body
 * animation, and restores the original face when that animation's time runs out. Each Set...Facial
 * handler records the situation and its argument array, picks a facial type, and calls
 * ChangeFacial. ChangeFacial destroys earlier replacements, starts the body clip and launches
 * WaitingDestroyObjs, which attaches the new face one frame later. Update counts
 * m_fAnimationEndTime down and then either replays the in-game result facial (loop) or calls
 * AnimEnd_ResetFacial. m_listOriginNodes and m_listSpecialObjs are shared by the coroutine and
 * every reset path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Debug = AOTLogMan;

public class ObjectChangeFacial : MonoBehaviour
{
	// 원본 노드 리스트.
	private List<GameObject> m_listOriginNodes = null;
	// 별개로 생성한 노드 리스트.
	private List<GameObject> m_listSpecialObjs = null;

	/// <summary>
	/// Callback fired once by AnimEnd_ResetFacial and then cleared, so each registration covers a
	/// single animation end.
	/// </summary>
	public delegate void AnimationEndDelegate();
	public AnimationEndDelegate m_delAnimationEnd = null;

	// 값에 따른 애니메이션.
	public delegate void FileNotExist( params object[] _arglist );
	/// <summary>
	/// Maps a situation to its handler; WaitingDestroyObjs uses it to retry a failed face load, and
	/// CheckPlayingAnimation uses it to replay the current situation with m_arrCurrentArglist.
	/// </summary>
	public Dictionary<eFACIAL_SITUATION, FileNotExist> m_dicSituation = null;

	// 얼굴 없을 시 재시도 횟수.
	private int m_nReFindCount = 0;

	// 현재 애니메이션 상황.
	private eFACIAL_SITUATION m_eCurrentSituation = eFACIAL_SITUATION.None;
	/// <summary>
	/// Argument array of the last Set...Facial call. In the Skill situation, index 3 is parsed as a
	/// float play speed and index 2 is read as SkillInfo, so skill arrays need at least four
	/// elements.
	/// </summary>
	private object[] m_arrCurrentArglist = null;

	// 현재 캐릭터 애니메이션.
	private AnimationClip m_cCurrentAniClip = null;
	// 얼굴 애니메이션 중인가.
	public bool m_bPlayingAnimation = false;
	// 해당 움직임이 몇 프레임동안 재생될지 나타냄.
	private float m_fAnimationEndTime = 0f;
	// 스킬 애니메이션을 강제로 실행해야하는가.
	public bool m_bMustPlaySkillAnimation = false;
	// 끝나면 알아서 재시작해줄 것인가.
	public bool m_bLoop = false;

	// 작업 시작 체크.
	private bool m_bPlaying = false;

	// EyeSwap 확인.
	private GameObject m_gObjEyeSwapNode = null;

	// 이펙트 위치 재조정 기능.
	public bool m_bEffectReposition = false;

	// Use this for initialization
	void Awake()
	{
		m_bPlaying = false;

		// Passing true also clears the situation, which only happens here; later Init calls from
		// ChangeFacial only create missing containers.
		Init( true );
	}

	/// <summary>
	/// Lazily creates the node lists and the handler dictionary, so it is safe to call repeatedly.
	/// </summary>
	void Init( bool _bFirst = false )
	{
		if( m_listOriginNodes == null )
			m_listOriginNodes = new List<GameObject>();
		if( m_listSpecialObjs == null )
			m_listSpecialObjs = new List<GameObject>();
		if( m_dicSituation == null )
		{
			m_dicSituation = new Dictionary<eFACIAL_SITUATION, FileNotExist>();
			m_dicSituation.Add( eFACIAL_SITUATION.BattlePower, SetBattlePowerFacial );
			m_dicSituation.Add( eFACIAL_SITUATION.LevelUp, SetLevelUpFacial );
			m_dicSituation.Add( eFACIAL_SITUATION.Arena, SetArenaFacial );
			m_dicSituation.Add( eFACIAL_SITUATION.MainLobby, SetMainLobbyFacial );
			m_dicSituation.Add( eFACIAL_SITUATION.Skill, SetSkillFacial );
			m_dicSituation.Add( eFACIAL_SITUATION.Teammanage, SetTeammanageFacial );
			m_dicSituation.Add( eFACIAL_SITUATION.InGameResult, SetIngameResultFacial );
		}

		if( _bFirst )
			m_eCurrentSituation = eFACIAL_SITUATION.None;
	}

	/// <summary>
	/// 얼굴 합성 시작.
	/// </summary>
	/// <param name="_eType">전환 타입.</param>
	/// <param name="_strResPath">클라이언트 리소스 경로.</param>
	/// <param name="_eClassType">합성 대상 클래스.</param>
	public void ChangeFacial( eFACIAL_TYPE _eType, string _strResPath, COMMONTYPE.eCLASS _eClassType )
	{
		// Activates the object first because StartCoroutine at the end of this method cannot run
		// on an inactive GameObject.
		if(!gameObject.activeSelf)
			gameObject.SetActive( true );

		Transform tmOriginFace = TransformUtil.FindTransform( gameObject, "head" );
		// An EYESWAP_EYE node takes priority over "head" as the node to be replaced.
		m_gObjEyeSwapNode = Common.Util.getFindChild( gameObject, "EYESWAP_EYE", false );
		if( m_gObjEyeSwapNode != null )
			tmOriginFace = m_gObjEyeSwapNode.transform;

		// Lets Update start counting down m_fAnimationEndTime.
		m_bPlaying = true;

		// 드래곤 특수 처리.
		if( tmOriginFace == null )
		{
			AnimationClip clip = gameObject.GetComponent<Animation>().GetClip( _eType.ToString() );
			if( clip != null )
			{
				// Captured before Play, so this is the clip that was running beforehand; Update
				// scales its countdown by this clip's speed and AnimEnd_ResetFacial resumes it.
				m_cCurrentAniClip = InGameLoader.GetCurrentPlayClip( gameObject.GetComponent<Animation>() );
				if( m_eCurrentSituation == eFACIAL_SITUATION.Skill )
				{
					// Skill speed comes from argument index 3; float.Parse throws if that value is
					// not numeric text.
					float fSkillSpeed = float.Parse( m_arrCurrentArglist[3].ToString() );
					gameObject.GetComponent<Animation>()[_eType.ToString()].speed = fSkillSpeed;
					ObjectActor actor = gameObject.GetComponent<ObjectActor>();
					if( actor != null )
						if( actor.m_eHeroType == eACTOR_INGAME_TYPE.HERO )
						{
							actor.m_bSpecialSkillMotion_Ing = true;
							m_bMustPlaySkillAnimation = false;
						}
				}
				bool bPlayAnimation = gameObject.GetComponent<Animation>().Play( _eType.ToString(), PlayMode.StopAll );
				// Clip length is in seconds and becomes the countdown that Update decrements.
				m_fAnimationEndTime = clip.length;
			}
			else
				gameObject.GetComponent<Animation>().Play( StringsManager.GetAnimationString( eANIMATIONCLIP.Idle_001 ) );

			return;
		}
		Init();

		int i = 0;
		// Destroy is deferred until the end of the frame, so these entries stay non-null for the
		// rest of this frame; the coroutine yields once before attaching anything.
		while( i < m_listSpecialObjs.Count )
		{
			if( m_listSpecialObjs[i] != null )
				Destroy( m_listSpecialObjs[i] );
			++i;
		}
		m_listOriginNodes.Clear();
		m_listSpecialObjs.Clear();

		// Stays 1 unless the situation is Skill; it is forwarded to the coroutine so the face
		// prefab's animation runs at the same speed.
		float fPlaySpeed = 1.0f;
		AnimationClip clip1 = gameObject.GetComponent<Animation>().GetClip( _eType.ToString() );
		if( clip1 != null )
		{
			m_cCurrentAniClip = InGameLoader.GetCurrentPlayClip( gameObject.GetComponent<Animation>() );
			if( m_eCurrentSituation == eFACIAL_SITUATION.Skill )
			{
				// 버프 타임마다.
				fPlaySpeed = float.Parse( m_arrCurrentArglist[3].ToString() );
				gameObject.GetComponent<Animation>()[_eType.ToString()].speed = fPlaySpeed;
				ObjectActor actor = gameObject.GetComponent<ObjectActor>();
				if( actor != null )
					if( actor.m_eHeroType == eACTOR_INGAME_TYPE.HERO )
					{
						actor.m_bSpecialSkillMotion_Ing = true;
						m_bMustPlaySkillAnimation = false;
					}
			}
			bool bPlayAnimation = gameObject.GetComponent<Animation>().Play( _eType.ToString(), PlayMode.StopAll );
			m_fAnimationEndTime = clip1.length;
		}
		else
			gameObject.GetComponent<Animation>().Play( StringsManager.GetAnimationString( eANIMATIONCLIP.Idle_001 ) );

		StartCoroutine( WaitingDestroyObjs( _eType, _strResPath, _eClassType, tmOriginFace, fPlaySpeed ) );
	}

	// 기존 머리 파괴 코루틴.
	IEnumerator WaitingDestroyObjs( eFACIAL_TYPE _eType, string _strResPath, COMMONTYPE.eCLASS _eClassType, Transform _tmOriginFace, float fPlaySpeed )
	{
		// Waits one frame so the Destroy calls issued in ChangeFacial have taken effect before new
		// objects are attached.
		yield return null;

		if( !gameObject.activeSelf )
			gameObject.SetActive( true );

		// 파괴 예정 오브젝트가 사라질 때까지 대기.
		for( int i = 0; i < m_listSpecialObjs.Count; ++i )
		{
			if( i >= m_listSpecialObjs.Count - 1 )
				yield return null;
			while( m_listSpecialObjs.Count > 0 && m_listSpecialObjs[i] != null )
				yield return null;
		}

		// Remembered so it can be hidden once the swap succeeds and reactivated by ResetFacial.
		m_listOriginNodes.Add( _tmOriginFace.gameObject );

		// The replacement is placed under the same parent as the original face, copying the local
		// transform of a reference face node.
		GameObject gObjParent = _tmOriginFace.parent.gameObject;
		GameObject gObjFace = null;
		GameObject gObjNew = null;

		// _tmOriginFace.name -> face_m1
		// 0.클래스&남녀 다른 상체에서 해당 종류의 용모 partX 오브젝트 가져오기.
		int nIndex = _strResPath.LastIndexOf( "_M" );
		if( nIndex == -1 )
			nIndex = _strResPath.LastIndexOf( "_W" );
		string strMainPath = _strResPath.Substring( 0, nIndex );
		// The three lookups ("face", "face_head", "winner_face") only choose the node whose local
		// transform the new face copies; the prefab path is the same in every branch.
		gObjFace = Common.Util.getFindChild( gObjParent, "face", false );
		if( gObjFace != null )
		{
			// 얼굴 모델 프리팹 가져오기.
			string strWomanFacialPath = strMainPath + string.Format( "_{0}_{1}", GetClassString( _eClassType ), _eType.ToString() );
			gObjNew = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, strWomanFacialPath, AssetBundleManager.SRC_PATH_PROJECT, true );
		}
		// 1.용모 face 오브젝트 가져오기.
		if( gObjFace == null )
		{
			gObjFace = Common.Util.getFindChild( gObjParent, "face_head", false );
			if( gObjFace != null )
			{
				// 얼굴 모델 프리팹 가져오기.
				string strWomanFacialPath = strMainPath + string.Format( "_{0}_{1}", GetClassString( _eClassType ), _eType.ToString() );
				gObjNew = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, strWomanFacialPath, AssetBundleManager.SRC_PATH_PROJECT, true );
			}
		}
		// 2.승리자 face 오브젝트 가져오기.
		if( gObjFace == null )
		{
			gObjFace = Common.Util.getFindChild( gObjParent, "winner_face", false );
			if( gObjFace != null )
			{
				// 얼굴 모델 프리팹 가져오기.
				string strWomanFacialPath = strMainPath + string.Format( "_{0}_{1}", GetClassString( _eClassType ), _eType.ToString() );
				gObjNew = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, strWomanFacialPath, AssetBundleManager.SRC_PATH_PROJECT, true );
			}
		}
		// 2-1.찾지 못했다면 원본 얼굴 위치 사용.
		if( gObjFace == null )
		{
			string strWomanFacialPath = strMainPath + string.Format( "_{0}_{1}", GetClassString( _eClassType ), _eType.ToString() );
			gObjNew = Common.Util.LoadGameObject( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, strWomanFacialPath, AssetBundleManager.SRC_PATH_PROJECT, true );
			// Last fallback: the new face copies the original head's own transform.
			gObjFace = _tmOriginFace.gameObject;
		}

		// Set when the main child is lifted out of the loaded root; the emptied root is then
		// destroyed at the end of the coroutine.
		bool _bDestroy = false;
		// 3.성공했으면 얼굴 교체.
		if( gObjNew != null && gObjFace != null )
		{
			// 일단 gObjNew의 이름을 face 이름으로 변경.
			gObjNew.name = gObjNew.name.Replace( "_egoFace", string.Empty );
			GameObject gObjMainObj = Common.Util.getFindChild( gObjNew, gObjNew.name, false );
			// A multi-child prefab is unpacked when it has a child with the root's stripped name.
			// That child goes onto the face position, and each other direct child moves onto the
			// character node with the same name. A prefab without such a child, or with a single
			// child, is attached as a whole.
			if( gObjNew.transform.childCount > 1 )
			{
				if( gObjMainObj != null )
				{
					Transform []arrTransform = gObjNew.GetComponentsInChildren<Transform>();
					for( int i = 0; i < arrTransform.Length; ++i )
					{
						if( gObjNew.Equals( arrTransform[i].gameObject ) )
							continue;
						// Only direct children of the loaded root are moved; deeper descendants
						// travel with their parent.
						if( !arrTransform[i].parent.Equals( gObjNew.transform ) )
							continue;

						Transform tmFind = arrTransform[i];
						if( tmFind.name.Equals( gObjNew.name ) )
						{
							tmFind.parent = gObjParent.transform;
							tmFind.localPosition = gObjFace.transform.localPosition;
							tmFind.localRotation = gObjFace.transform.localRotation;
							tmFind.localScale = gObjFace.transform.localScale;
							m_listSpecialObjs.Add( tmFind.gameObject );
							_bDestroy = true;
						}
						else
						{
							// face 말고 다른 리스트존재시.
							GameObject gObjFind = Common.Util.getFindChild( gameObject, tmFind.name, false );
							if( gObjFind != null )
							{
								// The local values are saved first because assigning
								// Transform.parent keeps the world pose; restoring them afterwards
								// keeps the prefab's authored offset relative to the new parent.
								Vector3 vecLPos = tmFind.localPosition;
								Vector3 vecLScale = tmFind.localScale;
								Quaternion qtRot = tmFind.localRotation;
								tmFind.parent = gObjFind.transform;
								tmFind.localPosition = vecLPos;
								tmFind.localRotation = qtRot;
								tmFind.localScale = vecLScale;
								m_listSpecialObjs.Add( tmFind.gameObject );
							}
						}
					}
				}
				else
				{
					gObjNew.transform.parent = gObjParent.transform;
					gObjNew.transform.localPosition = gObjFace.transform.localPosition;
					gObjNew.transform.localRotation = gObjFace.transform.localRotation;
					gObjNew.transform.localScale = gObjFace.transform.localScale;
					m_listSpecialObjs.Add( gObjNew );
				}
			}
			else
			{
				gObjNew.transform.parent = gObjParent.transform;
				gObjNew.transform.localPosition = gObjFace.transform.localPosition;
				gObjNew.transform.localRotation = gObjFace.transform.localRotation;
				gObjNew.transform.localScale = gObjFace.transform.localScale;
				m_listSpecialObjs.Add( gObjNew );
			}
			// A successful load clears the retry counter.
			m_nReFindCount = 0;
		}
		else
		{
			// On failure the stored handler is re-run, which calls ChangeFacial and starts a fresh
			// coroutine. The counter goes 0→1→2→3 over three retries, and the next failure (count
			// 3 > 2) restores the original face instead. With no situation or arguments stored, it
			// resets immediately.
			if( m_eCurrentSituation == eFACIAL_SITUATION.None || 
				m_arrCurrentArglist == null || 
				m_nReFindCount > 2 )
				ResetFacial();
			else
			{
				++m_nReFindCount;
				m_dicSituation[m_eCurrentSituation]( m_arrCurrentArglist );
			}
			yield break;
		}

		// 4.레이어 조정.
		int nMaxSortingOrder = 0;
		Transform[] arrTransformMax = gameObject.GetComponentsInChildren<Transform>( true );
		Renderer objRenderer = null;
		for( int i = 0; i < arrTransformMax.Length; ++i )
		{
			objRenderer = arrTransformMax[i].GetComponent<Renderer>();
			if( objRenderer != null )
				nMaxSortingOrder = objRenderer.sortingOrder > nMaxSortingOrder ? objRenderer.sortingOrder : nMaxSortingOrder;
		}
		for( int i = 0; i < m_listSpecialObjs.Count; ++i )
		{
			m_listSpecialObjs[i].SetActive( true );
			Common.Util.setLayerRecursively( m_listSpecialObjs[i], gameObject.layer, false );
			Common.Util.setSortingOrder( m_listSpecialObjs[i], nMaxSortingOrder );
			// 5. 해당 애니메이션 실행.
			Animation objAnimation = m_listSpecialObjs[i].GetComponent<Animation>();
			if( objAnimation != null )
			{
				// The prefab's default clip is sped up to match the body clip before it plays.
				if( objAnimation[objAnimation.clip.name] != null )
					objAnimation[objAnimation.clip.name].speed = fPlaySpeed;
				bool bPlay = objAnimation.Play();
			}
		}
		// 6. 전체 actor 하위 애니메이션.
		Animation[] arrAnimations = gameObject.GetComponentsInChildren<Animation>();
		if( arrAnimations != null )
		{
			for( int i = 0; i < arrAnimations.Length; ++i )
			{
				if( gameObject.Equals( arrAnimations[i].gameObject ) )
					continue;
			
				AnimationClip clip = arrAnimations[i].GetClip( _eType.ToString() );
				if( clip != null )
				{
					if( m_eCurrentSituation == eFACIAL_SITUATION.Skill )
						arrAnimations[i][arrAnimations[i].clip.name].speed = fPlaySpeed;
					bool bPlay = arrAnimations[i].gameObject.animation.Play( arrAnimations[i].clip.name, PlayMode.StopAll );
				}
			}
		}

		// 6.원본 face 끄기.
		for( int i = 0; i < m_listOriginNodes.Count; ++i )
			m_listOriginNodes[i].SetActive( false );

		// Marks the swap as live, so CheckPlayingAnimation will replay it.
		m_bPlayingAnimation = true;

		if( _bDestroy )
		{
			if( gObjNew != null )
				Destroy( gObjNew );
		}

		// Runs only after the face is attached, because the body mesh it moves is added to
		// m_listSpecialObjs and then cleaned up with the face.
		if( m_bEffectReposition )
			RepositionEffectBody();
	}

	void Update()
	{
		if( !m_bPlaying )
			return;

		// A countdown of zero means no timed animation is pending, for example after a reset or
		// before the first clip.
		if( m_fAnimationEndTime <= 0 )
			return;

		// Frame -> Time계산.
		if( m_cCurrentAniClip != null )
			m_fAnimationEndTime -= Time.deltaTime * Time.timeScale * gameObject.GetComponent<Animation>()[m_cCurrentAniClip.name].speed;
		else
			m_fAnimationEndTime -= Time.deltaTime * Time.timeScale;

		if( m_fAnimationEndTime <= 0 )
		{
			// Stops further countdown until the next ChangeFacial sets m_bPlaying again.
			m_bPlaying = false;

			// In loop mode no reset happens here; SetIngameResultFacial starts a new swap, and
			// ChangeFacial destroys the previous face objects itself.
			if( m_bLoop )
			{
				if( m_arrCurrentArglist != null )
					SetIngameResultFacial( m_arrCurrentArglist );
				return;
			}

			AnimEnd_ResetFacial();
			m_fAnimationEndTime = 0;
		}
	}

	/// <summary>
	/// Restores the face and then restarts the previously captured body clip, or Idle_001 if none
	/// was captured. Passing false resets speeds without replaying anything.
	/// </summary>
	void AnimEnd_ResetFacial( bool _bPlayAni = true )
	{
		ResetFacial();

		string strPlayAnimation = StringsManager.GetAnimationString( eANIMATIONCLIP.Idle_001 );
		if( m_cCurrentAniClip != null )
			strPlayAnimation = m_cCurrentAniClip.name;
		// Every speed is put back to 1 because skill swaps may have changed it.
		gameObject.GetComponent<Animation>()[strPlayAnimation].speed = 1f;
		Animation[] arrAnimations = gameObject.GetComponentsInChildren<Animation>();
		if( arrAnimations != null )
		{
			for( int i = 0; i < arrAnimations.Length; ++i )
			{
				if( gameObject.Equals( arrAnimations[i].gameObject ) )
					continue;

				AnimationClip clip = arrAnimations[i].GetClip( strPlayAnimation );
				if( clip != null )
				{
					arrAnimations[i][strPlayAnimation].speed = 1f;
					if( _bPlayAni )
						arrAnimations[i].gameObject.animation.Play( strPlayAnimation, PlayMode.StopAll );
				}
			}
		}

		// Outside Skill the prior clip simply resumes. For Skill, a living, active actor has its
		// special-motion flag cleared and, if m_bMustPlaySkillAnimation is set, starts its skill
		// animation with the SkillInfo at argument index 2.
		if(m_eCurrentSituation != eFACIAL_SITUATION.Skill)
		{
			if(gameObject.activeSelf && _bPlayAni)
				gameObject.GetComponent<Animation>().Play( strPlayAnimation );
		}
		else
		{
			ObjectActor actor = gameObject.GetComponent<ObjectActor>();
			if(actor != null)
			{
				if(actor.healthPoint > 0)
				{
					if(gameObject.activeSelf)
					{
						actor.m_bSpecialSkillMotion_Ing = false;

						if( m_bMustPlaySkillAnimation )
						{
							m_bPlayingAnimation = false;
							m_bMustPlaySkillAnimation = false;
							SkillInfo skillInfo = m_arrCurrentArglist[2] as SkillInfo;
							actor.isUseSkill = actor.SetSkillAnimation(ref skillInfo);
						}
					}
				}
			}
		}

		// Cleared after firing, so the callback runs at most once per registration.
		if( m_delAnimationEnd != null )
		{
			m_delAnimationEnd();
			m_delAnimationEnd = null;
		}

		// Clearing the situation and arguments means a later failed face load resets instead of
		// retrying, and CheckPlayingAnimation does nothing.
		m_fAnimationEndTime = 0f;
		m_bPlayingAnimation = false;
		m_arrCurrentArglist = null;
		m_eCurrentSituation = eFACIAL_SITUATION.None;
		m_bLoop = false;
	}

	// 하던 중이였다면 다시 함수 호출
	public void CheckPlayingAnimation()
	{
		// Re-runs the stored handler with its stored arguments while a swap is marked as playing;
		// the handler picks a facial again, which may differ when its candidate list has several
		// entries.
		if( m_bPlayingAnimation )
			m_dicSituation[m_eCurrentSituation]( m_arrCurrentArglist );
	}

	// 에니메이션 상태 강제로 끄기
	public void PlayingAnimationStop()
	{
		m_bPlayingAnimation = false;

		// Passes false so the face is restored and state is cleared without replaying any clip.
		AnimEnd_ResetFacial(false);

		m_fAnimationEndTime = 0f;
	}

	void OnDisable()
	{
		// Every disable restores the original face, and the eye-swap node is shown again in case
		// it was hidden as an origin node.
		AnimEnd_ResetFacial();

		if( m_gObjEyeSwapNode != null )
			if( !m_gObjEyeSwapNode.activeSelf )
				m_gObjEyeSwapNode.SetActive( true );
	}

	/// <summary>
	/// 모든 생성 및 변경 내용을 되돌려줍니다.
	/// </summary>
	public void ResetFacial()
	{
		// Lists are not cleared here; destroyed entries compare equal to null afterwards and are
		// skipped by later loops, and ChangeFacial clears both lists on the next swap.
		if( m_listOriginNodes != null )
			for( int i = 0; i < m_listOriginNodes.Count; ++i )
			{
				if( m_listOriginNodes[i] != null )
					m_listOriginNodes[i].SetActive( true );
			}

		if( m_listSpecialObjs != null )
			for( int i = 0; i < m_listSpecialObjs.Count; ++i )
				if( m_listSpecialObjs[i] != null )
			{
				Destroy( m_listSpecialObjs[i] );
			}
	}

	/// <summary>
	/// Returned names start with an underscore; unlisted classes yield an empty string, so the
	/// prefab path then contains "__" followed directly by the facial type.
	/// </summary>
	public string GetClassString( COMMONTYPE.eCLASS _eClass )
	{
		switch( _eClass )
		{
		case COMMONTYPE.eCLASS.KNIGHT:	return "_Warrior";
		case COMMONTYPE.eCLASS.PRIEST:	return "_Priest";
		case COMMONTYPE.eCLASS.ROGUE:	return "_Thief";
		case COMMONTYPE.eCLASS.WIZARD:	return "_Wizard";
		case COMMONTYPE.eCLASS.ARCHER:	return "_Archer";
		}
		return string.Empty;
	}

	/// <summary>
	/// Replaces any callback that was registered earlier.
	/// </summary>
	public void SetAnimationEndDelegate( AnimationEndDelegate _del )
	{
		m_delAnimationEnd = _del;
	}

	/// <summary>
	/// Compares a current value with a maximum. Example: 90 of 100 for ROGUE offers {Laugh,
	/// Walk_Coin}; 110 of 100 gives Cry; 100 of 100 only resets, though the situation is still
	/// recorded.
	/// </summary>
	public void SetBattlePowerFacial( params object[] _arglist )
	{
		// [0] : strResPath, [1] : eCLASS, [2] : nNowValue, [3] : nMaxValue.
		if( _arglist == null || _arglist.Length > 4 || _arglist.Length < 0 )
			return;
		string strResPath = _arglist[0].ToString();
		COMMONTYPE.eCLASS eClass = (COMMONTYPE.eCLASS)_arglist[1];
		int nNowValue = int.Parse( _arglist[2].ToString() );
		int nMaxValue = int.Parse( _arglist[3].ToString() );

		m_eCurrentSituation = eFACIAL_SITUATION.BattlePower;
		m_arrCurrentArglist = _arglist;

		if( nNowValue < nMaxValue )
		{
			List<eFACIAL_TYPE> listRnd = new List<eFACIAL_TYPE>();
			listRnd.Add( eFACIAL_TYPE.Laugh );
			switch( eClass )
			{
			case COMMONTYPE.eCLASS.ROGUE:
				listRnd.Add( eFACIAL_TYPE.Walk_Coin );
				break;
			case COMMONTYPE.eCLASS.WIZARD:
				listRnd.Add( eFACIAL_TYPE.Walk_Broom );
				break;
			}
			// Uses the first entry of the list returned by Common.Util.ShuffleList.
			List<eFACIAL_TYPE> listResultRnd = Common.Util.ShuffleList( listRnd );
			ChangeFacial( listResultRnd[0], strResPath, eClass );
			listRnd.Clear();
			listRnd = null;
		}
		else if( nNowValue > nMaxValue )
			ChangeFacial( eFACIAL_TYPE.Cry, strResPath, eClass );
		else
			ResetFacial();
	}

	/// <summary>
	/// Only Win is a candidate, so the shuffle always yields Win.
	/// </summary>
	public void SetLevelUpFacial( params object[] _arglist )
	{
		// [0] : strResPath, [1] : eClassType.
		string strResPath = _arglist[0].ToString();
		COMMONTYPE.eCLASS eClassType = (COMMONTYPE.eCLASS)_arglist[1];

		if( strResPath == null )
			return;

		m_eCurrentSituation = eFACIAL_SITUATION.LevelUp;
		m_arrCurrentArglist = _arglist;

		List<eFACIAL_TYPE> listRnd = new List<eFACIAL_TYPE>();
		listRnd.Add( eFACIAL_TYPE.Win );
		List<eFACIAL_TYPE> listResultRnd = Common.Util.ShuffleList( listRnd );
		ChangeFacial( listResultRnd[0], strResPath, eClassType );
		listRnd.Clear();
		listRnd = null;
	}

	/// <summary>
	/// Arena always uses the Ready facial.
	/// </summary>
	public void SetArenaFacial( params object[] _arglist )
	{
		// [0] : strResPath, [1] : eClassType.
		string strResPath = _arglist[0].ToString();
		COMMONTYPE.eCLASS eClassType = (COMMONTYPE.eCLASS)_arglist[1];

		if( strResPath == null )
			return;

		m_eCurrentSituation = eFACIAL_SITUATION.Arena;
		m_arrCurrentArglist = _arglist;

		ChangeFacial( eFACIAL_TYPE.Ready, strResPath, eClassType );
	}

	/// <summary>
	/// Uses the facial type whose enum name equals the skill's resource path at its current level.
	/// With no match, it casts 4 or 5 (Random.Range with an exclusive int maximum).
	/// </summary>
	public void SetSkillFacial( params object[] _arglist )
	{
		// [0] : strResPath, [1] : eClassType, [2] : SkillInfo.
		string strResPath = _arglist[0].ToString();
		COMMONTYPE.eCLASS eClassType = (COMMONTYPE.eCLASS)_arglist[1];

		if( strResPath == null )
			return;

		m_eCurrentSituation = eFACIAL_SITUATION.Skill;
		m_arrCurrentArglist = _arglist;

		SkillInfo skillinfo = _arglist[2] as SkillInfo;
		// Scans enum values 0 to MAX-1 and takes the first whose name matches.
		for( int i = 0; i < (int)eFACIAL_TYPE.MAX; ++i )
		{
			if( skillinfo.getResPath( (int)eSKILL_LEVEL.CUR ).Equals( ((eFACIAL_TYPE)i).ToString() ) )
			{
				ChangeFacial( (eFACIAL_TYPE)i, strResPath, eClassType );
				return;
			}
		}

		// ATTACK
		int nRandom = UnityEngine.Random.Range( 4, 6 );
		ChangeFacial( (eFACIAL_TYPE)nRandom, strResPath, eClassType );
	}

	/// <summary>
	/// Each listed class offers four candidates, and Laugh is among them for every class.
	/// </summary>
	public void SetMainLobbyFacial( params object[] _arglist )
	{
		// [0] : strResPath, [1] : eClassType.
		string strResPath = _arglist[0].ToString();
		COMMONTYPE.eCLASS eClassType = (COMMONTYPE.eCLASS)_arglist[1];

		if( strResPath == null )
			return;

		m_eCurrentSituation = eFACIAL_SITUATION.MainLobby;
		m_arrCurrentArglist = _arglist;

		List<eFACIAL_TYPE> listRnd = new List<eFACIAL_TYPE>();
		switch( eClassType )
		{
		case COMMONTYPE.eCLASS.KNIGHT:
			listRnd.Add( eFACIAL_TYPE.Laugh );
			listRnd.Add( eFACIAL_TYPE.Walk_Slip );
			listRnd.Add( eFACIAL_TYPE.Walk_Yawn );
			listRnd.Add( eFACIAL_TYPE.Walk_Doze );
			break;
		case COMMONTYPE.eCLASS.PRIEST:
			listRnd.Add( eFACIAL_TYPE.Laugh );
			listRnd.Add( eFACIAL_TYPE.Walk_Slip );
			listRnd.Add( eFACIAL_TYPE.Walk_Butterfly );
			listRnd.Add( eFACIAL_TYPE.Walk_Pray );
			break;
		case COMMONTYPE.eCLASS.ROGUE:
			listRnd.Add( eFACIAL_TYPE.Laugh );
			listRnd.Add( eFACIAL_TYPE.Walk_Slip );
			listRnd.Add( eFACIAL_TYPE.Walk_Yawn );
			listRnd.Add( eFACIAL_TYPE.Walk_Coin );
			break;
		case COMMONTYPE.eCLASS.WIZARD:
			listRnd.Add( eFACIAL_TYPE.Laugh );
			listRnd.Add( eFACIAL_TYPE.Walk_Fire );
			listRnd.Add( eFACIAL_TYPE.Walk_Broom );
			listRnd.Add( eFACIAL_TYPE.Walk_Doze );
			break;
		case COMMONTYPE.eCLASS.ARCHER:
			listRnd.Add( eFACIAL_TYPE.Laugh );
			listRnd.Add( eFACIAL_TYPE.Walk_Free );
			listRnd.Add( eFACIAL_TYPE.Walk_Yawn );
			listRnd.Add( eFACIAL_TYPE.Walk_Doze );
			break;
		}
		List<eFACIAL_TYPE> listResultRnd = Common.Util.ShuffleList( listRnd );
		ChangeFacial( listResultRnd[0], strResPath, eClassType );
		listResultRnd.Clear();
		listRnd.Clear();
		listRnd = null;
	}

	/// <summary>
	/// Team management uses the Ready facial, like Arena.
	/// </summary>
	public void SetTeammanageFacial( params object[] _arglist )
	{
		// [0] : strResPath, [1] : eClassType.
		string strResPath = _arglist[0].ToString();
		COMMONTYPE.eCLASS eClassType = (COMMONTYPE.eCLASS)_arglist[1];

		if( strResPath == null )
			return;

		m_eCurrentSituation = eFACIAL_SITUATION.Teammanage;
		m_arrCurrentArglist = _arglist;

		ChangeFacial( eFACIAL_TYPE.Ready, strResPath, eClassType );
	}

	/// <summary>
	/// Always plays Laugh and records the EnchantSuccess situation.
	/// </summary>
	public void SetEnchantSuccessFacial( params object[] _arglist )
	{
		// [0] : strResPath, [1] : eClassType.
		string strResPath = _arglist[0].ToString();
		COMMONTYPE.eCLASS eClassType = (COMMONTYPE.eCLASS)_arglist[1];

		if( strResPath == null )
			return;

		m_eCurrentSituation = eFACIAL_SITUATION.EnchantSuccess;
		m_arrCurrentArglist = _arglist;

		ChangeFacial( eFACIAL_TYPE.Laugh, strResPath, eClassType );
	}

	/// <summary>
	/// Records LevelUp as the situation, so a retry or CheckPlayingAnimation goes through
	/// SetLevelUpFacial. Update's loop path calls this method directly.
	/// </summary>
	public void SetIngameResultFacial( params object[] _arglist )
	{
		// [0] : strResPath, [1] : eClassType.
		string strResPath = _arglist[0].ToString();
		COMMONTYPE.eCLASS eClassType = (COMMONTYPE.eCLASS)_arglist[1];

		if( strResPath == null )
			return;

		m_eCurrentSituation = eFACIAL_SITUATION.LevelUp;
		m_arrCurrentArglist = _arglist;

		List<eFACIAL_TYPE> listRnd = new List<eFACIAL_TYPE>();
		listRnd.Add( eFACIAL_TYPE.Win_02 );
		listRnd.Add( eFACIAL_TYPE.Laugh );
		List<eFACIAL_TYPE> listResultRnd = Common.Util.ShuffleList( listRnd );
		ChangeFacial( listResultRnd[0], strResPath, eClassType );
		listRnd.Clear();
		listRnd = null;

		// Set after ChangeFacial, so when the countdown ends Update replays this handler instead
		// of resetting.
		m_bLoop = true;
	}


	/// <summary>
	/// Moves the body mesh named "Obj_Body" from under "MTRB_Mercenary_body" onto this object's own
	/// direct child "Obj_Body", keeping its local offsets; because it is added to
	/// m_listSpecialObjs, ResetFacial destroys it.
	/// </summary>
	void RepositionEffectBody()
	{
		GameObject gObjModelRoot = null;
		// Only direct children are checked, and the last one named "Obj_Body" wins.
		for( int i = 0; i < transform.childCount; ++i )
		{
			Transform trTrans = transform.GetChild(i);
			if( trTrans.name.Equals("Obj_Body") )
				gObjModelRoot = trTrans.gameObject;
		}
		if( gObjModelRoot != null )
		{
			GameObject gObjNew = Common.Util.getFindChild( gameObject, "MTRB_Mercenary_body", false );
			if( gObjNew != null )
			{
				GameObject gObjMesh = Common.Util.getFindChild( gObjNew, "Obj_Body", false );
				if( gObjMesh != null )
				{
					Vector3 vecNowPos = gObjMesh.transform.localPosition;
					Vector3 vecNowScale = gObjMesh.transform.localScale;
					Quaternion vecNowRot = gObjMesh.transform.localRotation;
					gObjMesh.transform.SetParent( gObjModelRoot.transform );
					gObjMesh.transform.localPosition = vecNowPos;
					gObjMesh.transform.localScale = vecNowScale;
					gObjMesh.transform.localRotation = vecNowRot;
					m_listSpecialObjs.Add( gObjMesh );
				}
			}
		}
	}
}
