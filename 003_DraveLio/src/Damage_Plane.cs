/*
 * Shows a floating damage, heal or word label above an actor, drawn with nine background slice
 * renderers and up to five digit renderers whose materials point at atlas sprites. Init binds the
 * atlases once and hides everything. initDamagePlane or initFontPlane then places the plane and
 * starts the animation, and SetCriticalPlane or SetHealPlane can swap the background and step
 * function afterwards. Update advances a shared timer and runs the current step delegate.
 * UpdateCritical hands off to UpdateDefault, which after 1.5 s calls InitValues to park the plane,
 * free its actor slot and mark its manager entry unused.
 */
using UnityEngine;

public class Damage_Plane : MonoBehaviour {

	private static int	SLICE_COUNT = 9;
	private static int	MAX_DIGIT_NUMBER = 5;
	private static float	ATTRIBUTE_ADDPOS_X = 0.3f;
	private static float	PLANE_START_POS_Z = -3f;

	public MeshRenderer[] m_mrBG = new MeshRenderer[SLICE_COUNT];
	public MeshRenderer[] m_mrNumber = new MeshRenderer[MAX_DIGIT_NUMBER];
	/// <summary>
	/// Extra horizontal offset: 0.6 for odd actor slots, or copied from m_cLeftNormalDmg by
	/// attribute planes.
	/// </summary>
	[HideInInspector] public float m_fPosX = 0f;

	private Transform m_tm = null;
	/// <summary>
	/// Base world position the animations offset from; UpdateCritical replaces it with its final
	/// position when it hands off.
	/// </summary>
	[HideInInspector] public Vector3 m_vOriginPos;
	private Vector3 m_vOriginScale;
	private UIAtlas m_cBGAtlas = null;

	private ObjectActor	m_cActorParent = null;
	private int 		m_nDigitNumber = 0;
	private UIAtlas m_cWordAtlas = null;
	private UIAtlas m_cNumberAtlas = null;
	public GameObject m_gObjNumberParent = null;
	private Transform m_tmNumberParent = null;
	private ActorDamagePlane m_cActorDamagePlane;
	private int m_nActorsIdx = 0;
	public Damage_Plane m_cLeftNormalDmg = null;

	private float m_fElapseTime = 0f;
	private bool m_bViewStart = false;
	private bool m_bIsAttribute = false;
	private bool m_bIsSmallDamage = false;
	/// <summary>
	/// Width of the "1" digit sprite; every digit's width is scaled relative to it.
	/// </summary>
	private float m_fDefaultNumberWidth = 84f;
	private eDamageDepthType m_eDepthType = eDamageDepthType.ENUM_NORMAL_DAMAGE;

	public eDamageDepthType DepthType{get{return m_eDepthType;}}

	private delegate void UpdateProcess();
	private UpdateProcess m_dgUpdate = null;

	void	Update()
	{
		if ( !m_bViewStart )
			return;

		// Nothing animates until Init and one of the init*Plane methods have set these.
		if(m_tmNumberParent == null || m_cActorParent == null || m_tm == null )
			return;

		m_fElapseTime += Time.deltaTime;

		if(m_dgUpdate != null)
			m_dgUpdate ();
	}

	public	void Init(ActorDamagePlane _ManagerParent, ref UIAtlas _BGAtlas,ref UIAtlas _NumAtlas,ref UIAtlas _WordAtlas)
	{
		m_cActorDamagePlane = _ManagerParent;
		m_cBGAtlas = _BGAtlas;
		m_cNumberAtlas = _NumAtlas;
		m_cWordAtlas = _WordAtlas;
		m_bIsAttribute = false;
		m_bIsSmallDamage = false;
		m_tmNumberParent = m_gObjNumberParent.transform;
		m_tm = gameObject.transform;
		// y 100 is the parked, out-of-view position, also used by InitValues.
		m_tm.position = new Vector3 ( 0f, 100f, 0f );
		m_vOriginScale = m_tm.localScale;
		m_nActorsIdx = 0;
		m_cLeftNormalDmg = null;
		m_eDepthType = eDamageDepthType.ENUM_NORMAL_DAMAGE;

		UISpriteData	sprite = m_cBGAtlas.GetSprite ( "BG_Fire" );
		Material	atlasMat = m_cBGAtlas.spriteMaterial;
		m_eDepthType = eDamageDepthType.ENUM_NORMAL_DAMAGE;
		for(int n = 0; n < SLICE_COUNT; ++n)
		{
			m_mrBG[n].material = atlasMat;
			Invisible ( m_mrBG[n].material );
		}

		sprite = m_cNumberAtlas.GetSprite ( "1" );
		atlasMat = m_cNumberAtlas.spriteMaterial;
		m_fDefaultNumberWidth = sprite.width;

		// Only slot 0 gets the material here; other digit slots take slot 0's material when
		// initDamagePlane finds theirs missing.
		for(int n = 0; n < 1; ++n)
		{
			m_mrNumber[n].material = atlasMat;
			Invisible ( m_mrNumber[n].material );
		}
	}

