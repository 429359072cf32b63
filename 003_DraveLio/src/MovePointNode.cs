/*
 * Builds a tree of named movement points, each holding a Transform, with children stored by name
 * in their parent's dictionary. AddChild searches from the node it is called on for the parent
 * name and attaches a new node there. FindNode searches depth-first and returns the first match in
 * dictionary enumeration order.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovePointNode
{
	/// <summary>
	///  열거자 
	/// </summary>
	public enum eNodeName
	{		
		ENM_NONE = -1,		
		ENM_ROOT,  // 최상위 노드 이름
		ENM_MID_2,
		ENM_MID_2_1,
		ENM_MID_3,
		ENM_MID_3_1,		
		ENM_MID_3_2,
		ENM_MID_3_3,
		ENM_MID_4,
		ENM_MID_4_1,
		ENM_MID_5,		
		ENM_MID_5_2,		
		ENM_MID_6,
		ENM_MID_6_1,
		ENM_MID_6_1_1,
		ENM_MID_6_1_2,
		ENM_MID_6_1_3,
		ENM_SHOP,	//상점
		ENM_ARENA,  //원정
		ENM_GUILD,	//수하회
		ENM_SMITHY, //대장간
		ENM_CAMPAIGN, //전투
		ENM_SCARECROW_1, //도전(허수아비)
		ENM_SCARECROW_2, //도전(허수아비)
		ENM_MISTERY_CIRCLE, //대장간에 있는 신비한 원환
		ENM_MAX_COUNT   				
					
	}//eNodeName		
	
	/// <summary>
	/// Null on the root and on any node not attached through AddChild.
	/// </summary>
	public MovePointNode	m_cParentNode = null;				//부모 노드 포인터
	public Transform		m_trNode = null;					//노드 트랜스폼
	public eNodeName 		m_eNodeName = eNodeName.ENM_NONE;	//노드 이름
	public bool				m_bIsLeafNode = false;				//말단 노드 여부

	public Dictionary<eNodeName, MovePointNode> m_dicChildNodeList = new Dictionary<eNodeName, MovePointNode>();
	/// <summary>
	/// If the parent name is not found, the new node is silently dropped. A second child with the
	/// same name under one parent makes Dictionary.Add throw ArgumentException.
	/// </summary>
	public void AddChild(eNodeName _eParentName, eNodeName _eNodeName, Transform _trNode, bool _bIsLeafNode)
	{
		MovePointNode addNode = new MovePointNode();
		addNode.m_eNodeName = _eNodeName;
		addNode.m_trNode = _trNode;
		addNode.m_bIsLeafNode = _bIsLeafNode;

		MovePointNode retNode = FindNode(_eParentName);
		if (retNode != null)
		{
			addNode.m_cParentNode = retNode;
			retNode.m_dicChildNodeList.Add(_eNodeName, addNode);
		}
	}
	
	public MovePointNode FindNode(eNodeName _eNodeName)
	{
		// A name used in two branches resolves to whichever match the search reaches first.
		if (m_eNodeName == _eNodeName)
			return this;
		
		if (m_dicChildNodeList == null)
			return null;
		
		MovePointNode retNode = new MovePointNode();
		foreach (var item in m_dicChildNodeList)
		{
			retNode = item.Value.FindNode(_eNodeName);
			if (retNode != null)
				return retNode;
		}
		
		return null;
	}
}
