// Stand-in for the game's world-boss room server: speaks the frame of 003's packet.connector (9 bytes little-endian:
// body length, protocol id, body type; then the body) with the protobuf bodies of 005's packets, on 127.0.0.1.
// It keeps the rooms itself: create, join, leave, open, ban, character change, ready, start, load finish, moves and
// attacks on the boss, answered with the acks (eACK) to the sender and to the room.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
    /// <summary>
    /// The room server. Start(port) listens on 127.0.0.1 (port 0 picks a free one). Rooms are found by world-boss uid
    /// and room number; a join with room number 0 takes the first open room of that uid that has not started. The
    /// room's owner is its creator; a room holds MaxMembers players. A player's account, heroes and items come from Players
    /// (a default account when absent). Attacks take their damage from the attacker's load-finish power and bring the
    /// room's boss down from BossHp; the last hit ends the game. Test knobs: CreateRoom (a room owned by a player who
    /// is not connected), DropAll (closes every connection, the listener stays).
    /// </summary>
    public sealed class RoomServer
    {
        // Requests (packet.header.eREQ).
        public const uint REQ_ROOM_CREATE = 1002, REQ_ROOM_JOIN = 1003, REQ_ROOM_LEAVE = 1004, REQ_ROOM_OPEN = 1005, REQ_ROOM_BANNED = 1006;
        public const uint REQ_ROOM_CHARCHANGE = 1007, REQ_ROOM_READY = 1008, REQ_ROOM_START = 1009, REQ_LOAD_FINISH = 1010, REQ_MOVE = 1011, REQ_ATTACK = 1012;
        // Acks (packet.header.eACK).
        public const uint ACK_ROOM_CREATE = 10002, ACK_ROOM_JOIN = 10003, ACK_ROOM_LEAVE = 10004, ACK_ROOM_INFO = 10005, ACK_ROOM_OPEN = 10006;
        public const uint ACK_ROOM_CHARCHANGE = 10008, ACK_ROOM_READY = 10009, ACK_ROOM_START = 10010, ACK_LOAD_FINISH = 10011;
        public const uint ACK_GAME_START = 10012, ACK_MOVE = 10013, ACK_ATTACK = 10014, ACK_GAME_END = 10016;
        // Results (packet.header.msgResult).
        public const int SUCCESS = 0, ROOM_NOT_FOUND = 3, CHARACTER_NOT_FOUND = 4, ROOM_JOIN_FAILED = 5, ROOM_BANNED = 6;
        public const int NOT_ALL_READY = 8, NOT_OWNER = 9;
        // Body types (packet.eMESSEGETYPE), point states (packet.header.Status) and entity types.
        const byte PROTO_BUF = 1, EMPTY = 2;
        public const int STATE_ATTACK = 2, ENTITY_PLAYER = 0;

        /// <summary>A player's account as the room shows it; Chars are (hero code, level), Items what the heroes wear.</summary>
        public sealed class RoomPlayer
        {
            public string Nickname;
            public int Level = 1;
            public int RepresentChar;
            public List<KeyValuePair<int, int>> Chars = new List<KeyValuePair<int, int>>();
            public List<RoomItem> Items = new List<RoomItem>();
        }

        /// <summary>An item as the room shows it: its sequence, code, type and the hero (code) wearing it.</summary>
        public sealed class RoomItem
        {
            public long Sequence, Code;
            public int Type, CharacterCode;
        }

        public sealed class Member
        {
            public long Sequence;
            public int GameDb;
            public TcpSession Session;
            public bool Ready;
            public bool Loaded;
            public int PowerMin, PowerMax;
        }

        public sealed class Room
        {
            public int Uid;
            public int No;
            public long Owner;
            public bool Open;
            public bool Started;
            public long BossHp;
            public readonly List<Member> Members = new List<Member>();
            public readonly HashSet<long> Banned = new HashSet<long>();
        }

        readonly LocalTcpServer m_server;
        readonly object m_lock = new object();
        readonly List<Room> m_rooms = new List<Room>();
        int m_nextRoomNo = 1;

        public readonly Dictionary<long, RoomPlayer> Players = new Dictionary<long, RoomPlayer>();
        public int MaxMembers = 4;
        public long BossHp = 100000;
        /// <summary>"sequence: protocol" for every request received, in order (a move or attack: "sequence: protocol state").</summary>
        public readonly List<string> Log = new List<string>();

        public RoomServer()
        {
            m_server = new LocalTcpServer("room-standin", ReadLoop, Closed);
        }

        public int Start(int port = 0) { return m_server.Start(port); }
        public void Stop() { m_server.Stop(); }
        public void DropAll() { m_server.DropAll(); }

        /// <summary>A room of the world boss uid owned by a player who is not connected.</summary>
        public Room CreateRoom(int uid, long owner, bool open)
        {
            lock (m_lock)
            {
                Room room = new Room { Uid = uid, No = m_nextRoomNo++, Owner = owner, Open = open, BossHp = BossHp };
                room.Members.Add(new Member { Sequence = owner, Ready = true });
                m_rooms.Add(room);
                return room;
            }
        }

        public Room RoomOf(long sequence) { lock (m_lock) return m_rooms.FirstOrDefault(r => r.Members.Any(m => m.Sequence == sequence)); }

        // ---- the connection -------------------------------------------------------------------------------------

        void ReadLoop(TcpSession session)
        {
            byte[] header = new byte[9];
            while (session.ReadFully(header))
            {
                uint length = BitConverter.ToUInt32(header, 0);
                uint protocol = BitConverter.ToUInt32(header, 4);
                byte[] body = new byte[length];
                if (!session.ReadFully(body))
                    break;
                lock (m_lock)
                    Answer(session, protocol, new WireReader(body));
            }
        }

        void Closed(TcpSession session)
        {
            lock (m_lock)
            {
                Member member = session.State as Member;
                if (member != null)
                    Leave(member);
            }
        }

        Room RoomOf(Member member) { return m_rooms.FirstOrDefault(r => r.Members.Contains(member)); }

        void Answer(TcpSession session, uint protocol, WireReader req)
        {
            Member me = session.State as Member;
            lock (Log)
                Log.Add((me != null ? me.Sequence : req.Long(1)) + ": " + protocol + (protocol == REQ_MOVE || protocol == REQ_ATTACK ? " " + req.Int(4) : ""));

            if (protocol == REQ_ROOM_CREATE || protocol == REQ_ROOM_JOIN)
            {
                // req_join: sequence, gamedb, uid, roomNo.
                me = new Member { Sequence = req.Long(1), GameDb = req.Int(2), Session = session };
                int uid = req.Int(3), roomNo = req.Int(4);
                if (protocol == REQ_ROOM_CREATE)
                    Create(me, uid);
                else
                    Join(me, uid, roomNo);
                return;
            }

            Room room = me == null ? null : RoomOf(me);
            if (room == null)
            {
                Send(session, AckFor(protocol), Result(ROOM_NOT_FOUND, 0));
                return;
            }

            switch (protocol)
            {
                case REQ_ROOM_LEAVE:
                    Leave(me);
                    break;
                case REQ_ROOM_OPEN:
                    if (me.Sequence != room.Owner)
                    {
                        Send(session, ACK_ROOM_OPEN, Result(NOT_OWNER, 0));
                        break;
                    }
                    room.Open = req.Int(1) != 0;
                    Broadcast(room, ACK_ROOM_OPEN, Result(SUCCESS, room.Open ? 1 : 0));
                    break;
                case REQ_ROOM_BANNED:
                    {
                        long target = req.Long(1);
                        Member banned = room.Members.FirstOrDefault(m => m.Sequence == target);
                        if (me.Sequence != room.Owner || banned == null || banned == me)
                        {
                            Send(session, ACK_ROOM_LEAVE, Result(me.Sequence != room.Owner ? NOT_OWNER : ROOM_NOT_FOUND, target));
                            break;
                        }
                        // The banned player hears ROOM_BANNED, the others an ordinary leave.
                        room.Banned.Add(target);
                        room.Members.Remove(banned);
                        if (banned.Session != null)
                        {
                            Send(banned.Session, ACK_ROOM_LEAVE, Result(ROOM_BANNED, target));
                            banned.Session.State = null;
                        }
                        Broadcast(room, ACK_ROOM_LEAVE, Result(SUCCESS, target));
                    }
                    break;
                case REQ_ROOM_CHARCHANGE:
                    {
                        RoomPlayer player = Player(me.Sequence);
                        int code = req.Int(1);
                        if (player.Chars.Count > 0 && !player.Chars.Any(c => c.Key == code))
                        {
                            Send(session, ACK_ROOM_CHARCHANGE, new WireWriter().Int(1, CHARACTER_NOT_FOUND));
                            break;
                        }
                        player.RepresentChar = code;
                        Broadcast(room, ACK_ROOM_CHARCHANGE, new WireWriter().Int(1, SUCCESS).Message(2, User(me)));
                    }
                    break;
                case REQ_ROOM_READY:
                    me.Ready = req.Int(1) != 0;
                    Broadcast(room, ACK_ROOM_READY, Result(SUCCESS, me.Sequence));
                    break;
                case REQ_ROOM_START:
                    {
                        int result = me.Sequence != room.Owner ? NOT_OWNER
                            : room.Members.Any(m => m.Sequence != room.Owner && !m.Ready) ? NOT_ALL_READY : SUCCESS;
                        if (result != SUCCESS)
                        {
                            Send(session, ACK_ROOM_START, Result(result, room.No));
                            break;
                        }
                        room.Started = true;
                        room.BossHp = BossHp;
                        Broadcast(room, ACK_ROOM_START, Result(SUCCESS, room.No));
                    }
                    break;
                case REQ_LOAD_FINISH:
                    {
                        // req_load_finish: power_min 24, power_max 25.
                        me.Loaded = true;
                        me.PowerMin = req.Int(24);
                        me.PowerMax = req.Int(25);
                        int loaded = room.Members.Count(m => m.Loaded || m.Session == null);
                        Broadcast(room, ACK_LOAD_FINISH, Result(SUCCESS, loaded));
                        if (loaded == room.Members.Count)
                            Broadcast(room, ACK_GAME_START, null);
                    }
                    break;
                case REQ_MOVE:
                case REQ_ATTACK:
                    Point(room, me, req);
                    break;
            }
        }

        // ---- rooms ----------------------------------------------------------------------------------------------

        void Create(Member me, int uid)
        {
            Room room = new Room { Uid = uid, No = m_nextRoomNo++, Owner = me.Sequence, BossHp = BossHp };
            me.Ready = true;
            room.Members.Add(me);
            m_rooms.Add(room);
            me.Session.State = me;
            Send(me.Session, ACK_ROOM_INFO, RoomInfo(room));
            Send(me.Session, ACK_ROOM_CREATE, Result(SUCCESS, room.No));
            Send(me.Session, ACK_ROOM_JOIN, Users(SUCCESS, room.Members));
        }

        void Join(Member me, int uid, int roomNo)
        {
            Room room = roomNo != 0
                ? m_rooms.FirstOrDefault(r => r.Uid == uid && r.No == roomNo)
                : m_rooms.FirstOrDefault(r => r.Uid == uid && r.Open && !r.Started && r.Members.Count < MaxMembers && !r.Banned.Contains(me.Sequence));
            int result = room == null ? ROOM_NOT_FOUND
                : room.Banned.Contains(me.Sequence) ? ROOM_BANNED
                : room.Started || room.Members.Count >= MaxMembers || room.Members.Any(m => m.Sequence == me.Sequence) ? ROOM_JOIN_FAILED
                : SUCCESS;
            if (result != SUCCESS)
            {
                Send(me.Session, ACK_ROOM_JOIN, new WireWriter().Int(1, result));
                return;
            }

            room.Members.Add(me);
            me.Session.State = me;
            Send(me.Session, ACK_ROOM_INFO, RoomInfo(room));
            Send(me.Session, ACK_ROOM_JOIN, Users(SUCCESS, room.Members));
            foreach (Member other in room.Members.Where(m => m != me && m.Session != null))
                Send(other.Session, ACK_ROOM_JOIN, Users(SUCCESS, new List<Member> { me }));
        }

        /// <summary>A member leaves; an owner's leave tells everyone (they leave in turn) and an empty room goes.</summary>
        void Leave(Member me)
        {
            Room room = RoomOf(me);
            if (me.Session != null)
                me.Session.State = null;
            if (room == null)
                return;
            Broadcast(room, ACK_ROOM_LEAVE, Result(SUCCESS, me.Sequence));
            room.Members.Remove(me);
            if (room.Members.All(m => m.Session == null))
                m_rooms.Remove(room);
        }

        /// <summary>A move is shown to the others; an attack hits the boss with the attacker's power.</summary>
        void Point(Room room, Member me, WireReader req)
        {
            // req_point: x 1, y 2, dir 3, stateType 4, stateValue 5, bumped 6, to 7.
            int x = req.Int(1), y = req.Int(2), state = req.Int(4);
            if (state != STATE_ATTACK)
            {
                WireWriter point = new WireWriter().Int(1, me.Sequence).Int(2, x).Int(3, y).Int(4, req.Int(3))
                    .Int(5, ENTITY_PLAYER).Int(6, state).Int(7, req.Int(5));
                foreach (Member other in room.Members.Where(m => m != me && m.Session != null))
                    Send(other.Session, ACK_MOVE, point);
                return;
            }

            if (!room.Started || room.BossHp <= 0)
            {
                Send(me.Session, ACK_ATTACK, new WireWriter().Int(1, ENTITY_PLAYER).Int(2, me.Sequence));
                return;
            }
            WireWriter attack = new WireWriter().Int(1, ENTITY_PLAYER).Int(2, me.Sequence).Int(3, x).Int(4, y).Int(5, req.Int(6));
            foreach (long target in req.Longs(7))
            {
                long damage = Math.Max(1, (me.PowerMin + me.PowerMax) / 2);
                room.BossHp = Math.Max(0, room.BossHp - damage);
                // ack_atkData: sequence, x, y, damageType, damageValue, damageIdx, attrDamageType, attrDamageValue, hp.
                attack.Message(6, new WireWriter().Int(1, target).Int(2, x).Int(3, y).Int(4, 0).Int(5, damage).Int(6, 1).Int(9, room.BossHp));
            }
            Broadcast(room, ACK_ATTACK, attack);
            if (room.BossHp == 0)
                Broadcast(room, ACK_GAME_END, null);
        }

        // ---- messages -------------------------------------------------------------------------------------------

        RoomPlayer Player(long sequence)
        {
            RoomPlayer player;
            if (!Players.TryGetValue(sequence, out player))
                Players[sequence] = player = new RoomPlayer { Nickname = "player" + sequence };
            return player;
        }

        /// <summary>ack_user: accInfo{sequence, gamedb, nickname, level, representChar}, chars{code, level}, items{sequence, code, type, count, characterCode}.</summary>
        WireWriter User(Member member)
        {
            RoomPlayer player = Player(member.Sequence);
            WireWriter account = new WireWriter().Int(1, member.Sequence).Int(2, member.GameDb).Str(3, player.Nickname)
                .Int(4, player.Level).Int(15, player.RepresentChar);
            WireWriter user = new WireWriter().Message(1, account);
            foreach (KeyValuePair<int, int> hero in player.Chars)
                user.Message(2, new WireWriter().Int(1, hero.Key).Int(2, hero.Value).Bytes(4, new byte[0]));
            foreach (RoomItem item in player.Items)
                user.Message(3, new WireWriter().Int(1, item.Sequence).Int(2, item.Code).Int(3, item.Type).Int(4, 1).Int(5, item.CharacterCode).Bytes(7, new byte[0]));
            return user;
        }

        WireWriter Users(int result, List<Member> members)
        {
            WireWriter list = new WireWriter().Int(1, result);
            foreach (Member member in members)
                list.Message(2, User(member));
            return list;
        }

        static WireWriter RoomInfo(Room room)
        {
            return new WireWriter().Int(1, room.Uid).Int(2, room.No).Int(3, room.Owner);
        }

        /// <summary>ack_msgInt32 / ack_msgInt64: result, value.</summary>
        static WireWriter Result(int result, long value)
        {
            return new WireWriter().Int(1, result).Int(2, value);
        }

        /// <summary>The ack of a request: eACK has ROOM_INFO after ROOM_LEAVE and GAME_START after LOAD_FINISH.</summary>
        static uint AckFor(uint request) { return request + 9000 + (request >= REQ_ROOM_OPEN ? 1u : 0u) + (request >= REQ_MOVE ? 1u : 0u); }

        static void Broadcast(Room room, uint protocol, WireWriter body)
        {
            foreach (Member member in room.Members.Where(m => m.Session != null).ToList())
                Send(member.Session, protocol, body);
        }

        public static bool Send(TcpSession session, uint protocol, WireWriter body)
        {
            return session.Send(Frame(protocol, body));
        }

        /// <summary>The frame: length, protocol, body type, body; a null body goes as EMPTY.</summary>
        public static byte[] Frame(uint protocol, WireWriter body)
        {
            byte[] bytes = body == null ? new byte[0] : body.ToArray();
            byte[] frame = new byte[9 + bytes.Length];
            BitConverter.GetBytes((uint)bytes.Length).CopyTo(frame, 0);
            BitConverter.GetBytes(protocol).CopyTo(frame, 4);
            frame[8] = body == null ? EMPTY : PROTO_BUF;
            bytes.CopyTo(frame, 9);
            return frame;
        }
    }
}
