/*
 * Describes one stage dialog: its trigger condition, the speaking monster, emotion, placement,
 * voice and string keys resolved through StringsManager. Setting MONSTER_UID decodes appear mode,
 * chapter, difficulty, stage and wave from its decimal digits, and the Get* accessors return those
 * decoded fields. Scale and location are stored in thousandths.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageDialogInfo{
	public enum eStageDialogCondition{
		NONE,
		ENCOUNTER,
		WIN,
		LOSE,
		APPEAR_DIRECTION,	//등장
		INTRO,
		BUBBLE_SPEECH,
	}

	private int m_nDialogUID;
	private int m_nDialogGroup;
	private eStageDialogCondition m_eConditionType;
	private int m_nEventType;
	int m_nMonsterUID;
	private eEmotionType m_eEmotionType;
	private float m_fScale;
	private Vector2 m_vLocation;	//X, Y
	private string m_strResourceKey;
	private List<string> m_lStrKeys;
	private string m_strVoiceKey;

	private eMonsterAppearMode m_eAppearMode;			//몬스터가 등장하는 곳
	private int m_nChapter;
	private int m_nStage;
	private int m_nWave;
	private bool m_bDone;
	private int m_nDifficulty;

	public StageDialogInfo(){
		m_nDialogUID = m_nDialogGroup = m_nMonsterUID = -1;
		m_eConditionType = eStageDialogCondition.NONE;
		m_fScale = -1.0f;
		m_lStrKeys = new List<string>();
		m_vLocation = default(Vector2);
		m_bDone = false;
		m_eAppearMode = eMonsterAppearMode.ADVENTURE;
	}
	/// <summary>
	/// Any game mode other than the four listed falls back to ADVENTURE.
	/// </summary>
	static public eMonsterAppearMode GetAppearMode( eGAMEMODE _eGameMode ){
		switch(_eGameMode){
		case eGAMEMODE.WEEK_RAID:		return eMonsterAppearMode.RAID;
		case eGAMEMODE.ORDEAL_SEA:		return eMonsterAppearMode.ORDEAL_SEA;
		case eGAMEMODE.INFINITY_TOWER:	return eMonsterAppearMode.INFINITY_TOWER;
		case eGAMEMODE.BATTLE_STORY:	return eMonsterAppearMode.BATTLE_STORY;
		default:						return eMonsterAppearMode.ADVENTURE;
		}
	}

	~StageDialogInfo(){
		if( null != m_lStrKeys ){
			m_lStrKeys.Clear();
			m_lStrKeys = null;
		}
	}

	/// 다이얼로그 고유번호를 설정하거나 얻어낸다.
	public int	UID{
		get{	return m_nDialogUID;	}
		set{	m_nDialogUID = value;	}
	}

	/// 다이얼로그의 그룹 번호를 설정하거나 얻어낸다.
	public int GROUP_ID{
		get{	return m_nDialogGroup;	}
		set{	m_nDialogGroup = value;	}
	}

	public eStageDialogCondition CONDITION{
		get{	return m_eConditionType;	}
		set{	m_eConditionType = value;	}
	}

	public int EVENT_TYE{
		get{	return m_nEventType;	}
		set{	m_nEventType = value;	}
	}

	public int MONSTER_UID{
		get{	return m_nMonsterUID;	}
		set{
			m_nMonsterUID = value;
			// Values below 100 carry no encoded address, so the decoded fields become -1, but the
			// appear mode keeps its previous value.
			if( m_nMonsterUID < 100){
				m_nChapter = m_nStage = m_nWave = m_nDifficulty = -1;
			}else{
				// Digit 0 is the appear mode, digits 1-2 the chapter, 4-5 the stage, 6 the wave
				// and 3 the difficulty, so 1021051 gives mode 1, chapter 2, stage 5, wave 1 and
				// difficulty 1. A value shorter than seven digits makes Substring throw, which is
				// caught and logged; fields parsed before the failure keep their new values.
				try{	//챕터/스테이지/웨이브를 가져온다.
					m_eAppearMode = (eMonsterAppearMode)int.Parse( MONSTER_UID.ToString().Substring( 0, 1 ) );
					m_nChapter = int.Parse( MONSTER_UID.ToString().Substring( 1, 2 ) );
					m_nStage = int.Parse( MONSTER_UID.ToString().Substring( 4, 2 ) );
					m_nWave = int.Parse( MONSTER_UID.ToString().Substring( 6, 1 ) );
					m_nDifficulty = int.Parse( MONSTER_UID.ToString().Substring( 3, 1 ) );
				}catch(System.Exception e ){
					Debug.Log( "StageDialogInfo.MONSTER_UID\n" + e.ToString() );
					Debug.LogError( "StageDialogInfo.MONSTER_UID\n" + m_nMonsterUID );
				}
			}
		}
	}

	public eEmotionType EMOTION{
		get{	return m_eEmotionType;	}
		set{	m_eEmotionType = value;	}
	}

	/// <summary>
	/// The getter divides by 1000, so a stored 1500 reads as 1.5.
	/// </summary>
	public float SCALE{
		get{	return m_fScale / 1000f;	}
		set{	m_fScale = value;	}
	}

	public void SetLocationX( float _fX ){
		m_vLocation.x = _fX;
	}
	public void SetLocationY( float _fY ){
		m_vLocation.y = _fY;
	}
	public void SetLocation( Vector2 _vLocation ){
		m_vLocation = _vLocation;
	}
	/// <summary>
	/// Scales by 0.001 like SCALE, so a stored (500, 250) returns (0.5, 0.25).
	/// </summary>
	public Vector2 GetLocation(){
		return m_vLocation * 0.001f;
	}

	/// 몬스터 프리팹이 있는 리소스 위치 문구
	public string ResourceKey{
		get{	return m_strResourceKey;	}
		set{	m_strResourceKey = value;	}
	}

	/// 몬스터 음성 위치
	public string VoiceKey{
		get{	return m_strVoiceKey;	}
		set{	m_strVoiceKey = value;	}
	}

	/// 몬스터가 등장할 컨텐츠 모드 
	public int GetAppearMode(){
		// Returns -1 only when MONSTER_UID is exactly 0; the constructor's -1 falls through to the
		// stored field.
		if( MONSTER_UID == 0 )	return	-1;
		return	(int)m_eAppearMode;
	}

	public int GetChapter(){
		if( MONSTER_UID == 0 )	return -1;
		return	m_nChapter;
	}

	public int GetStage(){
		if( MONSTER_UID == 0 )	return -1;
		return	m_nStage;
	}

	public int GetWave(){
		if( MONSTER_UID == 0 )	return -1;
		return	m_nWave;
	}

	public int GetDifficulty(){
		if( MONSTER_UID == 0 )	return -1;
		return	m_nDifficulty;
	}

	public bool HAS_DONE{
		get{	return m_bDone;	}
		set{	m_bDone = value;	}
	}

	public void AddStringKey( string _strKey ){
		if( null == _strKey )	return;
		
		m_lStrKeys.Add( _strKey );
	}

	/// <summary>
	/// An index past the end logs an error and yields an empty string, and a key equal to DLG:NONE
	/// in any letter case also yields empty. Any other key is looked up in StringsManager.
	/// </summary>
	public string GetDialog( int nIndex=0 ){
		if( nIndex >= m_lStrKeys.Count ){
			Debug.LogError( "\t StageDialog Index = " + nIndex + " is overed " );
			return string.Empty;
		}
		if( m_lStrKeys[nIndex].ToUpper() == "DLG:NONE" )
			return string.Empty;
		return	MultiTypeBaseListManager<StringsManager>.getInstance().getDescriptions( m_lStrKeys[nIndex] );
	}

	/// <summary>
	/// Unity's integer Random.Range excludes its upper bound, so each key is equally likely, and
	/// DLG:NONE keys are looked up as they are.
	/// </summary>
	public string GetRandDialog(){
		return	MultiTypeBaseListManager<StringsManager>.getInstance().getDescriptions( m_lStrKeys[Random.Range( 0, m_lStrKeys.Count )] );
	}
}
