/*
 * Fills one side's result panel with up to five actor rows and animates each row's damage bar.
 * SetHeroInfo shows each row's profile image, element icon, level and damage, sets the bar width
 * in proportion to the best damage, and adjusts the grid layout for FREE or other arena modes.
 * StartBarBright starts Update, which grows one bright bar per half second in row order and plays
 * a looping gauge sound meanwhile. After the last row it sets m_bEndBarBright, which the owning
 * result screen polls before moving on.
 */
using UnityEngine;

public class UIInGameResultArenaHeroInfo : MonoBehaviour
{
	/// <summary>
	/// Extra width the bright bar always keeps beyond its plain bar, both while it grows and at its
	/// final size.
	/// </summary>
	private static int BRIGHT_ADDED_UI = 50;

	#region 인스펙터 변수
	public UIGrid m_cGrid;

	public GameObject[]		m_arrGobjHeroInfos;

	public GameObject[]		m_arrGobjProfile;
	public UISprite[]		m_arrSprProfile;
	public UISprite[]		m_arrSprElement;
	public UISprite[]		m_arrBar;
	public UISprite[]		m_arrBarBright;

	public UILabel[]		m_lblTotalDamage;
	public UILabel[]		m_lblLevel;
	#endregion
	#region 내부 변수
	private bool			m_bStartBarBright = false;

	[HideInInspector]
	public bool				m_bEndBarBright = false;

	private float			m_fElapseTime = 0.0f;
	private int				m_nActorCount = 0;
	private int				m_nBrightActorCount = 0;

	private AudioSource		m_cGaugeUp = null;

	/// <summary>
	/// Sized for five rows to match the five-row cap in SetHeroInfo; Awake fills one alpha tween
	/// per row.
	/// </summary>
	private TweenAlpha[]	m_arrAlpha = new TweenAlpha[5];

	[HideInInspector]
	public int[]			m_arrBarBrightWidth	= new int[5];
	#endregion

	void Awake()
	{
		// Every row is hidden and its bright-bar alpha tween rewound, so rows that SetHeroInfo
		// does not fill stay hidden.
		for (int i = 0; i < m_arrGobjHeroInfos.Length; ++i)
		{
			m_arrGobjProfile[i].transform.localScale = Vector3.one;

			m_arrSprProfile[i].enabled		= false;
			m_arrSprElement[i].enabled		= false;
			m_arrBar[i].enabled				= false;
			m_arrBarBright[i].enabled		= false;
			m_lblTotalDamage[i].enabled		= false;
			m_lblLevel[i].enabled			= false;

			m_arrBarBrightWidth[i] = 0;

			m_arrAlpha[i] = m_arrBarBright[i].gameObject.GetComponent<TweenAlpha>();
			m_arrAlpha[i].ResetToBeginning();
		}

		m_bEndBarBright = true;// 시작하자마자 끝난 상태로 시작.
		m_bStartBarBright = false;

		// Uses the audio manager's shared sub source as the looping gauge sound, so OnDisable,
		// OnDestroy and the final row all stop that shared source.
		m_cGaugeUp = sAudioManager.getInstance().audioSourceSub;
		m_cGaugeUp.loop = true;
		m_cGaugeUp.clip = sAudioManager.getInstance().GetAudioClip( eAudioCategory.Common, "sfx_1x_2x_gaugeup" );
		m_cGaugeUp.volume = sAudioManager.getInstance().effectSoundVolume;
	}

