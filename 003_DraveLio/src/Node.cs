using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One point of a lobby grid: where it is, what kind of place it is, the points it links to, and
/// the costs the path search keeps on it.
/// </summary>
public class Node
{
	public enum eNodeType
	{
		NONE = 0,
		WALK,
		MAIN_LOBBY_SCARE_CROW_L,
		MAIN_LOBBY_SCARE_CROW_R,
		MAIN_LOBBY_MISTERY_CIRCLE,
		HERO_HOUSE_TRAININNG,
		HERO_HOUSE_FISHING,
		HERO_HOUSE_MINING,
	}

	public Vector3 worldPosition;
	public eNodeType eType;
	public List<Node> neighbours = new List<Node>();

	// Path search state.
	public float gCost;
	public float hCost;
	public Node parent;

	public float fCost
	{
		get { return gCost + hCost; }
	}

	public Node(Vector3 _vWorldPosition, eNodeType _eType)
	{
		worldPosition = _vWorldPosition;
		eType = _eType;
	}
}
