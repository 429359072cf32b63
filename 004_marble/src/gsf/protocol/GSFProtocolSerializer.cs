/*
 * Turns GSFMessage frames and their headers into protobuf bytes and back. The TypeModel base asks
 * GetKeyImpl for a type's index in knownTypes, then calls Serialize or Deserialize with that key,
 * and the key switches pick the matching Write or Read overload. The message's Write and Read call
 * the header overloads for field 1, so the header travels as a nested length-prefixed item inside
 * the message bytes.
 */
namespace marble.gsf.protocol
{
    /// <summary>
    /// Protobuf-net type model for the GSF frame: GSFMessage and its GSFMessageHeader, each with a
    /// static Write that emits set fields in ascending field number and a static Read that fills
    /// fields by number, reached through the key switches at the end of the class.
    /// </summary>
    public sealed class GSFProtocolSerializer : global::ProtoBuf.Meta.TypeModel
    {
        public GSFProtocolSerializer() {
        }
        /// <summary>
        /// The position in this array is the key the switches below use: GSFMessage is 0 and
        /// GSFMessageHeader is 1. Reordering the array without changing those cases would send each
        /// type to the other's method.
        /// </summary>
        private static readonly global::System.Type[] knownTypes = new global::System.Type[] {
            typeof(global::marble.gsf.protocol.GSFMessage), typeof(global::marble.gsf.protocol.GSFMessageHeader)
        };
        private static void Write(global::marble.gsf.protocol.GSFMessage obj, global::ProtoBuf.ProtoWriter writer)
        {
            // Only the exact type is accepted, so a subclass instance throws instead of being
            // written without the members it adds.
            if (!object.ReferenceEquals(obj.GetType(), typeof(global::marble.gsf.protocol.GSFMessage))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::marble.gsf.protocol.GSFMessage), obj.GetType()); }
            // A null header is left out; otherwise field 1 is written as a nested item whose
            // length is settled when EndSubItem closes the token. For example, a header with msgId
            // 300 becomes 0A 03 08 AC 02.
            if (obj.header != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.header, writer);
                Write(obj.header, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
            // Null arrays are skipped, but an empty array is still written, as tag 12 (hex)
            // followed by length 0.
            if (obj.payload != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteBytes(obj.payload, writer);
            }
            if (obj.hashVal != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteBytes(obj.hashVal, writer);
            }
        }
        private static global::marble.gsf.protocol.GSFMessage Read(global::marble.gsf.protocol.GSFMessage obj, global::ProtoBuf.ProtoReader reader)
        {
            int field;
            // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends
            // the loop.
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                // The object is made only when a first field arrives, and it is registered with
                // the reader through NoteObject.
                if (obj == null) { obj = new global::marble.gsf.protocol.GSFMessage(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                switch (field)
                {
                    case 1:
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Passing the current header lets a second occurrence of field 1 merge
                        // into the header already read instead of replacing it.
                        obj.header = Read(obj.header, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        continue;
                    case 2:
                        // AppendBytes with null starts a new array, so if field 2 repeats, only
                        // the last copy is kept.
                        obj.payload = global::ProtoBuf.ProtoReader.AppendBytes(null, reader);
                        continue;
                    case 3:
                        obj.hashVal = global::ProtoBuf.ProtoReader.AppendBytes(null, reader);
                        continue;
                    default:
                        // Unknown field numbers are skipped, so frames that carry fields this
                        // model does not declare still read.
                        reader.SkipField();
                        continue;
                }
            }
            // Empty input still yields an object with every member unset, never null.
            if (obj == null) { obj = new global::marble.gsf.protocol.GSFMessage(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        private static void Write(global::marble.gsf.protocol.GSFMessageHeader obj, global::ProtoBuf.ProtoWriter writer)
        {
            if (!object.ReferenceEquals(obj.GetType(), typeof(global::marble.gsf.protocol.GSFMessageHeader))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::marble.gsf.protocol.GSFMessageHeader), obj.GetType()); }
            // msgId 0 is not written, and a header read without field 1 keeps 0, so the value
            // survives the round trip either way. Negative ids are written as ten-byte varints.
            if (obj.msgId != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(obj.msgId, writer);
            }
        }
        private static global::marble.gsf.protocol.GSFMessageHeader Read(global::marble.gsf.protocol.GSFMessageHeader obj, global::ProtoBuf.ProtoReader reader)
        {
            int field;
            while ((field = reader.ReadFieldHeader()) > 0)
            {
                if (obj == null) { obj = new global::marble.gsf.protocol.GSFMessageHeader(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                switch (field)
                {
                    case 1:
                        obj.msgId = reader.ReadInt32();
                        continue;
                    default:
                        reader.SkipField();
                        continue;
                }
            }
            if (obj == null) { obj = new global::marble.gsf.protocol.GSFMessageHeader(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            return obj;
        }
        protected override int GetKeyImpl(global::System.Type type)
        {
            // An unknown type gives -1, which matches no case in the switches below.
            return global::System.Array.IndexOf(knownTypes, type);
        }
        protected override void Serialize(int key, object value, global::ProtoBuf.ProtoWriter dest)
        {
            switch (key)
            {
                case 0: Write((global::marble.gsf.protocol.GSFMessage)value, dest); break;
                case 1: Write((global::marble.gsf.protocol.GSFMessageHeader)value, dest); break;
                default: break;
            }
        }
        protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source)
        {
            switch (key)
            {
                case 0: return Read((global::marble.gsf.protocol.GSFMessage)value, source);
                case 1: return Read((global::marble.gsf.protocol.GSFMessageHeader)value, source);
                // For keys other than 0 and 1, nothing is read and null is returned.
                default: break;
            }
            return null;
        }
    }
} // namespace marble.gsf.protocol
