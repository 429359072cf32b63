using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The relic (epic sword) collection, laid out in chunks: rows of relics cloned from an original
/// chunk under the grid.
/// </summary>
public class UICollection_ForgottenRuinsList : UICollectionBase
{
	public GameObject m_gObjOriChunk;
	public int m_nSlotPerChunk = 4;

	/// <summary>
	/// Every chunk made is added to _listChunk, which the collection screen destroys on its next
	/// rebuild.
	/// </summary>
	public void addChildChunk(ref List<EquipmentInfo> _listEpicSword, ref List<GameObject> _listChunk)
	{
		GameObject gObjChunk = null;
		for (int i = 0; i < _listEpicSword.Count; ++i)
		{
			if (i % m_nSlotPerChunk == 0)
			{
				gObjChunk = NGUITools.AddChild(m_cGrid.gameObject, m_gObjOriChunk);
				gObjChunk.name = string.Format("Chunk{0:D2}", i / m_nSlotPerChunk);
				gObjChunk.SetActive(true);
				_listChunk.Add(gObjChunk);
			}

			GameObject gObjSlot = NGUITools.AddChild(gObjChunk, m_gObjOriSlot);
			gObjSlot.SetActive(true);
			gObjSlot.transform.localPosition = new Vector3((i % m_nSlotPerChunk) * m_cGrid.cellWidth, 0.0f, 0.0f);
			UIItemSlot cSlot = gObjSlot.GetComponent<UIItemSlot>();
			if (cSlot != null)
			{
				cSlot.Init();
				cSlot.SetItemSlot_byUID(_listEpicSword[i].m_nUID);
			}
		}

		m_cGrid.Reposition();
		m_cScrollView.ResetPosition();
	}

	public override void OnDestroy()
	{
		Common.Util.Del(ref m_gObjOriChunk);
		base.OnDestroy();
	}
}
