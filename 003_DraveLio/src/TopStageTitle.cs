/*
 * Drives the stage title HUD for one of several game modes. Each mode setter destroys the root
 * objects of the other modes, activates its own root, and fills in that mode's labels and sprites.
 * The timer setters turn a seconds value into minutes and seconds. They share one last-second
 * field, so a label is rewritten only when the whole second changes. In normal stages, a chain of
 * tween handlers queues repeated bonus-time effects and calls AddPlayTime once for each queued
 * request, while the elapsed time decides how many time stars stay lit.
 */
using UnityEngine;

public class TopStageTitle : MonoBehaviour 
{

	//---------------------------------------------Scene전체에 공통인 항목---------------------------------
	public GameObject	m_gObjGuild;
	public GameObject	m_gObjRaid;
	public GameObject	m_gObjNormal;
	public GameObject	m_gObjOrdealSea;
	public GameObject	m_gObjWorldBoss;
	public GameObject	m_gObjInfinityTower;
	public GameObject	m_gObjDefenceMode;


	/// <summary>
	/// Last whole second written by any of the timer setters. It starts at 0, so a first call with
	/// a time below one second leaves the label unchanged.
	/// </summary>
	private int			m_nSecTick;

	//----------------------------------------피탈전-------------------------------------------
	public UILabel		m_lblArenaTimeOut;

	//----------------------------------------일반스테이지-------------------------------------
	public UILabel		m_lblNormalStageInfo;	
	public UILabel		m_lblNormalEarnGold;
	public UILabel		m_lblNormalStageWave;
	public UILabel		m_lblNormalTimeOut;
	/// <summary>
	/// Time stars. SetNormalTimeOutText switches off the last and then the second-to-last entry, so
	/// it needs at least two.
	/// </summary>
	public UISprite[]	m_sprTimeStar;
	public TweenScale   m_tsAddTimeScale;
	public TweenAlpha   m_taAddTimeAlpha;
	public TweenAlpha   m_taAddTimePlus;
	public UISprite     m_sprAddTimeBright;
	public UISprite		m_sprAddTime;

	/// <summary>
	/// Number of ViewAddTime requests whose scale tween has not yet been handed over. It is reset
	/// to 0 when the stage is set up and after the fade finishes.
	/// </summary>
	private int			m_nCount;

	/// <summary>
	/// Requests moved out of m_nCount while the scale tween replayed. AddTimePlusTweenAlphaEnd
	/// later pays each one out with its own AddPlayTime call.
	/// </summary>
	private int			m_nReplayCount;


	//----------------------------------------토벌전-------------------------------------------
	public UILabel		m_lblRaidStageInfo;
	public UILabel		m_lblBossHP;
	public UILabel		m_lblScore;
	public UISprite		m_sprBossHP;
	public UISprite		m_sprMonsterProfile;
	public UISprite		m_sprMonsterAttr;
	//----------------------------------------격전의바다-----------------------------------------
	public UISprite		m_sprOrdealSeaStageElementImg;	
	public UILabel		m_lblOrdealSeaStageInfo;

	//----------------------------------------World Boss----------------------------------------
	public UILabel		m_lblWorldBossTimer;
	public UILabel		m_lblWorldBossName;
	public UILabel		m_lblWorldBossHP;
	public UISprite		m_sprWorldBossElement;
	public UISprite		m_sprWorldBossProfile;
	public UISprite		m_sprWorldBossHP;

	//----------------------------------------Infinity Tower------------------------------------
	public UILabel				m_lblInfinityTowerFloorInfo;
	public UILabel				m_lblInfinityTowerWaveInfo;
	public UILabel				m_lblInfinityTowerTimeOut;
	/// <summary>
	/// Tweeners of the last spawned wave prefab. The next PlayInfinityTowerWaveDirection destroys
	/// these components before it spawns a new copy.
	/// </summary>
	private UITweener[]			m_twInfinityTowerWaveDirection;

	//----------------------------------------Defence Mode--------------------------------------
	public UISprite				m_sprDefenceDifficultyMark;
	public UILabel				m_lblGainGoldInfo;
	public UILabel				m_lblLimitTimeInfo;
	public Color				m_colorLeftTimeFont;
	/// <summary>
	/// Countdown widget loaded by AttachCountDown. It stays null until the defence timer first
	/// reaches ten seconds or less.
	/// </summary>
	private UICountDown			m_cCountDown;


