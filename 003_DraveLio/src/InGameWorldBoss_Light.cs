/*
 * Fades a light world boss in. Awake makes its skinned mesh material fully transparent, and Init
 * loads an event object and plays a sound. Two seconds later, endDirection arms m_fElapseTime, so
 * Update raises the alpha to 1 and then sets m_bAppearEventFinish.
 */
using UnityEngine;
using System.Collections;

public class InGameWorldBoss_Light : InGameWorldBoss
{
    float m_fElapseTime;

    public override void Awake()
    {
        base.Awake();

        SkinnedMeshRenderer renderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        if( renderer != null )
        {
            renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 0);
        }
    }

    public override void Init()
    {
        IsAppearEventFinish = false;

        // The path comes from a format string filled with the monster type value read at key 1.
        string strPath = string.Format(StringsManager.GetString("STR_BOSS_DIRECTION"), MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, "MonsterType"));
        GameObject oRes = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, gameObject, strPath, "Hide_EventMotion_ani", true);

        sAudioManager.getInstance().BattleSoundPlay(229014);

        m_fElapseTime = 0;
        StartCoroutine(endDirection());
    }

    IEnumerator endDirection()
    {
        yield return new WaitForSeconds(2.0f);
        // A positive value arms the fade in Update; starting at 0.01 rather than 0 lets the > 0
        // check pass.
        m_fElapseTime = 0.01f;
    }

    public override void Update()
    {
        if (m_bAppearEventFinish)
        {
            return;
        }

        base.Update();

        if (m_fElapseTime > 0)
        {
            m_fElapseTime += Time.deltaTime;

            // The alpha equals the elapsed time, so the fade takes about 0.99 seconds. Once it
            // finishes, Update returns early and base.Update no longer runs.
            if (m_fElapseTime > 1)
            {
                m_fElapseTime = 1;
                m_bAppearEventFinish = true;
            }

            SkinnedMeshRenderer renderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
            if (renderer != null)
            {
                renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, m_fElapseTime);
            }
        }
    }
}