	public	void initDamagePlane(int _nNumber, ObjectActor _Parent, eELEMENTTYPE _eType, bool _bAttribute, bool _bSmallDmg = false, bool _bHeal = false)
	{
		if(_Parent.HPNode == null)
		{
			m_vOriginPos = _Parent.Position;
			m_vOriginPos.y += 1.5f;
		}
		else
		{
			m_vOriginPos = _Parent.HPNode.position;
			m_vOriginPos.y += 0.3f;
		}

		m_tm.localScale = m_vOriginScale;
		m_cActorParent = _Parent;
		m_bIsSmallDamage = _bSmallDmg;
		m_bIsAttribute = _bAttribute;
		if(_eType == eELEMENTTYPE.UNKNOWN || _eType == eELEMENTTYPE.Normal)
			m_eDepthType = eDamageDepthType.ENUM_NORMAL_DAMAGE;
		else
			m_eDepthType = eDamageDepthType.ENUM_NORMAL_ATTRIBUTE;

		string strNum = _nNumber.ToString();
		m_nDigitNumber = strNum.Length;
		// Caps the count so indexes into m_mrNumber stay in range.
		m_nDigitNumber = (m_nDigitNumber >= MAX_DIGIT_NUMBER) ? MAX_DIGIT_NUMBER : m_nDigitNumber;
		// Mix, UNKNOWN and non-attribute hits use the Normal digit sprites.
		if ( _eType == eELEMENTTYPE.UNKNOWN || _eType == eELEMENTTYPE.Mix || !m_bIsAttribute )
			_eType = eELEMENTTYPE.Normal;
		string strType = _eType.ToString();
		string strFormat = string.Empty;

		if( _bHeal == true )
			strType = "G";

		float	fWidth = 0f;
		float	fAtlasWidth = 0f;
		// n = 0 is the last character, placed at x 0; each next digit sits further left by the
		// previous digit's scaled width. For 42, "2" is at 0 and "4" at minus the width of "2".
		for(int n = 0; n < m_nDigitNumber; ++n)
		{
			if(Common.Util.IsNull ( m_mrNumber[n] ))
			{
				// A missing slot is cloned from slot 0 and its scale multiplied by the plane's
				// scale.
				GameObject clone = Instantiate ( m_mrNumber[0].gameObject ) as GameObject;
				m_mrNumber[n] = clone.GetComponent<MeshRenderer>();
				m_mrNumber[n].transform.parent = m_mrNumber[0].transform.parent;

				Vector3 vecScale = m_mrNumber[n].transform.localScale;
				vecScale.x = m_mrNumber[n].transform.localScale.x * m_tm.localScale.x;
				vecScale.y = m_mrNumber[n].transform.localScale.y * m_tm.localScale.y;
				m_mrNumber[n].transform.localScale = vecScale;
			}

			if(Common.Util.IsNull ( m_mrNumber[n].material ))
				m_mrNumber[n].material = m_mrNumber[0].material;

				int	nIndex = m_nDigitNumber - 1 - n;
				// Builds names such as "[Fire]7", or "[G]7" for heals.
				strFormat = string.Format ("[{0}]{1}", strType, strNum[nIndex] );
				UISpriteData	sprite = m_cNumberAtlas.GetSprite ( strFormat );
				if(sprite != null)
					Common.Util.SetSpriteFromAtlasMaterial ( m_mrNumber[n].material, sprite, m_cNumberAtlas );

				m_mrNumber[n].transform.localPosition = new Vector3 ( -(fWidth), 0, 0);
				
				// A sprite twice as wide as "1" takes twice slot 0's x scale; a missing sprite
				// counts as width 1.
				float	ratio = (sprite != null) ? sprite.width / m_fDefaultNumberWidth : 1f;
				fAtlasWidth = m_mrNumber[0].transform.localScale.x * ratio;
				fWidth += fAtlasWidth;
		}

		SetPlaneAlpha ( 1f, true );
		if(!Common.Util.IsNull(m_cActorParent))
		{
			if(_bAttribute == false)
			{
				// Claims the first free slot; if all are taken, m_nActorsIdx keeps its value, 0
				// after Init or InitValues.
				for(int n = 0; n < m_cActorParent.m_bDamageUICount.Length; ++n)
				{
					if(m_cActorParent.m_bDamageUICount[n] == false)
					{
						m_nActorsIdx = n;
						m_cActorParent.m_bDamageUICount[n] = true;
						break;
					}
				}

				// Slot 3 gives x +0.6, y +0.5 (3 / 2 = 1) and z -0.03, so hits stack in two
				// columns.
				m_fPosX = (m_nActorsIdx % 2 == 1) ? 0.6f : 0f;
				m_vOriginPos.y += (m_nActorsIdx / 2) * 0.5f;
				m_vOriginPos.z -= 0.01f * m_nActorsIdx;
			}	
			else if(m_cLeftNormalDmg != null)
			{
				m_fPosX = m_cLeftNormalDmg.m_fPosX;
				m_vOriginPos.y = m_cLeftNormalDmg.m_vOriginPos.y;
				m_vOriginPos.z = m_cLeftNormalDmg.m_vOriginPos.z;
			}
		}

		// 이펙트가 매우 작은 경우에는 일반 스킬 데미지라도 위치를 아래쪽으로 내린다
		if ( m_bIsSmallDamage )
			m_vOriginPos.y -= 0.5f;

		m_tm.position = m_vOriginPos;

		// Leaves the distance from the first to the last digit origin. Two digits of width w give
		// w, so the parent moves right by w/2 and the digits sit at w/2 and -w/2, centred.
		fWidth -= fAtlasWidth;
		m_tmNumberParent.localPosition = new Vector3 ( fWidth * 0.5f, 0f, m_tmNumberParent.localPosition.z);

		m_bViewStart = true;
		m_fElapseTime = 0f;

		m_dgUpdate = UpdateDefault;
	}