	/// <summary>
	/// The other mode roots are destroyed rather than hidden. A later mode setter on this instance
	/// therefore reaches an already destroyed root for any mode other than this one.
	/// </summary>
	public void	 SetArenaStageinfo()
	{
		Destroy(m_gObjRaid);
		Destroy(m_gObjNormal);
		Destroy(m_gObjOrdealSea);
		Destroy(m_gObjWorldBoss);
		Destroy(m_gObjInfinityTower);
		Destroy(m_gObjDefenceMode);

		m_gObjGuild.SetActive(true);
	}

	public void SetArenaTimeOutText(float _fTime)
	{
		// Skips the update while the whole second is unchanged. For example, 125.7 and 125.2 both
		// truncate to 125, so only the first of them rewrites the label.
		if(m_nSecTick == (int)_fTime)
			return;

		m_nSecTick = (int)_fTime;

		// 125.7 gives nMin 2 and nSec 5, since 125.7 % 60 is 5.7 and is truncated. The localized
		// format string 176310 receives them in that order.
		int nMin = (int)(_fTime / 60.0f);
		int nSec = (int)(_fTime % 60.0f);

		m_lblArenaTimeOut.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("176310"), nMin, nSec);
	}

	public void SetNormalStageInfo(string _strTitle)
	{
		Destroy(m_gObjGuild);
		Destroy(m_gObjRaid);
		Destroy(m_gObjOrdealSea);
		Destroy(m_gObjWorldBoss);
		Destroy(m_gObjInfinityTower);
		Destroy(m_gObjDefenceMode);

		m_gObjNormal.SetActive(true);

		// A null title becomes an empty label. The add-time counters are cleared so the stage
		// starts with no queued effects.
		m_lblNormalStageInfo.text = _strTitle ?? string.Empty;

		m_nCount = 0;
		m_nReplayCount = 0;
	}

	public void SetNormal_IsBossStage(StageInfo _cStageInfo)
	{
		if(_cStageInfo == null)
			return;
	
		// Each star's sprite comes from its own GameObject name. Ordinary stages use the plain
		// name. Soul bonus stages add a _B_Bonus suffix, so a star object named X uses X_B_Bonus.
		for(int i = 0; i < m_sprTimeStar.Length; i++)
		{
			if(false == _cStageInfo.m_bIsSoulBonusStage)
			{
				m_sprTimeStar[i].spriteName = m_sprTimeStar[i].gameObject.name; 
			}
			else
			{
				m_sprTimeStar[i].spriteName = string.Format("{0}_B_Bonus" , (m_sprTimeStar[i].gameObject.name)); 
			}
		}
	}


	/// <summary>
	/// Starts one add-time request. It lights the bright sprite and restarts the scale tween from
	/// the beginning, even mid-play. It also rewinds and disables both fades so they wait for the
	/// handlers below.
	/// </summary>
	public void	ViewAddTime()
	{
		m_sprAddTimeBright.enabled = true;

		m_tsAddTimeScale.ResetToBeginning();
		m_tsAddTimeScale.PlayForward();

		m_taAddTimeAlpha.ResetToBeginning();
		m_taAddTimeAlpha.enabled = false;

		m_taAddTimePlus.ResetToBeginning();
		m_taAddTimePlus.enabled = false;

		++m_nCount;
	}

	/// <summary>
	/// With one request left, the fade tween starts. With more, the scale tween replays and one
	/// request moves from m_nCount to m_nReplayCount. Suppose each handler runs when its tween
	/// finishes: three quick ViewAddTime calls then replay the scale twice (count 3 to 1, replay 0
	/// to 2) before the fade starts.
	/// </summary>
	public void	AddTimeTweenScaleEnd()
	{
		if(m_nCount <=1)
		{
			m_taAddTimeAlpha.enabled = true;
			m_taAddTimeAlpha.PlayForward();
		}
		else
		{
			m_tsAddTimeScale.ResetToBeginning();
			m_tsAddTimeScale.PlayForward();

			--m_nCount;
			++m_nReplayCount;
		}
	}

	public void AddTimeTweenAlphaEnd()
	{

		// On the last request, this shows the plus fade, dims the bright sprite, adds play time
		// once, refreshes the timer from ElapsedPlayTime, and clears m_nCount. Otherwise the scale
		// tween replays and another request moves to m_nReplayCount.
		if(m_nCount <=1)
		{
			m_taAddTimePlus.enabled = true;
			m_taAddTimePlus.PlayForward();

			m_sprAddTimeBright.enabled = false;
	
			InGameLoader.m_cInGameMain.AddPlayTime();
			SetNormalTimeOutText(InGameLoader.m_cInGameMain.ElapsedPlayTime);

			m_nCount = 0;
		}
		else
		{
			
			m_tsAddTimeScale.ResetToBeginning();
			m_tsAddTimeScale.PlayForward();

			--m_nCount;
			++m_nReplayCount;
		}
	}

	public void	AddTimePlusTweenAlphaEnd()
	{
		// Each replayed request reruns the plus fade and adds play time once more, counting
		// m_nReplayCount down. In the three-call example, two more passes add time and the third
		// returns, for three AddPlayTime calls in total.
		if(0 >= m_nReplayCount)
			return;
		

		m_taAddTimePlus.enabled = true;

		m_taAddTimePlus.ResetToBeginning();
		m_taAddTimePlus.PlayForward();

		m_sprAddTimeBright.enabled = false;

		InGameLoader.m_cInGameMain.AddPlayTime();
		SetNormalTimeOutText(InGameLoader.m_cInGameMain.ElapsedPlayTime);

		--m_nReplayCount;
	}

	public void SetNormalTimeOutText(float _fTime)
	{
		
	
		if(m_nSecTick == (int)_fTime)
			return;

		m_nSecTick = (int)_fTime;

		int nMin = (int)(_fTime / 60.0f);
		int nSec = (int)(_fTime % 60.0f);

		m_lblNormalTimeOut.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("176310"), nMin, nSec);

		// The label is updated before these checks. Without an in-game main or stage info, only
		// the stars are left untouched.
		if(InGameLoader.m_cInGameMain == null)
			return;
		
		if(InGameLoader.m_cInGameMain.m_cStageInfo == null)
			return;

		// Stars follow the elapsed time. Below m_nLimitTimeRank1 every star is on. Below
		// m_nLimitTimeRank2 the last star goes off. From Rank2 on, the second-to-last also goes
		// off. With three stars, Rank1 at 60 and Rank2 at 120, 45 s shows three stars, 90 s shows
		// two, and 130 s shows one, provided time rose through each band.
		if(_fTime < InGameLoader.m_cInGameMain.m_cStageInfo.m_nLimitTimeRank1)
		{
		
			for(int i= 0; i < m_sprTimeStar.Length; i++)
			{
				m_sprTimeStar[i].enabled = true;
			}
		

		}
		else if(_fTime < InGameLoader.m_cInGameMain.m_cStageInfo.m_nLimitTimeRank2)
		{
			if(m_sprTimeStar[m_sprTimeStar.Length-1].enabled)
			{
				m_sprTimeStar[m_sprTimeStar.Length-1].enabled = false;
			}
		}
		else
		{
			if(m_sprTimeStar[m_sprTimeStar.Length-2].enabled)
			{
				m_sprTimeStar[m_sprTimeStar.Length-2].enabled = false;
			}
		}
	
	}

	public void SetRaidStageInfo(string _strTitle)
	{
		Destroy(m_gObjGuild);
		Destroy(m_gObjNormal);
		Destroy(m_gObjOrdealSea);
		Destroy(m_gObjWorldBoss);
		Destroy(m_gObjInfinityTower);
		Destroy(m_gObjDefenceMode);

		m_gObjRaid.SetActive(true);

		m_lblRaidStageInfo.text = _strTitle ?? string.Empty;
	}

	public void SetRaidMonsterUI(MonsterInfo _Monster)
	{
		// A null monster blanks the profile and attribute sprites. The HP and score widgets are
		// not touched here.
		if(_Monster == null)
		{
			m_sprMonsterProfile.spriteName	= string.Empty;
			m_sprMonsterAttr.spriteName		= string.Empty;
			
			return;
		}
		
		// The profile image comes from the monster's skin asset bundle and skin resource path. The
		// attribute icon name comes from UI_Manager for the monster's m_eAttr.
		Common.Util.SetAtlasImg(ref m_sprMonsterProfile, _Monster.getResPath(ConstDefine.MonsterInfo.SkinAssetBundleName), _Monster.getResPath(ConstDefine.MonsterInfo.SkinResPath), false);

		m_sprMonsterAttr.spriteName = UI_Manager.Instance.GetAttributeImageName(_Monster.m_eAttr);
	}

	public void SetOrdealSeaStage(eELEMENTTYPE _eElementType)
	{
		Destroy(m_gObjGuild);
		Destroy(m_gObjNormal);
		Destroy(m_gObjRaid);
		Destroy(m_gObjWorldBoss);
		Destroy(m_gObjInfinityTower);
		Destroy(m_gObjDefenceMode);

		m_gObjOrdealSea.SetActive(true);

		m_sprOrdealSeaStageElementImg.spriteName = UI_Manager.Instance.GetAttributeImageName(_eElementType);
		// The label shows the ordeal sea stage UID from GlobalVariables, so UID 7 gives BP 7-Boss.
		m_lblOrdealSeaStageInfo.text = string.Format("BP {0}-Boss", GlobalVariables.g_cOrdealSeaStageInfo.m_nUID);
	}

	public void SetWorldBossMonsterUI(MonsterInfo _Monster)
	{
		Destroy(m_gObjGuild);
		Destroy(m_gObjNormal);
		Destroy(m_gObjRaid);
		Destroy(m_gObjOrdealSea);
		Destroy(m_gObjInfinityTower);
		Destroy(m_gObjDefenceMode);

		// The world boss root is activated before the null check, so the panel shows even without
		// a monster. On null, the name label keeps its previous text.
		m_gObjWorldBoss.SetActive(true);

		if(_Monster == null)
		{
			m_sprWorldBossProfile.spriteName = string.Empty;
			m_sprWorldBossElement.spriteName = string.Empty;

			return;
		}

		Common.Util.SetAtlasImg(ref m_sprWorldBossProfile, _Monster.getResPath(ConstDefine.MonsterInfo.SkinAssetBundleName), _Monster.getResPath(ConstDefine.MonsterInfo.SkinResPath), false);
		m_lblWorldBossName.text = _Monster.m_strName;
		m_sprWorldBossElement.spriteName = UI_Manager.Instance.GetAttributeImageName(_Monster.m_eAttr);
	}

	public void SetWorldBossTimeOutText(float _fTime)
	{
		if(m_nSecTick == (int)_fTime)
			return;

		m_nSecTick = (int)_fTime;

		int nMin = (int)(_fTime / 60.0f);
		int nSec = (int)(_fTime % 60.0f);

		m_lblWorldBossTimer.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("176310"), nMin, nSec);
	}

	public void SetInfinityTowerStageInfo()
	{
		Destroy(m_gObjGuild);
		Destroy(m_gObjNormal);
		Destroy(m_gObjRaid);
		Destroy(m_gObjOrdealSea);
		Destroy(m_gObjWorldBoss);
		Destroy(m_gObjDefenceMode);


		// The floor label uses localized string 174126 with the tower stage UID. The timer is set
		// from the stage's m_fLimitTime before the root is activated.
		string str = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("174126");

		m_lblInfinityTowerFloorInfo.text = string.Format(str, GlobalVariables.g_cInfinityTowerStageInfo.m_nUID);

		SetInfinityTowerTimeOutText(GlobalVariables.g_cInfinityTowerStageInfo.m_fLimitTime);

		m_gObjInfinityTower.SetActive(true);
	}

	public void	PlayInfinityTowerWaveDirection()
	{
		// Removes the tweener components left on the previous wave prefab before another copy is
		// spawned. The earlier prefab objects themselves are not destroyed here.
		if(m_twInfinityTowerWaveDirection != null)
		{
			if(0 <= m_twInfinityTowerWaveDirection.Length)
			{
				for(int i = 0; i < m_twInfinityTowerWaveDirection.Length; ++i)
				{
					if(m_twInfinityTowerWaveDirection[i] != null)
						Destroy(m_twInfinityTowerWaveDirection[i]);
				}
			}
		}

		sAudioManager.getInstance().EffectSoundPlay("Worldmap_POPUP Open", true);

		// Loads UI_IN_WAVE from the UI contents bundle and returns if it is absent, after the
		// sound has already played. The copy is parented under SUB_FIXED/CM_STAGE_INFO, which
		// GameObject.Find must locate.
		GameObject objAsset = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, "UI_IN_WAVE");
		if(objAsset == null)
			return;
		else
			objAsset = Instantiate(objAsset) as GameObject;

		objAsset.transform.parent = GameObject.Find("SUB_FIXED/CM_STAGE_INFO").transform;
		objAsset.transform.localScale = new Vector3(3100, 3100, 1);
		objAsset.transform.localPosition = Vector3.zero;
		objAsset.SetActive(true);

		m_twInfinityTowerWaveDirection = objAsset.GetComponentsInChildren<UITweener>();

		if(m_twInfinityTowerWaveDirection == null || m_twInfinityTowerWaveDirection.Length <= 0)
			return;

		// Every tweener in the new copy, including those on child objects, is rewound and played
		// forward.
		for(int i = 0; i < m_twInfinityTowerWaveDirection.Length; ++i)
		{
			m_twInfinityTowerWaveDirection[i].ResetToBeginning();
			m_twInfinityTowerWaveDirection[i].Play(true);
		}
	}

	public void SetInfinityTowerWaveInfo(int _nCurrentWave, int _nTotalWave)
	{
		// Shows the current and total wave, for example 3/10.
		m_lblInfinityTowerWaveInfo.text = string.Format("{0}/{1}", _nCurrentWave, _nTotalWave);
	}
	
	public void SetInfinityTowerTimeOutText(float _fTime)
	{
		
		if(m_nSecTick == (int)_fTime)
			return;

		m_nSecTick = (int)_fTime;
		
		int nMin = (int)(_fTime / 60.0f);
		int nSec = (int)(_fTime % 60.0f);

		m_lblInfinityTowerTimeOut.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("176310"), nMin, nSec);
	}

	public void SetDefenceModeStageInfo()
	{
		Destroy(m_gObjGuild);
		Destroy(m_gObjNormal);
		Destroy(m_gObjRaid);
		Destroy(m_gObjOrdealSea);
		Destroy(m_gObjWorldBoss);
		Destroy(m_gObjInfinityTower);


		if(m_cCountDown != null)
		{
			// Removes any countdown object from an earlier setup.
			Destroy(m_cCountDown.gameObject);
		}


		// The difficulty sprite name pads the defence stage UID to two digits, so UID 3 gives
		// UI_IN_DEGREE_03. Gold starts at 0 and the timer starts from m_shLimitTime.
		m_sprDefenceDifficultyMark.spriteName = string.Format("UI_IN_DEGREE_{0:D2}", GlobalVariables.g_cDefenceStageInfo.m_nUID);
		m_lblGainGoldInfo.text = "0";
		
		SetDefenceModeTimeOutText(GlobalVariables.g_cDefenceStageInfo.m_shLimitTime);


		m_colorLeftTimeFont = Color.white;

		m_gObjDefenceMode.SetActive(true);
	}

	public void SetDefenceModeTimeOutText(float _fTime)
	{

		

		if(m_nSecTick == (int)_fTime)
			return;

		m_nSecTick = (int)_fTime;
		
	

		
		int nMin = (int)(_fTime / 60.0f);
		int nSec = (int)(_fTime % 60.0f);		
		


		// In the last ten seconds, the countdown is attached once and the label turns red. For
		// 9.4, nMin is 0 and nSec is 9, so the label reads 00:09 in red and the countdown receives
		// 9. For 75, the label reads 01:15 in white.
		if(nMin == 0 && nSec <= 10)
		{
			if(m_cCountDown == null)
			{
				AttachCountDown();
			}
		}



		m_colorLeftTimeFont = (nMin == 0 && nSec <= 10) ? Color.red : Color.white;

		// NGUI reads the leading [rrggbb] colour code produced by EncodeColor to tint the text.
		m_lblLimitTimeInfo.text = string.Format( "[{0}]{1:D2}:{2:D2}", NGUIText.EncodeColor(m_colorLeftTimeFont), nMin, nSec);


		// Once attached, the countdown is fed the seconds part on every new whole second.
		if(m_cCountDown != null)
		{
			m_cCountDown.SetCountValue(nSec);

		}

	}

	private void AttachCountDown()
	{

		// This guard keeps repeated calls from loading a second countdown. The loaded script is
		// written into m_cCountDown, with this component's gameObject passed to the loader.
		if(m_cCountDown != null)
			return;

		Common.Util.LoadGameObjectWithScript<UICountDown>
		(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
		 out m_cCountDown, gameObject,
		 "UI_DEFENCEMODE_COUNTDOWN",
		 ASSETBUNDLE_PATH.UI_PREFAB_PATH, true); 
		
	

	}
	public void OnDestroy()
	{
		// Passes eight of the serialized references by ref to Common.Util.Del when this component
		// is destroyed.
		Common.Util.Del(ref m_gObjGuild)					;  	
		Common.Util.Del(ref m_gObjRaid)						;  	
		Common.Util.Del(ref m_gObjNormal)					;  	
		Common.Util.Del(ref m_lblArenaTimeOut)				;  	
		Common.Util.Del(ref m_sprMonsterProfile)			;  	
		Common.Util.Del(ref m_sprMonsterAttr)				;  	
		Common.Util.Del(ref m_sprWorldBossProfile)			;  	
		Common.Util.Del(ref m_sprWorldBossElement)			;  	
	}
}
