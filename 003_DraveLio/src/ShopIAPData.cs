using UnityEngine;

public class ShopIAPData : ShopDataBase
{
  
    /// <summary>
    /// NONE is -1, so ONCE is 0 and PERIOD is 1. eShopShow follows the same pattern, with UNSHOW 0
    /// and SHOW 1. Reordering shifts these values.
    /// </summary>
    public enum eProvieType : int
    {
        NONE = -1,
        ONCE ,
        PERIOD ,
    }

    public enum eShopShow : int
    {
        NONE = -1,
        UNSHOW,
        SHOW,
    }

    public string           m_strShopKey;		//! 변경. IAPKey -> ShopKey
    public eProvieType      m_eProvideType;		//! 추가. 구매 제공 타입
    public long				m_lLeftPeriodValue;	//! 추가. 월정액 잔여 기간
    public bool             m_bIsBuyComplete;		//! 추가. 해당 상품에 구매 여부
    public eShopShow        m_eShowType;        //! 상점 UI 상에서의 제공 타입
    public string           m_strCostType;      //! 파이썬 요청에 따른 결제 타입
    public int              m_nSubCount;        //! 파이썬 결제 보상 무게 감소

    public ShopIAPData() : base()
    {
        m_strShopKey        = Constants.TPString.Empty;
        m_eProvideType      = eProvieType.NONE;
        m_eShowType         = eShopShow.NONE;
        m_lLeftPeriodValue  = 0l;
        m_bIsBuyComplete    = false;
        m_strCostType       = Constants.TPString.Empty;
        m_nSubCount         = 0;
    }
}
