using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

/// <summary>
/// The ordeal sea map: three map blocks that the drag scrolls and recycles, the stage ports laid
/// out over them (m_nStagesPerBlock per block, alternately above and below the middle line), the
/// sail lines between ports and the player's ship. The ship sails from the current port to a next
/// one for a sail point; auto sailing keeps going to the first next port while the current one is
/// cleared and sail points remain.
/// </summary>
public class UIOrdealSeaWorldMap : MonoBehaviour
{
	public UIOrdealSeaWorldDrag		m_cOrdealSeaWorldDrag		= null;
	public UIOrdealSeaShip			m_cOrdealSeaShip			= null;
	public GameObject				m_gObjOriGuildMembersInfo	= null;
	public GameObject				m_gObjOriStageSlot			= null;
	public Transform				m_trStageRoot				= null;

	public int						m_nStagesPerBlock			= 5;
	public float					m_fBlockWidth				= 1280f;
	public float					m_fStageOffsetY				= 80f;
	public float					m_fShipSpeed				= 300f;		// 초당 이동 거리.

	[HideInInspector]
	public bool						m_bMovingShip				= false;

	private bool					m_bAutoSail					= false;
	private Dictionary<int, UIOrdealSeaStageSlot>	m_dicStageSlot	= new Dictionary<int, UIOrdealSeaStageSlot>();

	public void Init()
	{
		StopAllCoroutines();

		m_bMovingShip	= false;
		m_bAutoSail		= false;

		m_cOrdealSeaWorldDrag.Init();
		m_cOrdealSeaShip.ShowEvent(false);

		if (m_gObjOriStageSlot != null)
			m_gObjOriStageSlot.SetActive(false);
		if (m_gObjOriGuildMembersInfo != null)
			m_gObjOriGuildMembersInfo.SetActive(false);
	}

	/// <summary>
	/// Lays the map out around the current stage: the block of the stage in the middle with one on
	/// each side, their ports, the view on the stage, the ship and the sail lines.
	/// </summary>
	public void SetOrdealSeaWorld()
	{
		gameObject.SetActive(true);

		int nStage			= UserInfo.getInstance().m_cCurrentOrdealStage.stage;
		int nCenterBlock	= GetMapBlockNum(nStage);

		for (int i = 0; i < 3; ++i)
		{
			int nBlock = Mathf.Max(0, nCenterBlock - 1 + i);
			m_cOrdealSeaWorldDrag.SetMapBlockInfo(i, nBlock, GetMapBlockBgResKeyByMapBlockNum(nBlock));
			RefreshStageSlotObject(nBlock);
		}

		SetCurrentView(nStage);
		SetShipInfo(true);
		DrawSailLine();
	}

	/// <summary>
	/// The map resource of the block; blocks go through the map table in turn.
	/// </summary>
	public string GetMapBlockBgResKeyByMapBlockNum(int _nMapBlockNum)
	{
		Dictionary<int, OrdealMapInfo> dicMap = ManagerBase<OrdealSeaTableManager>.getInstance().getItemsAll<int, OrdealMapInfo>((int)OrdealSeaTableManager.eORDEAL_SEA_TABLE_GROUP.OST_MAP);
		if (dicMap == null || dicMap.Count == 0 || _nMapBlockNum < 0)
			return string.Empty;

		OrdealMapInfo cMapInfo = null;
		dicMap.TryGetValue((_nMapBlockNum % dicMap.Count) + 1, out cMapInfo);
		return (cMapInfo != null) ? cMapInfo.m_strMapResource : string.Empty;
	}

