/*
 * Holds a reward pattern: a UID and a list of Reward entries whose m_fProperty is a chance
 * compared with a roll taken modulo 1000. getReward picks at most one entry from a single roll,
 * treating the entries as consecutive ranges and adding event buff bonuses. getRewardResultList
 * rolls every entry separately and can return several.
 */
using System.Collections.Generic;
using UnityEngine;
using TORRALOR;

public class RewardInfo
{
    public TorraLorInt m_svUID;
    public int m_nUID
    {
        get { return (m_svUID != null) ? m_svUID.get() : 0; }
        set
        {
            if (m_svUID == null)
                m_svUID = new TorraLorInt();

            m_svUID.set(value);
        }
    }

    /// <summary>
    /// Null until the first accepted setReward, so getRewardList can return null.
    /// </summary>
    protected List<Reward> m_sRewardList;

    public RewardInfo()
	{
        m_nUID = 0; 
		m_sRewardList = null;
	}

    public void setReward(Reward _sReward)
    {
        if (_sReward.Equals(default(Reward)))
            return;

        // Entries with a UID of 0 or below are dropped without notice.
        if (_sReward.m_nUID <= 0)
            return;

        if (m_sRewardList == null)
            m_sRewardList = new List<Reward>();

        m_sRewardList.Add(_sReward);
    }
    
    public object getReward(ref Reward _sReward, System.Random _cRandom, float _fItemBonus = 0f)
    {
        // 보상이 등록되어 있지 않을 경우
        if (m_sRewardList == null || m_sRewardList.Count <= 0)
            return null;

        // 보상의 랜덤 값을 구해온다.
        float fRandomValue = RandomGenerator.GetIntValue(_cRandom) % 1000f;
        float fValue = 0f;
        float fBuffValue = 0f;
        int nAdd = 0;

        List<BuffEffectValue> pbuff = null;

        // UIDs are gathered so the items are fetched in one ItemManager call. The result is read
        // as a dictionary keyed by UID.
        var uids = new List<int>();
        for (int i = 0; i < m_sRewardList.Count; i++)
        {
            uids.Add(m_sRewardList[i].m_nUID);
        }

            var datas = ManagerBase<ItemManager>.getInstance().getItems(uids);
        uids = null;

        if (datas == null || datas.Count <= 0)
            return null;

        ItemBase itemData = null;

        for (int i = 0; i < m_sRewardList.Count; i++)
        {
            fBuffValue = 0f;
            nAdd = 0;
            if (datas.ContainsKey(m_sRewardList[i].m_nUID))
            {
                itemData = datas[m_sRewardList[i].m_nUID];
                if (itemData != null)
                {
                    {
                        // Jewelry items take INGAME_JEWEL buffs, and every other base type takes
                        // INGAME_ITEM buffs.
                        switch (itemData.m_eBaseType)
                        {
                            case ITEMTYPE.eBASE.JEWELRY:
                                pbuff = BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().GetInGameBuffValue(eEventBuffType.INGAME_JEWEL);
                                break;
                            default:
                                pbuff = BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().GetInGameBuffValue(eEventBuffType.INGAME_ITEM);
                                break;
                        }
                    }

                    if (pbuff != null)
                    {

                        for (int n = 0; n < pbuff.Count; n++)
                        {
                            BuffEffectValue buff = pbuff[n];
                            // A buff code of 0 applies to every item; any other code applies only
                            // to the reward with that UID. Each matching buff adds its percentage
                            // to the chance and its add count to the dropped count.
                            if (buff.m_nCode == 0)
                            {
                                fBuffValue = fBuffValue + buff.m_nBuffPer;
                                nAdd = nAdd + buff.m_nBuffAddCount;
                            }
                            else if (buff.m_nCode == m_sRewardList[i].m_nUID)
                            {
                                fBuffValue = fBuffValue + buff.m_nBuffPer;
                                nAdd = nAdd + buff.m_nBuffAddCount;
                            }

                        }


                    }


                    // 획득한 보상 획률에 해당된다면
                    if (fRandomValue <= m_sRewardList[i].m_fProperty + fValue + _fItemBonus + fBuffValue)
                    {
                        // Example with no bonus or buffs and entries of chance 100 and 200. A roll
                        // of 250 fails the first entry (250 > 100), then passes the second (250 <=
                        // 200 + 100), so the second entry is copied here. A roll of 350 matches
                        // nothing and returns null.
                        _sReward.m_nUID = m_sRewardList[i].m_nUID;
                        _sReward.m_nCount = m_sRewardList[i].m_nCount;
                        _sReward.m_fProperty = m_sRewardList[i].m_fProperty;

                        _sReward.m_nCount = _sReward.m_nCount + nAdd;
                        // A count that falls below zero after buff counts are added is clamped to
                        // 0.
                        _sReward.m_nCount = (_sReward.m_nCount <= 0) ? 0 : _sReward.m_nCount;

                        return itemData;
                    }
                }
            }

            // Only the base chance carries into later entries, so bonus and buffs widen the
            // current range without shifting the next one. Entries whose item is missing still add
            // their chance.
            fValue += m_sRewardList[i].m_fProperty;
        }

        datas = null;

        return null;
    }

    /// <summary>
    /// 보상 받을 수 있는 리스트 획득.
    /// 보상 정보를 따로 만들지 않고 m_fProperty에 넣어서 보냄. 굳이 복잡하게 다른 object를 만들지 않아도 될 거 같아서.
    /// </summary>
    /// <param name="_cRandom"></param>
    /// <returns></returns>
    public List<Reward> getRewardResultList(System.Random _cRandom)
    {
        List<Reward> aRewardList = new List<Reward>();

        if (m_sRewardList == null || m_sRewardList.Count <= 0)
            return aRewardList;

        foreach (Reward sReward in m_sRewardList)
        {
            // Each entry gets its own roll, so hits are independent and any number of entries,
            // including none, may be returned as fresh copies.
            float fRandomValue = RandomGenerator.GetIntValue(_cRandom) % 1000f;

            if (fRandomValue <= sReward.m_fProperty)
            {
                Reward sRewardResult = new Reward(sReward.m_nUID, sReward.m_nCount, sReward.m_fProperty);
                aRewardList.Add(sRewardResult);
            }
        }

        return aRewardList;
    }

    public List<Reward> getRewardList()
    {
        return m_sRewardList;
    }
}
