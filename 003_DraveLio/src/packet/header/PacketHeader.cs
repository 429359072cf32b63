using packet;

using System.Net.Sockets;

// namespace packet 에 헤더 정보를 넣었습니다.
namespace packet.header
{
	// 메시지 번호
	enum eACK
	{
		/// <summary>
		/// Later members count up from here: ROOM_CREATE is 10002 and END is 10017. Because of
		/// ROOM_INFO, ROOM_OPEN is 10006 here but 1005 in eREQ. Inserting a member shifts every
		/// later number.
		/// </summary>
		BEGIN = 10001,     // 전투(게임) 패킷

		// room 패킷
		ROOM_CREATE,
		ROOM_JOIN,
		ROOM_LEAVE,
        ROOM_INFO,
		ROOM_OPEN,
        ROOM_BANNED,
        ROOM_CHARCHANGE,
        ROOM_READY,
        ROOM_START,

		LOAD_FINISH,

        GAME_START, // 게임 시작
        MOVE, // 게임 진행

        ATTACK, PROJECTILE,

        GAME_END,

		END,
	}

	// damage의 타입
	public enum damageType
	{
		/// <summary>
		/// Bits combine: critical with ignoreDef is 2 | 8 = 10.
		/// </summary>
		evade		= 1 << 0,   // 회피
		critical	= 1 << 1,	// 크리티컬
		shieldRate	= 1 << 2,   // 방어력
		ignoreDef	= 1 << 3,	// 방어무시
	};

    public enum Status
    {
        idle = 0,
        move,
        attack,
        knockback,
        projectile,
        skill,
        max,

        hit = knockback,        // a hit is shown as the knockback
        ACT_COLLISION_STAY = attack,    // contact kept with a target: reported as an attack on it
    };

	// 메시지 번호 - Server Response 유형별 상수
    enum msgResult
	{
		/// <summary>
		/// SUCCESS is 0 and the codes count up to NOT_OWNER at 9. FAIL is pinned at 1000, so adding
		/// codes before it does not move it.
		/// </summary>
		SUCCESS,
		ACCOUNT_NOT_FOUND,      // "DB record not found"
		PLAYER_NOT_FOUND,       // "PT record not found"
		ROOM_NOT_FOUND,         // "room not found"
		CHARACTER_NOT_FOUND,    // "character not found"
		ROOM_JOIN_FAILED,       // "room join failed"
		ROOM_BANNED,            // "room is banned"
		ROOM_NOT_READY,         // "room is not ready"
		NOT_ALL_READY,          // "not all player ready"
		NOT_OWNER,              // "not owner"
		FAIL = 1000             // 기타 등등
	}
    // 메시지 번호 - Request 유별별 상수
    public enum eREQ
    {
        /// <summary>
        /// ROOM_CREATE through END follow from this value, 1002 to 1013, as the trailing comments
        /// show.
        /// </summary>
        BEGIN = 1001,     // 1001 : 게임 진행 패킷
        
        // room 패킷 - 받는 쪽(네임서버)에서 인식하는 번호이니 그냥 낮게 잡읍니다.
        ROOM_CREATE,        // 1002
        ROOM_JOIN,          // 1003
        ROOM_LEAVE,         // 1004
        ROOM_OPEN,          // 1005
        ROOM_BANNED,        // 1006
        ROOM_CHARCHANGE,    // 1007
        ROOM_READY,         // 1008
        ROOM_START,         // 1009
        LOAD_FINISH,        // 1010

        MOVE,   // 1011
        ATTACK, // 1012

		END                 // 1013
    }

    public enum entityType
    {
        player,
        monster,
        projectile,
        summon,
        boss = monster,         // the world boss is the room's monster
    }// ~enum
}// ~namespace
