using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Switches the parts of the adventure world map: the map of the current world (one
/// WorldMapObject per world, in world order from 1), the dark cover of chapters not open yet, the
/// mark and effect of the current chapter, and the roads between chapters.
/// </summary>
public class UIWorldMapEnableController : MonoBehaviour
{
	public const int NUM_OF_CHAPTER_PER_MAP = 6;

	/// <summary>
	/// The parts of one world's map, each array by chapter index on the map (0 to 5).
	/// </summary>
	[System.Serializable]
	public class WorldMapObject
	{
		public GameObject	m_gObjRoot;
		public GameObject[]	m_gObjLabelPosArr;
		public GameObject[]	m_gObjDarkAreaArr;
		public UISprite[]	m_sprCurrentAreaArr;
		public GameObject[]	m_gObjRoadArr;
	}

	public WorldMapObject[] m_cWorldMapObjectArr = null;

	/// <summary>
	/// The chapters (1 to 6) whose map art is needed around the chapter index: the chapter itself and
	/// its neighbours on the map.
	/// </summary>
	public List<int> NeedLoadChapter(int _nChapterIdx)
	{
		List<int> listChapter = new List<int>();

		for (int i = _nChapterIdx - 1; i <= _nChapterIdx + 1; ++i)
		{
			if (i >= 0 && i < NUM_OF_CHAPTER_PER_MAP)
				listChapter.Add(i + 1);
		}

		return listChapter;
	}

	public void ChangeWorldMapTexture(ChapterInfo.eWorldMapType _eWorldMapType)
	{
		for (int i = 0; i < m_cWorldMapObjectArr.Length; ++i)
		{
			m_cWorldMapObjectArr[i].m_gObjRoot.SetActive(i == (int)_eWorldMapType - 1);
		}
	}

	public void ShowRoads(bool _bShow)
	{
		GameObject[] arrRoad = CurrentMap().m_gObjRoadArr;
		if (arrRoad == null)
			return;

		for (int i = 0; i < arrRoad.Length; ++i)
			arrRoad[i].SetActive(_bShow);
	}

	public void SetDarkArea(bool _bDark, int _nChapterIdx)
	{
		GameObject[] arrDark = CurrentMap().m_gObjDarkAreaArr;
		if (arrDark != null && _nChapterIdx < arrDark.Length)
			arrDark[_nChapterIdx].SetActive(_bDark);
	}

	/// <summary>
	/// Marks the chapter as the current area: its mark shows the sprite and, of its children, only
	/// the effect of the given name is on.
	/// </summary>
	public void SetCurrentArea(bool _bCurrent, int _nChapterIdx, string _strSpriteName, string _strEffectName)
	{
		UISprite[] arrCurrent = CurrentMap().m_sprCurrentAreaArr;
		if (arrCurrent == null || _nChapterIdx >= arrCurrent.Length)
			return;

		UISprite sprArea = arrCurrent[_nChapterIdx];
		sprArea.gameObject.SetActive(_bCurrent);
		if (!_bCurrent)
			return;

		sprArea.spriteName = _strSpriteName;

		Transform tmArea = sprArea.transform;
		for (int i = 0; i < tmArea.childCount; ++i)
		{
			Transform tmChild = tmArea.GetChild(i);
			tmChild.gameObject.SetActive(tmChild.name == _strEffectName);
		}
	}

	/// <summary>
	/// The art number of the chapter index on the current world's map: maps count their chapters
	/// on from the previous world's, from 1.
	/// </summary>
	public int GetResourceIndex(int _nChapterIdx)
	{
		return _nChapterIdx + 1 + NUM_OF_CHAPTER_PER_MAP * ((int)GlobalVariables.g_eCurrentWorldMap - 1);
	}

	private WorldMapObject CurrentMap()
	{
		return m_cWorldMapObjectArr[(int)GlobalVariables.g_eCurrentWorldMap - 1];
	}

	public void OnDestroy()
	{
		m_cWorldMapObjectArr = null;
	}
}
