/*
 * Loads the stage-info UI prefab in every game mode except story battles. It then hands pieces of
 * it to shared in-game state: the prefab's TopStageTitle, this object's TweenPosition for the wave
 * animation, and the gold icon child.
 */
using UnityEngine;

public class StageInfoAttachDummy : InGameAttachUIParent {

	public StageInfoAttachDummy()
		:base()
	{
	}
		
	public override void LoadPrefab()
	{
		if (GlobalVariables.g_eGameMode == eGAMEMODE.BATTLE_STORY)
		{
			// In BATTLE_STORY mode nothing is loaded, and none of the shared references below are
			// set.
			return;
		}

		m_strPrefabPath = "InGameScene/StageInfoAttach";
		base.LoadPrefab();

		// 다른 폴더 파일에서 변경하는 곳은 사용하지 않도록 변경한다.
		if (m_gObjPrefab != null)
		{
			InGameLoader.m_cInGameMain.m_cTopInfo = m_gObjPrefab.GetComponent<TopStageTitle>();
		}

		//1 웨이브 연출에 사용할 TweenPosition 추가
		TweenPosition cTweenPos = gameObject.GetComponent<TweenPosition>();
		if (cTweenPos != null)
		{
			InGameLoader.m_cInGameMain.m_cWaveTweenPosition.AddTweenPos(cTweenPos);
		}

		InGameLoader.m_gObjGoldIcon = Common.Util.getFindChild(gameObject, "SpriteGold", false);
		// A missing child is only logged; m_gObjGoldIcon is still assigned null.
		if (InGameLoader.m_gObjGoldIcon==null) {
			Debug.Log("Can't find child SpriteGold");
		}

	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
