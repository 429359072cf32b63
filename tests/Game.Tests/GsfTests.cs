/*
 * Exercises the GSF message layer end to end. A message is serialized into a body, framed with a
 * 4-byte big-endian length, cut into arbitrary chunks and reassembled by CombineMessage.
 * Encryption and HMAC are applied and reversed using GSFSerializer's key lists, which are
 * process-wide settings. Finally, a Connector exchanges a ping with a peer thread over a loopback
 * socket. The tests share the Body, Frame, Message and Parse helpers, and each test that needs
 * keys calls SetKeys first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using marble.crypto;
using marble.gsf;
using marble.gsf.error;
using marble.gsf.protocol;
using marble.gsf.chatting.protocol;
using Xunit;

namespace Game.Tests
{
    // One class, so the tests that set GSFSerializer's static key lists never run in parallel.
    public class GsfTests
    {
        /// <summary>
        /// Serializes the whole message, including any hash, with the protocol serializer; these
        /// bytes are what follows the length prefix in a frame.
        /// </summary>
        static byte[] Body(GSFMessage message)
        {
            MemoryStream stream = new MemoryStream();
            new GSFProtocolSerializer().Serialize(stream, message);
            return stream.ToArray();
        }

        // The frame Connector.SendGSFMessage sends: a 4-byte big-endian length, then the body.
        static byte[] Frame(GSFMessage message)
        {
            byte[] body = Body(message);
            // GetBytes follows the host's byte order, so on a little-endian host the reverse
            // yields big-endian; for example, a 20-byte body gets the header 00 00 00 14.
            byte[] header = BitConverter.GetBytes(body.Length);
            Array.Reverse(header);
            byte[] frame = new byte[body.Length + 4];
            header.CopyTo(frame, 0);
            body.CopyTo(frame, 4);
            return frame;
        }

        /// <summary>
        /// Only msgId and payload are set; hashVal keeps its default until SerializeGSFMessage
        /// attaches one.
        /// </summary>
        static GSFMessage Message(int msgId, byte[] payload)
        {
            GSFMessage message = new GSFMessage();
            message.header = new GSFMessageHeader();
            message.header.msgId = msgId;
            message.payload = payload;
            return message;
        }

        static GSFMessage Parse(byte[] body)
        {
            // Reads one body back into a fresh GSFMessage, the step the receiving side performs
            // after CombineMessage has split a frame off the stream.
            return (GSFMessage)new GSFProtocolSerializer().Deserialize(new MemoryStream(body), new GSFMessage(), typeof(GSFMessage));
        }

        [Fact]
        public void CombineMessage_ReassemblesFramesSplitInsideHeaderAndBody()
        {
            // Two frames back to back, so reassembly must find the end of the first by its length
            // and carry the remainder over into the second.
            byte[] first = Frame(Message(301, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }));
            byte[] second = Frame(Message(302, new byte[] { 9, 10, 11 }));
            byte[] stream = new byte[first.Length + second.Length];
            first.CopyTo(stream, 0);
            second.CopyTo(stream, first.Length);

            // Cuts after 1 and 3 header bytes, inside the first body, and in the second header.
            int[] cuts = { 1, 3, 9, first.Length + 2, stream.Length };
            // done collects finished bodies, and pending carries a partly read frame from one call
            // to the next, which is why both are passed by ref.
            List<MessageBuffer> done = new List<MessageBuffer>();
            MessageBuffer pending = null;
            int pos = 0;
            foreach (int cut in cuts)
            {
                // Each chunk runs from the previous cut to this one, so the five calls cover the
                // stream exactly once: 0 to 1, 1 to 3, 3 to 9, 9 to two bytes into the second
                // frame, then the rest.
                byte[] chunk = new byte[cut - pos];
                Array.Copy(stream, pos, chunk, 0, chunk.Length);
                Assert.True(GSFSerializer.CombineMessage(chunk, chunk.Length, ref done, ref pending));
                pos = cut;
            }

            // No partial frame may remain, because the last chunk ends exactly where the second
            // frame ends.
            Assert.Null(pending);
            Assert.Equal(2, done.Count);
            GSFMessage a = Parse(done[0].body_);
            GSFMessage b = Parse(done[1].body_);
            Assert.Equal(301, a.header.msgId);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, a.payload);
            Assert.Equal(302, b.header.msgId);
            Assert.Equal(new byte[] { 9, 10, 11 }, b.payload);
        }

        [Fact]
        public void CombineMessage_RefusesNegativeOrOversizedLength()
        {
            // Read as big-endian ints, these length prefixes are -2 and int.MaxValue; both must be
            // rejected outright rather than waited on, and no body may come out.
            byte[][] corrupts = { new byte[] { 0xFF, 0xFF, 0xFF, 0xFE, 1, 2, 3 }, new byte[] { 0x7F, 0xFF, 0xFF, 0xFF, 1, 2, 3 } };
            foreach (byte[] corrupt in corrupts)
            {
                List<MessageBuffer> done = new List<MessageBuffer>();
                MessageBuffer pending = null;

                Assert.False(GSFSerializer.CombineMessage(corrupt, corrupt.Length, ref done, ref pending));
                Assert.Empty(done);
            }
        }

        /// <summary>
        /// Registers one cipher key and one HMAC key for each type the theory cases use; the lists
        /// are static, so each test relying on them calls this first.
        /// </summary>
        static void SetKeys()
        {
            CipherKeyList keys = new CipherKeyList();
            byte[] iv = new byte[16];
            for (int i = 0; i < 16; ++i) iv[i] = (byte)(i * 7);
            keys.keyInfos.Add(new CipherKeyInfo { cipherType = CipherType.AES256, secretKey = new byte[32], aesInitVec = iv });
            keys.keyInfos.Add(new CipherKeyInfo { cipherType = CipherType.RC4_128, secretKey = new byte[] { 5, 4, 3, 2, 1, 0, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 } });
            keys.keyInfos[0].secretKey[0] = 42;
            HMACInfoList hmacs = new HMACInfoList();
            hmacs.hmacInfos.Add(new HMACInfo { hmacType = HMACType.HMAC_SHA256, hmacKey = new byte[] { 1, 2, 3 } });
            hmacs.hmacInfos.Add(new HMACInfo { hmacType = HMACType.HMAC_SHA1, hmacKey = new byte[] { 4, 5, 6 } });
            GSFSerializer.SetCipherKeyList(keys);
            GSFSerializer.SetHMACInfoList(hmacs);
        }

        [Theory]
        [InlineData(CipherType.AES256, HMACType.HMAC_SHA256)]
        [InlineData(CipherType.RC4_128, HMACType.HMAC_SHA1)]
        public void EncryptedAndHashedMessage_ReadsBackOnTheOtherSide(CipherType cipher, HMACType hmac)
        {
            SetKeys();
            byte[] plain = System.Text.Encoding.UTF8.GetBytes("hello guild");
            // A clone is sent so that plain stays intact for the final comparison, whatever
            // serialization does to the payload array.
            GSFMessage sent = Message(307, (byte[])plain.Clone());
            GSFErrorCode error = GSFErrorCode.ERROR_NONE;

            Assert.True(GSFSerializer.SerializeGSFMessage(cipher, hmac, ref sent, ref error));
            // The ciphertext must differ from the plaintext and a hash must be attached; otherwise
            // the round trip could pass without either step having run.
            Assert.NotEqual(plain, sent.payload);
            Assert.NotNull(sent.hashVal);

            // The message goes through a full body write and parse, as it would over the wire,
            // before it is decrypted and verified with the same cipher and HMAC types.
            GSFMessage received = Parse(Body(sent));
            Assert.True(GSFSerializer.DeserializeGSFMessage(cipher, hmac, ref received, ref error));
            Assert.Equal(GSFErrorCode.ERROR_NONE, error);
            Assert.Equal(plain, received.payload);
        }

        [Fact]
        public void TamperedHash_IsRefusedWithVerifyError()
        {
            SetKeys();
            GSFMessage sent = Message(307, new byte[] { 1, 2, 3 });
            GSFErrorCode error = GSFErrorCode.ERROR_NONE;
            Assert.True(GSFSerializer.SerializeGSFMessage(CipherType.AES256, HMACType.HMAC_SHA256, ref sent, ref error));

            GSFMessage received = Parse(Body(sent));
            // Flipping the lowest bit of the first hash byte is enough to make the HMAC check
            // fail.
            received.hashVal[0] ^= 0x01;

            Assert.False(GSFSerializer.DeserializeGSFMessage(CipherType.AES256, HMACType.HMAC_SHA256, ref received, ref error));
            Assert.Equal(GSFErrorCode.ERROR_VERITY_HMAC_FAIL, error);
        }

        [Fact]
        public void HmacTypeWithoutKey_IsRefused()
        {
            SetKeys();
            // Replaces the HMAC list with an empty one after SetKeys, so HMAC_SHA256 has no key;
            // CipherType.NONE keeps the cipher out of the failure.
            GSFSerializer.SetHMACInfoList(new HMACInfoList());
            GSFMessage sent = Message(307, new byte[] { 1 });
            GSFErrorCode error = GSFErrorCode.ERROR_NONE;

            Assert.False(GSFSerializer.SerializeGSFMessage(CipherType.NONE, HMACType.HMAC_SHA256, ref sent, ref error));
            Assert.Equal(GSFErrorCode.ERROR_VERITY_HMAC_FAIL_HMAC_TYPE, error);
        }

        [Fact]
        public void Connector_ReplyFromPeerReachesDispatchedHandler()
        {
            // Port 0 lets the OS pick a free port, which is then read back from LocalEndpoint for
            // the connector.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            ChattingProtocol_Unity_Serializer model = new ChattingProtocol_Unity_Serializer();
            int requestId = 0;

            // The peer plays the server: it reads until CombineMessage yields one whole frame,
            // records the request's msgId, then answers with a framed PING_RES whose error_code
            // value is 7.
            Thread peer = new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream net = client.GetStream();
                    net.ReadTimeout = 20000;
                    List<MessageBuffer> done = new List<MessageBuffer>();
                    MessageBuffer pending = null;
                    byte[] buffer = new byte[256];
                    while (done.Count == 0)
                    {
                        int n = net.Read(buffer, 0, buffer.Length);
                        // If the connection closes, the peer ends without replying, and the main
                        // thread's wait for the reply then times out.
                        if (n <= 0) return;
                        GSFSerializer.CombineMessage(buffer, n, ref done, ref pending);
                    }
                    GSFMessage request = Parse(done[0].body_);
                    requestId = request.header.msgId;

                    ping_res res = new ping_res();
                    res.error_code = new error_code();
                    res.error_code.value = 7;
                    MemoryStream payload = new MemoryStream();
                    model.Serialize(payload, res);
                    byte[] reply = Frame(Message((int)MsgId.PING_RES, payload.ToArray()));
                    net.Write(reply, 0, reply.Length);
                    // Keeps the connection open briefly after the write, before the using block
                    // closes it.
                    Thread.Sleep(500);
                }
            });
            // Runs as a background thread so that a peer blocked in Accept or Read cannot keep the
            // test process alive.
            peer.IsBackground = true;
            peer.Start();

            ManualResetEventSlim connected = new ManualResetEventSlim();
            ManualResetEventSlim replied = new ManualResetEventSlim();
            ping_res got = null;
            // Starts as a failure code, so the later assert passes only if the dispatched handler
            // has overwritten it.
            GSFErrorCode gotError = GSFErrorCode.ERROR_CONNECT_TO_SERVER_FAILED;

            Connector connector = new Connector();
            connector.Initialize("127.0.0.1", port, 60);
            connector.SetConnectedDelegate(code => { if (code == GSFErrorCode.ERROR_NONE) connected.Set(); });
            connector.SetCloseDelegate(code => { });
            connector.SetIdleDelegate(() => { });
            // The handler is registered for ping_res with no cipher or HMAC, and it hands its
            // result back to the test through got, gotError and the replied event.
            connector.AddDispatch((message, code) =>
            {
                got = (ping_res)model.Deserialize(new MemoryStream(message.payload), null, typeof(ping_res));
                gotError = code;
                replied.Set();
            }, CipherType.NONE, HMACType.HMAC_NONE, new ping_res());
            try
            {
                // Waiting on connected makes sure the connection is up before the request is sent.
                Assert.True(connector.Start(0));
                Assert.True(connected.Wait(20000));

                ping_req req = new ping_req();
                MemoryStream reqPayload = new MemoryStream();
                model.Serialize(reqPayload, req);
                GSFErrorCode error = GSFErrorCode.ERROR_NONE;
                Assert.True(connector.SendGSFMessage(Message((int)req.msgid, reqPayload.ToArray()), CipherType.NONE, HMACType.HMAC_NONE, ref error));

                Assert.True(replied.Wait(20000));
                // The peer writes requestId before it sends the reply, so once replied is set it
                // holds the request's msgId.
                Assert.Equal((int)MsgId.PING_REQ, requestId);
                Assert.Equal(GSFErrorCode.ERROR_NONE, gotError);
                Assert.Equal(MsgId.PING_RES, got.msgid);
                Assert.Equal(7, got.error_code.value);
            }
            finally
            {
                // Stopping both in finally releases the connector and the listener even when an
                // assert fails.
                connector.Stop();
                listener.Stop();
            }
        }
    }
}
