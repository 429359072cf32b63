using UnityEngine;

public class BG_BlackOUt : MonoBehaviour
{
	public enum G_Tag	/// 지속태그-Fog이펙트할때 왼쪽끝에서 반대쪽으로 이펙트가 진행되면 Dissolve 태그, 중앙에서 양쪽으로 이펙트가 진행되면 CenterDissorve 태그
	{
		Non,
		Effect_Diagonal,		// TagetDist -> 10 , TargetTransColor -> Color.black 으로 진행되는 무한 이펙트 => 10 거리에서 멈춤
		Effect_Once,				// TagetDist -> InitDist_End, TargetTransColor -> InitColor 로 1회성 진행되는 이펙트 => InitDist_End 에서 멈춤 
		Effect_Once_Small,			// Small 크기의 (Effect_Once) 
		Effect_Once_PrjTileDmgSmall,	// Small 크기의 (Effect_Once) 지하에 가림이펙트 
		Effect_Once_PrjTileDmgBig,	// Big 크기의 (Effect_Once) 지하에 가림이펙트 
		Effect_ScriptCtrl,	// Effect를 표현하는 지속이펙트 
	}

	public G_Tag Tag;					/// 대각선태그 : Effect_Diagonal, 단순출력 : BG_Out
	public float FogEndDist;			/// TagetDist -> 10 로 변경됨 (Effect_Diagonal)
	public Color FogTransColor;		/// TargetTransColor -> Color.black 으로 변경됨 (Effect_Diagonal)
	public float OnceAppearDealayTime;	/// TargetTransColor -> Color.black 으로 자연스럽게 변경하기위한 딜레이 타임 (Effect_Once)
	public int DiagonalSpeed;			/// Diagonal 이펙트 속도
	public float DiagonalSpotTime;		/// Diagonal 이펙트 일정거리Spot 시간 
	float Tick = 0;
	GameObject m_gObjBG = null;			///BackGround 오브젝트의 Pointer 
	BG_AniEff_State BGFogState = null;

	void Start()
	{
		m_gObjBG = InGameLoader.gObjBackground;
		BGFogState = m_gObjBG.GetComponent<BG_AniEff_State>();
		// Only script-controlled effects register here; the count lets OnDestroy reset the fog
		// only when the last one goes.
		if(Tag == G_Tag.Effect_ScriptCtrl)
		{
			BGFogState.Effect_ScriptCtrlObj = gameObject;
			BGFogState.Effect_ScriptCtrlCount++;
		}
		Tick = 0;
		// Scaled into Tick units. Example: spot 2, speed 4 gives 4, so t runs 0 to 5 and back, and
		// because Lerp clamps t to 1, the fog holds at FogEndDist while t is between 1 and 5.
		DiagonalSpotTime = DiagonalSpotTime * 0.5f * (float)DiagonalSpeed; //왔다갔다 했다갔다 Spot시간이라 동시에 되는 시간이 오히려 적은 시간이어서 반을 나눔
	}

	void Update()
	{
		if(Tag == G_Tag.Effect_Diagonal)
		{
			Tick += Time.deltaTime * (float)DiagonalSpeed;
			float t = Mathf.PingPong(Tick, 1.0f + DiagonalSpotTime);

			float Dist;
			Color c;

			if(BGFogState.Effect_ScriptCtrlObj)
			{
				Dist = Mathf.Lerp(BGFogState.FogEndDst, FogEndDist, t);
				c = Color.Lerp(BGFogState.FogColor, FogTransColor, t);
			}
			else
			{
				// With no script-controlled effect, the distance swings between 30 and FogEndDist
				// and the colour stays fixed.
				Dist = Mathf.Lerp(30.0f, FogEndDist, t);
				c = FogTransColor;
			}
			RenderSettings.fogEndDistance = Dist;
			RenderSettings.fogColor = c;
		}
		else if(Tag == G_Tag.Effect_Once || Tag == G_Tag.Effect_Once_PrjTileDmgBig)
		{
			// First frame only: Tick starts at minus the delay, so the clamped Lerp holds at
			// FogEndDist until the delay passes, then blends back to the base over one second.
			if(Tick == 0)
			{
				Tick -= OnceAppearDealayTime;
			}
			Tick += Time.deltaTime;
			
			float Dist;
			Color c;

			if(BGFogState.Effect_ScriptCtrlObj)
			{
				Dist = Mathf.Lerp(FogEndDist, BGFogState.FogEndDst, Tick);
				c = Color.Lerp(FogTransColor, BGFogState.FogColor, Tick);
			}
			else
			{
				Dist = Mathf.Lerp(FogEndDist, 30.0f, Tick);
				c = FogTransColor;
			}
			
			RenderSettings.fogEndDistance = Dist;
			RenderSettings.fogColor = c;
		}
		else if(Tag != G_Tag.Effect_Once && Tag != G_Tag.Effect_Once_PrjTileDmgBig)
		{
			RenderSettings.fogEndDistance = FogEndDist;
			RenderSettings.fogColor = FogTransColor;
		}
	}
	
	void FogOff()
	{
		// Pushes the fog end out to 100 only when no script-controlled effect is registered.
		if(BGFogState.Effect_ScriptCtrlCount < 1)
			RenderSettings.fogEndDistance = 100.0f;
	}

	void OnDestroy()
	{
		// Start may not have run yet, so there is nothing to unregister.
		if(BGFogState == null)
			return;

		if(Tag == G_Tag.Effect_ScriptCtrl)
			BGFogState.Effect_ScriptCtrlCount--;
		// Once the last script-controlled effect is gone, the fog is pushed out and the reference
		// cleared, so BG_AniEff_State stops copying from it.
		if(BGFogState.Effect_ScriptCtrlCount < 1)
		{
			RenderSettings.fogEndDistance = 100.0f;
			BGFogState.Effect_ScriptCtrlObj = null;
		}
		
		Common.Util.Del<GameObject>(ref m_gObjBG);
		Common.Util.Del<BG_AniEff_State>(ref BGFogState);
	}
}
