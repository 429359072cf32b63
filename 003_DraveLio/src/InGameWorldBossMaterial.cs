using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A colour animation of the boss materials: Add puts a key (time, colour), StartMaterialAni plays
/// the keys once, blending the colour of every renderer of the boss between them.
/// </summary>
public class InGameWorldBossMaterial : MonoBehaviour
{
	private List<float> m_listTime = new List<float>();
	private List<Color> m_listColor = new List<Color>();
	private Renderer[] m_arrRenderer = null;
	private float m_fElapsed = -1f;

	public void Add(float _fTime, Color _color)
	{
		int nIdx = 0;
		while (nIdx < m_listTime.Count && m_listTime[nIdx] <= _fTime)
			++nIdx;
		m_listTime.Insert(nIdx, _fTime);
		m_listColor.Insert(nIdx, _color);
	}

	public void StartMaterialAni()
	{
		if (m_listTime.Count == 0)
			return;
		m_arrRenderer = GetComponentsInChildren<Renderer>(true);
		m_fElapsed = 0f;
		SetColor(m_listColor[0]);
	}

	void Update()
	{
		if (m_fElapsed < 0f)
			return;
		m_fElapsed += Time.deltaTime;

		int nLast = m_listTime.Count - 1;
		if (m_fElapsed >= m_listTime[nLast])
		{
			SetColor(m_listColor[nLast]);
			m_fElapsed = -1f;
			return;
		}
		for (int i = 0; i < nLast; ++i)
		{
			if (m_fElapsed >= m_listTime[i] && m_fElapsed < m_listTime[i + 1])
			{
				float fRate = (m_fElapsed - m_listTime[i]) / (m_listTime[i + 1] - m_listTime[i]);
				SetColor(Color.Lerp(m_listColor[i], m_listColor[i + 1], fRate));
				return;
			}
		}
	}

	private void SetColor(Color _color)
	{
		if (m_arrRenderer == null)
			return;
		for (int i = 0; i < m_arrRenderer.Length; ++i)
		{
			if (m_arrRenderer[i] != null && m_arrRenderer[i].material != null)
				m_arrRenderer[i].material.color = _color;
		}
	}
}
