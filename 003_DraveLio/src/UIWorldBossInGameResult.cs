/*
 * Holds the world-boss result screen. Awake lays out the grid and rewinds the scroll view, and
 * SetResultUI turns on the win or the lose objects.
 */
using UnityEngine;
using COMMONTYPE;

public class UIWorldBossInGameResult : MonoBehaviour
{
    public GameObject[] m_arrWin;
    public GameObject[] m_arrLose;
    public GameObject m_gObjCharacterDummy;

    public UILabel m_lblWaitSec;
    public UILabel m_lblAutoMove;
    public UILabel m_lblTimer;
    public UIScrollView m_cScrollView;
    public UIGrid m_cGrid;

    void Awake()
    {
        // The grid is repositioned before the scroll view is reset, so the reset measures the
        // laid-out content.
        m_cGrid.Reposition();
        m_cScrollView.ResetPosition();
    }
    /// <summary>
    /// This only activates objects. The other set is not turned off, so it keeps whatever state it
    /// already has.
    /// </summary>
    public void SetResultUI(bool _bWin)
    {
        if (_bWin == true)
        {
            for (int i = 0; i < m_arrWin.Length; i++)
            {
                m_arrWin[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < m_arrLose.Length; i++)
            {
                m_arrLose[i].SetActive(true);
            }
        }
    }    
}
