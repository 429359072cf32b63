using System;
using System.IO;

namespace packet
{
    /// <summary>
    /// One message of the world-boss room connection: a protocol id (packet.header.eREQ going out,
    /// packet.header.eACK coming in), a body type and the body. A PROTO_BUF body is one of the
    /// packet.* protobuf contracts, written and read with ProtocolSerializer.
    /// On the wire a message is a 9-byte header, little-endian: body length (uint32), protocol
    /// (uint32), body type (1 byte, eMESSEGETYPE), then the body bytes.
    /// </summary>
    public class message
    {
        public const int HEADER_SIZE = 9;

        private static readonly ProtocolSerializer s_serializer = new ProtocolSerializer();

        public uint protocol = 0;
        public eMESSEGETYPE type = eMESSEGETYPE.EMPTY;
        public byte[] body = new byte[0];

        /// <summary>
        /// A null _body gives an empty message of that protocol.
        /// </summary>
        public message(uint _protocol, object _body, eMESSEGETYPE _type)
        {
            protocol = _protocol;
            type = _type;
            if (_body == null)
            {
                type = eMESSEGETYPE.EMPTY;
                return;
            }

            if (_type == eMESSEGETYPE.PROTO_BUF)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    s_serializer.Serialize(ms, _body);
                    body = ms.ToArray();
                }
            }
            else
            {
                body = _body as byte[] ?? new byte[0];
            }
        }

        /// <summary>
        /// A message as read from the wire.
        /// </summary>
        public message(uint _protocol, eMESSEGETYPE _type, byte[] _body)
        {
            protocol = _protocol;
            type = _type;
            body = _body ?? new byte[0];
        }

        /// <summary>
        /// The body read as T; null when the message has no protobuf body.
        /// </summary>
        public T get<T>() where T : class
        {
            if (type != eMESSEGETYPE.PROTO_BUF || body == null)
                return null;

            using (MemoryStream ms = new MemoryStream(body))
            {
                return s_serializer.Deserialize(ms, null, typeof(T)) as T;
            }
        }

        /// <summary>
        /// The header and the body, ready to send.
        /// </summary>
        public byte[] toBytes()
        {
            byte[] bytes = new byte[HEADER_SIZE + body.Length];
            BitConverter.GetBytes((uint)body.Length).CopyTo(bytes, 0);
            BitConverter.GetBytes(protocol).CopyTo(bytes, 4);
            bytes[8] = (byte)type;
            body.CopyTo(bytes, HEADER_SIZE);
            return bytes;
        }
    }
}