	/// <summary>
	/// Places (making them when needed) and fills the ports of the stages in the block.
	/// </summary>
	public void RefreshStageSlotObject(int _nMapBlockNum)
	{
		OrdealStage cCurrent	= UserInfo.getInstance().m_cCurrentOrdealStage;
		OrdealStageInfo cCurrentInfo = GetStageInfo(cCurrent.stage);

		int nFirstStage = _nMapBlockNum * m_nStagesPerBlock + 1;
		for (int nStage = nFirstStage; nStage < nFirstStage + m_nStagesPerBlock; ++nStage)
		{
			if (nStage > cCurrent.maxStage)
				break;

			OrdealStageInfo cStageInfo = GetStageInfo(nStage);
			if (cStageInfo == null)
				continue;

			UIOrdealSeaStageSlot cSlot = GetStageSlot(nStage);
			if (cSlot == null)
			{
				GameObject gObj = NGUITools.AddChild(m_trStageRoot.gameObject, m_gObjOriStageSlot);
				gObj.name = string.Format("StageSlot_{0}", nStage);
				cSlot = gObj.GetComponent<UIOrdealSeaStageSlot>();
				m_dicStageSlot.Add(nStage, cSlot);
			}

			cSlot.gameObject.SetActive(true);
			cSlot.transform.localPosition = GetStagePosition(nStage);

			bool bNext = cCurrentInfo != null && (cCurrentInfo.m_nNextStage1 == nStage || cCurrentInfo.m_nNextStage2 == nStage);
			cSlot.SetOrdealSeaStageInfo(cStageInfo, cCurrent.stage, bNext);
		}
	}

	public void DrawSailLine()
	{
		foreach (KeyValuePair<int, UIOrdealSeaStageSlot> pair in m_dicStageSlot)
		{
			if (pair.Value.gameObject.activeSelf)
				pair.Value.ShowSailLine();
		}
	}

	public UIOrdealSeaStageSlot GetStageSlot(int _nStage)
	{
		UIOrdealSeaStageSlot cSlot = null;
		m_dicStageSlot.TryGetValue(_nStage, out cSlot);
		return cSlot;
	}

	/// <summary>
	/// Scrolls the map so that the stage is in the middle of the view.
	/// </summary>
	public void SetCurrentView(int _nStage)
	{
		Vector3 vPos = GetStagePosition(_nStage);
		m_cOrdealSeaWorldDrag.m_trMoveTarget.localPosition = new Vector3(-vPos.x, 0f, 0f);
	}

	/// <summary>
	/// Puts the ship on the current stage's port (when asked) and gives it the player's ship.
	/// </summary>
	public void SetShipInfo(bool _bOnCurrentStage)
	{
		OrdealShip cShip = UserInfo.getInstance().m_cOrdealShip;
		if (cShip != null && cShip.m_cOrdealShipInfo != null)
			m_cOrdealSeaShip.SetShipInfo(cShip.m_cOrdealShipInfo);

		if (_bOnCurrentStage)
			m_cOrdealSeaShip.transform.localPosition = GetStagePosition(UserInfo.getInstance().m_cCurrentOrdealStage.stage);
	}

	public Vector3 GetNextStageMoveDis(int _nNextStage, int _nFromStage)
	{
		return GetStagePosition(_nNextStage) - GetStagePosition(_nFromStage);
	}

	/// <summary>
	/// From the current stage.
	/// </summary>
	public Vector3 GetNextStageMoveDis(int _nNextStage)
	{
		return GetNextStageMoveDis(_nNextStage, UserInfo.getInstance().m_cCurrentOrdealStage.stage);
	}

	/// <summary>
	/// The angle in degrees of the move on the map, counter-clockwise from the right.
	/// </summary>
	public float GetAngle(Vector3 _vMoveDis)
	{
		return Mathf.Atan2(_vMoveDis.y, _vMoveDis.x) * Mathf.Rad2Deg;
	}

	public void MoveShipToNextStage(int _nNextStage, Vector3 _vMoveDis)
	{
		if (m_bMovingShip)
			return;

		StartCoroutine(SailShip(_nNextStage, _vMoveDis));
	}

	public void AutoSailStart()
	{
		m_bAutoSail = true;
		SailNext();
	}

	public void AutoSailEnd()
	{
		m_bAutoSail = false;
	}

