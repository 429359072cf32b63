/*
 * Shows the first N jewel slots and hides the rest, then shifts the jewel container along x by the
 * number of empty slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIChatAvatarJewel : MonoBehaviour 
{
    private static float INITIAL_X_POS  = -80f;
    private static float X_GAP          =  25f;
    
    public GameObject            m_gObjJewel;
    public List<GameObject>      m_lJewels = new List<GameObject>();

    public void ShowJewels( int _nShownCount )
    {
        // A count larger than the list returns without changing anything.
        if( m_lJewels.Count < _nShownCount) return;
        for(int i = 0; m_lJewels.Count > i; ++i)
        {
            if(i < _nShownCount)
                m_lJewels[i].SetActive(true);
            else
                m_lJewels[i].SetActive(false);
        }

        // Example: 5 slots with 3 shown gives 2 empty, so x = -80 + 25 × 2 = -30. Zero keeps the
        // current position.
        if(0 != _nShownCount)
        {
            int   nEmptyCount       = m_lJewels.Count - _nShownCount;
            float fMoveX            = INITIAL_X_POS + (X_GAP * nEmptyCount);
            Vector3 vecMoveVector   = m_gObjJewel.transform.localPosition;
            vecMoveVector.x         = fMoveX;
            m_gObjJewel.transform.localPosition = vecMoveVector;
        }
    }
}