	/// <summary>
	/// Word variant: same placement and fade, but no digits or slot claim.
	/// </summary>
	public	void initFontPlane(eWORD_PLANETYPE _eFontType, ObjectActor _Parent)
	{
		if(_Parent.HPNode == null)
		{
			m_vOriginPos = _Parent.Position;
			m_vOriginPos.y += 1.5f;
		}
		else
		{
			m_vOriginPos = _Parent.HPNode.position;
			m_vOriginPos.y += 0.3f;
		}

		m_tm.localScale = m_vOriginScale;
		m_cActorParent = _Parent;

		SetPlaneAlpha ( 1f, true );
		m_tm.position = m_vOriginPos;

		m_bViewStart = true;
		m_fElapseTime = 0f;

		m_dgUpdate = UpdateDefault;
	}

	public void SetHealPlane()
	{
		// Heal planes reuse the "Fire" background and restart the fade from zero.
		UISpriteData	sprite = m_cBGAtlas.GetSprite ( "Fire" );				
		if(sprite != null)
		{
			for(int n = 0; n < SLICE_COUNT; ++n)
				Common.Util.SetSpriteFromAtlasMaterialSlice ( n, ref sprite, ref m_cBGAtlas, m_mrBG[n].material );
		}

		m_bViewStart = true;
		m_fElapseTime = 0f;
		m_dgUpdate = UpdateDefault;
		m_eDepthType = eDamageDepthType.ENUM_HEAL;
	}

