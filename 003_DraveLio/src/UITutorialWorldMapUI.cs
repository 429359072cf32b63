/*
 * UIBaseInstance whose teardown clears and drops its linked-UI list before the base cleanup runs.
 */
using UnityEngine;

public class UITutorialWorldMapUI : UIBaseInstance {

	public UITutorialWorldMapUI()
    {
	}

    public override void OnDestroy()
    {
        m_listLinkedUI.Clear();
        m_listLinkedUI = null;
        base.OnDestroy();
    }
}
