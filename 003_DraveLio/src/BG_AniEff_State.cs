using UnityEngine;

public class BG_AniEff_State : MonoBehaviour
{
	[HideInInspector]public int AniLoopCount;			// Big 대각선이펙트 출력 
	[HideInInspector]public int AniLoopSmallCount;		// Small 대각선이펙트 출력 
	[HideInInspector]public int AniLoopDiagonalCount;	// Big, Small을 제외한 대각선이펙트 출력 
	[HideInInspector]public float FogEndDst;			// FogEndTime 을 기본효과(대각선)출력시 백업할 Fog 값 
	[HideInInspector]public Color FogColor;				// FogTransColor 을 기본효과(대각선)출력시 백업할 Fog 색깔 
	[HideInInspector]public int Effect_ScriptCtrlCount;	// Effect_ScriptCtrl 의 카운트 수'
	[HideInInspector]public GameObject Effect_ScriptCtrlObj;	// Effect_ScriptCtrl 의 이펙트오브젝트
	[HideInInspector]public bool BgShakeContinue;			// 배경지진이 이펙트로 인한 떨림
	
	void Start () 
	{
		AniLoopCount = 0;
		AniLoopSmallCount = 0;
		AniLoopDiagonalCount = 0;
		// Default base fog is end distance 10 in black, used until a script-controlled effect
		// supplies its own.
		FogEndDst = 10.0f;
		FogColor = Color.black;
		Effect_ScriptCtrlCount = 0;
		Effect_ScriptCtrlObj = null;
		BgShakeContinue = false;
	}
	
	void Update () 
	{
		// While a script-controlled effect is registered, its fog distance and colour become the
		// base that diagonal and one-shot effects blend from and back to.
		if(Effect_ScriptCtrlObj)
		{
			BG_BlackOUt Bbo = Effect_ScriptCtrlObj.GetComponent<BG_BlackOUt>();
			FogEndDst = Bbo.FogEndDist;
			FogColor = Bbo.FogTransColor;
		}
	}
	
	public virtual void OnDestroy()
	{
		Common.Util.Del<GameObject>(ref Effect_ScriptCtrlObj);
	}
}
