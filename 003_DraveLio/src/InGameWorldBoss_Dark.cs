/*
 * Fades a boss in from fully transparent. Awake zeroes the alpha of every child renderer material
 * that has a _Color property. Init loads an effect object, plays a sound, and starts a coroutine
 * that sets the timer to 0.01 after two seconds. Update then adds frame time to the timer and uses
 * it as the alpha, until it passes 1. At that point the alpha is clamped to 1 and the appearance
 * is marked finished, after which Update does nothing.
 */
using System.Collections;

using UnityEngine;
using Common;

public class InGameWorldBoss_Dark : InGameWorldBoss {

	public float m_fElapseTime;
	Renderer[] rs;

	public override void Awake()
	{
		base.Awake();
		rs = gameObject.GetComponentsInChildren<Renderer>();
		if(null != rs)
		{	
			for(int i = 0; i < rs.Length; ++i)
			{	
				// Reading Renderer.material gives this renderer its own material instance, so
				// changing the alpha does not alter the shared asset.
				if(rs[i].material.HasProperty("_Color"))
				{
					Color color = rs[i].material.color;
					color.a = 0.0f;
					rs[i].material.color = color;
				}
			}
		}
	}

	public override void Init()
	{
		IsAppearEventFinish = false;

		// The prefab path comes from this version's resource table (the other version's IGAW table is not here).
		string strPrefabPath = string.Format(MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, "AFPN"));
		
		GameObject obj = Util.LoadGameObject (AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gameObject, strPrefabPath, "InGameDarkEffect", true);
		sAudioManager.getInstance().BattleSoundPlay("Umbra");

		m_fElapseTime = 0.0f;

		StartCoroutine(endDirection());
	}
	
	IEnumerator endDirection()
	{
		yield return new WaitForSeconds(2.0f);
		// Any value above 0 opens the fade gate in Update, and 0 means the fade has not started.
		m_fElapseTime = 0.01f;
	}
	
	public override void Update()
	{
		// Returning here also stops base.Update, so BossAppear no longer runs once the fade is
		// done.
		if(m_bAppearEventFinish == true)
			return;

		base.Update();

		if(m_fElapseTime > 0.0f)
		{
			// At 60 frames per second, deltaTime is about 0.0167, so the alpha goes from 0.01 past
			// 1 in about 60 frames, roughly one second.
			m_fElapseTime += Time.deltaTime;

			if(m_fElapseTime > 1.0f)
			{
				m_fElapseTime = 1.0f;
				m_bAppearEventFinish = true;
			}

			if(null != rs)
			{	
				for(int i = 0; i < rs.Length; ++i)
				{
					if(rs[i].material.HasProperty("_Color"))
					{
						Color color = rs[i].material.color;
						color.a = m_fElapseTime;
						rs[i].material.color = color;
					}
				}
			}
		}
	}
}