	public	void SetCriticalPlane(eELEMENTTYPE _eAttrType)
	{
		// Needs a prior initDamagePlane, which sets the parent and m_bIsAttribute.
		if(Common.Util.IsNull ( m_cActorParent ))
			return;

		string	strPlaneType = string.Empty;

		if(!m_bIsAttribute )
			_eAttrType = eELEMENTTYPE.Normal;

		switch(_eAttrType)
		{
			case eELEMENTTYPE.Normal: 
				// Allies show "BG_Attack", others "BG_Critical".
				strPlaneType = m_cActorParent.m_bIsAlly ? "BG_Attack" : "BG_Critical";
				m_eDepthType = eDamageDepthType.ENUM_CRITICAL_DAMAGE;
			break;
			case eELEMENTTYPE.Water: 
				strPlaneType = "BG_Attack";
			break;
			case eELEMENTTYPE.Wind: 
				strPlaneType = "BG_Wind";
			break;
			case eELEMENTTYPE.Dark: 
				strPlaneType = "BG_Dark";
			break;
			case eELEMENTTYPE.Light: 
				strPlaneType = "BG_Light";
			break;
			case eELEMENTTYPE.Fire: 
				strPlaneType = "BG_Fire";
			break;
			case eELEMENTTYPE.Tree: 
				strPlaneType = "BG_Tree";
			break;
			default:
				strPlaneType = m_cActorParent.m_bIsAlly ? "BG_Attack" : "BG_Critical";
				m_eDepthType = eDamageDepthType.ENUM_CRITICAL_DAMAGE;
			break;
		}

		// Any elemental attribute overrides the depth type to superior attribute; Normal keeps
		// critical.
		if(_eAttrType != eELEMENTTYPE.Normal && _eAttrType != eELEMENTTYPE.UNKNOWN)
			m_eDepthType = eDamageDepthType.ENUM_SUPERIOR_ATTRIBUTE;

		UISpriteData	sprite = m_cBGAtlas.GetSprite ( strPlaneType );				
		if(sprite != null)
		{
			for(int n = 0; n < 9; ++n)
				Common.Util.SetSpriteFromAtlasMaterialSlice ( n, ref sprite, ref m_cBGAtlas, m_mrBG[n].material );
		}
			
		m_bViewStart = true;
		m_fElapseTime = 0f;

		m_dgUpdate = UpdateCritical;
	}

	/// <summary>
	/// Zero alpha and a zero texture scale hide the material completely.
	/// </summary>
	void	Invisible(Material _mat)
	{
		_mat.SetColor("_Color", new Color ( 1f, 1f, 1f, 0f ));
		_mat.SetTextureOffset("_MainTex", new Vector2(0,0));
		_mat.SetTextureScale("_MainTex", new Vector2(0,0));
	}

	public void InitValues()
	{
		if ( m_bIsAttribute == false )
		{
			// Only non-attribute planes claimed a slot, so only they release one.
			if ( !Common.Util.IsNull(m_cActorParent) )
				m_cActorParent.m_bDamageUICount[m_nActorsIdx] = false;
		}

		// Hands the plane back to its manager as unused.
		m_cActorDamagePlane.m_bUse = false;
		m_tm.position = new Vector3 ( 0f, 100f, 0f );
		m_dgUpdate = null;
		m_cActorParent = null;
		m_nActorsIdx = 0;
		m_bIsAttribute = false;
		m_bIsSmallDamage = false;
		m_cLeftNormalDmg = null;
	}


	/// <summary>
	/// Alpha stays 1 for the first 0.5 s, then falls linearly while the plane rises. At 1.0 s, a =
	/// 0.5 and y is up 0.75.
	/// </summary>
	void	UpdateDefault()
	{
		if(m_fElapseTime > 1.5f)
		{
			m_fElapseTime = 0f;
			m_bViewStart = false;
			InitValues();

			return;
		}
		
		float	a = 1.5f - m_fElapseTime;
		a = ( a >= 1f ) ? 1f : a;
		SetPlaneAlpha ( a );

		Vector3 vecPos = m_vOriginPos;
		vecPos.x = m_cActorParent.Position.x;
		vecPos.y += ( 1f - a ) * 1.5f;
		// Attribute hits sit 0.3 to the right of the actor, others 0.3 to the left.
		vecPos.x += m_bIsAttribute ? ATTRIBUTE_ADDPOS_X : -ATTRIBUTE_ADDPOS_X;
		vecPos.x += m_fPosX;
		m_tm.position = vecPos;
	}

