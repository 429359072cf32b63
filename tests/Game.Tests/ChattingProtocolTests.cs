/*
 * Checks that chatting protocol messages survive the protobuf serializer: each test builds a
 * message, writes it to memory and reads it back through RoundTrip, then compares fields. Besides
 * the values set, the tests check defaults the types fill in themselves, and that an enum value
 * with no defined name is refused.
 */
using System.IO;
using marble.gsf.chatting.constant;
using marble.gsf.chatting.protocol;
using Xunit;

namespace Game.Tests
{
    public class ChattingProtocolTests
    {
        /// <summary>
        /// Writes value to a fresh stream and reads a new T back from the same bytes.
        /// </summary>
        static T RoundTrip<T>(T value)
        {
            ChattingProtocol_Unity_Serializer model = new ChattingProtocol_Unity_Serializer();
            MemoryStream stream = new MemoryStream();
            model.Serialize(stream, value);
            // Writing leaves the position at the end; without rewinding, Deserialize would see no
            // bytes.
            stream.Position = 0;
            // Passing null instead of an existing object makes the model create a new T rather
            // than merge into one.
            return (T)model.Deserialize(stream, null, typeof(T));
        }

        [Fact]
        public void ChattingNotice_RoundTrips()
        {
            guild_chatting_room_chatting_ntf sent = new guild_chatting_room_chatting_ntf();
            sent.from_user_id = "user-7";
            sent.chatting_msg = new chatting_message();
            sent.chatting_msg.message_type = message_type.message_type_system;
            // Mixed Hangul and Latin text checks that non-ASCII characters come back unchanged.
            sent.chatting_msg.payload = "안녕 guild";

            // msgid is never set on sent, so the first check below shows the notice type supplies
            // its own id.
            guild_chatting_room_chatting_ntf got = RoundTrip(sent);

            Assert.Equal(MsgId.GUILD_CHATTING_ROOM_CHAT_NTF, got.msgid);
            Assert.Equal("user-7", got.from_user_id);
            Assert.Equal(message_type.message_type_system, got.chatting_msg.message_type);
            Assert.Equal("안녕 guild", got.chatting_msg.payload);
        }

        [Fact]
        public void ServerConfig_RoundTripsIncludingNonDefaultMulticastTypes()
        {
            chatting_server_config sent = new chatting_server_config();
            sent.gsf_server_config = new marble.gsf.constant.GSFServerConfig();
            // Each qos block gets distinct period and count values, so a field read from the wrong
            // block would fail the checks.
            sent.user_qos = new qos_info { period_msec = 1000, max_count = 5 };
            sent.channel_qos = new qos_info { period_msec = 2000, max_count = 6 };
            sent.guild_qos = new qos_info { period_msec = 3000, max_count = 7 };
            sent.zone_qos = new qos_info { period_msec = 4000, max_count = 8 };
            sent.multi_qos = new qos_info { period_msec = 5000, max_count = 9 };
            sent.max_users_per_channel = 300;
            sent.redis_stat = new connection_info { address = "127.0.0.1", port = 6379, ping_interval_sec = 15 };
            sent.mobileauth_sign_in = new mobileauth_sign_in { mobileauth_config = new connection_info { address = "127.0.0.1", port = 8080 }, game_code = "g", api_key = "k" };
            sent.channel_chatting_multicast_type = multicast_type.multicast_type_redis;
            sent.guild_chatting_multicast_type = multicast_type.multicast_type_udp;
            sent.log_severity_level = 0;

            chatting_server_config got = RoundTrip(sent);

            Assert.NotNull(got.gsf_server_config);
            Assert.Equal(5000, got.multi_qos.period_msec);
            Assert.Equal(7, got.guild_qos.max_count);
            Assert.Equal(300, got.max_users_per_channel);
            Assert.Equal(6379, got.redis_stat.port);
            Assert.Equal(15, got.redis_stat.ping_interval_sec);
            // connect_timeout_msec here, and zone_chatting_multicast_type and
            // http_session_timeout_sec below, are never set on sent; these asserts pin the values
            // the types supply by default.
            Assert.Equal(5000, got.redis_stat.connect_timeout_msec);
            Assert.Equal("k", got.mobileauth_sign_in.api_key);
            Assert.Equal(8080, got.mobileauth_sign_in.mobileauth_config.port);
            Assert.Equal(multicast_type.multicast_type_redis, got.channel_chatting_multicast_type);
            Assert.Equal(multicast_type.multicast_type_udp, got.guild_chatting_multicast_type);
            Assert.Equal(multicast_type.multicast_type_udp, got.zone_chatting_multicast_type);
            Assert.Equal(0, got.log_severity_level);
            Assert.Equal(120, got.http_session_timeout_sec);
        }

        [Fact]
        public void UndefinedMsgId_IsRefusedOnWrite()
        {
            ping_req sent = new ping_req();
            // 9999 has no name in MsgId, so writing fails inside Serialize and nothing is read
            // back.
            sent.msgid = (MsgId)9999;

            Assert.Throws<ProtoBuf.ProtoException>(() => RoundTrip(sent));
        }
    }
}
