/*
 * Drives the timed progress stage of an enchant or item-upgrade request and then applies the
 * server's reply. StartEnchant resets the bar through Init, stages the target item and its effects
 * on the manager's process panel, and sends the request with SetEnchantResult and
 * SetEnchantResult_Fail registered as reply handlers. Update fills the bar over PROGRESS_TIME
 * seconds and then starts CheckRecvResult. That coroutine waits until either handler sets
 * m_bSuccess_Recv, plays a closing effect and, one second later, asks the process panel to show
 * the result. All item, inventory and hero state is read from and written back to the shared
 * m_cEnchantMgr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Every method dereferences m_cEnchantMgr and its sub-panels without checks, so those references
/// must be assigned before StartEnchant is called.
/// </summary>
public class UIEnchant_Progress : MonoBehaviour
{
    /// <summary>
    /// Minimum time in seconds the bar runs; the result is never shown before it elapses, even if
    /// the reply arrives earlier.
    /// </summary>
    public static readonly float PROGRESS_TIME = 2f;
    public UIEnchantMgr m_cEnchantMgr;
    /// <summary>
    /// Handshake flag between the network handlers and CheckRecvResult: the coroutine polls it
    /// every frame, and both SetEnchantResult and SetEnchantResult_Fail set it.
    /// </summary>
    private bool m_bSuccess_Recv;
    /// <summary>
    /// Seconds since Init; it drives the bar percentage and is cleared again once the reply has
    /// been received.
    /// </summary>
    private float m_fElapsetime_Progress;
    /// <summary>
    /// Starts true so Update stays idle until Init clears it; it is set back to true as soon as the
    /// bar finishes, so the result coroutine starts only once per run.
    /// </summary>
    private bool m_bEndProgress = true;
    /// <summary>
    /// Its pixel width is set by SetProgressBar, ranging from 0 to 480.
    /// </summary>
    public UISprite m_sprProgressBar;
    public UILabel m_lblProgressText;
    public UILabel  m_lblProgressingText;

    /// <summary>
    /// Advances the bar only while a run is active. For example, after 0.75 s, 0.75 / 2 * 100 =
    /// 37.5 is truncated to 37 percent.
    /// </summary>
    private void Update()
    {
        if (false == m_bEndProgress)
        {
            m_fElapsetime_Progress += Time.deltaTime;

            int nPercent = (int)((m_fElapsetime_Progress / PROGRESS_TIME) * 100);

            SetProgressBar(nPercent);

            // The last frame can overshoot. For example, 2.03 s gives 101, which SetProgressBar
            // clamps to 100 before the coroutine takes over.
            if (m_fElapsetime_Progress >= PROGRESS_TIME)
            {
                m_bEndProgress = true;
                StartCoroutine(CheckRecvResult());
            }
        }
    }

    /// <summary>
    /// Resets the bar, the elapsed time and both flags, then shows this object. Clearing
    /// m_bEndProgress is what makes Update start counting.
    /// </summary>
    public void Init()
    {
        SetProgressBar(0);
        m_bSuccess_Recv = false;
        m_bEndProgress = false;
        m_fElapsetime_Progress = 0f;
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Starts a run. Init must come first so the bar and the flags are fresh before any request
    /// goes out.
    /// </summary>
    public void StartEnchant()
    {
        Init();

        EquipmentInfo tempEquipment = m_cEnchantMgr.m_cTargetItemBase as EquipmentInfo;

        // Only equipment can be staged, so any other target stops here, after Init, without
        // sending a request.
        if (null == tempEquipment)
            return;

        m_cEnchantMgr.m_cEnchant_Process.m_gObjTargetDirectionRoot.transform.localPosition = new Vector3(0f, -240f, 0f);

		// The circle is set up before the effects. SetProgressingEffect sets the deco circle's
		// active state again using the same avatar rule.
		SetCircle();
		SetProgressingEffect();

		// Hides the slot highlights and picks the status text from the string table before
		// sending. The request is sent before the target is repositioned below.
		switch (m_cEnchantMgr.m_eProcessType)
		{
		    case UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT:
		        {
		            m_cEnchantMgr.m_cEnchant_Equipment.m_cTargetItemSlot.ShowSlotEffect(false);

		            // Only material slots holding an item (ItemSeq above 0) are touched; empty
		            // slots are skipped.
		            for (int i = 0; i < m_cEnchantMgr.m_cEnchant_Equipment.m_cMaterialList.Count; ++i)
		            {
		                if (m_cEnchantMgr.m_cEnchant_Equipment.m_cMaterialList[i].m_cItemSlot.ItemSeq <= 0)
		                    continue;

		                m_cEnchantMgr.m_cEnchant_Equipment.m_cMaterialList[i].m_cItemSlot.ShowSlotEffect(false);
		            }

                    m_lblProgressingText.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ui_010_30");

		            Send_EnchantEquipment();
		        }
		        break;

		    case UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE:
		        {
		            m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_cTargetItemSlot.ShowSlotEffect(false);

                    m_lblProgressingText.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ui_010_31");

		            Send_Enchant_ItemUpGrade();
		        }
		        break;
		}


        // Orbs are staged like armour, as a 2D sprite sliding from y -45 to -85, and never reach
        // the equipment-type switch.
        if (tempEquipment.m_eDetail == EQUIPMENTTYPE.eDETAIL.ORB)
        {
            m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.from = new Vector3(0, -45f, 0f);
            m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.to = new Vector3(0, -85f, 0f);
            m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.ResetToBeginning();
            m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.Play(true);
        }
        else
        {
            // Any equipment type that is not listed here gets no staging at all.
            switch (tempEquipment.m_eEquipmentType)
            {
                // Avatars stop the 3D tween and use a fixed pose: scale 450, turned 180° about Y,
                // and lowered to y -240.
                case EQUIPMENTTYPE.eBASE.AVATAR:
                    m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.enabled = false;
                    m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.transform.localPosition = Vector3.zero;
                    m_cEnchantMgr.m_cEnchant_Process.m_gObj3DRoot.transform.localScale = new Vector3(450f, 450f, 450f);
                    m_cEnchantMgr.m_cEnchant_Process.m_gObj3DRoot.transform.localRotation = Quaternion.Euler(0, 180f, 0);
                    m_cEnchantMgr.m_cEnchant_Process.m_gObj3DRoot.transform.localPosition = new Vector3(0, -240f, 0f);
                    break;
                case EQUIPMENTTYPE.eBASE.WEAPON:
                case EQUIPMENTTYPE.eBASE.EPIC_SWORD:
                    // Weapons use scale 400. Bows lie flat (X -90°) at y -50, and other weapons
                    // are tilted at y -100.
                    m_cEnchantMgr.m_cEnchant_Process.m_gObj3DRoot.transform.localScale = new Vector3(400f, 400f, 400f);

                    if (tempEquipment.m_eDetail == EQUIPMENTTYPE.eDETAIL.BOW)
                    {
                        m_cEnchantMgr.m_cEnchant_Process.m_gObj3DRoot.transform.localRotation = Quaternion.Euler(-90f, 180f, 0);
                        m_cEnchantMgr.m_cEnchant_Process.m_gObj3DRoot.transform.localPosition = new Vector3(0, -50f, 0f);
                    }
                    else
                    {
                        m_cEnchantMgr.m_cEnchant_Process.m_gObj3DRoot.transform.localRotation = Quaternion.Euler(-45f, 90f, 90f);
                        m_cEnchantMgr.m_cEnchant_Process.m_gObj3DRoot.transform.localPosition = new Vector3(0, -100f, 0f);
                    }

                    //이펙트 위치 보정
                    float nBoundsPosX = 0f;

                    if (tempEquipment.m_eDetail == EQUIPMENTTYPE.eDETAIL.BOW)
                    {
                        // For a bow, the mesh renderer on the loaded object itself is measured,
                        // and the horizontal gap between the root and the bounds centre becomes
                        // the X offset.
                        MeshRenderer tempRenderer = m_cEnchantMgr.m_cEnchant_Process.m_gObj3DLoadObj.GetComponent<MeshRenderer>();

                        if(null != tempRenderer)
                            nBoundsPosX = Mathf.Abs(m_cEnchantMgr.m_cEnchant_Process.m_gObj3DRoot.transform.position.x - tempRenderer.bounds.center.x);
                    }
                    else
                    {
                        // For other weapons, only the first child mesh renderer is measured. Its
                        // vertical extent relative to the root is scaled by Mathf.Sin(45f), halved
                        // and negated, so the model moves left. If no renderer is found, the
                        // offset stays 0.
                        MeshRenderer[] tempMeshRenderers = m_cEnchantMgr.m_cEnchant_Process.m_gObj3DLoadObj.GetComponentsInChildren<MeshRenderer>();

                        if (null != tempMeshRenderers && tempMeshRenderers.Length > 0)
                            if (tempMeshRenderers[0] != null)
                                nBoundsPosX = -(Mathf.Abs(m_cEnchantMgr.m_cEnchant_Process.m_gObj3DRoot.transform.position.y - tempMeshRenderers[0].bounds.max.y + (m_cEnchantMgr.m_cEnchant_Process.m_gObj3DRoot.transform.position.y - tempMeshRenderers[0].bounds.min.y)) * Mathf.Sin(45f) * 0.5f);
                    }

                    // The offset is added to the world-space X, so it applies on top of the local
                    // position set above while Y and Z keep their current values.
                    m_cEnchantMgr.m_cEnchant_Process.m_gObj3DRoot.transform.position = new Vector3(m_cEnchantMgr.m_cEnchant_Process.m_gObj3DRoot.transform.position.x + nBoundsPosX, m_cEnchantMgr.m_cEnchant_Process.m_gObj3DRoot.transform.position.y, m_cEnchantMgr.m_cEnchant_Process.m_gObj3DRoot.transform.position.z);
                    //========

                    m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.from = new Vector3(0f, -5f, 0f);
                    m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.to = new Vector3(0f, -45f, 0f);
                    m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.ResetToBeginning();
                    m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.Play(true);
                    break;
                // Armour is shown as a 2D sprite, using the same -45 to -85 slide as orbs.
                case EQUIPMENTTYPE.eBASE.ARMOR:
                    m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.from = new Vector3(0f, -45f, 0f);
                    m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.to = new Vector3(0f, -85f, 0f);
                    m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.ResetToBeginning();
                    m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.Play(true);
                    break;
            }
        }

        m_bSuccess_Recv = false;

        AudioSource tempAudioSource_BGM = sAudioManager.getInstance().EffectSoundPlay("effect_103", true);
    }

    /// <summary>
    /// Loads two effect prefabs under the target direction root. The resource keys are chosen by
    /// process type and by whether the target is an avatar. Each effect is renamed, moved onto the
    /// UI_NoCulling layer with its children, and added to the process panel's effect list.
    /// </summary>
    private void SetProgressingEffect()
    {
        m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.gameObject.SetActive(
            m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR
                ? false
                : true);

		// The four branches differ only in the resource keys passed to ResourceManager; the
		// naming, layer and list steps are identical in each.
		switch (m_cEnchantMgr.m_eProcessType)
		{
		    case UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT:
		        {
		            if (m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
		            {
		                GameObject tempEffect1 = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
		                                                                    m_cEnchantMgr.m_cEnchant_Process.
		                                                                        m_gObjTargetDirectionRoot,
		                                                                    "graphic/effect/" +
		                                                                    MultiTypeBaseListManager<ResourceManager>.
		                                                                        getInstance().getValue(1, "170"));
		                tempEffect1.name = "Enchant_Effect1";
		                Common.Util.setLayerRecursively(tempEffect1, LayerMask.NameToLayer("UI_NoCulling"), true);
		                m_cEnchantMgr.m_cEnchant_Process.m_gObjEffectList.Add(tempEffect1);

		                GameObject tempEffect2 = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
		                                                                    m_cEnchantMgr.m_cEnchant_Process.
		                                                                        m_gObjTargetDirectionRoot,
		                                                                    "graphic/effect/" +
		                                                                    MultiTypeBaseListManager<ResourceManager>.
		                                                                        getInstance().getValue(1, "171"));
		                tempEffect2.name = "Enchant_Effect2";
		                Common.Util.setLayerRecursively(tempEffect2, LayerMask.NameToLayer("UI_NoCulling"), true);
		                m_cEnchantMgr.m_cEnchant_Process.m_gObjEffectList.Add(tempEffect2);
		            }
		            else
		            {
		                GameObject tempEffect1 = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
		                                                                    m_cEnchantMgr.m_cEnchant_Process.
		                                                                        m_gObjTargetDirectionRoot,
		                                                                    "graphic/effect/" +
		                                                                    MultiTypeBaseListManager<ResourceManager>.
		                                                                        getInstance().getValue(1, "176"));
		                tempEffect1.name = "Enchant_Effect1";
		                Common.Util.setLayerRecursively(tempEffect1, LayerMask.NameToLayer("UI_NoCulling"), true);
		                m_cEnchantMgr.m_cEnchant_Process.m_gObjEffectList.Add(tempEffect1);

		                GameObject tempEffect2 = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
		                                                                    m_cEnchantMgr.m_cEnchant_Process.
		                                                                        m_gObjTargetDirectionRoot,
		                                                                    "graphic/effect/" +
		                                                                    MultiTypeBaseListManager<ResourceManager>.
		                                                                        getInstance().getValue(1, "177"));
		                tempEffect2.name = "Enchant_Effect2";
		                Common.Util.setLayerRecursively(tempEffect2, LayerMask.NameToLayer("UI_NoCulling"), true);
		                m_cEnchantMgr.m_cEnchant_Process.m_gObjEffectList.Add(tempEffect2);
		            }
		        }
		        break;

		    case UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE:
		        {
		            if (m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
		            {
		                GameObject tempEffect1 = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
		                                                                    m_cEnchantMgr.m_cEnchant_Process.
		                                                                        m_gObjTargetDirectionRoot,
		                                                                    "graphic/effect/" +
		                                                                    MultiTypeBaseListManager<ResourceManager>.
		                                                                        getInstance().getValue(1, "173"));
		                tempEffect1.name = "Enchant_Effect1";
		                Common.Util.setLayerRecursively(tempEffect1, LayerMask.NameToLayer("UI_NoCulling"), true);
		                m_cEnchantMgr.m_cEnchant_Process.m_gObjEffectList.Add(tempEffect1);

		                GameObject tempEffect2 = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
		                                                                    m_cEnchantMgr.m_cEnchant_Process.
		                                                                        m_gObjTargetDirectionRoot,
		                                                                    "graphic/effect/" +
		                                                                    MultiTypeBaseListManager<ResourceManager>.
		                                                                        getInstance().getValue(1, "174"));
		                tempEffect2.name = "Enchant_Effect2";
		                Common.Util.setLayerRecursively(tempEffect2, LayerMask.NameToLayer("UI_NoCulling"), true);
		                m_cEnchantMgr.m_cEnchant_Process.m_gObjEffectList.Add(tempEffect2);
		            }
		            else
		            {
		                GameObject tempEffect1 = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
		                                                                    m_cEnchantMgr.m_cEnchant_Process.
		                                                                        m_gObjTargetDirectionRoot,
		                                                                    "graphic/effect/" +
		                                                                    MultiTypeBaseListManager<ResourceManager>.
		                                                                        getInstance().getValue(1, "178"));
		                tempEffect1.name = "Enchant_Effect1";
		                Common.Util.setLayerRecursively(tempEffect1, LayerMask.NameToLayer("UI_NoCulling"), true);
		                m_cEnchantMgr.m_cEnchant_Process.m_gObjEffectList.Add(tempEffect1);

		                GameObject tempEffect2 = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
		                                                                    m_cEnchantMgr.m_cEnchant_Process.
		                                                                        m_gObjTargetDirectionRoot,
		                                                                    "graphic/effect/" +
		                                                                    MultiTypeBaseListManager<ResourceManager>.
		                                                                        getInstance().getValue(1, "179"));
		                tempEffect2.name = "Enchant_Effect2";
		                Common.Util.setLayerRecursively(tempEffect2, LayerMask.NameToLayer("UI_NoCulling"), true);
		                m_cEnchantMgr.m_cEnchant_Process.m_gObjEffectList.Add(tempEffect2);
		            }
		        }
		        break;
		}
    }

    /// <summary>
    /// Turns off both circle effect objects, if present, then shows the deco circle and starts its
    /// colour tween, except for avatars.
    /// </summary>
    private void SetCircle()
    {
        if (null != m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_Y)
        {
            m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_Y.SetActive(false);
        }

        if (null != m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_B)
        {
            m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_B.SetActive(false);
        }

        // Avatars hide the deco circle and return before any tween is configured or played.
        if (m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR)
        {
            m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.gameObject.SetActive(false);
            return;
        }
        else
        {
            m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.gameObject.SetActive(true);
        }

        switch (m_cEnchantMgr.m_eProcessType)
        {
            case UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT:
                // Enchant uses a blue pulse from (140, 220, 255) to (70, 190, 255), written as
                // 0–255 channel values divided by 255.
                m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.from = new Color(140 / 255f, 220 / 255f, 1f);
                m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.to = new Color(70 / 255f, 190 / 255f, 1f);
                m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.Play(true);
                break;

            case UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE:
                // Upgrade uses a gold pulse from (255, 240, 160) to (255, 220, 90), also with full
                // alpha.
                m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.from = new Color(1f, 240 / 255f, 160 / 255f, 1f);
                m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.to = new Color(1f, 220 / 255f, 90 / 255f, 1f);
                m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.Play(true);
                break;
        }
    }

    /// <summary>
    /// Collects the sequence numbers of the filled material slots and sends them with the target's
    /// SeqID. If no slot is filled, an empty list is sent.
    /// </summary>
    private void Send_EnchantEquipment()
    {
        List<long> listMater = new List<long>();

        foreach (UIEnchant_Material _mate in m_cEnchantMgr.m_cEnchant_Equipment.m_cMaterialList)
        {
            if (_mate.m_cItemSlot.ItemSeq <= 0)
                continue;

            listMater.Add(_mate.m_cItemSlot.ItemSeq);
        }

        // Both handlers are registered under the packet header's name before sending, so the reply
        // for this header reaches this instance.
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(
            PACKETHEADER.GS_ITEM_ITEM_ENCHANT_REQ.ToString(), SetEnchantResult);

        SingletonTemplate<NetworkInstance>.Instance.setFailDelegate(
            PACKETHEADER.GS_ITEM_ITEM_ENCHANT_REQ.ToString(), SetEnchantResult_Fail);

        SingletonTemplate<NetworkInstance>.Instance.sendPacket(
            PACKETHEADER.GS_ITEM_ITEM_ENCHANT_REQ.ToString(), m_cEnchantMgr.SeqID,
            listMater);
    }

    /// <summary>
    /// Sends the target's SeqID and the selected cost type as an int, with the same handlers
    /// registered under the upgrade header.
    /// </summary>
    private void Send_Enchant_ItemUpGrade()
    {
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(
            PACKETHEADER.GS_ITEM_ITEM_UPGRADE_REQ.ToString(), SetEnchantResult);

        SingletonTemplate<NetworkInstance>.Instance.setFailDelegate(
            PACKETHEADER.GS_ITEM_ITEM_UPGRADE_REQ.ToString(), SetEnchantResult_Fail);

        SingletonTemplate<NetworkInstance>.Instance.sendPacket(
            PACKETHEADER.GS_ITEM_ITEM_UPGRADE_REQ.ToString(),
            m_cEnchantMgr.SeqID, (int)(m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_eCostType));
    }

    /// <summary>
    /// Polls once per frame until a handler sets m_bSuccess_Recv. Both the success and fail
    /// handlers set it, so this closing effect and the result display also follow failure replies.
    /// </summary>
    private IEnumerator CheckRecvResult()
    {
        while(!m_bSuccess_Recv)
        {
            yield return null;
        }

        m_fElapsetime_Progress = 0f;
        GameObject tempObj = null;

        // The closing effect is loaded under the direction root, which is not the target root used
        // by the progress effects. The key depends only on the process type.
        if (UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT == m_cEnchantMgr.m_eProcessType)
        {
            tempObj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
                                                                m_cEnchantMgr.m_cEnchant_Process.m_gObjDirectionRoot,
                                                                "graphic/effect/" +
                                                                MultiTypeBaseListManager<ResourceManager>.getInstance().
                                                                    getValue(1, "45901"));
        }
        else
        {
            tempObj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
                                                                m_cEnchantMgr.m_cEnchant_Process.m_gObjDirectionRoot,
                                                                "graphic/effect/" +
                                                                MultiTypeBaseListManager<ResourceManager>.getInstance().
                                                                    getValue(1, "45898"));
        }

        tempObj.name = "Success_UpgradeItem";
        Common.Util.setLayerRecursively(tempObj, LayerMask.NameToLayer("UI_NoCulling"), true);

        // Started as a separate coroutine so the one-second delay runs after this one has finished
        // its work.
        StartCoroutine(ShowEnchantResult());

        yield break;
    }

    /// <summary>
    /// Waits one second so the closing effect can play, then hands over to the process panel.
    /// </summary>
    private IEnumerator ShowEnchantResult()
    {
        yield return new WaitForSeconds(1f);
        m_cEnchantMgr.m_cEnchant_Process.ShowEnchantResult();

        yield break;
    }

    /// <summary>
    /// Success handler. _arglist[0] carries the updated inventory item. For enchant, _arglist[1] is
    /// also read, so the list must hold at least two entries. A null list returns without setting
    /// m_bSuccess_Recv.
    /// </summary>
    public void SetEnchantResult(params object[] _arglist)
    {
        if (null == _arglist)
            return;

        // Captured before the target info is replaced below, so the logs can report the
        // pre-enchant identity.
        int nPrevEnchantUniqueID = m_cEnchantMgr.m_cEnchantBeforeUID;

        #region 아이템 업그레이드 결과 업데이트
        if (m_cEnchantMgr.m_eProcessType == UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE)
        {
            // For an upgrade, a null first argument is treated as a failed upgrade: the flag is
            // set at once and only logging follows. No item state changes.
            if (_arglist[0] == null)
            {
                m_bSuccess_Recv = true;
                m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_bIsSuccessUpgrade = false;

                // The enclosing if already requires an upgrade, so this switch always takes the
                // upgrade case.
                switch (m_cEnchantMgr.m_eProcessType)
                {
                    case UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE:
                        {
                            //강화비용
                            string strEnchantCost = string.Empty;

                            // The cost comes from whichever label matches the cost type. int.Parse
                            // requires that label to hold plain integer text.
                            if (m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_eCostType == COMMONTYPE.eCOSTTYPE.GOLD)
                                strEnchantCost = m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_lblEnchantCostValue.text;
                            else
                                strEnchantCost = m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_lblUpGradeCostValue_Cash.text;

                            //SendLog
                            ItemBase tempTargetItemBase = m_cEnchantMgr.m_cTargetInvenItemInfo.getItemInfo((ITEMTYPE.eBASE)m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.type);
                            ITEMTYPE.eBASE tempType = ITEMTYPE.eBASE.UNKNOWN;
                            EQUIPMENTTYPE.eBASE tempSubType = EQUIPMENTTYPE.eBASE.UNKNOWN;
                            EQUIPMENTTYPE.eEQUIP tempEquipType = EQUIPMENTTYPE.eEQUIP.UNKNOWN;

                            if (null != tempTargetItemBase)
                            {
                                EquipmentInfo tempEquipment = tempTargetItemBase as EquipmentInfo;

                                if (null != tempEquipment)
                                {
                                    tempType = tempEquipment.m_eBaseType;
                                    tempSubType = tempEquipment.m_eEquipmentType;
                                    tempEquipType = tempEquipment.m_eEquipType;
                                }
                            }

                            // On this path both identity arguments carry the pre-upgrade unique
                            // ID, because no new item arrived. The attribute strings are empty.
                            SendLog.SL_ItemUpgrade(m_cEnchantMgr.m_eProcessType, tempType, tempSubType, tempEquipType, nPrevEnchantUniqueID, nPrevEnchantUniqueID, m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_eCostType, int.Parse(strEnchantCost), string.Empty, string.Empty, null);

                            // Google Analytics Log
                            SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent_ItemUpgrage(m_cEnchantMgr.m_eProcessType, tempTargetItemBase, int.Parse(strEnchantCost));
                        }
                        break;

                    default:
                        {
                        }
                        break;
                }

                return;
            }

            else
            {
                m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_bIsSuccessUpgrade = true;
            }
        }
        #endregion
        else if (_arglist[0] == null)
        {
            return;
        }
        //여기 아래로는 서버에서 보내준것 (정당한 횟수이든 아니든 오름)

        int nPrevItemCode = m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.code;

        #region
        // The received item replaces the target, and the item definition is looked up again from
        // its type. All the code below reads the new item.
        m_cEnchantMgr.m_cTargetInvenItemInfo = _arglist[0] as InvenItemInfo;
        m_cEnchantMgr.m_cTargetItemBase = m_cEnchantMgr.m_cTargetInvenItemInfo.getItemInfo((ITEMTYPE.eBASE)m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.type, true);
        #endregion

        UIHeroManage tempHeroManageScript = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

        // If the hero-manage UI is not found, this returns before the inventory refresh and
        // without setting m_bSuccess_Recv.
        if (null == tempHeroManageScript)
            return;

        switch (m_cEnchantMgr.m_eProcessType)
        {
            #region 장비 강화 결과
            case UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT:
            {
                if(_arglist[1] != null)
                {
                    // m_bEpicSuccess becomes true only when the second argument, unboxed as an
                    // int, equals 0. It is left unchanged when that argument is null.
                    m_cEnchantMgr.m_cEnchant_Equipment.m_bEpicSuccess = ((int)_arglist[1] == 0 && true);
                }
                #region SendLog
                // Builds a pipe-separated list of the material UIDs that are not 0. For example,
                // UIDs 12, 0 and 34 give "12|34|".
                StringBuilder tempStrBuilder = new StringBuilder();    
                int nConsumeItemUID_ = 0;
                for (int i = 0; i < m_cEnchantMgr.m_cEnchant_Equipment.m_cMaterialList.Count; ++i)
                {
                    nConsumeItemUID_ = m_cEnchantMgr.m_cEnchant_Equipment.m_cMaterialList[i].m_cItemSlot.ItemUID;

                    if (nConsumeItemUID_ != 0)
                    {
                        tempStrBuilder.Append(nConsumeItemUID_).Append("|");
                    }
                }

                ItemBase tempTargetItemBase = m_cEnchantMgr.m_cTargetInvenItemInfo.getItemInfo((ITEMTYPE.eBASE)m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.type);
                ITEMTYPE.eBASE tempType = ITEMTYPE.eBASE.UNKNOWN;
                EQUIPMENTTYPE.eBASE tempSubType = EQUIPMENTTYPE.eBASE.UNKNOWN;
                EQUIPMENTTYPE.eEQUIP tempEquipType = EQUIPMENTTYPE.eEQUIP.UNKNOWN;

                if (null != tempTargetItemBase)
                {
                    EquipmentInfo tempEquipment = tempTargetItemBase as EquipmentInfo;

                    if (null != tempEquipment)
                    {
                        tempType = tempEquipment.m_eBaseType;
                        tempSubType = tempEquipment.m_eEquipmentType;
                        tempEquipType = tempEquipment.m_eEquipType;
                    }
                }

                // Attribute strings are logged only for equipment-type items; other types log
                // empty strings. The enchant cost is always logged as gold.
                if(m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.type == (int)ITEMTYPE.eBASE.EQUIPMENT)
                {
                    string strBeforeAttr = m_cEnchantMgr.m_cEnchantBeforeAttribute;
                    string strAfterAttr = m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.attribute;

                    SendLog.SL_ItemUpgrade(m_cEnchantMgr.m_eProcessType, tempType, tempSubType, tempEquipType, nPrevEnchantUniqueID, nPrevItemCode, COMMONTYPE.eCOSTTYPE.GOLD, m_cEnchantMgr.m_cEnchant_Equipment.m_nEnchantCostValue, strBeforeAttr, strAfterAttr, tempStrBuilder.ToString());
                }
                else
                {
                    SendLog.SL_ItemUpgrade(m_cEnchantMgr.m_eProcessType, tempType, tempSubType, tempEquipType, nPrevEnchantUniqueID, nPrevItemCode, COMMONTYPE.eCOSTTYPE.GOLD, m_cEnchantMgr.m_cEnchant_Equipment.m_nEnchantCostValue, string.Empty, string.Empty, tempStrBuilder.ToString());
                }

                // Google Analytics Log
                SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent_ItemUpgrage(m_cEnchantMgr.m_eProcessType, tempTargetItemBase, m_cEnchantMgr.m_cEnchant_Equipment.m_nEnchantCostValue);
                #endregion

                // Consumed materials are removed from the local inventory by ItemSeq, skipping
                // empty slots. This is a different field from the ItemUID used for the log string
                // above.
                for (int i = 0; i < m_cEnchantMgr.m_cEnchant_Equipment.m_cMaterialList.Count; ++i)
                {
                    if (m_cEnchantMgr.m_cEnchant_Equipment.m_cMaterialList[i].m_cItemSlot.ItemSeq <= 0)
                        continue;

                    BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().removeValue(m_cEnchantMgr.m_cEnchant_Equipment.m_cMaterialList[i].m_cItemSlot.ItemSeq);
                }
            }
                break;
            #endregion

            #region 아이템 업그레이드 결과
            case UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE:
                {
                    //강화비용
                    string strEnchantCost = string.Empty;

                    // The same label-based cost lookup as the failure path, so the same
                    // integer-text requirement applies.
                    if (m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_eCostType == COMMONTYPE.eCOSTTYPE.GOLD)
                        strEnchantCost = m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_lblEnchantCostValue.text;
                    else
                        strEnchantCost = m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_lblUpGradeCostValue_Cash.text;

                    ItemBase tempTargetItemBase = m_cEnchantMgr.m_cTargetInvenItemInfo.getItemInfo((ITEMTYPE.eBASE)m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.type);
                    ITEMTYPE.eBASE tempType = ITEMTYPE.eBASE.UNKNOWN;
                    EQUIPMENTTYPE.eBASE tempSubType = EQUIPMENTTYPE.eBASE.UNKNOWN;
                    EQUIPMENTTYPE.eEQUIP tempEquipType = EQUIPMENTTYPE.eEQUIP.UNKNOWN;

                    if (null != tempTargetItemBase)
                    {
                        EquipmentInfo tempEquipment = tempTargetItemBase as EquipmentInfo;

                        if (null != tempEquipment)
                        {
                            tempType = tempEquipment.m_eBaseType;
                            tempSubType = tempEquipment.m_eEquipmentType;
                            tempEquipType = tempEquipment.m_eEquipType;
                        }
                    }

                    // For non-equipment items, both attribute strings stay null rather than empty.
                    string strBeforeAttr = null;
                    string strAfterAttr = null;
                    if (m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.type == (int)ITEMTYPE.eBASE.EQUIPMENT)
                    {
                        strBeforeAttr = m_cEnchantMgr.m_cEnchantBeforeAttribute;
                        strAfterAttr = m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.attribute;
                    }
                    SendLog.SL_ItemUpgrade(m_cEnchantMgr.m_eProcessType, tempType, tempSubType, tempEquipType, nPrevEnchantUniqueID, nPrevItemCode, m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_eCostType, int.Parse(strEnchantCost), strBeforeAttr, strAfterAttr, null);

                    // Google Analytics Log
                    SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent_ItemUpgrage(m_cEnchantMgr.m_eProcessType, tempTargetItemBase, int.Parse(strEnchantCost));

                    //진급한 아이템이 착용중인 장비일 경우
                    if (m_cEnchantMgr.m_cTargetInvenItemInfo.m_bIsEquip)
                    {
                        //장착장비 이전 UID -> 진급된 장비 UID 로 변경
                        InvenHeroInfo tempHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(tempHeroManageScript.m_cCharTabList.GetSelectCharUID());

                        if (null != tempHeroInfo)
                        {
                            EquipmentInfo tempEquipInfo = m_cEnchantMgr.m_cTargetItemBase as EquipmentInfo;
                            // Re-points the selected hero's slot for this equipment type to the
                            // target's SeqID. This cast assumes the new target is equipment.
                            tempHeroInfo.setEquipItem(tempEquipInfo.m_eEquipType, m_cEnchantMgr.SeqID, true);
                        }

                        //선택되어 있는 무기타입이 에픽소드일 경우 갱신
                        if (tempHeroManageScript.m_eHeroManageTabState == UIHeroManage.eHeroManageTabState.EHMTS_EPIC_SWORD)
                            tempHeroManageScript.m_cEpicSword_List.SetEpicSwordList(m_cEnchantMgr.m_cTargetItemBase.m_eLimitClass);
                    }

                    break;
                }
            #endregion
        }

        // Refreshes the inventory list so removed materials or changed items are shown before the
        // result appears.
        tempHeroManageScript.m_cInventoryBag.m_cItemList.Refresh();

        // Set last, so CheckRecvResult only continues after every state update above has been
        // applied.
        m_bSuccess_Recv = true;
    }

    /// <summary>
    /// Failure handler. The flag is set first, so the waiting coroutine is released even when the
    /// arguments are missing or unreadable.
    /// </summary>
    public void SetEnchantResult_Fail(params object[] _arglist)
    {
        m_bSuccess_Recv = true;

        if (null == _arglist || _arglist.Length <= 0 || null == _arglist[0])
        {
            return;
        }

        // The first argument is turned into a result code through its string form. int.Parse
        // throws if that text is not an integer.
        int nResultCode = int.Parse(_arglist[0].ToString());

        switch (nResultCode)
        {
            // Only code 1402 during an enchant triggers extra handling: the target item is set up
            // again on the enchant panel.
            case 1402:
                {
                    if (UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT == m_cEnchantMgr.m_eProcessType)
                    {
                        m_cEnchantMgr.m_cEnchant_Equipment.SetTargetItem();
                    }
                }
                break;

            default:
                {
                }
                break;
        }

        // Every enchant failure clears the selected items in the inventory list, whatever the
        // result code.
        if (UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT == m_cEnchantMgr.m_eProcessType) // 강화 실패
        {
            UIHeroManage tempHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

            if (null != tempHeroManage)
            {
                tempHeroManage.m_cInventoryBag.m_cItemList.InitSelectedItems();
            }
        }
    }

    /// <summary>
    /// Values above 100 are clamped; there is no lower clamp. For example, 50 percent gives a width
    /// of 480 * 0.5 = 240 and the label "50%".
    /// </summary>
    public void SetProgressBar(int _nPercent)
    {
        if (_nPercent > 100)
            _nPercent = 100;

        m_sprProgressBar.width = (int)(480 * (_nPercent / 100f));
        m_lblProgressText.text = string.Format("{0}%", _nPercent);
    }

    /// <summary>
    /// Passes each serialized reference by ref to Common.Util.Del when this component is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        Common.Util.Del<UIEnchantMgr>(ref m_cEnchantMgr);
        Common.Util.Del<UISprite>(ref m_sprProgressBar);
        Common.Util.Del<UILabel>(ref m_lblProgressText);
        Common.Util.Del<UILabel>(ref m_lblProgressingText);
    }
}
