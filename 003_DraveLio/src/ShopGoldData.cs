/*
 * Gold shop product that adds nothing to the base product record.
 */
using UnityEngine;

public class ShopGoldData : ShopDataBase
{
    public ShopGoldData() : base()
    {

    }
}
