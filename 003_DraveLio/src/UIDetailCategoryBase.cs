/*
 * Base for detail-panel sections: SetSlot shows the section, and SetInfoArea sizes its background
 * sprite and drag collider to one height.
 */
using UnityEngine;

public class UIDetailCategoryBase : MonoBehaviour
{
	public UISprite m_sprInfoArea;

	public BoxCollider m_colDragArea;

	public virtual void SetSlot()
	{
		base.gameObject.SetActive(value: true);
	}

	public void SetInfoArea(int _nHeigh)
	{
		m_sprInfoArea.height = _nHeigh;
		// Centering at minus half the height keeps the collider's top at local y 0, so it extends
		// downward; integer division means 101 gives -50.
		m_colDragArea.center = new Vector3(0f, -(_nHeigh / 2), 0f);
		m_colDragArea.size = new Vector3(m_colDragArea.size.x, _nHeigh, m_colDragArea.size.z);
	}

	public virtual void OnDestroy()
	{
		Common.Util.Del(ref m_sprInfoArea);
		Common.Util.Del(ref m_colDragArea);
	}
}
