/*
 * Plays the game's audio through a single manager object that persists across scenes: background
 * music on one looping source and sound effects on a growing pool of sources under an "Effect"
 * child. Sound data sits in six AudioInfo arrays, searched by key or by hero uid. The effect play
 * methods return early when effectSoundVolume is 0, and BGMPlay returns early when bgmMute is 0;
 * both values are persisted in PlayerPrefs. Coroutines cross-fade the music, stagger and delay
 * layered clips, and duck the music under certain clips. audioSourceSub hands out sources that
 * have no clip, and m_PendingSubs marks sources a running coroutine still owns so they are not
 * reset. The Load and Unload methods decide which entries report isLoaded, and most play paths
 * only play loaded entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 사운드 재생과 볼륨을 컨트롤하는 클래스
/// </summary>
public class sAudioManager : MonoBehaviour
{
    static private float MILLI_SECOND;

    /// <summary>Sound keys of the lobby theme and of the option screen's button sound.</summary>
    public const string SOUND_BGM_MAIN = "BGM_Main";
    public const string SOUND_EFFECT_UI_2 = "Popup_Button";
    public static float VOLUME_REDUCE_VALUE;

    /// <summary>
    /// The one manager component. Only CreateInstance assigns it, from the instantiated prefab;
    /// Awake does not set it.
    /// </summary>
    static sAudioManager _Instance = null;

    /// <summary>
    /// Loads the manager prefab from Resources, clones it and keeps the clone across scene loads.
    /// If the prefab is missing it logs an error and leaves _Instance null.
    /// </summary>
    public static void CreateInstance()
    {
        if( _Instance == null )
        {
            GameObject gObj = Resources.Load( "Prefabs/Audio/AudioManager", typeof(GameObject)) as GameObject;
            if( gObj == null )
            {
                Debug.LogError("Audio/AudioManager load Error!!!!");
                return;
            }
            // Playback runs on the clone; the loaded prefab asset itself is not used after this.
            gObj = Instantiate( gObj ) as GameObject;
            _Instance = gObj.GetComponent<sAudioManager>();
            DontDestroyOnLoad( gObj );
        }
    }
    
    /// <summary>
    /// Creates the manager lazily on first use. Callers can still get null when the prefab failed
    /// to load.
    /// </summary>
    public static sAudioManager getInstance()
    {
        if( _Instance == null )
        {
            CreateInstance();
        }
        return _Instance;
    }
    
    public bool isEditorOlnly = true;

    public eAudioCategory audioType;
    /// <summary>
    /// Public serialized arrays, so the prefab's inspector values replace these empty defaults when
    /// it is instantiated.
    /// </summary>
    public AudioInfo[] skillAudioInfoList = new AudioInfo[0];
    public AudioInfo[] bgmAudioInfo = new AudioInfo[0];
    public AudioInfo[] commonAudioInfo = new AudioInfo[0];
    public AudioInfo[] battleAudioInfo = new AudioInfo[0];
    public AudioInfo[] skillCastAudioInfo = new AudioInfo[0];
    public AudioInfo[] skillActiveAudioInfo = new AudioInfo[0];

    /// <summary>
    /// Cached by audioSourceMain on first access.
    /// </summary>
    AudioSource m_SourceMain = null;
    /// <summary>
    /// Pool of effect sources, all components on the Effect child. m_PendingSubs holds the ones a
    /// coroutine is still using, so the reset pass in audioSourceSub skips them.
    /// </summary>
    List<AudioSource> m_SourceSubs = new List<AudioSource>();
    HashSet<AudioSource> m_PendingSubs = new HashSet<AudioSource>();

    /// <summary>
    /// The BGM entry currently loaded for the main source. It is unloaded when the track changes or
    /// music is muted.
    /// </summary>
    AudioInfo m_crnBGMInfo;

    float m_fTimeScale;

    GameObject m_gObjSubAudio;

    /// <summary>
    /// Handle of the running BGMPlayStart so a new BGMPlay can stop it before starting another.
    /// </summary>
    IEnumerator m_iBgmPlayCoroutine;
    IEnumerator m_iDurationStopCoroutine;

    /// <summary>
    /// Guards against overlapping copies of the three heal sounds. SkillSoundPlay sets them;
    /// AudioPlay clears them after playback, and Init also clears them.
    /// </summary>
    bool m_bIsHealDotAudioPlaying = false;
    bool m_bIsHealWide1AudioPlaying = false;
    bool m_bIsHealWide2AudioPlaying = false;

    /// <summary>
    /// Key last accepted by BGMPlay. A repeat request for the same key is ignored until UnloadAll
    /// clears it.
    /// </summary>
    string m_strCrnBGMKey;

    /// <summary>
    /// Integer switches read from PlayerPrefs with default 1. bgmMute clamps to 0..1. The effect
    /// value is stored unclamped and is multiplied into clip volumes.
    /// </summary>
    private int m_fEffectVolume;
    private int m_fBGMVolume;

    /// <summary>
    /// Length of the clip that triggered ducking; VolumeFadeOut waits this long before fading the
    /// music back in.
    /// </summary>
    float m_fBGMFadeTimer = 0.0f;

    /// <summary>
    /// Finds the child named "BGM" on first access and sets it up as a looping source at full
    /// volume and normal pitch. The prefab must have that child with an AudioSource, or the lookup
    /// throws. Later accesses return the cached source untouched.
    /// </summary>
    public AudioSource audioSourceMain
    {
        get
        {
            if (m_SourceMain == null)
            {
                m_SourceMain = transform.FindChild("BGM").GetComponent<AudioSource>();
                m_SourceMain.enabled = true;
                m_SourceMain.volume = 1.0f;
                m_SourceMain.pitch = 1.0f;
                m_SourceMain.loop = true;
            }

            return m_SourceMain;
        }
    }

    /// <summary>
    /// Returns an effect source for a new sound. It takes the first source whose clip is null and
    /// which is not playing. If none is free, it resets idle sources that are not pending and adds
    /// a new component. Example: three sources all hold clips, two are playing and one is idle. The
    /// idle one is cleared, a fourth source is created and returned, and the next call returns the
    /// cleared one.
    /// </summary>
    public AudioSource audioSourceSub
    {
        get
        {
            if (m_gObjSubAudio == null)
            {
                // All effect sources live as multiple AudioSource components on this one child
                // object.
                m_gObjSubAudio = transform.FindChild("Effect").gameObject;
            }

            // The pool is seeded from the child's existing components only while it is empty.
            if (m_SourceSubs.Count == 0)
            {
                AudioSource[] temp = m_gObjSubAudio.GetComponents<AudioSource>();
                for (int i = 0; i < temp.Length; i++)
                {
                    m_SourceSubs.Add(temp[i]);
                }
            }

            // A source stays non-free after playback until something clears its clip (Stop or
            // AudioPlay's cleanup), even if it has finished playing.
            for (int i = 0; i < m_SourceSubs.Count; i++)
            {
                if (m_SourceSubs[i].clip != null)
                    continue;

                if (m_SourceSubs[i].isPlaying == false)
                {
                    m_SourceSubs[i].enabled = true;
                    m_SourceSubs[i].volume = 1.0f;
                    m_SourceSubs[i].pitch = 1.0f;
                    m_SourceSubs[i].loop = false;
                    return m_SourceSubs[i];
                }
            }

            // Idle sources that kept a clip are reset here so later calls can reuse them, unless
            // a pending playback still owns them. This call still adds a fresh source.
            for( int i=0; i<m_SourceSubs.Count; ++i )
            {
                if (m_SourceSubs[i].isPlaying || m_PendingSubs.Contains(m_SourceSubs[i]))
                    continue;

                Stop(m_SourceSubs[i]);
            }

            // New components get playOnAwake off so they stay silent until a caller plays them.
            AudioSource tmpAudioSource = m_gObjSubAudio.AddComponent(typeof(AudioSource)) as AudioSource;
            tmpAudioSource.enabled = true;
            tmpAudioSource.volume = 1.0f;
            tmpAudioSource.pitch = 1.0f;
            tmpAudioSource.loop = false;
            tmpAudioSource.playOnAwake = false;

            m_SourceSubs.Add(tmpAudioSource);
            Debug.Log("sort of Effect off Audios : " + m_SourceSubs.Count);
            return tmpAudioSource;
        }
    }

	/// <summary>
	/// Unloads all entries first, which also clears the BGM key and reloads "titlesound". Then it
	/// reads the saved switches; a first run finds no keys and starts with both on.
	/// </summary>
	void Awake()
    {
		UnloadAll();
		m_fTimeScale = Time.timeScale;
		m_fBGMVolume = PlayerPrefs.GetInt("bgm", 1);
		m_fEffectVolume = PlayerPrefs.GetInt("effect", 1);
	}

	/// <summary>
	/// Clears the heal guards and resets every idle effect source. Sources still playing keep their
	/// clips. This is the way to clear a heal guard whose AudioPlay never finished.
	/// </summary>
	public void Init()
	{
		m_bIsHealDotAudioPlaying = false;
		m_bIsHealWide1AudioPlaying = false;
		m_bIsHealWide2AudioPlaying = false;

		for (int i = 0; i < m_SourceSubs.Count; ++i)
        {
            if (m_SourceSubs[i].isPlaying)
                continue;

            Stop(m_SourceSubs[i]);
        }
	}

	/// <summary>
	/// Applies one volume to the effect sources that are playing right now and to the music source,
	/// each only when its switch is on. Idle sources are not changed; they get a volume when next
	/// used.
	/// </summary>
	public void SetVolume(float _fVolume)
	{
        if(effectSoundVolume > 0)
		{
            for (int i = 0; i < m_SourceSubs.Count; i++)
            {
                if (m_SourceSubs[i] != null)
                {
                    if (m_SourceSubs[i].isPlaying)
                        m_SourceSubs[i].volume = _fVolume;
                }
            }
        }

        if (bgmMute > 0)
        {
            if(audioSourceMain)
                audioSourceMain.volume = _fVolume;
        }
	}

	#region BGMSound
	// BGM 사운드를 플레이 한다.
	/// <summary>
	/// 사운드 플레이 : AudioName을 이용하여 AudioManger에서 찾아 해당 Audio를 플레이 해준다.
	/// </summary>
	/// <param name="_strKey">AudioName</param>
	/// <param name="_bLoop">Loop 여부</param>
    public void BGMPlay(string _strKey, bool _bLoop = true, bool _fFade = true)
    {
        if (audioSourceMain == null)
            return;

        if (bgmMute == 0)
            return;

        if (_strKey == null || _strKey.Length <= 0)
			return;

        if (m_strCrnBGMKey == _strKey)
			return;
        else
        {
            Debug.Log("change bgm : " + _strKey);
            m_strCrnBGMKey = _strKey;
            
            if (m_iDurationStopCoroutine != null)
                StopCoroutine(m_iDurationStopCoroutine);

            if (m_iBgmPlayCoroutine != null)
            {
                StopCoroutine(m_iBgmPlayCoroutine);
                m_iBgmPlayCoroutine = null;
            }

            m_iBgmPlayCoroutine = BGMPlayStart(_bLoop, _fFade);
            Coroutine coroutine = StartCoroutine(m_iBgmPlayCoroutine);

            Debug.Log("try play bgm : " + _strKey);
        }
    }

    /// <summary>
    /// Fade In일때만 Fade Out~~
    /// </summary>
    public void BGMFadeOut()
    {
        if( audioSourceMain.volume == 1.0f )
        {
            // Started by name so the name-based StopCoroutine in BGMPlayStart can cancel it.
            Coroutine coroutine = StartCoroutine( "BGMVolumeFadeOut" );
        }
    }

    /// <summary>
    /// Lowers the volume by 0.3 every 0.1 s, e.g. 1.0 → 0.7 → 0.4 → 0.1 → 0, where the source
    /// clamps the negative value. It then stops the music after about 0.4 s.
    /// </summary>
    IEnumerator BGMVolumeFadeOut()
    {
        while (audioSourceMain.volume > 0)
        {
            audioSourceMain.volume -= 0.3f;
            yield return new WaitForSeconds(0.1f);
        }

        audioSourceMain.Stop();
    }

    /// <summary>
    /// Fades the current track down by 0.1 every 0.1 s (about 1 s from full volume), then stops and
    /// clears it. It unloads the previous entry and then loads and plays the entry matching
    /// m_strCrnBGMKey. If no entry matches, or the match has no clips, the music stays silent with
    /// m_crnBGMInfo null.
    /// </summary>
    IEnumerator BGMPlayStart(bool _bLoop, bool _fFade)
    {
        // Stops a fade-out in progress so two loops do not lower the volume at once.
        StopCoroutine("BGMVolumeFadeOut");
        while (audioSourceMain.volume > 0f)
        {
            audioSourceMain.volume -= 0.1f;
            yield return new WaitForSeconds(0.1f);
        }

        audioSourceMain.Stop();
        audioSourceMain.clip = null;

        // Unloads the previous track before loading the new one, so only one BGM entry stays
        // loaded.
        if (m_crnBGMInfo != null)
        {
            m_crnBGMInfo.Unlaod();
            m_crnBGMInfo = null;
        }

        if (m_strCrnBGMKey != null && m_strCrnBGMKey.Length > 0)
        {
            for (int i = 0; i < bgmAudioInfo.Length; i++)
            {
                if (bgmAudioInfo[i] == null)
                    continue;

                if (bgmAudioInfo[i].key == m_strCrnBGMKey)
                {
                    bgmAudioInfo[i].Load();
                    m_crnBGMInfo = bgmAudioInfo[i];

                    AudioClipInfo[] audioClipInfos = bgmAudioInfo[i].audioClipInfos;

                    if (audioClipInfos != null && audioClipInfos.Length > 0)
                    {
                        List<AudioClip> audioClip = audioClipInfos[0].audioClips;

                        // isLoaded is checked again after Load because Load is not guaranteed to
                        // succeed.
                        if (audioClip != null && audioClip.Count > 0 && bgmAudioInfo[i].isLoaded)
                        {
                            audioSourceMain.clip = audioClip[0];
                            audioSourceMain.loop = _bLoop;
                            audioSourceMain.Play();

                            if( _fFade )
                            {
                                // Steps up by 0.1 every 0.1 s. The source clamps at 1, so the loop
                                // ends at exactly 1.0, which BGMFadeOut requires.
                                while (audioSourceMain.volume < 1.0f)
                                {
                                    audioSourceMain.volume += 0.1f;
                                    yield return new WaitForSeconds(0.1f);
                                }
                            }
                            else
                            {
                                audioSourceMain.volume = 1.0f;
                            }
                        }
                    }
                    break;
                }
            }

            // Cleared here so BGMPlay does not try to stop a coroutine that has already finished.
            m_iBgmPlayCoroutine = null;
        }
    }

	/// <summary>
	/// BGM 일시 정지
	/// </summary>
    public void BGMPause()
    {
        if (audioSourceMain != null)
        {
            audioSourceMain.Pause();
        }
    }

	/// <summary>
	/// BGM 정지
	/// </summary>
    public void BGMStop()
    {
        if (audioSourceMain != null)
        {
            audioSourceMain.Stop();
        }
    }

    /// <summary>
    /// 0 is off and 1 is on; other values are clamped into that range and saved. Turning music on
    /// plays whatever clip the main source still holds. Turning it off unloads the current entry
    /// but neither stops the source here nor clears m_strCrnBGMKey.
    /// </summary>
    public int bgmMute
    {
        get { return m_fBGMVolume; }
        set
        {
            m_fBGMVolume = Mathf.Clamp(value, 0, 1);
            PlayerPrefs.SetInt("bgm", m_fBGMVolume);
            if (m_fBGMVolume > 0)
            {
                audioSourceMain.Play();
            }
            else
            {
                if (m_crnBGMInfo != null)
                {
                    m_crnBGMInfo.Unlaod();
                    m_crnBGMInfo = null;
                }
            }
        }
    }
	#endregion

	#region AudioPlay
	/// <summary>
	/// 스킬 사운드 플레이 : AudioName을 이용하여 AudioManger에서 찾아 해당 Audio를 플레이 해준다.
	/// </summary>
	/// <param name="_strKey">AudioName</param>
	public void SkillSoundPlay( string _strKey )
    {
        if (effectSoundVolume > 0)
        { 
            for( int i=0; i<skillAudioInfoList.Length; ++i )
            {
                if (skillAudioInfoList[i] == null)
                    continue;

                if (skillAudioInfoList[i].key == _strKey)
                {
                    switch (_strKey)
                    {
                        case "Effect_Heal_Dot":
                            // 중복 체크
                            if( m_bIsHealDotAudioPlaying == true )
                                return;
							// The guard is set before the isLoaded check, so for an unloaded entry
							// it stays set until Init.
							m_bIsHealDotAudioPlaying = true;
							Debug.Log("Effect_Heal_Dot");
                            break;
                        case "Effect_Heal_Wide1":
                            // 중복 체크
                            if( m_bIsHealWide1AudioPlaying == true )
                                return;
							m_bIsHealWide1AudioPlaying = true;
							Debug.Log("Effect_Heal_Wide1");
                            break;
                        case "Effect_Heal_Wide2":
                            // 중복 체크
                            if( m_bIsHealWide2AudioPlaying == true )
                                return;
                            m_bIsHealWide2AudioPlaying = true;
							Debug.Log("Effect_Heal_Wide2");
                            break;
                        case "Effect_MonsterStun":
                            BattleSoundPlay("Effect_StunHit");
                            break;
                    }

                    if (skillAudioInfoList[i].isLoaded)
                    {
                        Coroutine coroutine1 = StartCoroutine(AudioPlay(skillAudioInfoList[i]));
                    }
                    return;
                }
            }
            Debug.LogError( "SkillAudioInfo not found : " + _strKey );
        }
    }

    /// <summary>
    /// Hero codes start at 1 while uids start at 0, e.g. code 3 matches uid 2. Code 0 is ignored.
    /// The first uid match ends the search even when it is not loaded.
    /// </summary>
    public void SkillCastSoundPlay(int _nHeroCode)
    {
        if (effectSoundVolume == 0)
            return;

        if (_nHeroCode == 0)
        {
            return;
        }

        for (int i = 0; i < skillCastAudioInfo.Length; i++)
        {
            if (skillCastAudioInfo[i] == null)
                continue;

            if (skillCastAudioInfo[i].uid == (_nHeroCode - 1))
            {
                if (skillCastAudioInfo[i].isLoaded)
                {
                    Coroutine coroutine = StartCoroutine(AudioPlay(skillCastAudioInfo[i]));
                }

                break;
            }
        }
    }

    /// <summary>
    /// Requires both the hero's uid (code minus 1) and the animation clip name as key. Unlike the
    /// other play methods, it loads an unloaded entry on demand before playing. A _fForceVolume of
    /// -1 keeps each clip's own volume times the effect switch.
    /// </summary>
    public void SkillActiveSoundPlay(int _nHeroCode, string _strAniClipName, float _fForceVolume = -1)
    {
        if (effectSoundVolume == 0)
            return;

        if (_strAniClipName == null || _strAniClipName.Length == 0)
            return;

        for (int i = 0; i < skillActiveAudioInfo.Length; i++)
        {
            if (skillActiveAudioInfo[i] == null)
                continue;

            if (skillActiveAudioInfo[i].uid == (_nHeroCode - 1))
            {
                if (skillActiveAudioInfo[i].key == _strAniClipName)
                {
                    if (skillActiveAudioInfo[i].isLoaded)
                    {
                        Coroutine coroutine1 = StartCoroutine(AudioPlay(skillActiveAudioInfo[i], 0, _fForceVolume));
                    }
                    else
                    {
                        skillActiveAudioInfo[i].Load();
                        Coroutine coroutine2 = StartCoroutine(AudioPlay(skillActiveAudioInfo[i], 0, _fForceVolume));
                    }
                    break;
                }
            }
        }
    }

	/// <summary>
	/// 일반 사운드 플레이
	/// </summary>
	/// <param name="_strKey">AudioName</param>
    public AudioSource EffectSoundPlay( string _strKey, bool _bPlay = true )
    {
        if (effectSoundVolume == 0)
            return null;

        if (_strKey == null || _strKey == string.Empty)
            return null;

        AudioSource sourceTemp = null;
        AudioInfo info = null;

        for (int i = 0; i < commonAudioInfo.Length; i++)
        {
            info = commonAudioInfo[i];
            if (info.key == _strKey)
            {
                if (info.isLoaded)
                {
                    // Guards the random pick: Random.Range(0, 0) returns 0, and indexing an empty
                    // list would throw.
                    if (info.audioClipInfos[0].audioClips.Count == 0)
                    {
                        Debug.Log("EffectSound is Empty!");
                        return null;
                    }

                    int idx = Random.Range(0, info.audioClipInfos[0].audioClips.Count);
                    AudioClip audioClip = info.audioClipInfos[0].audioClips[idx];
                    if (audioClip)
                    {
                        sourceTemp = audioSourceSub;
                        // volumes is indexed in parallel with audioClips, so each clip has its own
                        // base volume.
                        sourceTemp.volume = info.audioClipInfos[0].volumes[idx] * effectSoundVolume;
                        sourceTemp.clip = audioClip;
                        if (_bPlay)
						{
							Debug.Log(audioClip.name);
							sourceTemp.Play();

                            // These clips duck the music: VolumeFadeOut lowers it and restores it
                            // after the clip's length. The coroutine is restarted by name so a new
                            // clip restarts the wait.
                            if (audioClip.name == "SFX_VisualNovel_Dialog_Click" ||
                                audioClip.name == "VFX_VisulNovel_Slide_01" ||
                                audioClip.name == "VFX_VisulNovel_TouchOut" ||
                                audioClip.name == "VFX_VisulNovel_Victory" ||
                                audioClip.name == "VFX_VisulNovel_IndianaJones" ||
                                audioClip.name == "VFX_VisulNovel_Tower" ||
                                audioClip.name == "VFX_VisulNovel_Gold" ||
                                audioClip.name == "VFX_VisualNovel_Defeat" ||
                                audioClip.name == "VFX_VisualNovel_Gold_Heavy" ||
                                audioClip.name == "VFX_VisualNovel_StageClear" ||
                                audioClip.name == "VFX_VisualNovel_BossClear")
							{
								m_fBGMFadeTimer = audioClip.length;
							    StopCoroutine("VolumeFadeOut");
							    Coroutine coroutine1 = StartCoroutine("VolumeFadeOut");
							}
                        }
                    }
                    else
					{
						Debug.LogError( "SFX Audio Null" );
					}
                }
                break;
            }
        }

        return sourceTemp;
    }

    /// <summary>
    /// 음성 사운드 플레이( 파일을 직접 이름 변환해서 실행 시킨다. 스토어링 해당 )
    /// 
    /// </summary>
    /// <param name="_strKeyOrPath">
    /// AudioName
    /// </param>
    /// <param name="_bPath">파일의 경로를 직접 전달해야 하는 경우</param>
    public AudioSource VoiceSoundPlay(string _strKeyOrPath, bool _bPath = false)
    {
        if (effectSoundVolume == 0)
            return null;

        if (_strKeyOrPath == null || _strKeyOrPath == string.Empty)
            return null;

        string strPath = null;
        if( _bPath )
        {
            strPath = _strKeyOrPath; 
        }
        else
        {
            strPath = ResourceManager.getInstance().getValue((int)ResourceManager.eSND_INFO.NUM, _strKeyOrPath);
        }

        if (strPath == null || strPath == string.Empty)
            return null;

        AudioSource sourceTemp = null;
        AudioClip audioClip = null;

        COMMONTYPE.eLangCode langCode = Common.Util.GetCurrenLangagueCode();

        switch (langCode)
        {
            case COMMONTYPE.eLangCode.ko:
                audioClip = Common.Util.getObject<AudioClip>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_LOCALIZATION, "Sound/VisualNovel/Korean/" + strPath );
                break;

            case COMMONTYPE.eLangCode.zh_hans:
            case COMMONTYPE.eLangCode.zh_hant:
                break;

            case COMMONTYPE.eLangCode.id:
                audioClip = Common.Util.getObject<AudioClip>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_LOCALIZATION, "Sound/VisualNovel/Indonesia/" + strPath );
                break;

            default:
                audioClip = Common.Util.getObject<AudioClip>( AssetBundleManager.eASSETBUNDLE_KEY.E_AB_LOCALIZATION, "Sound/VisualNovel/English/" + strPath );
                break;
        }

        if ( audioClip )
        {
            sourceTemp = audioSourceSub;
            // Uses the integer switch directly, so a voice plays at volume 1 while effects are on.
            sourceTemp.volume = effectSoundVolume;
            sourceTemp.clip = audioClip;
            sourceTemp.Play();
        }

        return sourceTemp;
    }

	/// <summary>BattleSoundPlay with the key given as a StringTable number.</summary>
	public void BattleSoundPlay( int _nKey )
	{
		BattleSoundPlay( StringTable.GetString( _nKey ) );
	}

    /// <summary>
    /// 전투 사운드 플레이
    /// </summary>
    /// <param name="_strKey">AudioName</param>
	public void BattleSoundPlay( string _strKey )
	{
        if (effectSoundVolume == 0)
            return;

        if (_strKey == null || _strKey.Length <= 0)
            return;

        AudioInfo info = null;
        for (int i = 0; i < battleAudioInfo.Length; i++)
		{
            info = battleAudioInfo[i];
            if (info.key == _strKey)
			{
                if (info.isLoaded)
				{
                    for (int j = 0; j < info.audioClipInfos.Length; j++)
                    {
                        int idx = Random.Range(0, info.audioClipInfos[j].audioClips.Count);
                        AudioClip audioClip = info.audioClipInfos[j].audioClips[idx];
                        if (audioClip)
                        {
                            AudioSource sourceTemp = audioSourceSub;
                            // Assigning the clip right away marks the source as taken, so the next
                            // layer's audioSourceSub call gets a different source.
                            sourceTemp.clip = audioClip;
                            sourceTemp.volume = info.audioClipInfos[j].volumes[idx] * effectSoundVolume;
                            // Delays are in milliseconds, e.g. 250 becomes a 0.25 s wait before
                            // that layer starts.
                            Coroutine coroutine = StartCoroutine(AudioDelayPlay(sourceTemp, info.audioClipInfos[j].delay * 0.001f));
                        }
                    }
                }
                break;
            }
        }
	}
	#endregion

	#region Coroutine
    /// <summary>
    /// Raises the music by 0.15 every 0.1 s until it reaches 1; from 0.4 that takes about four
    /// steps.
    /// </summary>
    IEnumerator VolumeFadeIn()
    {
        while (audioSourceMain.volume < 1.0f)
        {
            audioSourceMain.volume += 0.15f;
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Lowers the music by 0.2 every 0.1 s until it is 0.4 or less (1.0 → 0.8 → 0.6 → about 0.4).
    /// It holds that level for m_fBGMFadeTimer seconds, then starts VolumeFadeIn.
    /// </summary>
    IEnumerator VolumeFadeOut()
    {
        while (audioSourceMain.volume > 0.4f)
        {
            audioSourceMain.volume -= 0.2f;
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(m_fBGMFadeTimer);	// 효과음이 auto로 끝날때 여백을 두기 위한 시간어
        StopCoroutine("VolumeFadeIn");
        Coroutine coroutine = StartCoroutine("VolumeFadeIn");
    }


    /// <summary>
    /// Marks the source pending before waiting, so audioSourceSub's reset pass cannot clear its
    /// clip during the delay. After playback ends, Stop clears the clip, which returns the source
    /// to the free pool.
    /// </summary>
    IEnumerator AudioDelayPlay(AudioSource _cAudioSource, float _fDelay = 0)
    {
        m_PendingSubs.Add(_cAudioSource);
        yield return new WaitForSeconds(_fDelay);
        _cAudioSource.Play();

        while (_cAudioSource.isPlaying)
        {
            yield return null;
        }

        m_PendingSubs.Remove(_cAudioSource);
        Stop(_cAudioSource);
    }
	/// <summary>
	/// Plays an AudioInfo's layers in order, each on its own source, with delays in milliseconds
	/// measured from the start. Example: delays 0, 200 and 500 give waits of 0, 0.2 and 0.3 s.
	/// Afterwards it waits for the longest clip to finish plus 0.5 s, clears the matching heal
	/// guard and releases its sources. Delays are expected in ascending order; a smaller delay
	/// makes the difference non-positive.
	/// </summary>
	IEnumerator AudioPlay(AudioInfo _cInfo, float _fDelay = 0, float _fForceVolume = -1.0f)
	{
		yield return new WaitForSeconds(_fDelay);

        if (_cInfo != null)
        {
            AudioClipInfo[] temp = _cInfo.audioClipInfos;
            float fMinDelay = 0, fMaxDelay = 0, fMaxClipLength = 0, fLastClipDelay = 0.5f;

            AudioSource[] sources = new AudioSource[_cInfo.size];

            float fNextDelay = 0;
            // Iterates _cInfo.size entries of audioClipInfos, so size must not exceed that array's
            // length.
            for (int i = 0; i < _cInfo.size; i++)
            {
                AudioClipInfo tempInfo = temp[i];

                if (tempInfo == null)
                    continue;

                fMinDelay = tempInfo.delay * 0.001f;
                fMaxDelay = Mathf.Max(fMaxDelay, fMinDelay);

                yield return new WaitForSeconds( fMinDelay - fNextDelay );

                int tempSize = tempInfo.audioClips.Count;
                if (tempSize > 0)
                {
                    int idx = Random.Range(0, tempSize);
                    AudioClip tempClip = tempInfo.audioClips[idx];
                    if (tempClip)
                    {
                        // Tracks the latest end time across layers, that is clip length plus start
                        // delay.
                        fMaxClipLength = Mathf.Max(fMaxClipLength, tempClip.length + fMinDelay);
                        float tempVolume = tempInfo.volumes[idx];

                        AudioSource tempSource = audioSourceSub;
                        tempSource.clip = tempClip;
                        if(_fForceVolume != -1.0f)
                        {
                            tempSource.volume = _fForceVolume;
                        }
                        else
                        {
                            tempSource.volume = tempVolume * effectSoundVolume;
                        }

                        tempSource.Play();

                        sources[i] = tempSource;
                        // Pending until the cleanup below, so other callers' reset passes leave
                        // this source alone.
                        m_PendingSubs.Add(tempSource);
                    }
					else
					{
						Debug.LogError( string.Format( "{0}[{1}] load failed!", _cInfo.key, i ) );
					}
                }

                fNextDelay = tempInfo.delay * 0.001f;
            }

            // Remaining time is the latest end minus the latest start, roughly the time already
            // waited. Example: delays 0 and 0.5 s with clips of 2 s and 1 s give ends of 2.0 and
            // 1.5, so it waits 2.0 − 0.5 + 0.5 = 2.0 s more.
            fMinDelay = fMaxClipLength - fMaxDelay;
            yield return new WaitForSeconds(fMinDelay + fLastClipDelay);

            switch (_cInfo.key)
            {
                case "Effect_Heal_Dot":
                    m_bIsHealDotAudioPlaying = false;
                    break;
                case "Effect_Heal_Wide1":
                    m_bIsHealWide1AudioPlaying = false;
                    break;
                case "Effect_Heal_Wide2":
                    m_bIsHealWide2AudioPlaying = false;
                    break;
            }

            // Clearing the clip and removing the pending mark makes each source free for
            // audioSourceSub again.
            for (int i = 0; i < sources.Length; i++)
            {
                if (sources[i] != null)
                {
                    sources[i].enabled = true;
                    sources[i].volume = 1.0f;
                    sources[i].pitch = 1.0f;
                    sources[i].loop = false;
                    sources[i].clip = null;
                    m_PendingSubs.Remove(sources[i]);
                }
            }
        }
    }
	#endregion

	#region Setter/Getter.
    /// <summary>
    /// Stored and saved exactly as given. The play methods treat 0 as off and multiply clip volumes
    /// by the value.
    /// </summary>
    public int effectSoundVolume
	{
		get { return m_fEffectVolume; }
		set 
        { 
            m_fEffectVolume = value;
            PlayerPrefs.SetInt("effect", m_fEffectVolume);
		}
	}
	#endregion
	#region Stop
	/// <summary>
	/// 모든 사운드를 정지 시킨다.
	/// </summary>
	void Stop()
	{
		StopAllCoroutines();
		m_PendingSubs.Clear();

		for (int i = 0; i < m_SourceSubs.Count; i++)
        {
            Stop(m_SourceSubs[i]);
        }
	}

	/// <summary>
	/// 해당 Audio를 정지 시킨다.
	/// </summary>
	/// <param name="_cAudioSource">정지시키려는 Audio</param>
	public void Stop(AudioSource _cAudioSource)
	{
		if (_cAudioSource == null)
			return;

		_cAudioSource.Stop();
        _cAudioSource.enabled = true;
        _cAudioSource.clip = null;
		_cAudioSource.volume = 1.0f;
		_cAudioSource.pitch = 1.0f;
		_cAudioSource.loop = false;
    }
    #endregion

    #region LoadAndUnload
    /// <summary>
    /// Clears the current BGM entry and key, so the next BGMPlay accepts any key, and unloads every
    /// entry in all six arrays. It then reloads only the "titlesound" common entry and asks
    /// Resources to release unused assets without waiting for that to finish.
    /// </summary>
    public void UnloadAll()
    {
        m_crnBGMInfo = null;
        m_strCrnBGMKey = null;

        for ( int i = 0; i < bgmAudioInfo.Length; i++ )
        {
            bgmAudioInfo[i].Unlaod();
        }
        for ( int i = 0; i < commonAudioInfo.Length; i++ )
        {
            commonAudioInfo[i].Unlaod();
        }
        for ( int i = 0; i < battleAudioInfo.Length; i++ )
        {
            battleAudioInfo[i].Unlaod();
        }
        for ( int i = 0; i < skillAudioInfoList.Length; i++ )
        {
            skillAudioInfoList[i].Unlaod();
        }
        for (int i = 0; i < skillCastAudioInfo.Length; i++)
        {
            skillCastAudioInfo[i].Unlaod();
        }
        for (int i = 0; i < skillActiveAudioInfo.Length; i++)
        {
            skillActiveAudioInfo[i].Unlaod();
        }

        LoadCommonSoundWithKey("titlesound");

        AsyncOperation unusedAsync = Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Unloads a single category. The BGM case does not reset m_crnBGMInfo or m_strCrnBGMKey, so
    /// BGMPlay with the current key still returns early.
    /// </summary>
    public void Unload(eAudioCategory _eAudioType)
    {
        switch (_eAudioType)
        {
            case eAudioCategory.BGM:
                for ( int i = 0; i < bgmAudioInfo.Length; i++ )
                {
                    bgmAudioInfo[i].Unlaod();
                }
                break;
            case eAudioCategory.SkillEffect:
                for ( int i = 0; i < skillAudioInfoList.Length; i++ )
                {
                    skillAudioInfoList[i].Unlaod();
                }
                break;
            case eAudioCategory.SkillCast:
                for (int i = 0; i < skillCastAudioInfo.Length; i++)
                {
                    skillCastAudioInfo[i].Unlaod();
                }
                break;
            case eAudioCategory.SkillActive:
                for (int i = 0; i < skillActiveAudioInfo.Length; i++)
                {
                    skillActiveAudioInfo[i].Unlaod();
                }
                break;
            case eAudioCategory.Common:
                for ( int i = 0; i < commonAudioInfo.Length; i++ )
                {
                    commonAudioInfo[i].Unlaod();
                }
                break;
            case eAudioCategory.Battle:
                for ( int i = 0; i < battleAudioInfo.Length; i++ )
                {
                    battleAudioInfo[i].Unlaod();
                }
                break;
        }

        // Started and not awaited; the release finishes in the background.
        AsyncOperation unusedAsync = Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Loads every entry of all six arrays so their isLoaded checks pass during playback.
    /// </summary>
    public void LoadAll()
    {
        for (int i = 0; i < bgmAudioInfo.Length; i++)
        {
            bgmAudioInfo[i].Load();
        }
        for (int i = 0; i < commonAudioInfo.Length; i++)
        {
            commonAudioInfo[i].Load();
        }
        for (int i = 0; i < battleAudioInfo.Length; i++)
        {
            battleAudioInfo[i].Load();
        }
        for (int i = 0; i < skillAudioInfoList.Length; i++)
        {
            skillAudioInfoList[i].Load();
        }
        for (int i = 0; i < skillCastAudioInfo.Length; i++)
        {
            skillCastAudioInfo[i].Load();
        }
        for (int i = 0; i < skillActiveAudioInfo.Length; i++)
        {
            skillActiveAudioInfo[i].Load();
        }
    }

    /// <summary>
    /// Same as LoadAll but limited to one category.
    /// </summary>
    public void LoadAllByCategory( eAudioCategory _eAudioType )
    {
        switch (_eAudioType)
        {
            case eAudioCategory.BGM:
                for (int i = 0; i < bgmAudioInfo.Length; i++)
                {
                    bgmAudioInfo[i].Load();
                }
                break;
            case eAudioCategory.SkillEffect:
                for (int i = 0; i < skillAudioInfoList.Length; i++)
                {
                    skillAudioInfoList[i].Load();
                }
                break;
            case eAudioCategory.SkillCast:
                for (int i = 0; i < skillCastAudioInfo.Length; i++)
                {
                    skillCastAudioInfo[i].Load();
                }
                break;
            case eAudioCategory.SkillActive:
                for (int i = 0; i < skillActiveAudioInfo.Length; i++)
                {
                    skillActiveAudioInfo[i].Load();
                }
                break;
            case eAudioCategory.Common:
                for (int i = 0; i < commonAudioInfo.Length; i++)
                {
                    commonAudioInfo[i].Load();
                }
                break;
            case eAudioCategory.Battle:
                for (int i = 0; i < battleAudioInfo.Length; i++)
                {
                    battleAudioInfo[i].Load();
                }
                break;
        }
    }
    
    /// <summary>
    /// Loads only the first common entry whose key matches; an unknown key loads nothing.
    /// </summary>
    public void LoadCommonSoundWithKey( string _strSoundKey )
    {
        for ( int i = 0; i < commonAudioInfo.Length; i++ )
        {
            if (commonAudioInfo[i].key == _strSoundKey)
            {
                commonAudioInfo[i].Load();
                break;
            }
        }
    }

    /// <summary>
    /// Loads the first skill entry with the key; null or empty keys are ignored.
    /// </summary>
    public void LoadSkillSoundWithKey(string _strSoundKey)
    {
        if (_strSoundKey == null || _strSoundKey == string.Empty )
            return;

        for ( int i = 0; i < skillAudioInfoList.Length; i++ )
        {
            if (skillAudioInfoList[i].key == _strSoundKey)
            {
                skillAudioInfoList[i].Load();
                break;
            }
        }
    }

    /// <summary>
    /// Only Battle and Common are searched; other categories return null. It returns the first clip
    /// of the first layer of the first matching entry that is loaded, and keeps searching past
    /// matches that are not loaded.
    /// </summary>
    public AudioClip GetAudioClip( eAudioCategory _eAudioType, string _strKey )
    {
        if (_strKey == null)
            return null;

        switch ( _eAudioType )
        {
            case eAudioCategory.Battle:
                for( int i=0; i<battleAudioInfo.Length; ++i )
                {
                    if(battleAudioInfo[i].key == _strKey )
                    {
                        if( battleAudioInfo[i].isLoaded )
                            return battleAudioInfo[i].audioClipInfos[0].audioClips[0];
                    }
                }
                break;

            case eAudioCategory.Common:
                for (int i = 0; i < commonAudioInfo.Length; ++i)
                {
                    if (commonAudioInfo[i].key == _strKey)
                    {
                        if (commonAudioInfo[i].isLoaded)
                            return commonAudioInfo[i].audioClipInfos[0].audioClips[0];
                    }
                }
                break;
        }
        return null;
    }

    #endregion

    /// <summary>
    /// Passes every entry array, both source references, the current BGM entry and the Effect child
    /// to Common.Util.Del when the manager object is destroyed.
    /// </summary>
    public virtual void OnDestroy()
    {
        Common.Util.Del(ref skillAudioInfoList);
        Common.Util.Del(ref bgmAudioInfo);
        Common.Util.Del(ref commonAudioInfo);
        Common.Util.Del(ref battleAudioInfo);
        Common.Util.Del(ref skillCastAudioInfo);
        Common.Util.Del(ref skillActiveAudioInfo);
        Common.Util.Del( ref m_SourceMain );
        Common.Util.Del( ref m_SourceSubs );
        Common.Util.Del( ref m_crnBGMInfo );
        Common.Util.Del( ref m_gObjSubAudio );
    }
}
