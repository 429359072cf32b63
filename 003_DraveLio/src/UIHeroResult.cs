/*
 * Shows a hero's gains on the stage result screen. SetInfo loads the hero model, adds event and
 * catch-up bonuses to the earned experience, and works out the level reached with GetNextLevel. It
 * then feeds the start and end fractions to the experience bar animation and picks a win or
 * level-up facial. GetNextLevel reads the ExpManager table and the account level, which caps hero
 * levels.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

public class UIHeroResult : MonoBehaviour
{
	public UILabel m_lblLv;

	public UILabel m_lblAddExp;

	public UISprite m_sprExp;

	private int m_nLevel;

	public UIBarAddedAnimation m_cExpBar;

	public GameObject m_gObjExtraExp;

	public UILabel m_lblExtraExp;

	public GameObject m_gObjCharRoot;

	public void SetInfo(InvenHeroInfo _cInvenHeroInfo, int _nAddExp, string _strName)
	{
		GameObject gameObject = null;
		InvenItemInfo equipItemInfo = _cInvenHeroInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
		HeroInfo heroInfo = _cInvenHeroInfo.getHeroInfo();
		if (equipItemInfo != null)
		{
			ItemBase itemInfo = equipItemInfo.getItemInfo(ITEMTYPE.eBASE.AVATAR, false);
			if (itemInfo != null)
			{
				// An equipped avatar item supplies the body model. Without one, the hero's basic
				// model is used. If the avatar has no item data, no model is loaded.
				gameObject = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, this.m_gObjCharRoot, itemInfo.getResPath(0), "body", true);
			}
		}
		else
		{
			gameObject = Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, this.m_gObjCharRoot, heroInfo.getBasicResPath(0), "body", true);
		}
		ChangeItemLook.changeWeapon(ref gameObject, heroInfo.m_eClassType, _cInvenHeroInfo, -1, true);
		Util.setSortingOrder(this.m_gObjCharRoot, 316);
		if (gameObject)
		{
			gameObject.transform.rotation = new Quaternion(0f, -180f, 0f, 0f);
			if (_cInvenHeroInfo.code == 4)
			{
				Animation component = gameObject.GetComponent<Animation>();
				if (component != null)
				{
					AnimationClip clip = component.GetClip(eANIMATIONCLIP.Idle_002.ToString());
					component.clip = clip;
					bool flag = component.Play();
				}
			}
		}
		int level = _cInvenHeroInfo.level;
		int exp = _cInvenHeroInfo.exp;
		// The event experience bonuses are summed as percentages. For example, two events of 10
		// and 20 give 30.
		List<BuffEffectValue> inGameBuffValue = BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().GetInGameBuffValue(eEventBuffType.CHAR_EXP);
		int num = 0;
		if (inGameBuffValue != null)
		{
			for (int i = 0; i < inGameBuffValue.Count; i++)
			{
				num += inGameBuffValue[i].m_nBuffPer;
			}
		}
		InGameMain inGameMain = InGameLoader.m_cInGameMain as InGameMain;
		if (inGameMain != null && _nAddExp > 0)
		{
			// The catch-up bonus applies only when the team level exceeds the hero level by more
			// than 2. For example, team level 10 and hero level 5 give a gap of 3, so the bonus is
			// 3 × 13 + 20 = 59%, capped at 514%.
			int num2 = inGameMain.m_nTeamLevel - level - 2;
			int num3 = 0;
			if (num2 > 0)
			{
				num3 = num2 * 13 + 20;
				int num4 = 514;
				if (num3 >= num4)
				{
					num3 = num4;
				}
			}
			int num5 = num + num3;
			if (num5 > 0)
			{
				this.m_gObjExtraExp.SetActive(true);
				this.m_lblExtraExp.text = string.Format("+{0}%", num5);
				// The bonus is rounded up. For example, 100 exp at 59% becomes 100 + 59 = 159.
				_nAddExp += Mathf.CeilToInt((float)_nAddExp * (float)num5 * 0.01f);
			}
			else
			{
				this.m_gObjExtraExp.SetActive(false);
				this.m_lblExtraExp.text = string.Empty;
			}
		}
		else
		{
			this.m_gObjExtraExp.SetActive(false);
			this.m_lblExtraExp.text = string.Empty;
		}
		level = Mathf.Max(1, level);
		this.m_nLevel = level;
		int num6 = 0;
		bool bAccountUpper = false;
		// num6 receives the experience left over inside the reached level, and bAccountUpper is
		// set when the account level stopped the climb.
		int nextLevel = UIHeroResult.GetNextLevel(this.m_nLevel, exp + _nAddExp, ref num6, ref bAccountUpper);
		nextLevel = Mathf.Min(ManagerBase<ExpManager>.getInstance().getMaxLevel(0), nextLevel);
		int exp2 = ManagerBase<ExpManager>.getInstance().getExp(0, nextLevel + 1);
		if (bAccountUpper)
		{
			// When the account level capped the climb, the shown gain is reduced by the leftover
			// experience plus one.
			_nAddExp -= num6 + 1;
		}
		this.m_lblLv.text = string.Format("{0}", level);
		this.m_lblAddExp.text = string.Format("{0}", _nAddExp);
		int exp3 = ManagerBase<ExpManager>.getInstance().getExp(0, level + 1);
		// With no gain, the bar stays still. At max level it shows full with "-", and otherwise it
		// shows the current fraction of exp needed for the next level.
		if (0 >= _nAddExp)
		{
			if (this.m_nLevel == Mathf.Min(new int[]
			{
				ManagerBase<ExpManager>.getInstance().getMaxLevel(0)
			}))
			{
				this.m_lblAddExp.text = "-";
				this.m_cExpBar.SetBarAnimationValues(level, 0, 100f, 100f);
			}
			else
			{
				this.m_cExpBar.SetBarAnimationValues(this.m_nLevel, 0, (float)exp / (float)exp3, (float)exp / (float)exp3);
			}
			if (gameObject && InGameLoader.m_cInGameMain.IsWin)
			{
				ObjectChangeFacial objectChangeFacial = gameObject.AddComponent<ObjectChangeFacial>();
				if (objectChangeFacial != null)
				{
					objectChangeFacial.SetIngameResultFacial(new object[]
					{
						_cInvenHeroInfo.getHeroInfo().getResPath(0),
						_cInvenHeroInfo.getHeroInfo().m_eClassType
					});
				}
			}
			return;
		}
		// A zero requirement for the level after the reached one is treated as the end of the
		// table, so the bar is shown full with no gain.
		if (exp2 == 0)
		{
			_nAddExp = 0;
			this.m_lblAddExp.text = "-";
			this.m_cExpBar.SetBarAnimationValues(level, 0, 100f, 100f);
		}
		else
		{
			// The bar animates across nextLevel − level level-ups, from the old fraction to
			// leftover ÷ requirement of the reached level.
			this.m_cExpBar.SetBarAnimationValues(level, nextLevel - level, (float)exp / (float)exp3, (float)num6 / (float)exp2);
		}
		if (gameObject && this.m_nLevel != nextLevel)
		{
			ObjectChangeFacial objectChangeFacial2 = gameObject.AddComponent<ObjectChangeFacial>();
			if (objectChangeFacial2 != null)
			{
				objectChangeFacial2.SetLevelUpFacial(new object[]
				{
					_cInvenHeroInfo.getHeroInfo().getResPath(0),
					_cInvenHeroInfo.getHeroInfo().m_eClassType
				});
			}
		}
		else if (gameObject && InGameLoader.m_cInGameMain.IsWin)
		{
			ObjectChangeFacial objectChangeFacial3 = gameObject.AddComponent<ObjectChangeFacial>();
			if (objectChangeFacial3 != null)
			{
				objectChangeFacial3.SetIngameResultFacial(new object[]
				{
					_cInvenHeroInfo.getHeroInfo().getResPath(0),
					_cInvenHeroInfo.getHeroInfo().m_eClassType
				});
			}
		}
	}

	/// <summary>
	/// getExp(0, i + 1) is the experience needed to go from level i to i + 1. The loop subtracts
	/// these requirements until the rest no longer covers the next one, the account level is
	/// passed, or max level is reached. For example, at level 3 with 150 exp, where the requirement
	/// for level 4 is 100 and for level 5 is 120, the loop returns 4 with 50 remaining.
	/// </summary>
	public static int GetNextLevel(int _nLevel, int _nLastExp, ref int nRemainExp, ref bool bAccountUpper)
	{
		int i = _nLevel;
		while (true)
		{
			int exp = ManagerBase<ExpManager>.getInstance().getExp(0, i + 1);
			if (exp <= _nLastExp)
			{
				_nLastExp -= exp;
				nRemainExp = _nLastExp;
				i++;
				// Passing the account level rolls back to it and flags bAccountUpper, so a hero
				// never ends above the account level.
				if (i > UserInfo.getInstance().m_cAccountInfo.level)
				{
					bAccountUpper = true;
					i = UserInfo.getInstance().m_cAccountInfo.level;
					nRemainExp = _nLastExp;
					break;
				}
				if (i >= ManagerBase<ExpManager>.getInstance().getMaxLevel(0))
				{
					break;
				}
			}
			else
			{
				nRemainExp = _nLastExp;
				break;
			}
		}
		return i;
	}

	public void OnDestroy()
	{
		Util.Del<UILabel>(ref this.m_lblLv);
		Util.Del<UILabel>(ref this.m_lblAddExp);
		Util.Del<UISprite>(ref this.m_sprExp);
		Util.Del<UIBarAddedAnimation>(ref this.m_cExpBar);
	}
}
