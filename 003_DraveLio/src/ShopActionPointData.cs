/*
 * Shop product record that adds a VIP level limit and a bought flag.
 */
using UnityEngine;

public class ShopActionPointData : ShopDataBase
{
    public int m_nLimitVIPLevel;
    public bool m_bIsBuyComplete;

    public ShopActionPointData() : base()
    {
        m_nLimitVIPLevel = 0;
        m_bIsBuyComplete = false;
    }
}
