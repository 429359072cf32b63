/*
 * Shows an item summary for chat. AvatarInfo holds the values, and SetData clears every label
 * through Reset before filling them in. Power is written as "min~max" when min does not exceed
 * max. The jewel row is drawn only when a jewel widget is assigned.
 */
using UnityEngine;

public class UIChatAvatar : MonoBehaviour 
{
	public class AvatarInfo
	{
		public string m_strName;
		public int m_nFightingPower;
		public int m_nMinPower;
		public int m_nMaxPower;
		public int m_nAttackSpeed;
		public int m_nMoveSpeed;
		public int m_nJewelCount;
		public string m_strOption_00;
		public string m_strFixedOption_00;
		public string m_strFixedOption_01;
		
		public AvatarInfo()
		{
			// Defaults make any unset field show as an empty string or "0".
			m_strName 				= m_strOption_00 = m_strFixedOption_00 = m_strFixedOption_01 = string.Empty;
			m_nFightingPower 		= m_nMinPower = m_nMaxPower = 0;
			m_nAttackSpeed 			= m_nMoveSpeed = m_nJewelCount = 0;
		}
	}
	
    public UILabel       m_lblItemName;          //아이템명
    public UILabel       m_lblFightingPower;     //전투력
    public UILabel       m_lblPower;             //능력치
    public UILabel       m_lblAttackSpeed;       //공속
    public UILabel       m_lblMoveSpeed;         //이속
    public UIChatAvatarJewel m_cJewel;           //젬
    public UILabel       m_lblOption_00;         //옵션
    public UILabel		m_lblFixedOption_00;	// 고정옵션
    public UILabel		m_lblFixedOption_01;	// 자물쇠 옵션
	
    public void Reset()
    {
        m_lblItemName.text      = string.Empty;
        m_lblFightingPower.text = string.Empty;
        m_lblPower.text         = string.Empty;
        m_lblAttackSpeed.text   = string.Empty;
        m_lblMoveSpeed.text     = string.Empty;
        m_lblOption_00.text     = string.Empty;
		
		m_lblFixedOption_00.text= string.Empty;
		m_lblFixedOption_01.text= string.Empty;
        
		// The jewel widget is optional; ShowJewels(0) hides all jewels.
		if(null != m_cJewel)
			m_cJewel.ShowJewels(0);
    }
	
    public void SetData( AvatarInfo _cinfo )
    {
        // Resetting first means a null input leaves a cleared panel.
        Reset();

		if(null == _cinfo) {
			Debug.Log("AvatarInfn is null");
			return;
		}
        m_lblItemName.text      = _cinfo.m_strName;
        m_lblFightingPower.text = _cinfo.m_nFightingPower.ToString();

        string strPower = string.Empty;

        // Example: 10 and 15 give "10~15", 7 and 7 give "7~7", and 20 and 15 give "20".
        if(_cinfo.m_nMinPower <= _cinfo.m_nMaxPower)
            strPower = string.Format( "{0}~{1}", _cinfo.m_nMinPower, _cinfo.m_nMaxPower );
        else
            strPower = _cinfo.m_nMinPower.ToString();

        m_lblPower.text       = strPower;
        m_lblAttackSpeed.text = _cinfo.m_nAttackSpeed.ToString();
        m_lblMoveSpeed.text   = _cinfo.m_nMoveSpeed.ToString();
		
		// If the count exceeds the jewel list, ShowJewels changes nothing, so the jewels stay
		// hidden from Reset.
		if(null != m_cJewel)
			m_cJewel.ShowJewels(_cinfo.m_nJewelCount);
		
        m_lblOption_00.text		= _cinfo.m_strOption_00;
		
		m_lblFixedOption_00.text= _cinfo.m_strFixedOption_00;
		m_lblFixedOption_01.text= _cinfo.m_strFixedOption_01;
    }
}
