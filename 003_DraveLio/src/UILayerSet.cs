/*
 * Records the object's layer name on Awake. When enabled, it waits two frames, moves the object
 * and its children back to that layer if it changed, and then removes itself.
 */
using UnityEngine;
using System.Collections;

//!< 레이어 Set이 활성화 될 때까지 기다렸다가, 오븥게트를 지정한 레이어로 옮기는 컴포넌트
public class UILayerSet : MonoBehaviour
{
	private string m_strLayerName = string.Empty;

	void Awake()
	{
		m_strLayerName = LayerMask.LayerToName(gameObject.layer);
	}

	void OnEnable()
	{
		if(string.IsNullOrEmpty(m_strLayerName))
			return;

		Coroutine CoRoutine = StartCoroutine(SetLayer());
	}

	IEnumerator SetLayer()
	{
		yield return null;
		yield return null;

		if(LayerMask.NameToLayer(m_strLayerName) != gameObject.layer)
			Common.Util.setLayerRecursively(gameObject,LayerMask.NameToLayer(m_strLayerName),true);

		Destroy(this);
	}
}
