/*
 * Gathers one guild member's display data into a single shape, filled from either an
 * OrdealGuildMember or an InfinityData, so the guild-member widgets can show both modes alike.
 * m_nStateValue holds the ordeal stage in one case and the tower stage in the other.
 */
using Common;
using UnityEngine;

public class ContentsGuildMemberUIInfo
{
	//This is UserSeq
	public long	m_lUserSeq;
	public int	m_nGameDb;
	public string m_strNickName;
	public int	m_nAccLevel;
	public int	m_nRepresentChar;
	public int	m_nRepresentAvatar;
	public int	m_nStateValue;
	
	public void SetInfo(OrdealGuildMember _cOrdealGuildMember)
	{
		// A null member returns at once, so every field keeps its earlier value.
		if(_cOrdealGuildMember == null) return;
		
		m_lUserSeq = _cOrdealGuildMember.userSeq;
		m_nGameDb = _cOrdealGuildMember.gameDb;
		m_strNickName = _cOrdealGuildMember.nickName;
		m_nAccLevel = _cOrdealGuildMember.accLevel;
		m_nRepresentChar = _cOrdealGuildMember.representChar;
		m_nRepresentAvatar = _cOrdealGuildMember.representAvatar;
		m_nStateValue = _cOrdealGuildMember.ordealStage;
	}
	
	
	public void SetInfo(InfinityData _cInfinityData)
	{
		m_lUserSeq = _cInfinityData.userSeq;
		m_nGameDb = _cInfinityData.gameDb;
		m_strNickName = _cInfinityData.nickName;
		m_nAccLevel = _cInfinityData.level;
		m_nRepresentChar = _cInfinityData.representChar;
		m_nRepresentAvatar = _cInfinityData.representAvatar;
		m_nStateValue = _cInfinityData.stage;
	}
}
