using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds walk paths on a lobby grid: an A* search from the node nearest the start to the node
/// nearest the end. The answer goes to the caller's callback: the way points after the start,
/// and whether a path was found.
/// </summary>
public class PathRequestManager
{
	private Grid m_cGrid;

	public PathRequestManager(Grid _cGrid)
	{
		m_cGrid = _cGrid;
	}

	public void RequestPath(Vector3 _vStart, Vector3 _vEnd, Action<Vector3[], bool> _dgCallback)
	{
		Vector3[] arrPath = null;
		bool bSuccess = FindPath(_vStart, _vEnd, out arrPath);
		if (_dgCallback != null)
			_dgCallback(arrPath, bSuccess);
	}

	private bool FindPath(Vector3 _vStart, Vector3 _vEnd, out Vector3[] _arrPath)
	{
		_arrPath = new Vector3[0];

		Node cStart = m_cGrid.NodeFromWorldPoint(_vStart);
		Node cEnd = m_cGrid.NodeFromWorldPoint(_vEnd);
		if (cStart == null || cEnd == null)
			return false;

		List<Node> listAll = m_cGrid.GetAllNodes();
		for (int i = 0; i < listAll.Count; ++i)
		{
			listAll[i].gCost = Mathf.Infinity;
			listAll[i].hCost = 0.0f;
			listAll[i].parent = null;
		}

		List<Node> listOpen = new List<Node>();
		HashSet<Node> setClosed = new HashSet<Node>();
		cStart.gCost = 0.0f;
		cStart.hCost = Vector3.Distance(cStart.worldPosition, cEnd.worldPosition);
		listOpen.Add(cStart);

		while (listOpen.Count > 0)
		{
			Node cCurrent = listOpen[0];
			for (int i = 1; i < listOpen.Count; ++i)
			{
				if (listOpen[i].fCost < cCurrent.fCost || (listOpen[i].fCost == cCurrent.fCost && listOpen[i].hCost < cCurrent.hCost))
					cCurrent = listOpen[i];
			}

			listOpen.Remove(cCurrent);
			setClosed.Add(cCurrent);

			if (cCurrent == cEnd)
			{
				_arrPath = RetracePath(cStart, cEnd);
				return true;
			}

			for (int i = 0; i < cCurrent.neighbours.Count; ++i)
			{
				Node cNext = cCurrent.neighbours[i];
				if (setClosed.Contains(cNext))
					continue;

				float fCost = cCurrent.gCost + Vector3.Distance(cCurrent.worldPosition, cNext.worldPosition);
				if (fCost < cNext.gCost)
				{
					cNext.gCost = fCost;
					cNext.hCost = Vector3.Distance(cNext.worldPosition, cEnd.worldPosition);
					cNext.parent = cCurrent;
					if (!listOpen.Contains(cNext))
						listOpen.Add(cNext);
				}
			}
		}

		return false;
	}

	/// <summary>
	/// The way points from the one after the start to the end. Start and end on the same node
	/// give an empty path.
	/// </summary>
	private Vector3[] RetracePath(Node _cStart, Node _cEnd)
	{
		List<Vector3> listPoint = new List<Vector3>();
		Node cCurrent = _cEnd;
		while (cCurrent != _cStart)
		{
			listPoint.Add(cCurrent.worldPosition);
			cCurrent = cCurrent.parent;
		}
		listPoint.Reverse();
		return listPoint.ToArray();
	}
}
