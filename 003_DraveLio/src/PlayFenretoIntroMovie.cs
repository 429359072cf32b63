using UnityEngine;
using System.Collections;

/// <summary>
/// Title screen driver: starts the session, plays the intro movie once, then shows either the terms
/// consent prefab or the title UI.
/// </summary>
public class PlayFenretoIntroMovie : MonoBehaviour
{
	bool m_bIsStart;
	public GameObject m_gObjPlane;
	public GameObject m_gObjCam;
	public GameObject m_gObjTitleUI;
	public UILabel m_lblVersion;

	readonly string STR_NEXT_SCENE = "SceneInit";
	readonly string STR_MOVIE_FILE_NAME = "nl_intro.mp4";
	readonly float TIME_WAIT_INTRO = 0.1f;

	void Start() 
	{
		SDKManager _sdkManager = SDKManager.getInstance;
		_sdkManager.createSession();    // 세션 활성화 하기

		Debug.Log("isDebugBuild : " + Debug.isDebugBuild);
		m_bIsStart = false;
		Common.Util.updateFieldOfView( 2.4f, "FMCamera" );
		if( m_gObjPlane != null )
		{
			m_gObjPlane.SetActive(false);
		}	
	}

	
	void Update() 
	{
		if( m_gObjTitleUI == null )
			return;
		
		// 타이틀 UI 가 활성화 상태일 경우
		if( m_gObjTitleUI.activeSelf )
		{
			// 터치 했을 경우
			if( Common.Util.TouchStart() )
			{
				// 다음씬으로 넘어감
				Application.LoadLevel( STR_NEXT_SCENE );
			}			
		}

		// The intro coroutine is started on the first Update only; the flag keeps it from
		// restarting every frame.
		if( !m_bIsStart )
		{
			Coroutine hCoroutine = StartCoroutine( playIntro() );
			m_bIsStart = true;
		}
	}

	IEnumerator playIntro()
	{
		// Plays with hidden controls, so the player cannot skip the movie from its own controls.
		Handheld.PlayFullScreenMovie( STR_MOVIE_FILE_NAME, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill );
		yield return new WaitForSeconds( TIME_WAIT_INTRO );

		// A missing "ClauseAgree" key reads as 0, so a first launch always shows the consent
		// screen.
		bool bLoadClause = PlayerPrefs.GetInt( "ClauseAgree" ) == 0 ? true : false;
		if( bLoadClause == true )
			LoadClause();
		else
			OpenTitleUI();
	}

	public void LoadClause()
	{
		Debug.Log("LoadClause()");
		// With no network the consent screen is not opened yet; opening it is retried until the
		// network is reachable.
		if(Common.Util.getNetworkStats()==NetworkReachability.NotReachable){
			Debug.Log("LoadClause():not reachability");
			Invoke("LoadClause", TIME_WAIT_INTRO);
			return;
		}

		// UI Root 를 찾는다.
		GameObject gUIRoot = GameObject.Find(Define.UI_ROOT);
		if (gUIRoot == null)
		{
			Debug.Log("LoadClause():UI_ROOT null");
			return;
		}

		System.String strPath = "Prefabs/UI/title/PF_UIClauseInfo";
		GameObject gPrefab = Resources.Load(strPath, typeof(GameObject)) as GameObject;
		if (gPrefab == null)
		{
			Debug.Log("LoadClause():PF_UIClauseInfo null");
			return;
		}
		gPrefab = Instantiate(gPrefab) as GameObject;

		if (gUIRoot != null)
			gPrefab.transform.parent = gUIRoot.transform;

		gPrefab.transform.localScale = Vector3.one;
		gPrefab.transform.localPosition = Vector3.zero;
		gPrefab.transform.localRotation = Quaternion.identity;

		UIClauseInfo hClauseInfo = gPrefab.GetComponent<UIClauseInfo>();
		if (hClauseInfo != null)
			hClauseInfo.m_AgreeFunc = ClauseOK;
	}
	public void ClauseOK(){
		PlayerPrefs.SetInt( "ClauseAgree", 1 );
		DownloadVersion();
	}

	/// <summary>
	/// Opens the title UI. The first argument is shown as the version text; a null or empty list or
	/// null first item leaves the label unchanged.
	/// </summary>
	public void DownloadVersionComplete(params object[] _arglist){
		OpenTitleUI();
		if(_arglist==null || _arglist.Length==0){
			return;
		}
		if(_arglist[0]==null){
			return;
		}
		m_lblVersion.text = (string)( _arglist[0].ToString() );
	}

	void OpenTitleUI()
	{
		m_gObjCam.SetActive(true);
		m_gObjTitleUI.SetActive(true);
	}

	void DownloadVersion(){
		AssetBundleManager.Instance.Init();
		AssetBundleManager.Instance.SetTempDelegate(DownloadVersionComplete);
	} // DownloadVersion()

	public virtual void OnDestroy()
	{
		// 카메라 가리는 우주 배경 비활성
		Common.Util.Del<GameObject>( ref m_gObjPlane );

		Common.Util.Del<GameObject>(ref m_gObjCam);
		Common.Util.Del<GameObject>(ref m_gObjTitleUI);		
		Common.Util.Del<UILabel>( ref m_lblVersion );
	} // OnDestroy()
}
