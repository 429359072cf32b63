/*
 * Tracks what one monster drops and turns it into on-screen drop objects. PreLoadDropItem rolls
 * the monster's reward slots ahead of time. For each successful slot it adds the item to
 * m_listItems and builds one hidden drop object plus its item data. DropItemDirection later
 * reveals those objects at the death position and sets up their sprites. DropSpoilItem and
 * CreateCustomDropItemInfo roll rewards at death time instead, adding to m_listSpecialItems or
 * m_listItems and raising the main's shared DropItemCount. All three death-time methods set
 * m_bDead.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml.Serialization;
using App.StaticHolders;

public class DropGoldObject
{
    public GameObject m_gObj;
    public bool m_bStart;
}

public class InGameMonsterDropItem
{
    public bool m_bDead;
    public int m_nUID;
    public int m_nMoney;
    /// <summary>
    /// Item UIDs to award, one entry per unit: a reward of UID 1001 with count 3 adds 1001 three
    /// times. It starts null and is created the first time a method needs it.
    /// </summary>
    public List<int> m_listItems;
    /// <summary>
    /// Spoil-reward item UIDs, filled only by DropSpoilItem; null until that method first gets past
    /// its early returns.
    /// </summary>
    public List<int> m_listSpecialItems;

    private ObjectActor m_cActor;
    /// <summary>
    /// Item data kept parallel to m_listDrop: entry i describes the drop object at m_listDrop[i],
    /// because PreLoadDropItem appends to both together. DropItemDirection relies on this to index
    /// both lists with one counter.
    /// </summary>
    private List<object> m_listItemBase;
    private List<GameObject> m_listDrop;
    private bool m_bIsSpecialEarnItem;

    /// <summary>
    /// Uniform local scale given to each drop object after it is parented under the NGUI root.
    /// </summary>
    private readonly float DROP_ITEM_SCALE = 2.5f;
    /// <summary>
    /// Cap on the main's shared DropItemCount, checked by DropSpoilItem before it adds a spoil
    /// reward.
    /// </summary>
    private readonly int MAX_DROP_ITEMCOUNT = 20;

    public InGameMonsterDropItem()
    {
        m_nUID = -1;
        m_bDead = false;
        m_nMoney = 0;
        m_listItems = null;
        m_listSpecialItems = null;
        m_cActor = null;
        m_bIsSpecialEarnItem = false;
        m_listDrop = new List<GameObject>();
        m_listItemBase = new List<object>();
    }


    public ObjectActor Actor
    {
        get { return m_cActor; }
    }
    public bool IsSpecialEarnItem
    {
        get { return m_bIsSpecialEarnItem; }
    }

    /// <summary>
    /// Prepares the drops of one monster when the wave is built: its money, and for every reward
    /// slot of the monster a rolled item with a hidden drop object under the NGUI root.
    /// DropItemDirection shows them when the monster dies.
    /// </summary>
    public void PreLoadDropItem(InGameMainBase _main, ObjectActor _cActor, MonsterInfo _cMonster, System.Random _cRandom)
    {
        m_cActor = _cActor;
        m_nUID = _cMonster.m_nUID;
        m_nMoney = _cMonster.m_nGameMoney;
        // An existing list is kept rather than reset, so a second call appends to the earlier
        // roll.
        if (m_listItems == null)
            m_listItems = new List<int>();

        for (int i = 0; i < MonsterInfo.NUM_OF_REWARD_ITEM_SLOT; ++i)
        {
            Reward cReward = new Reward();
            // A slot that fails its roll or yields a non-positive UID creates no drop object and
            // no item data, which keeps the two parallel lists aligned.
            if (_cMonster.getReward(ref cReward, _cRandom, i, 0f) == false || cReward.m_nUID <= 0)
                continue;

            for (int j = 0; j < cReward.m_nCount; ++j)
                m_listItems.Add(cReward.m_nUID);

            GameObject DropItem = GameObject.Instantiate(InGameLoader.m_gObjDropItem) as GameObject;
            // The object is parented first, then scaled and positioned, so the local values are in
            // the NGUI root's space.
            DropItem.transform.parent = _main.m_gObjNGUIObj.transform;
            DropItem.transform.localScale = Vector3.one * DROP_ITEM_SCALE;
            DropItem.transform.localPosition = Vector3.zero;
            // The object stays hidden until DropItemDirection activates it.
            DropItem.SetActive(false);

            m_listDrop.Add(DropItem);
            // Whatever the item manager returns is stored as-is; DropItemDirection checks each
            // entry for null before using it.
            m_listItemBase.Add(ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(cReward.m_nUID));
        }
    }

    public void DropItemDirection(InGameMainBase _main, Vector3 _vPos, bool _bSpoil = false)
    {
        m_bDead = true;

        List<GameObject> m_obj;
        if (_bSpoil)
            m_obj = m_listDrop;
        else
            m_obj = m_listDrop;

        // Walks the preloaded drops in order; a null entry returns at once, leaving any later
        // drops hidden.
        for (int i = 0; i < m_obj.Count; i++)
        {
            GameObject objectDrop = m_obj[i];

            GameObject obj = objectDrop;
            if (obj == null) return;

            obj.SetActive(true);
            InGameDropItemMoving igdim = obj.GetComponentInChildren<InGameDropItemMoving>();
            InGameDropItemMoving cMovingObj = igdim;
            // Spoil drops get a spoil mover that runs from the death position to the hero icon
            // list's rogue UI position. Normal drops keep their mover and are given their index
            // and origin.
            if (_bSpoil)
            {
                GameObject dummy = Common.Util.getFindChild(obj, StringTable.Get(8251));
                if (dummy != null)
                {
                    InGameDropSpoilMoving digsm = dummy.AddComponent<InGameDropSpoilMoving>();
                    InGameDropSpoilMoving _ds = digsm;

                    if (_ds != null)
                    {
                        _ds.m_vOriginPos = _vPos;
                        _ds.m_vGoalPos = _main.HeroIconList.m_vRogueUIPos;
                        // The normal mover is destroyed only after a spoil mover was added, so a
                        // drop without that named child keeps its normal mover.
                        GameObject.Destroy(cMovingObj);
                    }
                }
            }
            else
            {
                if (cMovingObj != null)
                {
                    cMovingObj.m_nIndex = i;
                    cMovingObj.m_vOriginPos = _vPos;
                }
            }

            // The drop is placed in world space at the death point after its movers are set up.
            obj.transform.transform.position = _vPos;

            // 아이템모양 매칭
            UISprite[] cUISprites = obj.GetComponentsInChildren<UISprite>();
            if (cUISprites != null)
            {
                for (int k = 0; k < cUISprites.Length; k++)
                {
                    GameObject sprite_Obj = cUISprites[k].gameObject;

                    // Sprites whose name contains the table string act as a grade frame: avatar
                    // items show their grade's soul-armor box sprite, and other items hide the
                    // frame. Every other sprite gets the item's icon.
                    if (sprite_Obj.name.Contains(StringTable.Get(132173)))
                    {
                        object obj_next = m_listItemBase[i];
                        ItemBase itemBase = (ItemBase)obj_next;
                        if (itemBase != null && itemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
                        {
                            UISprite sprFieldItem = cUISprites[k] as UISprite;
                            sprFieldItem.spriteName = UI_Manager.Instance.GetGradeBoxSoulArmorSpriteName(itemBase.m_eGrade);
                            cUISprites[k].MakePixelPerfect();
                        }
                        else
                        {
                            cUISprites[k].enabled = false;
                        }
                    }
                    else
                    {
                        object obj_next = m_listItemBase[i];
                        ItemBase itemBase = (ItemBase)obj_next;
                        if (itemBase != null)
                        {
                            UISprite sprDropIcon = cUISprites[k] as UISprite;
                            // Uses the same resource slots 9 and 10 that CreateCustomDropItemInfo
                            // uses for its icon.
                            Common.Util.SetAtlasImg(ref sprDropIcon, itemBase.getResPath(9), itemBase.getResPath(10), true);
                        }
                    }
                }
            }

            // Only normal drops are added to the main's drop object list; spoil drops are left
            // out.
            if (!_bSpoil)
                _main.m_listDropItemGameObject.Add(cMovingObj.gameObject);
        }
    }

    public void DropSpoilItem(InGameMainBase _main, int _huntMonsterUID, Vector3 _vPos, System.Random _cRandom, int _nType)
    {
        m_bDead = true;

        // Only spoil types 0, 1 and 2 are accepted; any other type returns right after the monster
        // is marked dead.
        if (_nType < 0 || _nType > 2)
            return;

        // Returns early when there is no first ally actor.
        if (_main.m_cActorAllyList == null || _main.m_cActorAllyList[0] == null)
            return;

        if (m_listSpecialItems == null)
            m_listSpecialItems = new List<int>();

        // The reward comes from the hunted monster's table entry, not from the monster this object
        // preloaded.
        MonsterInfo cMonsterInfo = ManagerBase<MonsterManager>.getInstance().getItem<MonsterInfo>(_huntMonsterUID, null);
        if (cMonsterInfo == null)
            return;

        for (int i = 0; i < MonsterInfo.NUM_OF_REWARD_ITEM_SLOT; ++i)
        {
            Reward cReward = new Reward();
            // The first slot whose spoil roll succeeds ends the method, so at most one slot
            // contributes. A success with a non-positive UID, or with the cap reached, still stops
            // the search.
            if (cMonsterInfo.getSpoilReward(ref cReward, _cRandom, i, _nType))
            {
                if (cReward.m_nUID > 0)
                {
                    // Example: with DropItemCount at 19, one more reward is added and the count
                    // becomes 20; at 20 the reward is skipped.
                    if (_main.DropItemCount < MAX_DROP_ITEMCOUNT)
                    {
                        // The slot yields a reward-table UID, which is rolled again here to get
                        // the actual item and its count.
                        RewardInfo cItemObject = ManagerBase<RewardManager>.getInstance().getItem<RewardInfo>(0, cReward.m_nUID, null);
                        Reward cReward2 = new Reward();
                        // A null pick adds nothing and leaves the counter unchanged.
                        object obj = cItemObject.getReward(ref cReward2, _cRandom, 0f);
                        if (obj != null)
                        {
                            for (int j = 0; j < cReward2.m_nCount; ++j)
                            {
                                m_listSpecialItems.Add(cReward2.m_nUID);
                            }

                            _main.DropItemCount += 1;
                            // This flag is set only when something was added, so IsSpecialEarnItem
                            // means m_listSpecialItems gained entries.
                            m_bIsSpecialEarnItem = true;
                        }
                    }
                }

                return;
            }
        }
    }

    public void CreateCustomDropItemInfo(ref InGameMain _main, int _nRewardUID, Vector3 _vPos, System.Random _cRandom, int _nMonsterUID = -1)
    {
        if (m_listItems == null)
            m_listItems = new List<int>();

        m_bDead = true;

        // A monster UID of 0 or more replaces m_nMoney with that monster's game money; the default
        // of -1 keeps the current value.
        if (_nMonsterUID >= 0)
        {
            MonsterInfo cMonsterInfo = ManagerBase<MonsterManager>.getInstance().getItem<MonsterInfo>(_nMonsterUID, null);
            if (cMonsterInfo != null)
            {
                m_nMoney = cMonsterInfo.m_nGameMoney;
            }
        }

        // A non-positive reward UID adds no item and creates no drop object.
        if (_nRewardUID > 0)
        {
            RewardInfo cItemObject = ManagerBase<RewardManager>.getInstance().getItem<RewardInfo>(0, _nRewardUID, null);
            Reward cReward = new Reward();
            object pickItemObj = cItemObject.getReward(ref cReward, _cRandom, 0f);
            if (pickItemObj != null)
            {
                for (int j = 0; j < cReward.m_nCount; ++j)
                {
                    m_listItems.Add(cReward.m_nUID);
                }

                // The counter goes up once per successful pick, whatever the item count.
                _main.DropItemCount += 1;

                GameObject DropItem = GameObject.Instantiate(InGameLoader.m_gObjDropItem) as GameObject;

                // Unlike preloaded drops, this one is shown at once, with its mover's origin set
                // to the drop position.
                DropItem.SetActive(true);
                InGameDropItemMoving igdim = DropItem.GetComponentInChildren<InGameDropItemMoving>();
                if (igdim != null)
                {
                    igdim.m_vOriginPos = _vPos;
                }

                DropItem.transform.parent = _main.m_gObjNGUIObj.transform;
                DropItem.transform.localScale = Vector3.one * DROP_ITEM_SCALE;
                DropItem.transform.localPosition = Vector3.zero;
                // Set after the local reset so the object ends up at the drop's world position.
                DropItem.transform.position = _vPos;

                UISprite sprDropIcon = DropItem.GetComponentInChildren<UISprite>();
                if (sprDropIcon != null)
                {
                    // The picked object's ToString result is compared with table strings to choose
                    // the type to cast to before reading its resource paths. If it matches
                    // neither, the sprite is left unchanged.
                    if (pickItemObj.ToString().Equals(StringTable.Get(126333)))
                    {
                        EquipmentInfo cItemInfo = (EquipmentInfo)pickItemObj;
                        Common.Util.SetAtlasImg(ref sprDropIcon, cItemInfo.getResPath(9), cItemInfo.getResPath(10), true);
                    }
                    else if (pickItemObj.ToString().Equals(StringTable.Get(132186)))
                    {
                        StackableItemInfo cItemInfo = (StackableItemInfo)pickItemObj;
                        Common.Util.SetAtlasImg(ref sprDropIcon, cItemInfo.getResPath(9), cItemInfo.getResPath(10), true);
                    }
                }

                // Added to the main's drop object list, as normal drops are in DropItemDirection.
                _main.m_listDropItemGameObject.Add(igdim.gameObject);
            }
        }
    }
}