	#region 영웅 정보 적용
	/// <summary>
	/// Expects the actor list of that side to be sorted already by descending damage, so row 0
	/// holds the top damage dealer.
	/// </summary>
	public void SetHeroInfo( bool _bIsMyHero, bool _bIsWin, int _nBestDamage )	// 영웅 정보부터 모두 설정
	{
		#region 공격 정보 정리 및 정렬
		var arrActor = ( !_bIsMyHero ) ? InGameLoader.m_cInGameMain.NowEnemyList : InGameLoader.m_cInGameMain.NowAllyList;
		#endregion
		// 피해량이 큰 순으로 정렬한 뒤 UI 배치.
		m_bEndBarBright			= false;
		m_bStartBarBright		= false;
		m_nBrightActorCount		= 0;
		m_nActorCount			= arrActor.Count;
		// At most five rows are shown; any more actors are left out.
		if( m_nActorCount >= 5 )	m_nActorCount = 5;
		for (int i = 0; i < m_nActorCount; ++i )
		{
			m_arrSprProfile[i].enabled = true;
			m_arrSprElement[i].enabled = true;
			m_arrBar[i].enabled = true;
			m_arrBarBright[i].enabled = true;
			m_lblTotalDamage[i].enabled = true;
			m_lblLevel[i].enabled = true;
			// Each bright bar restarts at width 0 for its lerp but is drawn at 50 until its turn
			// comes.
			m_arrBarBrightWidth[i] = 0;
			m_arrBarBright[i].width = 50;
			m_arrBarBright[i].alpha = 1f;

			#region 프로필
			InvenItemInfo				pAvatarInfo = arrActor[i].m_cInvenHeroInfo.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
			if (pAvatarInfo == null)
			{
				#region 아바타 착용 안하면 기본거
				// With no avatar equipped, the character's own image is used, and on a loss the
				// second resource path has "_AV01_a05_d" swapped for "_AV01_a09_d".
				if( _bIsWin == true )
				{
					Common.Util.SetAtlasImg(ref m_arrSprProfile[i], arrActor[i].m_cCharInfo.getResPath(9), arrActor[i].m_cCharInfo.getResPath(10), false);
				}
				else
				{
					Common.Util.SetAtlasImg(ref m_arrSprProfile[i], arrActor[i].m_cCharInfo.getResPath(9), arrActor[i].m_cCharInfo.getResPath(10).Replace("_AV01_a05_d", "_AV01_a09_d"), false);
				}
				#endregion
			}
			else
			{
				#region 아바타 착용하면 그거
				var					ItemManager = ManagerBase<ItemManager>.getInstance();
				// The equipped avatar is looked up by UID; if the lookup returns null, the profile
				// sprite is left as it was.
				ItemBase			kOtherActorAvatar = ItemManager.getItem<ItemBase>(pAvatarInfo.m_nUID, (string)null);

				if (kOtherActorAvatar != null)	// 아바타를 껴놓고 없어질 경우가 생길 수 있으니 널체크 해주자.
				{
					Common.Util.SetAtlasImg(ref m_arrSprProfile[i], kOtherActorAvatar.getResPath(9), kOtherActorAvatar.getResPath(10), false);
				}
				#endregion
			}
			#endregion

			#region 속성
			int nTotalDamage = arrActor[i].GetElementTotalDamage();
			m_arrSprElement[i].spriteName = UI_Manager.Instance.GetAttributeImageName(arrActor[i].m_cInvenHeroInfo.getEquipAvatarAttr());
			// Bar width is 187 times the share of the best damage, rounded up; 500 of 1000 gives
			// 93.5, then 94.
			m_arrBar[i].width = Mathf.CeilToInt(187 * ((float)nTotalDamage / (float)_nBestDamage));
			#endregion

			#region 피해량
			m_lblTotalDamage[i].text	= Common.Util.GetCommaString(nTotalDamage);
			m_lblLevel[i].text			= arrActor[i].m_cInvenHeroInfo.level.ToString();
			#endregion
		}

        // The fifth row object is hidden in FREE mode and shown in other modes.
        if ( GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
        {
            m_arrGobjHeroInfos[4].SetActive(false);
        }
        else
        {
            m_arrGobjHeroInfos[4].SetActive(true);
        }

		float fXGap;

		#region 프로필 space 조정
		for (int i = 0; i < m_arrGobjProfile.Length; ++i )
		{
			if (  GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
			{
				m_arrGobjProfile[i].transform.localScale = Vector3.one;
			}
			else
			{
				m_arrGobjProfile[i].transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
			}
		}

		// Despite the name, this value becomes the panel's local y, 180 in FREE mode and 200
		// otherwise, paired with the profile scale set above and the grid row height set below.
		if (  GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
		{
			fXGap = 180.0f;
		}
		else
		{
			fXGap = 200.0f;
		}
		#endregion

		this.transform.localPosition = new Vector3(this.transform.localPosition.x, fXGap, this.transform.localPosition.z);

		if (  GlobalVariables.g_eArenaMode == UIArena.eMode.FREE)
        {
			m_cGrid.cellHeight = 100f;
        }
        else
        {
			m_cGrid.cellHeight = 85f;
        }

        
		m_cGrid.Reposition();
	}
	#endregion

	/// <summary>
	/// Begins the row-by-row bar animation that Update drives; SetHeroInfo should run first so the
	/// row count and bar widths are set.
	/// </summary>
	public void StartBarBright()
	{
		m_bStartBarBright = true;
		m_fElapseTime = 0.0f;
	}

	void OnDisable()
	{
		sAudioManager.getInstance().Stop(m_cGaugeUp);
	}

	void Update()
	{
		if (m_bStartBarBright == false)
			return;

		// Time runs at double speed, so each row's growth takes half a second.
		m_fElapseTime += Time.deltaTime * 2.0f;

		if (m_cGaugeUp != null)
		{
			// The gauge sound is stopped after each row and restarted here on the next frame.
			if (!m_cGaugeUp.isPlaying)
			{
				m_cGaugeUp.Play();
			}
		}

		if (m_fElapseTime > 1.0f)
		{
			// When a row finishes, its bright bar snaps to the plain bar's width plus 50 and its
			// alpha tween plays.
			m_arrBarBright[m_nBrightActorCount].width = m_arrBar[m_nBrightActorCount].width + BRIGHT_ADDED_UI;

			if (m_arrAlpha[m_nBrightActorCount] != null)
			{
				m_arrAlpha[m_nBrightActorCount].ResetToBeginning();
				m_arrAlpha[m_nBrightActorCount].PlayForward();
			}
			
			m_nBrightActorCount++;
			m_fElapseTime = 0.0f;

			if (m_cGaugeUp != null)
			{
				m_cGaugeUp.Stop();
			}
			
			// After the last filled row the panel reports done, resets the row index, and releases
			// the gauge sound so it is not restarted.
			if (m_nBrightActorCount >= m_nActorCount)
			{
				m_bEndBarBright		= true;
				m_bStartBarBright	= false;
				m_nBrightActorCount	= 0;
				
				if (m_cGaugeUp != null)
				{
					m_cGaugeUp.Stop();
					
					sAudioManager.getInstance().Stop(m_cGaugeUp);
					m_cGaugeUp = null;
				}
			}
		}
		else
		{
			// Between rows, the current bright bar grows from its start width of 0 toward the
			// plain bar's width, rounded up, plus the extra 50.
			float fSlow = Mathf.Lerp(m_arrBarBrightWidth[m_nBrightActorCount], m_arrBar[m_nBrightActorCount].width, m_fElapseTime);
			m_arrBarBright[m_nBrightActorCount].width = (int)Mathf.CeilToInt(fSlow) + BRIGHT_ADDED_UI;
		}
	}

	void OnDestroy()
	{
		if (m_cGaugeUp != null)
		{
			sAudioManager.getInstance().Stop(m_cGaugeUp);
			m_cGaugeUp = null;
		}
	}
}