	/// <summary>
	/// Moves the ship along the distance, then makes the stage the current one for a sail point
	/// and lays the ports out again; auto sailing goes on from there.
	/// </summary>
	private IEnumerator SailShip(int _nNextStage, Vector3 _vMoveDis)
	{
		m_bMovingShip = true;

		Vector3 vFrom		= m_cOrdealSeaShip.transform.localPosition;
		float fDuration		= Mathf.Max(0.01f, _vMoveDis.magnitude / m_fShipSpeed);
		float fElapsed		= 0f;

		while (fElapsed < fDuration)
		{
			fElapsed += Time.deltaTime;
			m_cOrdealSeaShip.transform.localPosition = vFrom + _vMoveDis * Mathf.Clamp01(fElapsed / fDuration);
			yield return null;
		}

		OrdealStage cCurrent	= UserInfo.getInstance().m_cCurrentOrdealStage;
		cCurrent.stage			= _nNextStage;
		cCurrent.status			= OrdealStage.eOrdealStageStatus.CURRENT;
		UserInfo.getInstance().m_cOrdealShip.sailPoint -= 1;

		m_bMovingShip = false;

		UIOrdealSeaWorldUI cWorldUI = UI_Manager.Instance.GetUI_Script<UIOrdealSeaWorldUI>(eUI_InstanceType.EUI_ORDEAL_SEA_WORLD);
		if (cWorldUI != null)
			cWorldUI.SetOrdealSeaWorldUI_Infos();

		SetOrdealSeaWorld();

		if (m_bAutoSail)
			SailNext();
	}

	/// <summary>
	/// Auto sailing: on to the first next port while the current stage is cleared and a sail
	/// point is left; otherwise auto sailing stops.
	/// </summary>
	private void SailNext()
	{
		OrdealStage cCurrent		= UserInfo.getInstance().m_cCurrentOrdealStage;
		OrdealStageInfo cStageInfo	= GetStageInfo(cCurrent.stage);

		if (cStageInfo == null || cStageInfo.m_nNextStage1 <= 0 ||
			cCurrent.status != OrdealStage.eOrdealStageStatus.CLEAR ||
			UserInfo.getInstance().m_cOrdealShip.sailPoint < 1)
		{
			m_bAutoSail = false;
			return;
		}

		MoveShipToNextStage(cStageInfo.m_nNextStage1, GetNextStageMoveDis(cStageInfo.m_nNextStage1));
	}

	private OrdealStageInfo GetStageInfo(int _nStage)
	{
		return ManagerBase<OrdealSeaTableManager>.getInstance().getItem<OrdealStageInfo>((int)OrdealSeaTableManager.eORDEAL_SEA_TABLE_GROUP.OST_STAGE, _nStage);
	}

	private int GetMapBlockNum(int _nStage)
	{
		return Mathf.Max(0, _nStage - 1) / m_nStagesPerBlock;
	}

	/// <summary>
	/// Ports are spread evenly over their block, alternately above and below the middle line.
	/// </summary>
	private Vector3 GetStagePosition(int _nStage)
	{
		int nIdx		= Mathf.Max(0, _nStage - 1);
		int nBlock		= nIdx / m_nStagesPerBlock;
		int nInBlock	= nIdx % m_nStagesPerBlock;

		float fX = nBlock * m_fBlockWidth + (nInBlock + 0.5f) * (m_fBlockWidth / m_nStagesPerBlock);
		float fY = (nIdx % 2 == 0) ? m_fStageOffsetY : -m_fStageOffsetY;
		return new Vector3(fX, fY, 0f);
	}

	public void OnDestroy()
	{
		Util.Del<UIOrdealSeaWorldDrag>(ref m_cOrdealSeaWorldDrag);
		Util.Del<UIOrdealSeaShip>(ref m_cOrdealSeaShip);
		Util.Del<GameObject>(ref m_gObjOriGuildMembersInfo);
		Util.Del<GameObject>(ref m_gObjOriStageSlot);
		Util.Del<Transform>(ref m_trStageRoot);
		Util.Del<int, UIOrdealSeaStageSlot>(ref m_dicStageSlot);
	}
}
