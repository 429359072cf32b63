/*
 * Pans a map strip of three blocks sideways with a one-finger touch drag, keeping it between a
 * left and a right limit transform. When the center block passes a check point, the block on the
 * trailing side jumps three units to the leading end. The left, center and right block numbers
 * then shift by one, so the strip can scroll on without end. DragStartFunc must run before
 * DragFunc, because it sets the flag and the reference positions that DragFunc uses.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 드래그 맵 블록 이동 처리
/// </summary>

public class UIOrdealSeaWorldDrag : MonoBehaviour
{
    /// <summary>
    /// Used by NeedRefreshMapBG, and moved by SwapMapBGIdx to whichever list slot now holds the
    /// center number.
    /// </summary>
    [HideInInspector] public int m_nCenterBlockIdx = 0; //중간 맵 블록 인덱스(datalist상)

    private UIOrdealSeaWorldUI m_cOrdealSeaWorldUI;

    public Transform m_trRefreshCheckPoint;

    public Transform m_trLimitedPosX_L = null; // 맵 특정 위치에 이르면 더 이상 이동 못하게 처리하는 왼쪽 기준 위치
    public Transform m_trLimitedPosX_R = null; // 맵 특정 위치에 이르면 더 이상 이동 못하게 처리하는 오른쪽 기준 위치

    public Transform m_trMoveTarget;
    public List<OrdealSeaMapBlock> m_cOrdealSeaMapBlockList;

    /// <summary>
    /// These stay -1 until SetMapBlockInfo fills them for slots 0 to 2.
    /// </summary>
    private int m_nMapBlockNum_Left = -1;
    private int m_nMapBlockNum_Center = -1;
    private int m_nMapBlockNum_Right = -1;

    private bool m_bIsDragStart = false;
    private float m_fBeforePosX = 0f;
    private float m_fDeltaPosX = 0f;
    private float m_fStartPosX = 0f;

    Vector3 m_vecInputPos = Vector3.zero;

    void Awake()
    {
        // Fetched once here; SwapMapBGIdx reads the map object and the AutoSail flag through it.
        m_cOrdealSeaWorldUI = UI_Manager.Instance.GetUI_Script<UIOrdealSeaWorldUI>(eUI_InstanceType.EUI_ORDEAL_SEA_WORLD);
    }

    #region Init
    public void Init()
    {
        m_trMoveTarget.transform.localPosition = new Vector3(0f, 0f, 0f);

        for (int i = 0; i < m_cOrdealSeaMapBlockList.Count; i++)
        {
            // Slots 0, 1 and 2 sit at local x -1, 0 and 1, one unit apart, so three blocks span
            // three units, the distance SwapMapBGIdx jumps.
            m_cOrdealSeaMapBlockList[i].transform.localPosition = new Vector3((i - 1), 0, 0);
        }
    }
    #endregion

    #region OnDrag OnDragStart OnDragEnd
    void OnDragStart()
    {
        DragStartFunc();
    }

    public void DragStartFunc()
    {
        m_bIsDragStart = true;

        m_vecInputPos = (Vector3)Input.GetTouch(0).position;
        m_fBeforePosX = Camera.main.ScreenToWorldPoint(m_vecInputPos).x;

        // Kept so RefreshMapBG can tell which way the strip has moved since this point.
        m_fStartPosX = m_trMoveTarget.transform.localPosition.x;
    }

    void OnDrag()
    {
        DragFunc();
    }
    public void DragFunc()
    {
        if (m_bIsDragStart == false)
            return;

        m_vecInputPos = (Vector3)Input.GetTouch(0).position;
        m_vecInputPos = Camera.main.ScreenToWorldPoint(m_vecInputPos);

        // Previous x minus current x is positive when the finger moves left: from 2.0 to 1.5 gives
        // 0.5, and the target then moves by -0.5 with the finger.
        m_fDeltaPosX = m_fBeforePosX - m_vecInputPos.x;
        m_fBeforePosX = m_vecInputPos.x;

        // The delta and reference are updated before this check, so a blocked move still uses up
        // that input.
        if (!CanMoveDrag()) return;

        m_trMoveTarget.transform.position = new Vector3(m_trMoveTarget.transform.position.x - m_fDeltaPosX, m_trMoveTarget.transform.position.y, m_trMoveTarget.transform.position.z);

        if (NeedRefreshMapBG())
            RefreshMapBG();
    }

    void OnDragEnd()
    {
        DragEndFunc();
    }

    public void DragEndFunc()
    {
        m_bIsDragStart = false;

        m_vecInputPos = Vector3.zero;
    }

    #endregion

    public void SetMapBlockInfo(int _nListIdx, int _nMapBlockNum, string _strResKey)
    {
        switch (_nListIdx)
        {
            case 0:
                m_nMapBlockNum_Left = _nMapBlockNum;
                break;

            case 1:
                m_nMapBlockNum_Center = _nMapBlockNum;
                // Slot 1 is the center slot, so the center index becomes 1.
                m_nCenterBlockIdx = _nListIdx;
                break;

            case 2:
                m_nMapBlockNum_Right = _nMapBlockNum;
                break;

            // Any index outside 0 to 2 changes nothing, not even the list.
            default:
                return;
        }

        m_cOrdealSeaMapBlockList[_nListIdx].m_nMapBlockNum = _nMapBlockNum;
        m_cOrdealSeaMapBlockList[_nListIdx].SetTextrue(_strResKey);
    }

    private bool CanMoveDrag()
    {
        if (m_fDeltaPosX == 0) return false;

        if (m_fDeltaPosX < 0)
        {
            // A negative delta moves the target right. With the right limit at 5, the target at
            // 4.8 and a delta of -0.5, the next x is 5.3, so the step is refused and the target
            // stays at 4.8.
            if ((m_trLimitedPosX_R.position.x == m_trMoveTarget.transform.position.x) ||
                m_trLimitedPosX_R.position.x < (m_trMoveTarget.transform.position.x - m_fDeltaPosX))
                return false;
        }
        else
        {
            if ((m_trLimitedPosX_L.position.x == m_trMoveTarget.transform.position.x) ||
                (m_trLimitedPosX_L.position.x > (m_trMoveTarget.transform.position.x - m_fDeltaPosX)))
                return false;
        }

        return true;
    }

    public bool NeedRefreshMapBG()
    {
        // Compares distances from world x 0, so one check point covers both directions.
        if (Mathf.Abs(m_cOrdealSeaMapBlockList[m_nCenterBlockIdx].transform.position.x) >
            Mathf.Abs(m_trRefreshCheckPoint.position.x))
            return true;

        return false;
    }

    private void RefreshMapBG()
    {
        // A start x greater than the current x means the strip moved left. Calling OnDragStart
        // again resets the start and touch reference, so the next swap is measured from here.
        SwapMapBGIdx(m_fStartPosX > m_trMoveTarget.localPosition.x);
        OnDragStart();
    }

    //지역 BG사이 맵 블록 교환
    public void SwapMapBGIdx(bool _bLeft)
    {
        int nChnageMapNum = (_bLeft) ? m_nMapBlockNum_Left : m_nMapBlockNum_Right;
        int nChangeIdx = -1;

        //왼쪽클러스터 와 오른쪽 클러스터 이동처리
        for (int i = 0; i < m_cOrdealSeaMapBlockList.Count; i++)
        {
            if (m_cOrdealSeaMapBlockList[i].m_nMapBlockNum != nChnageMapNum)
                continue;

            nChangeIdx = i;

            // The trailing block jumps past the other two, +3 when moving left and -3 when moving
            // right.
            m_cOrdealSeaMapBlockList[i].transform.localPosition = new Vector3(m_cOrdealSeaMapBlockList[i].transform.localPosition.x + ((_bLeft) ? 3 : -3), 0, 0);
        }

        //통짜 클러스터 작업용 데이터
        int nTemp = m_nMapBlockNum_Left;
        int nTemp2 = m_nMapBlockNum_Right;
        int nTemp3 = m_nMapBlockNum_Center;

        // With left 4, center 5 and right 6, moving left gives left 5, center 6 and right 7;
        // moving right gives left 3, center 4 and right 5.
        m_nMapBlockNum_Left = (_bLeft) ? nTemp3 : nTemp - 1;
        m_nMapBlockNum_Right = (_bLeft) ? nTemp2 + 1 : nTemp3;
        m_nMapBlockNum_Center = (_bLeft) ? nTemp2 : nTemp;

        Dictionary<int, int> dicTempSave = new Dictionary<int, int>();

        // Each block matched by its old number gets its new number, so the block that jumped takes
        // the new outermost number.
        for (int i = 0; i < m_cOrdealSeaMapBlockList.Count; i++)
        {
            if (m_cOrdealSeaMapBlockList[i].m_nMapBlockNum == nTemp)
                dicTempSave.Add(i, (_bLeft) ? m_nMapBlockNum_Right : m_nMapBlockNum_Center);
            else if (m_cOrdealSeaMapBlockList[i].m_nMapBlockNum == nTemp2)
                dicTempSave.Add(i, (_bLeft) ? m_nMapBlockNum_Center : m_nMapBlockNum_Left);
            else if (m_cOrdealSeaMapBlockList[i].m_nMapBlockNum == nTemp3)
                dicTempSave.Add(i, (_bLeft) ? m_nMapBlockNum_Left : m_nMapBlockNum_Right);
        }

        foreach (var item in dicTempSave)
        {
            m_cOrdealSeaMapBlockList[item.Key].m_nMapBlockNum = item.Value;

            if (item.Value == m_nMapBlockNum_Center)
                m_nCenterBlockIdx = item.Key;
        }

        //지역별 텍스쳐 배치 -> 최외곽 변경된 맵블럭에 해당
        if (nChangeIdx >= 0)
        {
            string strResKey = m_cOrdealSeaWorldUI.m_cOrdealSeaWorldMap.GetMapBlockBgResKeyByMapBlockNum(m_cOrdealSeaMapBlockList[nChangeIdx].m_nMapBlockNum);

            m_cOrdealSeaMapBlockList[nChangeIdx].SetTextrue(strResKey);
            m_cOrdealSeaWorldUI.m_cOrdealSeaWorldMap.RefreshStageSlotObject(m_cOrdealSeaMapBlockList[nChangeIdx].m_nMapBlockNum);

            if (!m_cOrdealSeaWorldUI.AutoSail)
                m_cOrdealSeaWorldUI.m_cOrdealSeaWorldMap.DrawSailLine();
        }
    }

    void OnDestroy()
    {
        Common.Util.Del(ref m_cOrdealSeaWorldUI);
        Common.Util.Del(ref m_trRefreshCheckPoint);
        Common.Util.Del(ref m_trLimitedPosX_L);
        Common.Util.Del(ref m_trLimitedPosX_R);
        Common.Util.Del(ref m_trMoveTarget);
        Common.Util.Del(ref m_cOrdealSeaMapBlockList);
    }
}
