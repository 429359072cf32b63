/*
 * Turns one dictionary row into a cash package. Scalar fields are parsed directly. Up to six
 * product slots, spread across the productTypeN, productCodeN and countN keys, are rebuilt into
 * m_stDetailProductInfoList. The list is created on first use and cleared on every call, so a
 * repeated Set replaces the products rather than appending to them. Each slot is built up in one
 * working struct as the entries are enumerated, and a countN entry is what commits it to the list.
 */
using System;
using System.Collections.Generic;
using ITEMTYPE;
/// <summary>
/// 케시꾸러미
/// </summary>
public class CashPackage : StructureBase
{
    public struct stDetailProductInfo
    {
        public int type;	//상품타입
        public int code;	//아이템코드		또는	케쉬(보석)수량
        public int count;		//지급될 갯수
    }

    public long sequence;           // 시퀀스
    public string shopKey;          // 판매목록 Key
    public int buyLimit;        // 구입제한         * -1인 경우 무제한
    public List<stDetailProductInfo> m_stDetailProductInfoList;      // 상세상품정보 리스트
    public long startDate;      // 게시시작일
    public long endDate;        // 게시종료일

    #region virtual
    public override void Set(ref System.Collections.Generic.Dictionary<string, object> _dic)
    {    
        if( null == m_stDetailProductInfoList )
            m_stDetailProductInfoList = new List<stDetailProductInfo>();
        
        m_stDetailProductInfoList.Clear();

        // One working slot is shared by all six product groups, and the digit in the key is never
        // read. Grouping comes only from enumeration order: a productType key starts a fresh slot,
        // productCode fills the code, and count fills the count and appends the slot.
        stDetailProductInfo stGetRewardInfo = new stDetailProductInfo();

        foreach (KeyValuePair<string, object> setValue in _dic)
        {
            if (setValue.Key == null || setValue.Value == null)
                continue;

            strKey = setValue.Key;
            strValue = setValue.Value.ToString();

            if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
                continue;

            switch (strKey)
            {
                case "sequence":
                    sequence = Int64.Parse(strValue);
                    break;

                case "shopKey":
                    shopKey = strValue;
                    break;

                case "buyLimit":
                    buyLimit = Int32.Parse(strValue);
                    break;

                case "productType1":
                case "productType2":
                case "productType3":
                case "productType4":
                case "productType5":
                case "productType6":
                        // Example: productType1 "2", productCode1 "500" and count1 "3", enumerated
                        // in that order, add {type 2, code 500, count 3}. If a productCode or
                        // count entry arrives before its productType, it lands on whatever slot is
                        // current and carries over the type and code from the previous group.
                        stGetRewardInfo = new stDetailProductInfo();
                        stGetRewardInfo.type = Int32.Parse(strValue);
                    break;

                case "productCode1":
                case "productCode2":
                case "productCode3":
                case "productCode4":
                case "productCode5":
                case "productCode6":
                    stGetRewardInfo.code = Int32.Parse(strValue);
                    break;

                case "count1":
                case "count2":
                case "count3":
                case "count4":
                case "count5":
                case "count6":
                    stGetRewardInfo.count = Int32.Parse(strValue);
                    // stDetailProductInfo is a struct, so Add stores a copy, and later changes to
                    // stGetRewardInfo do not alter items already in the list. Dictionary keys are
                    // unique and there are six count keys, so at most six items are added per
                    // call.
                    m_stDetailProductInfoList.Add(stGetRewardInfo) ;
                    break;

                case "startDate":
                    startDate = Int64.Parse(strValue);
                    break;

                case "endDate":
                    endDate = Int64.Parse(strValue);
                    break;
            }
        }
    }
    #endregion
}
