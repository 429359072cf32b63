/*
 * Animates a spinning drop in two stages and then destroys it. Update runs whichever stage method
 * m_dgUpdate holds, unless the game is skipping ticks. Start adds the spin and sets the first
 * stage. Stage one bobs the object up and down around m_vOriginPos.y, removes the spin and waits
 * half a second. Stage two flies it toward the screen point under m_vGoalPos and spawns a shine
 * effect once near the end.
 */
using System.Collections;
using UnityEngine;

public class InGameDropSpoilMoving : MonoBehaviour
{
	private delegate void UpdateProcess();

	private Transform m_tm;

	private Rotation m_cRot;

	private float m_fElapseTime;

	private Vector3 m_MovingGoal;

	private Vector3 m_vShinePos;

	private UpdateProcess m_dgUpdate;

	private float m_fValue;

	public Vector3 m_vGoalPos;

	private Camera m_camUIRoot;

	public Vector3 m_vOriginPos;

	private GameObject m_gObjuiRoot;

	private bool m_bShineCreate;

	private void Start()
	{
		m_tm = base.gameObject.transform;
		m_cRot = base.gameObject.AddComponent<Rotation>();
		// Triples the spin speed of the Rotation component added just above.
		m_cRot.m_fFactor *= 3f;
		m_fElapseTime = 0f;
		m_bShineCreate = false;
		m_dgUpdate = UpdateStep1;
		m_fValue = 0f;
	}

	private void SetTargetPos()
	{
		Vector3 vGoalPos = m_vGoalPos;
		// Projects the goal through the UI camera to a screen point, then back into world space
		// twice: once for the loading 3D camera, where the shine is placed, and once for the main
		// camera, where the drop flies. If the UI camera is null, both targets keep their last
		// values.
		Camera component = SingletonTemplate<LoadingInstance>.Instance.m_cLoading.m_gObj3DCam.GetComponent<Camera>();
		if (!(InGameLoader.m_camUIRoot == null))
		{
			Vector3 position = InGameLoader.m_camUIRoot.WorldToScreenPoint(vGoalPos);
			m_vShinePos = component.ScreenToWorldPoint(position);
			m_MovingGoal = Camera.main.ScreenToWorldPoint(position);
		}
	}

	private void Update()
	{
		if (!InGameMainBase.SKIP_TICK && m_dgUpdate != null)
		{
			m_dgUpdate();
		}
	}

	private void UpdateStep1()
	{
		// The height is origin + 2·sin(7t). The first downward swing below -0.2 comes at a phase
		// of about 3.34, roughly 0.48 s in, and that ends stage one.
		m_fElapseTime += 7f * Time.deltaTime;
		Vector3 position = m_tm.position;
		float fSin = Mathf.Sin(m_fElapseTime);
		position.y = fSin * 2f;
		position.y += m_vOriginPos.y;
		m_tm.position = position;
		if (fSin < -0.2f && m_fElapseTime > 1f)
		{
			Object.Destroy(m_cRot);
			// Clearing the delegate makes Update do nothing during the 0.5 s pause before stage
			// two.
			m_dgUpdate = null;
			StartCoroutine(NextStep());
		}
	}

	private IEnumerator NextStep()
	{
		yield return new WaitForSeconds(0.5f);
		m_fElapseTime = 0f;
		m_dgUpdate = UpdateStep2;
	}

	private void UpdateStep2()
	{
		// Targets are recomputed every frame, so the flight follows camera movement.
		SetTargetPos();
		m_fElapseTime += 2f * Time.deltaTime;
		// Elapsed time rises by 2 per second, so stage two lasts 0.5 s. The fifth power eases in:
		// at elapsed 0.5 the blend is 0.03125, and it nears 1 at the end. Because each frame lerps
		// from the current position, the drop speeds up sharply.
		m_fValue = Mathf.Pow(m_fElapseTime, 5f);
		Vector3 position = m_tm.position;
		if (m_fElapseTime >= 1f)
		{
			m_fElapseTime = 0f;
			m_dgUpdate = null;
			Object.Destroy(base.gameObject);
		}
		else
		{
			position.x = Mathf.Lerp(position.x, m_MovingGoal.x, m_fValue);
			position.y = Mathf.Lerp(position.y, m_MovingGoal.y, m_fValue);
			// Once the drop is within 1 unit left of and below the goal, the shine is spawned a
			// single time; m_bShineCreate blocks repeats.
			if (position.x < m_MovingGoal.x + 1f && position.y > m_MovingGoal.y - 1f && !m_bShineCreate)
			{
				SingletonTemplate<LoadingInstance>.Instance.m_cLoading.m_gObj3DCam.SetActive(true);
				GameObject gameObject = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, SingletonTemplate<LoadingInstance>.Instance.m_cLoading.m_gObj3DCam, Resources_Manager.ObjectPath() + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, "65502"), "pf_fx_ig_skill_All", bSetParent: true);
				gameObject.transform.position = m_vShinePos;
				gameObject.tag = "Graphic";
				Common.Util.setLayerRecursively(gameObject, LayerMask.NameToLayer("Graphic"), true);
				m_bShineCreate = true;
			}
			m_tm.position = position;
		}
	}

	public virtual void OnDestroy()
	{
	}
}
