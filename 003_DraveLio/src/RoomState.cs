using UnityEngine;

//현재 있는 방에 대한 정보.
public class RoomState
{
	public bool					m_bIsRoomOwner		= false;		//ROOM OWNER 여부
	public bool					m_bIsRoomOpen		= false;		//open 중인 방.

	public int					m_nRoomOwnerSeq		= -1;	//roomowner seq
	public int					m_nRoomUID			= -1;	//room uniqeu key
	public int					m_nRoomNo			= -1;	//배틀 시작 시 들어가야함.

	#region public
	/// <summary>
	/// The constructor calls Init, so a new room and a reset room share the same defaults: not
	/// owner, closed, and -1 ids.
	/// </summary>
	public RoomState()			{ Init(); }
	public void Init()
	{
		m_bIsRoomOpen		= false;
		m_bIsRoomOwner		= false;
		m_nRoomNo			= -1;
		m_nRoomUID			= -1;
		m_nRoomOwnerSeq		= -1;
	}
	#endregion
}
