/*
 * Passes NGUI drag start, drag and drag end events on this object to the world map's drag handler,
 * found once in Awake, so drags here reach the same handler.
 */
using UnityEngine;

public class UIOrdealSeaSubDrag : MonoBehaviour 
{
	UIOrdealSeaWorldUI		m_cOrdealSeaWorldUI		= null;

	void Awake()
	{
		m_cOrdealSeaWorldUI		= UI_Manager.Instance.GetUI_Script<UIOrdealSeaWorldUI>(eUI_InstanceType.EUI_ORDEAL_SEA_WORLD);

	}

	void OnDragStart()
	{
		m_cOrdealSeaWorldUI.m_cOrdealSeaWorldMap.m_cOrdealSeaWorldDrag.DragStartFunc();
	}

	void OnDrag()
	{
		m_cOrdealSeaWorldUI.m_cOrdealSeaWorldMap.m_cOrdealSeaWorldDrag.DragFunc();
	}

	void OnDragEnd()
	{
		m_cOrdealSeaWorldUI.m_cOrdealSeaWorldMap.m_cOrdealSeaWorldDrag.DragEndFunc();
	}
	

}
