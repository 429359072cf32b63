/*
 * Serializes a nested ack_user_list with ProtocolSerializer into a memory stream, rewinds it and
 * reads it back, then checks that values at each nesting level survive: a 64-bit sequence,
 * strings, a negative number, a filled byte array and an empty one.
 */
using System.IO;
using packet;
using Xunit;

namespace Game.Tests
{
    public class PacketProtocolTests
    {
        [Fact]
        public void UserList_RoundTripsWithNestedAccountCharactersAndItems()
        {
            ack_user user = new ack_user();
            // 9000000000 is above int.MaxValue (2147483647), so this round trip only passes if
            // sequence is carried as a full 64-bit value.
            user.accInfo = new ack_account { sequence = 9000000000L, nickname = "boss", level = 30, guildSeq = 12, vipPointAcc = 77 };
            user.chars.Add(new ack_character { code = 101, level = 5, jewel = new byte[] { 1, 2, 3 } });
            user.chars.Add(new ack_character { code = 102, exp = -1 });
            user.items.Add(new ack_item { sequence = 1, code = 500, count = 3, attribute = new byte[0] });
            ack_user_list sent = new ack_user_list { result = 1 };
            sent.users.Add(user);

            ProtocolSerializer model = new ProtocolSerializer();
            MemoryStream stream = new MemoryStream();
            model.Serialize(stream, sent);
            // Serialize leaves the position at the end of what it wrote; rewinding lets
            // Deserialize start at the first byte.
            stream.Position = 0;
            ack_user_list got = (ack_user_list)model.Deserialize(stream, null, typeof(ack_user_list));

            Assert.Equal(1, got.result);
            ack_user u = Assert.Single(got.users);
            Assert.Equal(9000000000L, u.accInfo.sequence);
            Assert.Equal("boss", u.accInfo.nickname);
            Assert.Equal(12, u.accInfo.guildSeq);
            Assert.Equal(77, u.accInfo.vipPointAcc);
            Assert.Equal(2, u.chars.Count);
            Assert.Equal(new byte[] { 1, 2, 3 }, u.chars[0].jewel);
            Assert.Equal(-1, u.chars[1].exp);
            Assert.Equal(500, Assert.Single(u.items).code);
            Assert.Empty(u.items[0].attribute);
        }
    }
}
