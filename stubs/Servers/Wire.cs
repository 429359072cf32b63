// Stand-in for the game's chat and world-boss room servers: the protobuf wire encoding (varints, length-delimited
// fields, nested messages) both stand-ins read and write their message bodies with, since stubs cannot use the game's contracts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Servers
{
    /// <summary>
    /// Writes one protobuf message: each call appends one field (a varint, a string, bytes or a nested message).
    /// Integers go out as plain varints (a negative one sign-extended to ten bytes), as protobuf's int32/int64 do.
    /// </summary>
    public sealed class WireWriter
    {
        readonly MemoryStream m_stream = new MemoryStream();

        public WireWriter Int(int field, long value)
        {
            Key(field, 0);
            Varint((ulong)value);
            return this;
        }

        public WireWriter Str(int field, string value)
        {
            return Bytes(field, Encoding.UTF8.GetBytes(value ?? string.Empty));
        }

        public WireWriter Bytes(int field, byte[] value)
        {
            Key(field, 2);
            Varint((ulong)value.Length);
            m_stream.Write(value, 0, value.Length);
            return this;
        }

        public WireWriter Message(int field, WireWriter value)
        {
            return Bytes(field, value.ToArray());
        }

        public byte[] ToArray() { return m_stream.ToArray(); }

        void Key(int field, int wireType) { Varint((ulong)((field << 3) | wireType)); }

        void Varint(ulong value)
        {
            while (value >= 0x80)
            {
                m_stream.WriteByte((byte)(value | 0x80));
                value >>= 7;
            }
            m_stream.WriteByte((byte)value);
        }
    }

    /// <summary>
    /// Reads one protobuf message into its fields by number; a field absent from the bytes reads as 0, "" or null.
    /// A repeated field keeps every value in order (packed varints are unpacked on request).
    /// </summary>
    public sealed class WireReader
    {
        readonly Dictionary<int, List<object>> m_fields = new Dictionary<int, List<object>>();

        public WireReader(byte[] bytes)
        {
            bytes = bytes ?? new byte[0];
            int pos = 0;
            while (pos < bytes.Length)
            {
                ulong key = ReadVarint(bytes, ref pos);
                int field = (int)(key >> 3);
                object value;
                switch ((int)(key & 7))
                {
                    case 0: value = ReadVarint(bytes, ref pos); break;
                    case 1: value = BitConverter.ToUInt64(bytes, pos); pos += 8; break;
                    case 2:
                        int length = (int)ReadVarint(bytes, ref pos);
                        byte[] sub = new byte[length];
                        Array.Copy(bytes, pos, sub, 0, length);
                        pos += length;
                        value = sub;
                        break;
                    case 5: value = (ulong)BitConverter.ToUInt32(bytes, pos); pos += 4; break;
                    default: throw new InvalidDataException("wire type " + (key & 7));
                }
                List<object> list;
                if (!m_fields.TryGetValue(field, out list))
                    m_fields[field] = list = new List<object>();
                list.Add(value);
            }
        }

        public long Long(int field)
        {
            List<object> list;
            if (!m_fields.TryGetValue(field, out list))
                return 0;
            object last = list[list.Count - 1];
            return last is ulong ? (long)(ulong)last : 0;
        }

        public int Int(int field) { return (int)Long(field); }

        public byte[] Bytes(int field)
        {
            List<object> list;
            if (!m_fields.TryGetValue(field, out list))
                return null;
            return list[list.Count - 1] as byte[];
        }

        public string Str(int field)
        {
            byte[] bytes = Bytes(field);
            return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes);
        }

        public WireReader Message(int field) { return new WireReader(Bytes(field)); }

        /// <summary>Every value of a repeated integer field, whether written one by one or packed.</summary>
        public List<long> Longs(int field)
        {
            List<long> result = new List<long>();
            List<object> list;
            if (!m_fields.TryGetValue(field, out list))
                return result;
            foreach (object value in list)
            {
                if (value is ulong)
                {
                    result.Add((long)(ulong)value);
                    continue;
                }
                byte[] packed = (byte[])value;
                int pos = 0;
                while (pos < packed.Length)
                    result.Add((long)ReadVarint(packed, ref pos));
            }
            return result;
        }

        static ulong ReadVarint(byte[] bytes, ref int pos)
        {
            ulong value = 0;
            int shift = 0;
            while (true)
            {
                byte b = bytes[pos++];
                value |= (ulong)(b & 0x7f) << shift;
                if ((b & 0x80) == 0)
                    return value;
                shift += 7;
            }
        }
    }
}
