/*
 * Plain data holder for a stage's element attribute, background image path, background music name
 * and loading image number; the constructor starts them at UNKNOWN, empty or zero.
 */
using UnityEngine;

public class StageDetailInfo
{

    public static int NUM_OF_WAVE;
    static int ADJUST_RANDOM_NUMBER;


    public int m_nUID;
    public eELEMENTTYPE m_eAttr;
    public string m_strBGImgPath;
    public string m_strBGM;
    public int m_nLoadingImg;


    public StageDetailInfo()
    {
        m_nUID = 0;
        m_eAttr = eELEMENTTYPE.UNKNOWN;
        m_strBGImgPath = string.Empty;
        m_strBGM = string.Empty;
        m_nLoadingImg = 0;
    }
}
