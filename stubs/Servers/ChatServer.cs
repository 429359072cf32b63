// Stand-in for the game's chat server: speaks the GSF frame of 004_marble (a 4-byte big-endian length, then the
// GSFMessage protobuf: header{msgId}, payload) with the chatting protocol of 001/002 as payloads, on 127.0.0.1.
// It answers sign-in, ping, channel join/leave/move/chat, guild, zone and multi-room chat, whisper and notification
// requests from its own state, and pushes the notices (_NTF) to the room's members. Payloads are never ciphered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
    /// <summary>
    /// The chat server. Start(port) listens on 127.0.0.1 (port 0 picks a free one; Port tells which). A client signs in
    /// with a user id, joins a channel by number (one at a time), a guild room by guild id and the one zone room; a chat
    /// request reaches every member of its room, the sender included. Test knobs: SignInError (a chatting error code
    /// for every sign-in), FullChannels (channel numbers that answer err_limit_max_users), Notify/Say (server-side
    /// messages), DropAll (closes every connection, the listener stays).
    /// </summary>
    public sealed class ChatServer
    {
        // Message ids of the chatting protocol (MsgId): a request X is answered with X + 1 and noticed with X + 2.
        public const int SIGNIN_REQ = 1, SIGNIN_RES = 2, PING_REQ = 3, PING_RES = 4;
        public const int WHISPER_REQ = 100;
        public const int CHANNEL_JOIN_REQ = 200, CHANNEL_JOIN_RES = 201, CHANNEL_LEAVE_REQ = 202, CHANNEL_LEAVE_RES = 203;
        public const int CHANNEL_CHAT_REQ = 204, CHANNEL_CHAT_RES = 205, CHANNEL_CHAT_NTF = 206, CHANNEL_MOVE_REQ = 207, CHANNEL_MOVE_RES = 208;
        public const int GUILD_JOIN_REQ = 301, GUILD_LEAVE_REQ = 304, GUILD_CHAT_REQ = 307, GUILD_WITHDRAW_REQ = 310;
        public const int ZONE_JOIN_REQ = 400, ZONE_LEAVE_REQ = 403, ZONE_CHAT_REQ = 406, ZONE_LIST_REQ = 409;
        public const int MULTI_INVITE_REQ = 500, MULTI_ACCEPT_REQ = 503, MULTI_LEAVE_REQ = 506, MULTI_CHAT_REQ = 509, MULTI_KICK_REQ = 512;
        public const int NOTIFICATION_REQ = 600, NOTIFICATION_NTF = 602;

        // chatting_error_code values it answers with.
        public const int ERR_SUCCESS = 0, ERR_WRONG_USER_ID = 200, ERR_LIMIT_MAX_USERS = 300;
        public const int ERR_INVALID_CHANNEL = 400, ERR_ALREADY_JOINED_CHANNEL = 401, ERR_NOT_JOINED_CHANNEL = 402;
        public const int ERR_ALREADY_JOINED_GUILD = 500, ERR_NOT_JOINED_GUILD = 501, ERR_NOT_BELONGED_GUILD = 502;
        public const int ERR_ALREADY_JOINED_ZONE = 601, ERR_NOT_JOINED_ZONE = 602, ERR_MULTI_NO_PERMISSION = 700;

        // message_type of chatting_message.
        public const int MESSAGE_CHATTING = 1, MESSAGE_NOTIFICATION = 3;

        /// <summary>What the server knows of one connection.</summary>
        public sealed class ChatUser
        {
            public string UserId = string.Empty;
            public bool SignedIn;
            public string GameCode = string.Empty;
            public string ApiKey = string.Empty;
            public int Channel = -1;
            public string Guild;
            public bool InZone;
            public bool InMulti;
            public TcpSession Session;
        }

        readonly LocalTcpServer m_server;
        readonly object m_lock = new object();
        readonly List<ChatUser> m_users = new List<ChatUser>();

        /// <summary>A non-zero chatting error code refuses every sign-in with it.</summary>
        public int SignInError = 0;
        /// <summary>Channel numbers (as the client sends them) that are full.</summary>
        public readonly HashSet<int> FullChannels = new HashSet<int>();
        /// <summary>"user: REQUEST_NAME" for every request received, in order.</summary>
        public readonly List<string> Log = new List<string>();

        public ChatServer()
        {
            m_server = new LocalTcpServer("chat-standin", ReadLoop, Closed);
        }

        public int Port { get { return m_server.Port; } }

        public int Start(int port = 0) { return m_server.Start(port); }
        public void Stop() { m_server.Stop(); }
        public void DropAll() { m_server.DropAll(); }

        /// <summary>The signed-in users now connected.</summary>
        public List<ChatUser> Users { get { lock (m_lock) return m_users.Where(u => u.SignedIn).ToList(); } }

        public ChatUser User(string userId) { lock (m_lock) return m_users.FirstOrDefault(u => u.SignedIn && u.UserId == userId); }

        public string[] LogSnapshot() { lock (Log) return Log.ToArray(); }

        /// <summary>Sends a notification (notification_ntf) to every signed-in user.</summary>
        public void Notify(string text)
        {
            byte[] frame = Frame(NOTIFICATION_NTF, new WireWriter().Int(1, NOTIFICATION_NTF).Message(2, ChattingMessage(MESSAGE_NOTIFICATION, text)));
            foreach (ChatUser user in Users)
                user.Session.Send(frame);
        }

        /// <summary>A message from fromUser (who need not be connected) to everyone in the channel.</summary>
        public void Say(int channel, string fromUser, string text, int messageType = MESSAGE_CHATTING)
        {
            byte[] frame = Frame(CHANNEL_CHAT_NTF, new WireWriter().Int(1, CHANNEL_CHAT_NTF).Str(2, fromUser).Message(3, ChattingMessage(messageType, text)));
            foreach (ChatUser user in Users.Where(u => u.Channel == channel))
                user.Session.Send(frame);
        }

        // ---- the connection -------------------------------------------------------------------------------------

        void ReadLoop(TcpSession session)
        {
            ChatUser user = new ChatUser { Session = session };
            session.State = user;
            lock (m_lock)
                m_users.Add(user);

            byte[] header = new byte[4];
            while (session.ReadFully(header))
            {
                int length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
                byte[] body = new byte[length];
                if (!session.ReadFully(body))
                    break;
                WireReader gsf = new WireReader(body);
                int msgId = gsf.Message(1).Int(1);
                WireReader payload = new WireReader(gsf.Bytes(2));
                lock (m_lock)
                    Answer(user, msgId, payload);
            }
        }

        void Closed(TcpSession session)
        {
            ChatUser user = (ChatUser)session.State;
            lock (m_lock)
            {
                m_users.Remove(user);
                if (user.Guild != null)
                    Notice(Members(u => u.Guild == user.Guild), GUILD_LEAVE_REQ + 2, GuildNotice(GUILD_LEAVE_REQ + 2, user, user.Guild));
            }
        }

        /// <summary>Handles one request under the lock: the answer to the sender and the notices to the room.</summary>
        void Answer(ChatUser user, int msgId, WireReader req)
        {
            lock (Log)
                Log.Add((user.UserId.Length > 0 ? user.UserId : "?") + ": " + msgId);

            if (msgId == SIGNIN_REQ)
            {
                string userId = req.Str(2);
                int error = SignInError != 0 ? SignInError : (userId.Length == 0 ? ERR_WRONG_USER_ID : ERR_SUCCESS);
                if (error == ERR_SUCCESS)
                {
                    user.UserId = userId;
                    user.GameCode = req.Str(4);
                    user.ApiKey = req.Str(5);
                    user.SignedIn = true;
                }
                Reply(user, SIGNIN_RES, error);
                return;
            }
            if (msgId == PING_REQ)
            {
                Reply(user, PING_RES, ERR_SUCCESS);
                return;
            }
            if (!user.SignedIn)
            {
                // Before sign-in every request is refused as from an unknown user.
                Reply(user, msgId + 1, ERR_WRONG_USER_ID);
                return;
            }

            switch (msgId)
            {
                case CHANNEL_JOIN_REQ:
                    {
                        int channel = req.Int(2);
                        int error = channel < 1 ? ERR_INVALID_CHANNEL
                            : user.Channel == channel ? ERR_ALREADY_JOINED_CHANNEL
                            : FullChannels.Contains(channel) ? ERR_LIMIT_MAX_USERS : ERR_SUCCESS;
                        if (error == ERR_SUCCESS)
                            user.Channel = channel;
                        Reply(user, CHANNEL_JOIN_RES, error);
                    }
                    break;
                case CHANNEL_LEAVE_REQ:
                    {
                        int error = user.Channel < 0 ? ERR_NOT_JOINED_CHANNEL : ERR_SUCCESS;
                        user.Channel = -1;
                        Reply(user, CHANNEL_LEAVE_RES, error);
                    }
                    break;
                case CHANNEL_MOVE_REQ:
                    // The move names no channel: the user stays in the one joined.
                    Reply(user, CHANNEL_MOVE_RES, user.Channel < 0 ? ERR_NOT_JOINED_CHANNEL : ERR_SUCCESS);
                    break;
                case CHANNEL_CHAT_REQ:
                    if (user.Channel < 0)
                    {
                        Reply(user, CHANNEL_CHAT_RES, ERR_NOT_JOINED_CHANNEL);
                        break;
                    }
                    Reply(user, CHANNEL_CHAT_RES, ERR_SUCCESS);
                    Notice(Members(u => u.Channel == user.Channel), CHANNEL_CHAT_NTF,
                        new WireWriter().Int(1, CHANNEL_CHAT_NTF).Str(2, user.UserId).Bytes(3, req.Bytes(2) ?? ChattingMessage(MESSAGE_CHATTING, string.Empty).ToArray()));
                    break;

                case GUILD_JOIN_REQ:
                    {
                        string guild = req.Str(2);
                        int error = guild.Length == 0 ? ERR_NOT_BELONGED_GUILD : user.Guild != null ? ERR_ALREADY_JOINED_GUILD : ERR_SUCCESS;
                        if (error == ERR_SUCCESS)
                            user.Guild = guild;
                        WireWriter res = Result(GUILD_JOIN_REQ + 1, error);
                        if (error == ERR_SUCCESS)
                            res.Message(3, GuildInfo(user.Guild));
                        Send(user, GUILD_JOIN_REQ + 1, res);
                        if (error == ERR_SUCCESS)
                            Notice(Members(u => u.Guild == guild && u != user), GUILD_JOIN_REQ + 2, GuildNotice(GUILD_JOIN_REQ + 2, user, guild));
                    }
                    break;
                case GUILD_LEAVE_REQ:
                case GUILD_WITHDRAW_REQ:
                    {
                        string guild = user.Guild;
                        Reply(user, msgId + 1, guild == null ? ERR_NOT_JOINED_GUILD : ERR_SUCCESS);
                        if (guild == null)
                            break;
                        user.Guild = null;
                        WireWriter ntf = msgId == GUILD_LEAVE_REQ ? GuildNotice(msgId + 2, user, guild) : new WireWriter().Int(1, msgId + 2);
                        Notice(Members(u => u.Guild == guild), msgId + 2, ntf);
                    }
                    break;
                case GUILD_CHAT_REQ:
                    if (user.Guild == null)
                    {
                        Reply(user, GUILD_CHAT_REQ + 1, ERR_NOT_JOINED_GUILD);
                        break;
                    }
                    Reply(user, GUILD_CHAT_REQ + 1, ERR_SUCCESS);
                    Notice(Members(u => u.Guild == user.Guild), GUILD_CHAT_REQ + 2,
                        new WireWriter().Int(1, GUILD_CHAT_REQ + 2).Str(2, user.UserId).Bytes(3, req.Bytes(2) ?? ChattingMessage(MESSAGE_CHATTING, string.Empty).ToArray()));
                    break;

                case ZONE_JOIN_REQ:
                case ZONE_LEAVE_REQ:
                case ZONE_CHAT_REQ:
                    {
                        // The one zone room: join, leave and chat notice its members.
                        bool join = msgId == ZONE_JOIN_REQ;
                        int error = join ? (user.InZone ? ERR_ALREADY_JOINED_ZONE : ERR_SUCCESS) : (user.InZone ? ERR_SUCCESS : ERR_NOT_JOINED_ZONE);
                        Reply(user, msgId + 1, error);
                        if (error != ERR_SUCCESS)
                            break;
                        List<ChatUser> members = Members(u => u.InZone || u == user);
                        if (msgId == ZONE_LEAVE_REQ)
                            user.InZone = false;
                        else if (join)
                            user.InZone = true;
                        Notice(members, msgId + 2, new WireWriter().Int(1, msgId + 2));
                    }
                    break;
                case ZONE_LIST_REQ:
                    Reply(user, ZONE_LIST_REQ + 1, ERR_SUCCESS);
                    break;

                case MULTI_INVITE_REQ:
                case MULTI_ACCEPT_REQ:
                case MULTI_LEAVE_REQ:
                case MULTI_CHAT_REQ:
                case MULTI_KICK_REQ:
                    {
                        // One multi room: an invite or accept puts the user in it; leave, chat and kick need it.
                        bool enter = msgId == MULTI_INVITE_REQ || msgId == MULTI_ACCEPT_REQ;
                        int error = enter || user.InMulti ? ERR_SUCCESS : ERR_MULTI_NO_PERMISSION;
                        Reply(user, msgId + 1, error);
                        if (error != ERR_SUCCESS)
                            break;
                        if (enter)
                            user.InMulti = true;
                        List<ChatUser> members = Members(u => u.InMulti);
                        if (msgId == MULTI_LEAVE_REQ)
                            user.InMulti = false;
                        Notice(members, msgId + 2, new WireWriter().Int(1, msgId + 2));
                    }
                    break;

                case WHISPER_REQ:
                    // The whisper names no target: it comes back to its sender.
                    Reply(user, WHISPER_REQ + 1, ERR_SUCCESS);
                    Notice(new List<ChatUser> { user }, WHISPER_REQ + 2, new WireWriter().Int(1, WHISPER_REQ + 2));
                    break;
                case NOTIFICATION_REQ:
                    Reply(user, NOTIFICATION_REQ + 1, ERR_SUCCESS);
                    break;

                default:
                    Console.WriteLine("[chat-standin] unknown message id {0} from {1}", msgId, user.UserId);
                    break;
            }
        }

        // ---- messages -------------------------------------------------------------------------------------------

        List<ChatUser> Members(Func<ChatUser, bool> inRoom)
        {
            return m_users.Where(u => u.SignedIn && inRoom(u)).ToList();
        }

        WireWriter GuildInfo(string guild)
        {
            return new WireWriter().Int(1, Members(u => u.Guild == guild).Count);
        }

        WireWriter GuildNotice(int msgId, ChatUser user, string guild)
        {
            return new WireWriter().Int(1, msgId).Str(2, user.UserId).Message(3, GuildInfo(guild));
        }

        static WireWriter ChattingMessage(int type, string text)
        {
            return new WireWriter().Int(1, type).Str(2, text);
        }

        /// <summary>A response: its msgid, then error_code{value}.</summary>
        static WireWriter Result(int msgId, int error)
        {
            return new WireWriter().Int(1, msgId).Message(2, new WireWriter().Int(1, error));
        }

        static void Reply(ChatUser user, int msgId, int error)
        {
            Send(user, msgId, Result(msgId, error));
        }

        static void Send(ChatUser user, int msgId, WireWriter payload)
        {
            user.Session.Send(Frame(msgId, payload));
        }

        static void Notice(List<ChatUser> users, int msgId, WireWriter payload)
        {
            byte[] frame = Frame(msgId, payload);
            foreach (ChatUser user in users)
                user.Session.Send(frame);
        }

        /// <summary>The GSF frame: big-endian length, then GSFMessage{header{msgId}, payload}.</summary>
        public static byte[] Frame(int msgId, WireWriter payload)
        {
            byte[] body = new WireWriter().Message(1, new WireWriter().Int(1, msgId)).Bytes(2, payload.ToArray()).ToArray();
            byte[] frame = new byte[4 + body.Length];
            frame[0] = (byte)(body.Length >> 24);
            frame[1] = (byte)(body.Length >> 16);
            frame[2] = (byte)(body.Length >> 8);
            frame[3] = (byte)body.Length;
            Array.Copy(body, 0, frame, 4, body.Length);
            return frame;
        }
    }
}
