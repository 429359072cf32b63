/*
 * Base record for one shop product, holding display, pricing and unlock data that derived shop
 * types extend. The constructor resets the core fields to neutral defaults.
 */
using UnityEngine;

public class ShopDataBase
{
    public enum eImpactImageType : int
    {
        NONE = 0,
        IMPACT_NORMAL,
        IMPACT_KNIGHT,
        IMPACT_ROGUE,
        IMPACT_ARCHER,
        IMPACT_WIZARD,
        IMPACT_PRIEST,
    }

    public int m_nUID ;
    public string m_strName ;

    public UIShop.eShopCategoryType m_eProductType;
    
    public COMMONTYPE.eCOSTTYPE m_eCostType;
    public float m_fCost ;           
    
    public string m_strIconName ;
    public string m_strIconAtlasPath ;

    /// <summary>
    /// The count defaults to 1 both here and in the constructor. Element type, grade and unlock
    /// chapter are not set by the constructor and start at their zero values.
    /// </summary>
    public int m_nCount = 1;
    public ShopDataBase.eImpactImageType m_eImpactImageType = ShopDataBase.eImpactImageType.NONE;
    public UIShop.eShopProductType m_eElementType;
    public int m_nItemGrade;                            //! 아이템 등급
    public int m_nClearChapter;                         //! 잠금 해제할 챕터 단계

    public ShopDataBase()
    {
        m_nUID            = 0;
        m_nCount          = 1;
        m_strName         = Constants.TPString.Empty;
        m_eProductType    = UIShop.eShopCategoryType.ESCT_NONE;
            
        m_eCostType       = COMMONTYPE.eCOSTTYPE.UNKNOWN;      
        m_fCost           = 0.0f;           
            
        m_strIconName     = Constants.TPString.Empty;
        m_strIconAtlasPath= Constants.TPString.Empty;
        m_eImpactImageType = ShopDataBase.eImpactImageType.NONE;
    }

    public void setCost(float _fCost)
    {
        m_fCost = _fCost;
    }

    /// <summary>
    /// Virtual so a derived product can work out its own price; the base returns the value stored
    /// by setCost.
    /// </summary>
    public virtual float getCost() { return m_fCost; }
}
