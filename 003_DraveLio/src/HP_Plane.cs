using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HP bar over an actor: its fill, its element icon, its look (ally, enemy, boss, avatar
/// frame) and its facing.
/// </summary>
public class HP_Plane : MonoBehaviour
{
	public UISprite m_sprGauge;
	public UISprite m_sprElement;
	public GameObject m_gObjAllyFrame;
	public GameObject m_gObjEnemyFrame;
	public GameObject m_gObjBossFrame;
	public GameObject m_gObjAvatarFrame;
	public GameObject m_gObjCritical;

	/// <summary>
	/// Height of the bar over the actor when it has no HP node.
	/// </summary>
	public float m_fHeightOffset = 1.5f;

	public void Init(bool _bAlly, eACTOR_INGAME_TYPE _eType, eELEMENTTYPE _eElement, bool _bBoss, bool _bAvatarFrame, bool _bCriticalUI)
	{
		if (m_gObjAllyFrame != null) m_gObjAllyFrame.SetActive(_bAlly);
		if (m_gObjEnemyFrame != null) m_gObjEnemyFrame.SetActive(!_bAlly && !_bBoss);
		if (m_gObjBossFrame != null) m_gObjBossFrame.SetActive(_bBoss);
		if (m_gObjAvatarFrame != null) m_gObjAvatarFrame.SetActive(_bAvatarFrame);
		if (m_gObjCritical != null) m_gObjCritical.SetActive(_bCriticalUI);
		SetElementIcon(_eElement);
		SetHp(1f);
	}

	/// <summary>
	/// The share of HP left (0 to 1).
	/// </summary>
	public void SetHp(float _fRate)
	{
		if (m_sprGauge != null)
			m_sprGauge.fillAmount = Mathf.Clamp01(_fRate);
	}

	public void SetElementIcon(eELEMENTTYPE _eElement)
	{
		if (m_sprElement == null)
			return;
		string strSprite = UI_Manager.Instance.GetAttributeImageName(_eElement);
		m_sprElement.gameObject.SetActive(string.IsNullOrEmpty(strSprite) == false);
		m_sprElement.spriteName = strSprite;
	}

	/// <summary>
	/// Without an HP node the bar stands at a fixed height over the actor's position.
	/// </summary>
	public void HpNodeIsNull(ref Vector3 _vPosition)
	{
		_vPosition.y += m_fHeightOffset;
		transform.position = _vPosition;
	}

	/// <summary>
	/// Keeps the bar readable when the actor faces the other way.
	/// </summary>
	public void Inverse(bool _bInverse)
	{
		Vector3 vScale = transform.localScale;
		vScale.x = Mathf.Abs(vScale.x) * (_bInverse ? -1f : 1f);
		transform.localScale = vScale;
	}
}
