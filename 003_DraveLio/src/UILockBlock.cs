/*
 * Clones each sprite in m_sprBlock under the table, naming the copies Sprite0, Sprite1 and so on,
 * then has UITable lay them out; each call adds another set.
 */
using UnityEngine;

public class UILockBlock : MonoBehaviour
{
	public UISprite[] m_sprBlock;
	public UITable m_cTable;

	public void SetLockBlock()
	{
		int i = 0;
		foreach(UISprite each in m_sprBlock)
		{
			GameObject obj = NGUITools.AddChild(m_cTable.gameObject,each.gameObject);
			obj.name = "Sprite" + i.ToString();
			i++;
		}

		m_cTable.Reposition();
	}

    public void OnDestroy()
    {
        Common.Util.Del(ref m_sprBlock);
        Common.Util.Del(ref m_cTable);
    }
}
