using UnityEngine;

/// <summary>
/// A floating damage number. It is placed at a position (or follows a target), rises and fades
/// over its life time, and then hides itself and frees its pooled entry.
/// </summary>
public class DamageLabel : MonoBehaviour
{
	const float PLANE_START_POS_Z = -3.0f;

	public UILabel m_lblDamage;
	public float m_fLifeTime = 1.0f;
	public float m_fRiseSpeed = 0.5f;

	/// <summary>
	/// The actor the number is about; battle code sets it after placing the label.
	/// </summary>
	[HideInInspector]
	public ObjectActor m_cActor = null;

	private ActorDamageFont m_cFontClass = null;
	private eDamageDepthType m_eDepthType = eDamageDepthType.ENUM_NORMAL_DAMAGE;
	private Transform m_tmTarget = null;
	private Vector3 m_vOriginPos = Vector3.zero;
	private Vector3 m_vTargetOffset = Vector3.zero;
	private float m_fElapsed = 0.0f;
	private bool m_bIsAlly = false;

	public eDamageDepthType DepthType
	{
		get { return m_eDepthType; }
	}

	public bool IsAlly
	{
		get { return m_bIsAlly; }
		set { m_bIsAlly = value; }
	}

	public void SetDamageFontClass(ActorDamageFont _cFontClass)
	{
		m_cFontClass = _cFontClass;
	}

	/// <summary>
	/// A plain number in a given colour.
	/// </summary>
	public void init(int _nNumber, Color _color)
	{
		Begin(eDamageDepthType.ENUM_ONLY_NUMBER);
		m_lblDamage.text = string.Format("{0}", _nNumber);
		m_lblDamage.color = _color;
	}

	/// <summary>
	/// A damage number at a position. An attribute damage is drawn in its element's colour.
	/// </summary>
	public void initDamageFont(int _nNumber, Vector3 _vPos, eELEMENTTYPE _eElement, bool _bIsAlly, bool _bAttribute)
	{
		Begin(_bAttribute ? eDamageDepthType.ENUM_NORMAL_ATTRIBUTE : eDamageDepthType.ENUM_NORMAL_DAMAGE);
		m_bIsAlly = _bIsAlly;
		m_lblDamage.text = string.Format("{0}", _nNumber);
		m_lblDamage.color = GetElementColor(_bAttribute ? _eElement : eELEMENTTYPE.Normal);
		SetOriginPos(_vPos);
	}

	public void initHealFont(int _nNumber, Vector3 _vPos)
	{
		Begin(eDamageDepthType.ENUM_HEAL);
		m_lblDamage.text = string.Format("+{0}", _nNumber);
		m_lblDamage.color = Color.green;
		SetOriginPos(_vPos);
	}

	public void SetCritical()
	{
		m_eDepthType = eDamageDepthType.ENUM_CRITICAL_DAMAGE;
		m_lblDamage.color = Color.red;
	}

	public void setScale(float _fX, float _fY, float _fZ)
	{
		transform.localScale = new Vector3(_fX, _fY, _fZ);
	}

	public void SetOriginPos(Vector3 _vPos)
	{
		m_tmTarget = null;
		m_vOriginPos = _vPos;
		transform.position = _vPos;
	}

	/// <summary>
	/// The label keeps its offset from the target while the target moves.
	/// </summary>
	public void SetTargetTm(Transform _tmTarget)
	{
		m_tmTarget = _tmTarget;
		if (_tmTarget != null)
			m_vTargetOffset = transform.position - _tmTarget.position;
	}

	/// <summary>
	/// Puts the label at a depth by its z position, and returns the next depth.
	/// </summary>
	public int SetDamageUIDepth(int _nDepth)
	{
		Vector3 vPos = transform.position;
		vPos.z = PLANE_START_POS_Z - _nDepth++ * 0.01f;
		m_vOriginPos.z = vPos.z;
		transform.position = vPos;
		return _nDepth;
	}

	private void Begin(eDamageDepthType _eDepthType)
	{
		m_eDepthType = _eDepthType;
		m_fElapsed = 0.0f;
		m_tmTarget = null;
		m_lblDamage.alpha = 1.0f;
		gameObject.SetActive(true);
	}

	private static Color GetElementColor(eELEMENTTYPE _eElement)
	{
		switch (_eElement)
		{
			case eELEMENTTYPE.Wind: return Color.cyan;
			case eELEMENTTYPE.Water: return Color.blue;
			case eELEMENTTYPE.Tree: return Color.green;
			case eELEMENTTYPE.Fire: return Color.red;
			case eELEMENTTYPE.Light: return Color.yellow;
			case eELEMENTTYPE.Dark: return Color.magenta;
		}
		return Color.white;
	}

	void Update()
	{
		m_fElapsed += Time.deltaTime;

		Vector3 vBase = (m_tmTarget != null) ? m_tmTarget.position + m_vTargetOffset : m_vOriginPos;
		vBase.y += m_fRiseSpeed * m_fElapsed;
		vBase.z = m_vOriginPos.z;
		transform.position = vBase;

		// The second half of the life fades the number out.
		float fHalf = m_fLifeTime * 0.5f;
		if (m_fElapsed > fHalf)
			m_lblDamage.alpha = Mathf.Clamp01(1.0f - (m_fElapsed - fHalf) / fHalf);

		if (m_fElapsed >= m_fLifeTime)
		{
			m_cActor = null;
			gameObject.SetActive(false);
			if (m_cFontClass != null)
				m_cFontClass.m_bUse = false;
		}
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_lblDamage);
		m_cFontClass = null;
		m_tmTarget = null;
		m_cActor = null;
	}
}
