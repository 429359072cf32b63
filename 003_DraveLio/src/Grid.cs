using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The walk graph of a lobby. Its points are the child objects of the grid; a point's name gives
/// its node type before an optional '#' (for example "WALK#12" or "HERO_HOUSE_MINING"), and two
/// points closer than the link distance are linked.
/// </summary>
public class Grid : MonoBehaviour
{
	public float m_fLinkDistance = 1.5f;

	[HideInInspector]
	public PathRequestManager m_cPathRequestManager;

	private List<Node> m_listNode = null;

	/// <summary>
	/// Built when the lobby world sends Init to its grid (UIMainLobbyWorld.Awake).
	/// </summary>
	public void Init()
	{
		m_cPathRequestManager = new PathRequestManager(this);
		CreateGrid();
	}

	/// <summary>
	/// A point whose name is no node type is a plain WALK point.
	/// </summary>
	public void CreateGrid()
	{
		m_listNode = new List<Node>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform tmPoint = transform.GetChild(i);
			string strType = tmPoint.name;
			int nSharp = strType.IndexOf('#');
			if (nSharp >= 0)
				strType = strType.Substring(0, nSharp);

			Node.eNodeType eType = Node.eNodeType.WALK;
			if (Enum.IsDefined(typeof(Node.eNodeType), strType))
				eType = (Node.eNodeType)Enum.Parse(typeof(Node.eNodeType), strType);

			m_listNode.Add(new Node(tmPoint.position, eType));
		}

		float fLinkSqr = m_fLinkDistance * m_fLinkDistance;
		for (int i = 0; i < m_listNode.Count; ++i)
		{
			for (int j = i + 1; j < m_listNode.Count; ++j)
			{
				if ((m_listNode[i].worldPosition - m_listNode[j].worldPosition).sqrMagnitude > fLinkSqr)
					continue;

				m_listNode[i].neighbours.Add(m_listNode[j]);
				m_listNode[j].neighbours.Add(m_listNode[i]);
			}
		}
	}

	/// <summary>
	/// Every node of one of the given types, in grid order.
	/// </summary>
	public List<Node> GetNodeListByNodeType(params Node.eNodeType[] _arrType)
	{
		if (m_listNode == null)
			CreateGrid();

		List<Node> listResult = new List<Node>();
		for (int i = 0; i < m_listNode.Count; ++i)
		{
			if (Array.IndexOf(_arrType, m_listNode[i].eType) >= 0)
				listResult.Add(m_listNode[i]);
		}
		return listResult;
	}

	/// <summary>
	/// The node nearest to a world position, ignoring height; null for an empty grid.
	/// </summary>
	public Node NodeFromWorldPoint(Vector3 _vWorldPosition)
	{
		if (m_listNode == null)
			CreateGrid();

		Node cNearest = null;
		float fShortest = Mathf.Infinity;
		for (int i = 0; i < m_listNode.Count; ++i)
		{
			Vector3 vDir = m_listNode[i].worldPosition - _vWorldPosition;
			vDir.z = 0.0f;
			float fDist = vDir.sqrMagnitude;
			if (fDist < fShortest)
			{
				fShortest = fDist;
				cNearest = m_listNode[i];
			}
		}
		return cNearest;
	}

	public List<Node> GetAllNodes()
	{
		if (m_listNode == null)
			CreateGrid();
		return m_listNode;
	}
}