	/// <summary>
	/// Pulses the scale to 0.7 × (original + |sin(10t)| × 0.3) for 0.5 s, lifting y by the scale's
	/// growth so the plane keeps its anchored edge.
	/// </summary>
	void	UpdateCritical()
	{
		//흔들림을 일으킴
		float	shake = Mathf.Abs(Mathf.Sin ( m_fElapseTime * 10 )) * 0.3f;

		Vector3	vecScale = new Vector3 ((m_vOriginScale.x + shake) * 0.7f, (m_vOriginScale.y + shake) * 0.7f, 1f);
		m_tm.localScale = vecScale;

		Vector3 pos = m_tm.position;	
		pos.y = shake * 3f;
		pos.y += m_vOriginPos.y;
		// This is the y value that is kept: the origin plus the height change of the scale.
		pos.y = m_vOriginPos.y + (vecScale.y - m_vOriginScale.y);
		pos.x = m_cActorParent.Position.x;
		pos.x += m_bIsAttribute ? ATTRIBUTE_ADDPOS_X : -ATTRIBUTE_ADDPOS_X;
		pos.x += m_fPosX;
		pos.z = m_vOriginPos.z;
		m_tm.position = pos;

		if(m_fElapseTime > 0.5f)
		{
			m_fElapseTime = 0f;
			// Storing the final position makes UpdateDefault's rise start where the shake ended.
			m_vOriginPos = m_tm.position;
			m_dgUpdate = UpdateDefault;

			return;
		}
	}

	/// <summary>
	/// Fades linearly over 1 s without rising, then releases the plane like UpdateDefault.
	/// </summary>
	void	UpdateCriticalDisAppear()
	{
		//일정시간이 지나면 서서히 사라짐
		if(m_fElapseTime > 1f)
		{
			m_fElapseTime = 0f;
			m_bViewStart = false;

			InitValues();

			return;
		}

		float	alpha = 1f - m_fElapseTime;
		SetPlaneAlpha ( alpha );

		Vector3 vecPos = m_vOriginPos;
		vecPos.x = m_cActorParent.Position.x;
		vecPos.x += m_bIsAttribute ? ATTRIBUTE_ADDPOS_X : -ATTRIBUTE_ADDPOS_X;
		vecPos.x += m_fPosX;
		m_tm.position = vecPos;
	}

	/// <summary>
	/// With _Invisible true, each background slice is hidden right after its colour is set, so only
	/// the digits show at _fAlpha.
	/// </summary>
	void	SetPlaneAlpha(float _fAlpha, bool _Invisible = false)
	{
		for(int n = 0; n < SLICE_COUNT; ++n)
		{		
			m_mrBG[n].material.SetColor("_Color", new Color ( 1f, 1f, 1f, _fAlpha ));
			if ( _Invisible )
				Invisible ( m_mrBG[n].material );

			// The loop runs over the nine slices, so digits beyond m_nDigitNumber keep their
			// previous colour.
			if(n < m_nDigitNumber)
				m_mrNumber[n].material.SetColor("_Color", new Color ( 1f, 1f, 1f, _fAlpha ));
		}
	}

	/*
	 * SetDamageUIDepth : 뎁스를 position z 값에서 설정해줌
	 * 반환값은 다음 뎁스 수치
	 */
	public int SetDamageUIDepth( int _nDepth )
	{
		Vector3 vecTemp = m_tm.position; 
		// Depth 2 gives z = -3 - 0.02 = -3.02 and returns 3; the z is also stored in the origin so
		// later updates keep it.
		vecTemp.z = PLANE_START_POS_Z - _nDepth++ * 0.01f;
		m_vOriginPos.z = vecTemp.z;
		m_tm.position = vecTemp;
		
		return _nDepth;
	}
}
