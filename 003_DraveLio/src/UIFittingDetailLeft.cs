/*
 * Drives the left pane of the costume fitting screen: it loads a hero's model, previews costumes
 * on it, and sends buy, put-on and take-off requests, then updates the model, the button panel and
 * the hero's stored costume code when the server answers. SetHeroInfo must run first, since every
 * later step reads the hero it stores. TryOn then records the selected costume that purchase and
 * put-on need, and each success handler clears it again. After any model change the same sequence
 * repeats: rebuild the look through ChangeItemLook.changeWeapon, reapply layer and sorting order,
 * choose a view type, set the changer's buttons, and fix the panel position. Three dictionaries
 * map each character code to five voice keys, and one key is picked at random for previewing,
 * equipping or unequipping.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 피팅 정보 왼쪽 구성
/// </summary>
public class UIFittingDetailLeft : MonoBehaviour
{
	//이전 장비 착용 대사
	private readonly Dictionary<int, string[]> PREV_EQUIP_DIALOG = new Dictionary<int, string[]>()
		{
			{	(int)eCHARACTERCODE.eCHARACTERCODE_ESAU,
				new string[]{
					"random_hero_fitting_01",
					"random_hero_fitting_05",
					"random_hero_fitting_11",
					"random_hero_fitting_16",
					"random_hero_fitting_17"
				}
			},
			{	(int)eCHARACTERCODE.eCHARACTERCODE_ARTANIA,
				new string[]{
					"random_hero_fitting_03",
					"random_hero_fitting_07",
					"random_hero_fitting_12",
					"random_hero_fitting_13",
					"random_hero_fitting_18"
				}
			},
			{	(int)eCHARACTERCODE.eCHARACTERCODE_ALICA,
				new string[]{
					"random_hero_fitting_04",
					"random_hero_fitting_06",
					"random_hero_fitting_10",
					"random_hero_fitting_15",
					"random_hero_fitting_20"
				}
			},
			{	(int)eCHARACTERCODE.eCHARACTERCODE_STEIN,
				new string[]{
					"random_hero_fitting_02",
					"random_hero_fitting_09",
					"random_hero_fitting_14",
					"random_hero_fitting_19",
					"random_hero_fitting_22"
				}
			},
			{	(int)eCHARACTERCODE.eCHARACTERCODE_TORTE,
				new string[]{
					"random_hero_fitting_08",
					"random_hero_fitting_24",
					"random_hero_fitting_25",
					"random_hero_fitting_26", // 26 누락되있는 상태입니다.
					"random_hero_fitting_27"
				}
			}
		};

	//장비 착용 대사
	private readonly Dictionary<int, string[]> EQUIP_DIALOG = new Dictionary<int, string[]>()
		{
			{	(int)eCHARACTERCODE.eCHARACTERCODE_ESAU,
				new string[]{
					"random_hero_equip_01",
					"random_hero_equip_05",
					"random_hero_equip_11",
					"random_hero_equip_16",
					"random_hero_equip_17"
				}
			},
			{	(int)eCHARACTERCODE.eCHARACTERCODE_ARTANIA,
				new string[]{
					"random_hero_equip_03",
					"random_hero_equip_07",
					"random_hero_equip_12",
					"random_hero_equip_13",
					"random_hero_equip_18"
				}
			},
			{	(int)eCHARACTERCODE.eCHARACTERCODE_ALICA,
				new string[]{
					"random_hero_equip_04",
					"random_hero_equip_06",
					"random_hero_equip_10",
					"random_hero_equip_15",
					"random_hero_equip_20"
				}
			},
			{	(int)eCHARACTERCODE.eCHARACTERCODE_STEIN,
				new string[]{
					"random_hero_equip_02",
					"random_hero_equip_09",
					"random_hero_equip_14",
					"random_hero_equip_19",
					"random_hero_equip_22"
				}
			},
			{	(int)eCHARACTERCODE.eCHARACTERCODE_TORTE,
				new string[]{
					"random_hero_equip_08",
					"random_hero_equip_24",
					"random_hero_equip_25",
					"random_hero_equip_26",
					"random_hero_equip_27"
				}
			}
		};

	//장비 해제 대사
	private readonly Dictionary<int, string[]> UNEQUIP_DIALOG = new Dictionary<int, string[]>()
		{
			{	(int)eCHARACTERCODE.eCHARACTERCODE_ESAU,
				new string[]{
					"random_hero_delete_01",
					"random_hero_delete_06",
					"random_hero_delete_11",
					"random_hero_delete_16",
					"random_hero_delete_20"
				}
			},
			{	(int)eCHARACTERCODE.eCHARACTERCODE_ARTANIA,
				new string[]{
					"random_hero_delete_02",
					"random_hero_delete_07",
					"random_hero_delete_12",
					"random_hero_delete_17",
					"random_hero_delete_21"
				}
			},
			{	(int)eCHARACTERCODE.eCHARACTERCODE_ALICA,
				new string[]{
					"random_hero_delete_03",
					"random_hero_delete_08",
					"random_hero_delete_13",
					"random_hero_delete_18",
					"random_hero_delete_22"
				}
			},
			{	(int)eCHARACTERCODE.eCHARACTERCODE_STEIN,
				new string[]{
					"random_hero_delete_04",
					"random_hero_delete_09",
					"random_hero_delete_14",
					"random_hero_delete_19",
					"random_hero_delete_23"
				}
			},
			{	(int)eCHARACTERCODE.eCHARACTERCODE_TORTE,
				new string[]{
					"random_hero_delete_05",
					"random_hero_delete_10",
					"random_hero_delete_15",
					"random_hero_delete_24",
					"random_hero_delete_25" // 25 누락되있는 상태입니다.
				}
			}
		};

	/// <summary>
	/// UI states of the pane; each success or restore path picks one and shows the matching changer
	/// buttons, for example WEARING pairs with ePutOff and NAKED with eNaked.
	/// </summary>
	public enum eType
	{
		/// <summary>
		/// Starting value of m_eType; SetHeroInfo also chooses it when the hero's costume code is
		/// not above zero.
		/// </summary>
		NAKED = 0,
		/// <summary>
		/// Previewed costume is not in the owned list, so the changer offers buying it.
		/// </summary>
		TRY_ON_FOR_SALE,
		/// <summary>
		/// Previewed costume is owned but is not the one the hero wears, so the changer offers
		/// putting it on.
		/// </summary>
		TRY_ON_AVAILABLE,
		/// <summary>
		/// The previewed or current costume is the one the hero wears.
		/// </summary>
		WEARING
	}

	/// <summary>
	/// Owning detail screen; Restore is called after loading, restoring and taking off, and
	/// RefreshCostumeList after a costume change.
	/// </summary>
	UIFittingDetail m_cParent = null;

	/// <summary>
	/// Hero being fitted; the success handlers replace it with the instance fetched again from the
	/// hero manager.
	/// </summary>
	InvenHeroInfo m_cInvenHeroInfo = null;

	/// <summary>
	/// Costume selected in TryOn; OnPurchase and OnPutOn refuse to act while it is null, and the
	/// restore, reset and success paths set it back to null.
	/// </summary>
	CostumeDataInfo m_cCurrentCostumeInfo = null;

	// 현재 UI 구성 타입
	eType m_eType = eType.NAKED;

	// 이름
	public UILabel m_lblName;

	// 타겟 루트
	public GameObject m_gObjTargetRoot = null;

	// 타겟 패널
	public UIPanel m_cTargetPanel = null;

	// 타겟 그래픽
	GameObject m_gObjTarget = null;

	/// <summary>
	/// Parent under which the purchase effect is created.
	/// </summary>
	public GameObject m_gObjEffectRoot = null;

	/// <summary>
	/// Current purchase effect; it is destroyed before a new one is loaded, so only one exists at a
	/// time.
	/// </summary>
	GameObject m_gObjEffect = null;

	/// <summary>
	/// Button panel whose mode is switched through ShowProper after every state change.
	/// </summary>
	public UIFittingDetailLeftChanger m_cChanger = null;

	// 보이스 AudioSource
	AudioSource m_cAudioSourceVoice = null;

	/// <summary>
	/// Clears the pane for another hero: blanks the name, destroys the loaded model and forgets the
	/// previewed costume, while the view type, hero and voice stay as they are.
	/// </summary>
	public void Reset()
	{
		m_lblName.text = string.Empty;
		if (m_gObjTarget != null)
		{
			GameObject.Destroy(m_gObjTarget);
		}

		m_cCurrentCostumeInfo = null;
	}

	// 부모 세팅
	public void SetParent(UIFittingDetail _cParent)
	{
		m_cParent = _cParent;
	}

	// 피팅 하는 타겟 세팅
	public void SetHeroInfo(InvenHeroInfo _cInvenHeroInfo)
	{
		// A null hero leaves everything unchanged, including the previous model.
		if (_cInvenHeroInfo == null)
		{
			return;
		}

		m_cInvenHeroInfo = _cInvenHeroInfo;
		HeroInfo cHeroInfo = m_cInvenHeroInfo.getHeroInfo();

		// 이름 세팅
		m_lblName.text = cHeroInfo.m_strName;

		// 상의 파츠 모델 추가
		cHeroInfo.setResPathFromItem();
		// Loads the hero's base model from the graphic asset bundle under the target root, using
		// resource path index 0 after setResPathFromItem has refreshed the paths.
		m_gObjTarget = Common.Util.LoadGameObject(
			AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
			m_gObjTargetRoot,
			cHeroInfo.getBasicResPath(0),
			"_BattleObject",
			true);
		// On a failed load the method stops here, so the view type, changer and parent restore are
		// skipped.
		if (m_gObjTarget == null)
		{
			Debug.LogError("Result object is null.");
			return;
		}

		// Applies the hero's actual equipment to the model; the object is passed by ref, so the
		// call can replace it and every later step uses whatever it leaves.
		ChangeItemLook.changeWeapon(ref m_gObjTarget, cHeroInfo.m_eClassType, m_cInvenHeroInfo);
		// TORTE gets its Idle_002 clip set as default and played, and its panel sits at x 30
		// instead of x 0; the same block follows each model change in this class so the position
		// stays consistent.
		if (cHeroInfo.m_nUID == (int)eCHARACTERCODE.eCHARACTERCODE_TORTE)
		{
			Animation cTorteAnimation = m_gObjTarget.GetComponent<Animation>();
			if (cTorteAnimation != null)
			{
				AnimationClip ani = cTorteAnimation.GetClip(eANIMATIONCLIP.Idle_002.ToString());
				cTorteAnimation.clip = ani;
				bool bTemp = cTorteAnimation.Play();
			}

			m_cTargetPanel.transform.localPosition = new Vector3(30f, -108f, 0f); // 사용자가 조정하면 값이 달라지므로 로컬로 변경함
		}
		else
		{
			m_cTargetPanel.transform.localPosition = new Vector3(0f, -108f, 0f); // 사용자가 조정하면 값이 달라지므로 로컬로 변경함
		}
		// Layer and sorting order are reapplied so the model renders on this UI's layer and in the
		// target panel's order.
		Common.Util.setLayerRecursively(m_gObjTarget, gameObject.layer);
		Common.Util.setSortingOrder(m_gObjTarget, m_cTargetPanel.sortingOrder);

		// 뷰 타입 세팅
		if (m_cInvenHeroInfo.costumeCode > 0)
		{
			// A positive costume code means a costume is worn, so the pane starts in WEARING with
			// the take-off button; zero or below starts NAKED.
			SetViewType(eType.WEARING);
			m_cChanger.ShowProper(UIFittingDetailLeftChanger.eType.ePutOff, null, m_cInvenHeroInfo);
		}
		else
		{
			SetViewType(eType.NAKED);
			m_cChanger.ShowProper(UIFittingDetailLeftChanger.eType.eNaked);
		}

		// The parent's Restore runs only after the view and buttons are set up.
		m_cParent.Restore();
	}

	/// <summary>
	/// Only stores the state; the buttons are switched separately through ShowProper.
	/// </summary>
	public void SetViewType(eType _eType)
	{
		m_eType = _eType;
	}

	// 갈아 입히기
	public void TryOn(UIFittingDetailCostume _cInfo)
	{
		// A null selection is logged and ignored.
		if (_cInfo == null)
		{
			Debug.LogError("_cInfo is null.");
			return;
		}

		// Selecting the same costume data again does nothing, which also skips the click sound and
		// voice; the comparison is by reference.
		if (m_cCurrentCostumeInfo == _cInfo.INFO)
		{
			return;
		}

		AudioSource temp = sAudioManager.getInstance().EffectSoundPlay("Effect/cfit_button05");

		m_cCurrentCostumeInfo = _cInfo.INFO;

		// bHave means the costume appears in the owned list; bApprel means it is the costume the
		// hero wears now.
		bool bHave = false;
		bool bApprel = false;

		// Linear scan of the owned costume list for a code equal to the selected UID.
		List<ItemCostume> haveCostume = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().GetCostumeList();
		for (int i = 0; i < haveCostume.Count; i++)
		{
			if (haveCostume[i].code == m_cCurrentCostumeInfo.UID)
			{
				bHave = true;
				break;
			}
		}

		// UID 0 never counts as worn, so it cannot yield WEARING.
		if (m_cCurrentCostumeInfo.UID != 0)
		{
			if (m_cInvenHeroInfo.costumeCode == m_cCurrentCostumeInfo.UID)
			{
				bApprel = true;
			}
		}

		// Example: an owned costume with UID 12 on a hero whose costumeCode is 12 gives WEARING,
		// the same costume on a hero wearing 7 gives TRY_ON_AVAILABLE, and an unowned one gives
		// TRY_ON_FOR_SALE whatever the hero wears.
		if (!bHave)
		{
			m_eType = eType.TRY_ON_FOR_SALE;
		}
		else
		{
			if (bApprel)
			{
				m_eType = eType.WEARING;
			}
			else
			{
				m_eType = eType.TRY_ON_AVAILABLE;
			}
		}

		SetViewType(m_eType);

		CostumeDataInfo costume = _cInfo.INFO;
		HeroInfo cHeroInfo = m_cInvenHeroInfo.getHeroInfo();

		// 상의 파츠 모델 추가
		if (costume != null)
		{
			// A separate hero record carries the previewed costume plus the equipped EPIC_SWORD
			// and RIGHT_HAND items, so the model shows the costume with the current weapons while
			// the real hero's costume code stays unchanged.
			InvenItemInfo item = new InvenItemInfo();
			InvenHeroInfo invenHeroInfo = new InvenHeroInfo();

			invenHeroInfo.costumeCode = costume.UID;

			// 장착 무기 체크
			item = m_cInvenHeroInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.EPIC_SWORD);
			if (item != null)
			{
				invenHeroInfo.setEquipDummyItem(EQUIPMENTTYPE.eEQUIP.EPIC_SWORD, item.m_nUID, true);
			}

			item = m_cInvenHeroInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.RIGHT_HAND);
			if (item != null)
			{
				invenHeroInfo.setEquipDummyItem(EQUIPMENTTYPE.eEQUIP.RIGHT_HAND, item.m_nUID, true);
			}

			// Rebuilds the model from the preview record rather than from the real hero.
			ChangeItemLook.changeWeapon(ref m_gObjTarget, cHeroInfo.m_eClassType, invenHeroInfo);

			Common.Util.setLayerRecursively(m_gObjTarget, gameObject.layer);
			Common.Util.setSortingOrder(m_gObjTarget, m_cTargetPanel.sortingOrder);

			// Buttons follow the state chosen above: put-on, buy or take-off.
			if (m_eType == eType.TRY_ON_AVAILABLE)
			{
				m_cChanger.ShowProper(UIFittingDetailLeftChanger.eType.ePutOn, costume);
			}
			else if (m_eType == eType.TRY_ON_FOR_SALE)
			{
				m_cChanger.ShowProper(UIFittingDetailLeftChanger.eType.eBuy, costume);
			}
			else if (m_eType == eType.WEARING)
			{
				m_cChanger.ShowProper(UIFittingDetailLeftChanger.eType.ePutOff);
			}
		}

		// Same TORTE animation and panel offset handling as in SetHeroInfo.
		if (cHeroInfo.m_nUID == (int)eCHARACTERCODE.eCHARACTERCODE_TORTE)
		{
			Animation cTorteAnimation = m_gObjTarget.GetComponent<Animation>();
			if (cTorteAnimation != null)
			{
				AnimationClip ani = cTorteAnimation.GetClip(eANIMATIONCLIP.Idle_002.ToString());
				cTorteAnimation.clip = ani;
				bool bTemp = cTorteAnimation.Play();
			}
			m_cTargetPanel.transform.localPosition = new Vector3(30f, -108f, 0f); // 사용자가 조정하면 값이 달라지므로 로컬로 변경함
		}
		else
		{
			m_cTargetPanel.transform.localPosition = new Vector3(0f, -108f, 0f); // 사용자가 조정하면 값이 달라지므로 로컬로 변경함
		}

		// 장비 착용할 수 있는 대사
		string[] arrVoiceLog = PREV_EQUIP_DIALOG[cHeroInfo.m_nUID];
		// Picks one of the hero's preview lines; the int overload of Random.Range excludes the
		// upper bound, so with 5 entries the index is 0 to 4, and a hero code with no entry makes
		// the dictionary lookup throw KeyNotFoundException.
		string strVoiceLog = arrVoiceLog[UnityEngine.Random.Range(0, arrVoiceLog.Length)];

		// The voice still tracked is stopped first so the new line does not play over it.
		if (m_cAudioSourceVoice != null)
		{
			sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
			m_cAudioSourceVoice = null;
		}

		// The returned source is kept so the next voice and OnDestroy can stop it.
		m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay(strVoiceLog);
	}

	/// <summary>
	/// Drops the preview and rebuilds the model from the hero's real equipment and costume, then
	/// picks NAKED or WEARING from the stored costume code and notifies the parent.
	/// </summary>
	private void OnRestore()
	{
		// Cleared first so a later purchase or put-on cannot act on the discarded preview.
		m_cCurrentCostumeInfo = null;

		HeroInfo cHeroInfo = m_cInvenHeroInfo.getHeroInfo();

		ChangeItemLook.changeWeapon(ref m_gObjTarget, cHeroInfo.m_eClassType, m_cInvenHeroInfo);

		Common.Util.setLayerRecursively(m_gObjTarget, gameObject.layer);
		Common.Util.setSortingOrder(m_gObjTarget, m_cTargetPanel.sortingOrder);

		AudioSource temp = sAudioManager.getInstance().EffectSoundPlay("Effect/cfit_button05");

		// Here any nonzero code counts as wearing, not only positive ones as in SetHeroInfo.
		if (m_cInvenHeroInfo.costumeCode == 0)
		{
			SetViewType(eType.NAKED);
			m_cChanger.ShowProper(UIFittingDetailLeftChanger.eType.eNaked);
		}
		else
		{
			SetViewType(eType.WEARING);
			m_cChanger.ShowProper(UIFittingDetailLeftChanger.eType.ePutOff, null, m_cInvenHeroInfo);
		}

		if (cHeroInfo.m_nUID == (int)eCHARACTERCODE.eCHARACTERCODE_TORTE)
		{
			Animation cTorteAnimation = m_gObjTarget.GetComponent<Animation>();
			if (cTorteAnimation != null)
			{
				AnimationClip ani = cTorteAnimation.GetClip(eANIMATIONCLIP.Idle_002.ToString());
				cTorteAnimation.clip = ani;
				bool bTemp = cTorteAnimation.Play();
			}
			m_cTargetPanel.transform.localPosition = new Vector3(30f, -108f, 0f); // 사용자가 조정하면 값이 달라지므로 로컬로 변경함
		}
		else
		{
			m_cTargetPanel.transform.localPosition = new Vector3(0f, -108f, 0f); // 사용자가 조정하면 값이 달라지므로 로컬로 변경함
		}

		m_cParent.Restore();
	}

	#region 상품 구매
	/// <summary>
	/// Opens a confirmation popup with the item name, price and currency of the previewed costume;
	/// only the accept button gets a handler.
	/// </summary>
	private void OnPurchase()
	{
		if (m_cCurrentCostumeInfo == null)
		{
			Debug.LogError("Costume is not selected.");
			return;
		}

		// The price comes from the costume data and the display name from the item table via
		// ITEM_UID; a missing item logs and stops before any popup.
		ItemBase itembase = ItemManager.getInstance().getItem<ItemBase>(m_cCurrentCostumeInfo.ITEM_UID);
		if (itembase == null)
		{
			Debug.LogError("Costume is Not Found : " + m_cCurrentCostumeInfo.ITEM_UID);
			return;
		}

		UIPopup_Searching popup = UI_Manager.Instance.OpenGoodsIconPopup(
			MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("information"),
			itembase.m_strName,
			MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Ui_FittingLeft_01"),
			m_cCurrentCostumeInfo.COST,
			m_cCurrentCostumeInfo.COST_TYPE);

		popup.SetButton(
			MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("cancel"),
			MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("accept"),
			null,
			OnAcceptPurchage);
	}

	/// <summary>
	/// Runs when the popup is accepted: checks the balance in the costume's currency and, if it is
	/// enough, sends the BUY_COSTUME request.
	/// </summary>
	private void OnAcceptPurchage(params object[] _arglist)
	{
		COMMONTYPE.eCOSTTYPE eCostType = m_cCurrentCostumeInfo.COST_TYPE;

		// 우선 재화 충분한지 체크
		bool bEnough = false;

		// Only CASH and GOLD are compared, and any other cost type leaves bEnough false; for
		// example COST 300 against gold 250 fails the check.
		switch (m_cCurrentCostumeInfo.COST_TYPE)
		{
			case COMMONTYPE.eCOSTTYPE.CASH:
				bEnough = UserInfo.getInstance().m_cAccountInfo.cash >= m_cCurrentCostumeInfo.COST;
				break;
			case COMMONTYPE.eCOSTTYPE.GOLD:
				bEnough = UserInfo.getInstance().m_cAccountInfo.gold >= m_cCurrentCostumeInfo.COST;
				break;
		}

		// 상품 구매할 만큼 돈 없음ㅎㅎ
		if (bEnough == false)
		{
			// Not enough funds: offers the shop for that currency and sends nothing.
			UI_Manager.Instance.GetOpenAskGoShopPopup(eCostType);
			return;
		}

		int nCostumeCode = m_cCurrentCostumeInfo.UID;
		// The server receives the costume UID and the hero's class type cast to int.
		int nHeroCode = (int)m_cInvenHeroInfo.getHeroInfo().m_eClassType;

		// Handlers are registered under the packet name before sending so the response reaches
		// this instance; a failure goes to OnFailPutOn.
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("BUY_COSTUME", this.OnSuccessPurchase);
		SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("BUY_COSTUME", this.OnFailPutOn);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket("BUY_COSTUME", new object[]
		{
			nCostumeCode,
			nHeroCode
		});
	}

	/// <summary>
	/// Handles a completed purchase: shows a notice, records the purchase in the log and analytics,
	/// plays the purchase effect and an equip line, then applies the costume as worn through
	/// SuccessPutOn.
	/// </summary>
	private void OnSuccessPurchase(params object[] _arglist)
	{
		string message = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Ui_FittingLeft_03");
		UIPopup_Default pop = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, message);

		// Captured locally for logging, because SuccessPutOn, which runs last, sets the field to
		// null.
		CostumeDataInfo costumeInfo = m_cCurrentCostumeInfo;

		// 로그 처리
		// 상품 구매 했을때
		SendLog.SL_CostumeBuy(costumeInfo);

		// Two costume-buy events are sent, the first with an empty label and the second labelled
		// with the costume UID.
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent(
			GOOGLE_ANLYTICS_CONST.EVENT,
			GOOGLE_ANLYTICS_CONST.EVENT_COSTUME_BUY,
			string.Empty,
			1L,
			true);

		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent(
			GOOGLE_ANLYTICS_CONST.EVENT,
			GOOGLE_ANLYTICS_CONST.EVENT_COSTUME_BUY,
			costumeInfo.UID.ToString(),
			1L,
			false);

		// Destroying the previous effect keeps at most one purchase effect under the root.
		if (m_gObjEffect != null)
		{
			GameObject.Destroy(m_gObjEffect);
		}
		// The effect prefab name is "_Purchase" followed by a value read from the resource table.
		m_gObjEffect = Common.Util.LoadGameObject(
			AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
			m_gObjEffectRoot,
			"_Purchase" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, "_CommonPrefabResource_"),
			"_BattleObject",
			true);
		if (m_gObjEffect != null)
		{
			// The root's layer is pushed down to the new child, and the effect is placed at z -15
			// in the root's local space.
			Common.Util.setLayerRecursively(m_gObjEffectRoot, m_gObjEffectRoot.layer);
			m_gObjEffect.transform.localPosition = new Vector3(0f, 0f, -15f);
		}

		// Hero fetched again from the manager by its code; EQUIP_DIALOG is indexed with that same
		// code, so it must be one of the character codes listed there.
		InvenHeroInfo cInvenHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(m_cInvenHeroInfo.code);
		if (cInvenHeroInfo != null)
		{
			// 장비 착용까지 은행에서 바로 했을시 대사
			string[] arrVoiceLog = EQUIP_DIALOG[cInvenHeroInfo.code];
			string strVoiceLog = arrVoiceLog[UnityEngine.Random.Range(0, arrVoiceLog.Length)];

			if (m_cAudioSourceVoice != null)
			{
				sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
				m_cAudioSourceVoice = null;
			}

			m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay(strVoiceLog);
		}

		// 장비 착용 후 처리
		SuccessPutOn();
	}

	/// <summary>
	/// Handles a successful CHANGE_COSTUME sent by OnPutOn: plays an equip line, then applies the
	/// costume through SuccessPutOn.
	/// </summary>
	private void OnSuccessPutOn(params object[] _arglist)
	{
		InvenHeroInfo cInvenHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(m_cInvenHeroInfo.code);
		if (cInvenHeroInfo != null)
		{
			// 장비 착용시 대사
			string[] arrVoiceLog = EQUIP_DIALOG[cInvenHeroInfo.code];
			string strVoiceLog = arrVoiceLog[UnityEngine.Random.Range(0, arrVoiceLog.Length)];

			if (m_cAudioSourceVoice != null)
			{
				sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
				m_cAudioSourceVoice = null;
			}

			m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay(strVoiceLog);
		}

		SuccessPutOn();
	}

	/// <summary>
	/// Makes the selected costume the hero's worn one on this side: it needs m_cCurrentCostumeInfo
	/// set, fetches the hero again by hero UID, adds the costume to the owned list, stores its UID
	/// as costumeCode, rebuilds the model, switches to WEARING, refreshes the parent list and then
	/// clears the selection.
	/// </summary>
	private void SuccessPutOn()
	{
		m_cInvenHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(m_cInvenHeroInfo.getHeroInfo().m_nUID);

		// For a purchase this step moves the costume into the owned list that TryOn checks.
		BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().AddCostumeList(m_cCurrentCostumeInfo.UID);

		m_cInvenHeroInfo.costumeCode = m_cCurrentCostumeInfo.UID;

		HeroInfo cHeroInfo = m_cInvenHeroInfo.getHeroInfo();

		ChangeItemLook.changeWeapon(ref m_gObjTarget, cHeroInfo.m_eClassType, m_cInvenHeroInfo);

		Common.Util.setLayerRecursively(m_gObjTarget, gameObject.layer);
		Common.Util.setSortingOrder(m_gObjTarget, m_cTargetPanel.sortingOrder);

		SetViewType(eType.WEARING);
		m_cChanger.ShowProper(UIFittingDetailLeftChanger.eType.ePutOff, null, m_cInvenHeroInfo);

		if (cHeroInfo.m_nUID == (int)eCHARACTERCODE.eCHARACTERCODE_TORTE)
		{
			Animation cTorteAnimation = m_gObjTarget.GetComponent<Animation>();
			if (cTorteAnimation != null)
			{
				AnimationClip ani = cTorteAnimation.GetClip(eANIMATIONCLIP.Idle_002.ToString());
				cTorteAnimation.clip = ani;
				bool bTemp = cTorteAnimation.Play();
			}
			m_cTargetPanel.transform.localPosition = new Vector3(30f, -108f, 0f); // 사용자가 조정하면 값이 달라지므로 로컬로 변경함
		}
		else
		{
			m_cTargetPanel.transform.localPosition = new Vector3(0f, -108f, 0f); // 사용자가 조정하면 값이 달라지므로 로컬로 변경함
		}

		// 리프레시
		m_cParent.RefreshCostumeList();

		// Cleared after RefreshCostumeList; everything below reads only the hero and the model.
		m_cCurrentCostumeInfo = null;

		// The facial component is added when the rebuilt model lacks one, then set up with the
		// hero's resource path, class type and the values 0 and 100.
		ObjectChangeFacial FatigueComponent = m_gObjTarget.GetComponent<ObjectChangeFacial>();
		if (FatigueComponent == null)
		{
			FatigueComponent = m_gObjTarget.AddComponent<ObjectChangeFacial>();
		}
		if (FatigueComponent != null)
		{
			FatigueComponent.SetBattlePowerFacial(new object[]
			{
				cHeroInfo.getResPath(0),
				cHeroInfo.m_eClassType,
				0,
				100
			});
		}

		AudioSource temp = sAudioManager.getInstance().EffectSoundPlay("Effect/cmn_button");

		// Stats are recomputed because the worn costume changed.
		bool isSet = m_cInvenHeroInfo.calcEquipItemAbillity();
	}

	private void OnFailPutOn(params object[] _arglist)
	{

	}
	#endregion

	#region 장비 착용
	// 장비 착용
	private void OnPutOn()
	{
		// A costume must have been selected through TryOn first.
		if (m_cCurrentCostumeInfo == null)
		{
			Debug.LogError("Costume is not selected.");
			return;
		}

		int nCostumeCode = m_cCurrentCostumeInfo.UID;
		int nHeroCode = (int)m_cInvenHeroInfo.getHeroInfo().m_eClassType;

		// OnPutOff registers other handlers under the same CHANGE_COSTUME key, so the request sent
		// last decides which success handler runs.
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("CHANGE_COSTUME", this.OnSuccessPutOn);
		SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("CHANGE_COSTUME", this.OnFailPutOn);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket("CHANGE_COSTUME", new object[]
		{
			nCostumeCode,
			nHeroCode
		});
	}
	#endregion

	#region 장비 해제
	/// <summary>
	/// Requests removal of the worn costume by sending costume code 0, the value this class treats
	/// as no costume.
	/// </summary>
	private void OnPutOff()
	{
		//입고 있는 코스츔 없음 -_-;;; 고로;
		if (m_cInvenHeroInfo.costumeCode == 0)
		{
			Debug.LogError("Costume is not Active.");
			return;
		}

		int nCostumeCode = 0;
		int nHeroCode = (int)m_cInvenHeroInfo.getHeroInfo().m_eClassType;

		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("CHANGE_COSTUME", this.OnSuccessPutOff);
		SingletonTemplate<NetworkInstance>.Instance.setFailDelegate("CHANGE_COSTUME", this.OnFailPutOff);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket("CHANGE_COSTUME", new object[]
		{
			nCostumeCode,
			nHeroCode
		});
	}

	/// <summary>
	/// Applies a confirmed removal: fetches the hero again, sets its costume code to 0, rebuilds
	/// the model, switches to NAKED, refreshes and restores the parent, plays an unequip line and
	/// recomputes stats.
	/// </summary>
	private void OnSuccessPutOff(params object[] _arglist)
	{
		m_cInvenHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(m_cInvenHeroInfo.getHeroInfo().m_nUID);

		m_cInvenHeroInfo.costumeCode = 0;

		HeroInfo cHeroInfo = m_cInvenHeroInfo.getHeroInfo();

		ChangeItemLook.changeWeapon(ref m_gObjTarget, cHeroInfo.m_eClassType, m_cInvenHeroInfo);

		Common.Util.setLayerRecursively(m_gObjTarget, gameObject.layer);
		Common.Util.setSortingOrder(m_gObjTarget, m_cTargetPanel.sortingOrder);

		SetViewType(eType.NAKED);
		m_cChanger.ShowProper(UIFittingDetailLeftChanger.eType.eNaked);

		if (cHeroInfo.m_nUID == (int)eCHARACTERCODE.eCHARACTERCODE_TORTE)
		{
			Animation cTorteAnimation = m_gObjTarget.GetComponent<Animation>();
			if (cTorteAnimation != null)
			{
				AnimationClip ani = cTorteAnimation.GetClip(eANIMATIONCLIP.Idle_002.ToString());
				cTorteAnimation.clip = ani;
				bool bTemp = cTorteAnimation.Play();
			}
			m_cTargetPanel.transform.localPosition = new Vector3(30f, -108f, 0f); // 사용자가 조정하면 값이 달라지므로 로컬로 변경함
		}
		else
		{
			m_cTargetPanel.transform.localPosition = new Vector3(0f, -108f, 0f); // 사용자가 조정하면 값이 달라지므로 로컬로 변경함
		}


		// 리프레시
		m_cParent.RefreshCostumeList();

		m_cCurrentCostumeInfo = null;

		// The parent's Restore runs after the selection has been cleared.
		m_cParent.Restore();

		// 장비 해제할 때 대사
		string[] arrVoiceLog = UNEQUIP_DIALOG[cHeroInfo.m_nUID];
		// The unequip line is chosen from UNEQUIP_DIALOG by hero UID, in the same way as the
		// preview line.
		string strVoiceLog = arrVoiceLog[UnityEngine.Random.Range(0, arrVoiceLog.Length)];

		if (m_cAudioSourceVoice != null)
		{
			sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
			m_cAudioSourceVoice = null;
		}

		m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay(strVoiceLog);


		bool isSet = m_cInvenHeroInfo.calcEquipItemAbillity();
	}

	private void OnFailPutOff(params object[] _arglist)
	{

	}
	#endregion

	/// <summary>
	/// Stops the tracked voice when the pane is destroyed, but only while the audio manager
	/// instance still exists.
	/// </summary>
	void OnDestroy()
	{
		if (sAudioManager.getInstance() != null)
		{
			sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
		}
	}
}
