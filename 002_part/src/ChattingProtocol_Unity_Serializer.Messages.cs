/// <summary>
/// Write and Read for the chatting protocol messages and the marble.gsf.constant configs registered
/// in knownTypes, in the same scheme as the other parts: non-default fields are written in ascending
/// field number, Read merges fields by number and keeps unknown ones as extension data.
/// </summary>
public sealed partial class ChattingProtocol_Unity_Serializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// The protocol enums are written as field 1 holding their ProtoEnum number, which equals the
    /// member's value. A value that names no member throws instead of going on the wire.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.MsgId value, ProtoBuf.ProtoWriter writer)
    {
        // The header byte is (1 << 3) | 0 = 0x08. A member numbered 5 would go out as 08 05, while
        // a negative member is widened to 64 bits and takes ten bytes after the header.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        // The member check runs inside WriteMsgIdValue, after this header has already been
        // emitted.
        WriteMsgIdValue(value, writer);
    }
    /// <summary>
    /// The value argument only selects this overload and is never read. The reader must already be
    /// past the field header, and the number read replaces whatever the caller held rather than
    /// merging with it.
    /// </summary>
    private static marble.gsf.chatting.protocol.MsgId Read(marble.gsf.chatting.protocol.MsgId value, ProtoBuf.ProtoReader reader)
    {
        return ReadMsgIdValue(reader);
    }
    /// <summary>
    /// Same layout as the MsgId overload: a varint header for field 1, then the checked member
    /// number.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.message_type value, ProtoBuf.ProtoWriter writer)
    {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        WriteMessageTypeValue(value, writer);
    }
    /// <summary>
    /// Like the MsgId Read, this ignores its argument and expects the reader to sit just past a
    /// field header. An undefined number throws in ReadMessageTypeValue.
    /// </summary>
    private static marble.gsf.chatting.protocol.message_type Read(marble.gsf.chatting.protocol.message_type value, ProtoBuf.ProtoReader reader)
    {
        return ReadMessageTypeValue(reader);
    }
    /// <summary>
    /// Every message Write funnels msgid through here. System.Enum.IsDefined tests the exact
    /// numeric value, so a number cast into MsgId that matches no member throws through
    /// ThrowEnumException instead of reaching the wire.
    /// </summary>
    private static void WriteMsgIdValue(marble.gsf.chatting.protocol.MsgId value, ProtoBuf.ProtoWriter writer)
    {
        if (!System.Enum.IsDefined(typeof(marble.gsf.chatting.protocol.MsgId), value))
        {
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
        }
        // The cast yields the member's underlying int. WriteInt32 emits it as a varint, which is
        // the form ReadMsgIdValue reads back.
        ProtoBuf.ProtoWriter.WriteInt32((int)value, writer);
    }
    /// <summary>
    /// Reads one varint as Int32, so the caller must already have consumed the field header. The
    /// number is returned only if MsgId has a member with exactly that value.
    /// </summary>
    private static marble.gsf.chatting.protocol.MsgId ReadMsgIdValue(ProtoBuf.ProtoReader reader)
    {
        int number = reader.ReadInt32();
        // A number with no MsgId member throws here and aborts the enclosing message read. It is
        // not diverted into extension data the way an unknown field number is.
        if (!System.Enum.IsDefined(typeof(marble.gsf.chatting.protocol.MsgId), number))
        {
            reader.ThrowEnumException(typeof(marble.gsf.chatting.protocol.MsgId), number);
        }
        return (marble.gsf.chatting.protocol.MsgId)number;
    }
    /// <summary>
    /// Mirror of WriteMsgIdValue for message_type, used by chatting_message field 1. A value
    /// matching no member throws before anything further is written.
    /// </summary>
    private static void WriteMessageTypeValue(marble.gsf.chatting.protocol.message_type value, ProtoBuf.ProtoWriter writer)
    {
        if (!System.Enum.IsDefined(typeof(marble.gsf.chatting.protocol.message_type), value))
        {
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
        }
        ProtoBuf.ProtoWriter.WriteInt32((int)value, writer);
    }
    /// <summary>
    /// Reads message_type the same way ReadMsgIdValue reads MsgId: one varint, checked against the
    /// enum's members.
    /// </summary>
    private static marble.gsf.chatting.protocol.message_type ReadMessageTypeValue(ProtoBuf.ProtoReader reader)
    {
        int number = reader.ReadInt32();
        if (!System.Enum.IsDefined(typeof(marble.gsf.chatting.protocol.message_type), number))
        {
            reader.ThrowEnumException(typeof(marble.gsf.chatting.protocol.message_type), number);
        }
        return (marble.gsf.chatting.protocol.message_type)number;
    }
    /// <summary>
    /// Reads the channel chat notice: field 1 msgid, field 2 from_user_id, field 3 a nested
    /// chatting_message. ReadFieldHeader returns 0 when the current message or enclosing sub-item
    /// ends, which stops the loop. Passing an existing obj turns the read into a merge onto it.
    /// </summary>
    private static marble.gsf.chatting.protocol.channel_chatting_room_chatting_ntf Read(marble.gsf.chatting.protocol.channel_chatting_room_chatting_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            // obj is built only when the first field arrives, and only if the caller passed null.
            // NoteObject registers the new instance with the reader's object tracking before any
            // field is set.
            if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_chatting_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    // If field 1 arrives with a length-delimited wire type, ReadInt32 inside
                    // ReadMsgIdValue throws instead of skipping it.
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    // Scalar fields are assigned, so if field 2 appears twice the later string
                    // wins.
                    obj.from_user_id = reader.ReadString();
                    continue;
                case 3:
                    {
                        // StartSubItem reads the length prefix and bounds the reader to it, so the
                        // nested Read loop sees ReadFieldHeader return 0 at the end of the
                        // sub-message. EndSubItem then restores the outer message's limit.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Passing the current chatting_msg to Read means a second field 3 in the
                        // same payload merges into the first nested object instead of replacing
                        // it.
                        obj.chatting_msg = Read(obj.chatting_msg, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    // Only field numbers with no case land here. Their bytes go into obj's
                    // extension storage and come out again when the object is written.
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        // A zero-length payload never enters the loop, yet this line still returns a fresh object
        // holding its constructor values. A caller that passed an object gets it back untouched.
        if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_chatting_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the channel chat request: msgid at field 1 when it differs from its default, then the
    /// nested chatting_message at field 2 when set, then any retained extension fields.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.channel_chatting_room_chatting_req obj, ProtoBuf.ProtoWriter writer)
    {
        // Type objects are compared by reference, so only the exact class passes. A subclass
        // instance throws instead of being written as its base type with its own members dropped.
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.channel_chatting_room_chatting_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.channel_chatting_room_chatting_req), obj.GetType());
        }
        // When msgid equals CHANNEL_CHATTING_ROOM_CHAT_REQ, nothing is written for field 1. A
        // reader that sees no field 1 keeps whatever msgid its new object starts with.
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_CHAT_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.chatting_msg != null)
        {
            // WireType.String is protobuf's length-delimited type. For field 2 the header byte is
            // (2 << 3) | 2 = 0x12.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            // StartSubItem opens a length-prefixed region for the nested message, and EndSubItem
            // settles its length once the nested Write has finished. The two calls must stay
            // paired around that Write.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.chatting_msg, writer);
            Write(obj.chatting_msg, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Extension fields are appended after all known fields, so on the wire they follow msgid
        // and chatting_msg regardless of their numbers.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Counterpart of the Write above. Field 1 goes through ReadMsgIdValue, field 2 is a nested
    /// chatting_message merged into any already present, and everything else is kept as extension
    /// data.
    /// </summary>
    private static marble.gsf.chatting.protocol.channel_chatting_room_chatting_req Read(marble.gsf.chatting.protocol.channel_chatting_room_chatting_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_chatting_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        // The same bounded sub-item read as the notice's field 3, here at field 2.
                        // The nested Read stops at the sub-message's own length.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.chatting_msg = Read(obj.chatting_msg, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        // Empty input yields a new request with its initial msgid rather than null.
        if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_chatting_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the channel chat reply. Field 2 carries the nested error_code object, and extension
    /// data follows it.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.channel_chatting_room_chatting_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.channel_chatting_room_chatting_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.channel_chatting_room_chatting_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_CHAT_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        // Only null skips field 2. An error_code whose value is 0 is written as 12 00, a header
        // plus an empty body, so the receiver gets a non-null error_code with value 0.
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the channel chat reply. A nested error_code is merged into any error_code that obj
    /// already holds.
    /// </summary>
    private static marble.gsf.chatting.protocol.channel_chatting_room_chatting_res Read(marble.gsf.chatting.protocol.channel_chatting_room_chatting_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_chatting_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Read of error_code returns a new object even for an empty body, so 12 00
                        // on the wire becomes a non-null error_code with value 0.
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_chatting_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the channel join request, whose only payload besides msgid is channel_no at field 2.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.channel_chatting_room_join_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.channel_chatting_room_join_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.channel_chatting_room_join_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_JOIN_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        // A channel_no of 0 is not sent, and 3 goes out as 10 03. A negative number such as -1
        // takes the header plus ten bytes, because WriteInt32 sign-extends it to 64 bits.
        if (obj.channel_no != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(obj.channel_no, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the join request. ReadInt32 accepts both the short form and the ten-byte form of a
    /// negative channel_no and returns the same int that was written.
    /// </summary>
    private static marble.gsf.chatting.protocol.channel_chatting_room_join_req Read(marble.gsf.chatting.protocol.channel_chatting_room_join_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_join_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    // Same checked MsgId read as every other message, so an undefined number in
                    // field 1 aborts this Read.
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    obj.channel_no = reader.ReadInt32();
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_join_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the channel join reply: msgid when it is not CHANNEL_CHATTING_ROOM_JOIN_RES, then the
    /// error_code sub-message when non-null.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.channel_chatting_room_join_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.channel_chatting_room_join_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.channel_chatting_room_join_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_JOIN_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the join reply. Apart from field 1, only field 2 is recognised, as a nested
    /// error_code; field numbers 3 and up become extension data.
    /// </summary>
    private static marble.gsf.chatting.protocol.channel_chatting_room_join_res Read(marble.gsf.chatting.protocol.channel_chatting_room_join_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_join_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_join_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the channel leave request, which declares only msgid. A request whose msgid is still
    /// CHANNEL_CHATTING_ROOM_LEAVE_REQ and that holds no extension data produces zero bytes.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.channel_chatting_room_leave_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.channel_chatting_room_leave_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.channel_chatting_room_leave_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_LEAVE_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the leave request. Every field except 1 is unknown here and ends up in extension
    /// storage.
    /// </summary>
    private static marble.gsf.chatting.protocol.channel_chatting_room_leave_req Read(marble.gsf.chatting.protocol.channel_chatting_room_leave_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_leave_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_leave_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the leave reply: msgid unless it is CHANNEL_CHATTING_ROOM_LEAVE_RES, and error_code
    /// at field 2 when non-null.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.channel_chatting_room_leave_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.channel_chatting_room_leave_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.channel_chatting_room_leave_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_LEAVE_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the leave reply, merging a nested error_code into any already attached to obj.
    /// </summary>
    private static marble.gsf.chatting.protocol.channel_chatting_room_leave_res Read(marble.gsf.chatting.protocol.channel_chatting_room_leave_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_leave_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_leave_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the move request. Like the leave request, it carries only msgid and extension data.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.channel_chatting_room_move_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.channel_chatting_room_move_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.channel_chatting_room_move_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_MOVE_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the move request: field 1 as a checked MsgId, anything else into extension storage.
    /// </summary>
    private static marble.gsf.chatting.protocol.channel_chatting_room_move_req Read(marble.gsf.chatting.protocol.channel_chatting_room_move_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_move_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_move_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the move reply: a non-default msgid at field 1 and a non-null error_code at field 2,
    /// followed by retained extension fields.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.channel_chatting_room_move_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.channel_chatting_room_move_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.channel_chatting_room_move_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_MOVE_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the move reply. An undefined msgid number throws, while an unknown field number is
    /// kept.
    /// </summary>
    private static marble.gsf.chatting.protocol.channel_chatting_room_move_res Read(marble.gsf.chatting.protocol.channel_chatting_room_move_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_move_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.channel_chatting_room_move_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the chat payload carried inside the chatting and notice messages. message_type goes
    /// at field 1 unless it is message_type_chatting, and payload at field 2 unless it is null or
    /// empty.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.chatting_message obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.chatting_message))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.chatting_message), obj.GetType());
        }
        if (obj.message_type != marble.gsf.chatting.protocol.message_type.message_type_chatting)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMessageTypeValue(obj.message_type, writer);
        }
        // Both null and "" count as absent, so an unsent payload reads back as whatever a new
        // chatting_message holds. The payload "hi" would go out as 12 02 68 69.
        if (obj.payload != null && obj.payload != "")
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.payload, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads chatting_message. message_type goes through ReadMessageTypeValue, so an undefined
    /// number throws, and a later field 2 replaces an earlier payload.
    /// </summary>
    private static marble.gsf.chatting.protocol.chatting_message Read(marble.gsf.chatting.protocol.chatting_message obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.chatting_message(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.message_type = ReadMessageTypeValue(reader);
                    continue;
                case 2:
                    obj.payload = reader.ReadString();
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.chatting_message(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes error_code as a single varint at field 1, omitted when value is 0. A value of 7
    /// becomes 08 07, so a reply's field 2 holding it is 12 02 08 07.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.error_code obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.error_code))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.error_code), obj.GetType());
        }
        // Zero is the skip case, so an error_code with value 0 and no extension data has an empty
        // body.
        if (obj.value != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(obj.value, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads error_code. Each field 1 it sees replaces value, and a body with no field 1 leaves
    /// value as the new object has it.
    /// </summary>
    private static marble.gsf.chatting.protocol.error_code Read(marble.gsf.chatting.protocol.error_code obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.error_code(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.value = reader.ReadInt32();
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.error_code(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the guild chat notice: msgid, then from_user_id at field 2 when non-empty, then the
    /// nested chatting_message at field 3 under header 0x1A.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.guild_chatting_room_chatting_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.guild_chatting_room_chatting_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.guild_chatting_room_chatting_ntf), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_CHAT_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        // Empty and null user ids are both dropped, so they cannot be told apart after a round
        // trip.
        if (obj.from_user_id != null && obj.from_user_id != "")
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.from_user_id, writer);
        }
        if (obj.chatting_msg != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.chatting_msg, writer);
            Write(obj.chatting_msg, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the guild chat notice with the same numbering as the channel notice: field 2 is the
    /// sender id and field 3 the nested message.
    /// </summary>
    private static marble.gsf.chatting.protocol.guild_chatting_room_chatting_ntf Read(marble.gsf.chatting.protocol.guild_chatting_room_chatting_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_chatting_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    obj.from_user_id = reader.ReadString();
                    continue;
                case 3:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Merges into an existing chatting_msg, so two field 3 entries combine:
                        // the later payload wins while a message_type set only by the first
                        // survives.
                        obj.chatting_msg = Read(obj.chatting_msg, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_chatting_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the guild chat request. Here the chatting_message sits at field 2, not at field 3 as
    /// in the notice.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.guild_chatting_room_chatting_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.guild_chatting_room_chatting_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.guild_chatting_room_chatting_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_CHAT_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.chatting_msg != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.chatting_msg, writer);
            Write(obj.chatting_msg, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the guild chat request, merging repeated field 2 entries into one chatting_message.
    /// </summary>
    private static marble.gsf.chatting.protocol.guild_chatting_room_chatting_req Read(marble.gsf.chatting.protocol.guild_chatting_room_chatting_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_chatting_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.chatting_msg = Read(obj.chatting_msg, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_chatting_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the guild chat reply with its optional error_code at field 2.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.guild_chatting_room_chatting_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.guild_chatting_room_chatting_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.guild_chatting_room_chatting_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_CHAT_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the guild chat reply. Field 2 is bounded with StartSubItem, so the nested error_code
    /// read stops at its own length.
    /// </summary>
    private static marble.gsf.chatting.protocol.guild_chatting_room_chatting_res Read(marble.gsf.chatting.protocol.guild_chatting_room_chatting_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_chatting_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_chatting_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes guild_chatting_room_info, whose one declared field is current_joined_member_count. A
    /// count of 0 is not written, so such an info is a zero-length body.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.guild_chatting_room_info obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.guild_chatting_room_info))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.guild_chatting_room_info), obj.GetType());
        }
        if (obj.current_joined_member_count != default(int))
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(obj.current_joined_member_count, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the member count from field 1. With no field 1, the count stays as a new object has
    /// it.
    /// </summary>
    private static marble.gsf.chatting.protocol.guild_chatting_room_info Read(marble.gsf.chatting.protocol.guild_chatting_room_info obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_info(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.current_joined_member_count = reader.ReadInt32();
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_info(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the guild join notice: msgid, the user id string at field 2, and the room info
    /// sub-message at field 3.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.guild_chatting_room_join_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.guild_chatting_room_join_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.guild_chatting_room_join_ntf), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_JOIN_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.from_user_id != null && obj.from_user_id != "")
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.from_user_id, writer);
        }
        // A non-null room info is always written, even when its count is 0, which gives 1A 00 on
        // the wire.
        if (obj.guild_chatting_room_info != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.guild_chatting_room_info, writer);
            Write(obj.guild_chatting_room_info, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the guild join notice. A repeated field 3 merges into the room info already read.
    /// </summary>
    private static marble.gsf.chatting.protocol.guild_chatting_room_join_ntf Read(marble.gsf.chatting.protocol.guild_chatting_room_join_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_join_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    obj.from_user_id = reader.ReadString();
                    continue;
                case 3:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.guild_chatting_room_info = Read(obj.guild_chatting_room_info, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_join_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the guild join request. guild_id at field 2 is skipped when null or empty.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.guild_chatting_room_join_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.guild_chatting_room_join_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.guild_chatting_room_join_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_JOIN_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.guild_id != null && obj.guild_id != "")
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.guild_id, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the guild join request. Field 2 replaces guild_id with the decoded UTF-8 string.
    /// </summary>
    private static marble.gsf.chatting.protocol.guild_chatting_room_join_req Read(marble.gsf.chatting.protocol.guild_chatting_room_join_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_join_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    obj.guild_id = reader.ReadString();
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_join_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the guild join reply, which can carry two sub-messages: error_code at field 2 and
    /// room info at field 3, emitted in that order.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.guild_chatting_room_join_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.guild_chatting_room_join_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.guild_chatting_room_join_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_JOIN_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (obj.guild_chatting_room_info != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            // This token is a separate local from the one in the error_code block. Each
            // StartSubItem needs its own matching EndSubItem.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.guild_chatting_room_info, writer);
            Write(obj.guild_chatting_room_info, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the guild join reply. Fields 2 and 3 may arrive in either order, since each case opens
    /// and closes its own sub-item.
    /// </summary>
    private static marble.gsf.chatting.protocol.guild_chatting_room_join_res Read(marble.gsf.chatting.protocol.guild_chatting_room_join_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_join_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                case 3:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.guild_chatting_room_info = Read(obj.guild_chatting_room_info, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_join_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the guild leave notice with the same three fields and numbers as the join notice.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.guild_chatting_room_leave_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.guild_chatting_room_leave_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.guild_chatting_room_leave_ntf), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_LEAVE_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.from_user_id != null && obj.from_user_id != "")
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.from_user_id, writer);
        }
        if (obj.guild_chatting_room_info != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.guild_chatting_room_info, writer);
            Write(obj.guild_chatting_room_info, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the guild leave notice: msgid, sender id and room info, with unknown fields kept as
    /// extension data.
    /// </summary>
    private static marble.gsf.chatting.protocol.guild_chatting_room_leave_ntf Read(marble.gsf.chatting.protocol.guild_chatting_room_leave_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_leave_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    obj.from_user_id = reader.ReadString();
                    continue;
                case 3:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.guild_chatting_room_info = Read(obj.guild_chatting_room_info, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_leave_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the guild leave request, which has nothing but msgid and extension data.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.guild_chatting_room_leave_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.guild_chatting_room_leave_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.guild_chatting_room_leave_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_LEAVE_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the guild leave request. Every field other than 1 is kept as extension data.
    /// </summary>
    private static marble.gsf.chatting.protocol.guild_chatting_room_leave_req Read(marble.gsf.chatting.protocol.guild_chatting_room_leave_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_leave_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_leave_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the guild leave reply: msgid when non-default, and an optional error_code.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.guild_chatting_room_leave_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.guild_chatting_room_leave_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.guild_chatting_room_leave_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_LEAVE_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the guild leave reply, merging error_code across repeated field 2 entries.
    /// </summary>
    private static marble.gsf.chatting.protocol.guild_chatting_room_leave_res Read(marble.gsf.chatting.protocol.guild_chatting_room_leave_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_leave_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_chatting_room_leave_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the guild withdraw notice. A msgid equal to GUILD_WITHDRAW_NTF is left out, so a
    /// default notice with no extension data serializes to nothing.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.guild_withdraw_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.guild_withdraw_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.guild_withdraw_ntf), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.GUILD_WITHDRAW_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the withdraw notice. An empty body still returns a new object.
    /// </summary>
    private static marble.gsf.chatting.protocol.guild_withdraw_ntf Read(marble.gsf.chatting.protocol.guild_withdraw_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_withdraw_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_withdraw_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the guild withdraw request: msgid plus extension data.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.guild_withdraw_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.guild_withdraw_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.guild_withdraw_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.GUILD_WITHDRAW_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the withdraw request: a checked MsgId at field 1, with nothing else declared.
    /// </summary>
    private static marble.gsf.chatting.protocol.guild_withdraw_req Read(marble.gsf.chatting.protocol.guild_withdraw_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_withdraw_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_withdraw_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the withdraw reply with its optional error_code.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.guild_withdraw_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.guild_withdraw_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.guild_withdraw_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.GUILD_WITHDRAW_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the withdraw reply. Field 2 is bounded to its own length before error_code is parsed.
    /// </summary>
    private static marble.gsf.chatting.protocol.guild_withdraw_res Read(marble.gsf.chatting.protocol.guild_withdraw_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_withdraw_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.guild_withdraw_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the multi-room accept notice. Only msgid is declared, and it is skipped at
    /// MULTI_CHATTING_ROOM_ACCEPT_NTF.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.multi_chatting_room_accept_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.multi_chatting_room_accept_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.multi_chatting_room_accept_ntf), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_ACCEPT_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the accept notice. Field 1 must name a MsgId member or the read throws.
    /// </summary>
    private static marble.gsf.chatting.protocol.multi_chatting_room_accept_ntf Read(marble.gsf.chatting.protocol.multi_chatting_room_accept_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_accept_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_accept_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the accept request: msgid when non-default, then extension data.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.multi_chatting_room_accept_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.multi_chatting_room_accept_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.multi_chatting_room_accept_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_ACCEPT_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the accept request, storing every field but 1 as extension data.
    /// </summary>
    private static marble.gsf.chatting.protocol.multi_chatting_room_accept_req Read(marble.gsf.chatting.protocol.multi_chatting_room_accept_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_accept_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_accept_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the accept reply: msgid, then error_code at field 2 when it is non-null.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.multi_chatting_room_accept_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.multi_chatting_room_accept_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.multi_chatting_room_accept_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_ACCEPT_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the accept reply, merging any nested error_code into the one obj holds.
    /// </summary>
    private static marble.gsf.chatting.protocol.multi_chatting_room_accept_res Read(marble.gsf.chatting.protocol.multi_chatting_room_accept_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_accept_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_accept_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the multi-room chat notice. It declares only msgid, so any further content travels as
    /// extension data.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.multi_chatting_room_chatting_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.multi_chatting_room_chatting_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.multi_chatting_room_chatting_ntf), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_CHAT_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the multi-room chat notice. Fields other than 1 are captured whole into extension
    /// storage.
    /// </summary>
    private static marble.gsf.chatting.protocol.multi_chatting_room_chatting_ntf Read(marble.gsf.chatting.protocol.multi_chatting_room_chatting_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_chatting_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_chatting_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the multi-room chat request, which declares only msgid.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.multi_chatting_room_chatting_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.multi_chatting_room_chatting_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.multi_chatting_room_chatting_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_CHAT_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the multi-room chat request with the usual lazy creation of obj on the first field.
    /// </summary>
    private static marble.gsf.chatting.protocol.multi_chatting_room_chatting_req Read(marble.gsf.chatting.protocol.multi_chatting_room_chatting_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_chatting_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_chatting_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the multi-room chat reply: a non-default msgid and a non-null error_code.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.multi_chatting_room_chatting_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.multi_chatting_room_chatting_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.multi_chatting_room_chatting_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_CHAT_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the multi-room chat reply. The error_code sub-item is bounded by its length prefix.
    /// </summary>
    private static marble.gsf.chatting.protocol.multi_chatting_room_chatting_res Read(marble.gsf.chatting.protocol.multi_chatting_room_chatting_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_chatting_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_chatting_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the multi-room invite notice. With msgid at MULTI_CHATTING_ROOM_INVITE_NTF, the value
    /// its class initializer sets, and no extension data, the output is empty.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.multi_chatting_room_invite_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.multi_chatting_room_invite_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.multi_chatting_room_invite_ntf), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_INVITE_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the invite notice. Empty input gives a new object whose msgid comes from its
    /// initializer.
    /// </summary>
    private static marble.gsf.chatting.protocol.multi_chatting_room_invite_ntf Read(marble.gsf.chatting.protocol.multi_chatting_room_invite_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_invite_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_invite_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the invite request, skipping msgid while it equals the class's initial
    /// MULTI_CHATTING_ROOM_INVITE_REQ.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.multi_chatting_room_invite_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.multi_chatting_room_invite_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.multi_chatting_room_invite_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_INVITE_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the invite request. Unknown fields land in the class's extensionObject.
    /// </summary>
    private static marble.gsf.chatting.protocol.multi_chatting_room_invite_req Read(marble.gsf.chatting.protocol.multi_chatting_room_invite_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_invite_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_invite_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the invite reply. error_code, null by default in the class, is written only once set.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.multi_chatting_room_invite_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.multi_chatting_room_invite_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.multi_chatting_room_invite_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_INVITE_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the invite reply. Without a field 2, error_code keeps its initial null.
    /// </summary>
    private static marble.gsf.chatting.protocol.multi_chatting_room_invite_res Read(marble.gsf.chatting.protocol.multi_chatting_room_invite_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_invite_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_invite_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the kick notice, sending msgid only when it differs from
    /// MULTI_CHATTING_ROOM_KICK_NTF.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.multi_chatting_room_kick_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.multi_chatting_room_kick_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.multi_chatting_room_kick_ntf), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_KICK_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the kick notice, with unknown fields kept through the class's IExtensible
    /// implementation.
    /// </summary>
    private static marble.gsf.chatting.protocol.multi_chatting_room_kick_ntf Read(marble.gsf.chatting.protocol.multi_chatting_room_kick_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_kick_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_kick_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the kick request. An untouched instance has nothing to write.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.multi_chatting_room_kick_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.multi_chatting_room_kick_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.multi_chatting_room_kick_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_KICK_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the kick request. An undefined msgid number throws from ReadMsgIdValue.
    /// </summary>
    private static marble.gsf.chatting.protocol.multi_chatting_room_kick_req Read(marble.gsf.chatting.protocol.multi_chatting_room_kick_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_kick_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_kick_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the kick reply: msgid when non-default, and error_code when non-null.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.multi_chatting_room_kick_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.multi_chatting_room_kick_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.multi_chatting_room_kick_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_KICK_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the kick reply. A payload with no field 2 leaves error_code null, as the class
    /// initializes it.
    /// </summary>
    private static marble.gsf.chatting.protocol.multi_chatting_room_kick_res Read(marble.gsf.chatting.protocol.multi_chatting_room_kick_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_kick_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_kick_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the multi-room leave notice, which declares only msgid.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.multi_chatting_room_leave_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.multi_chatting_room_leave_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.multi_chatting_room_leave_ntf), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_LEAVE_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the leave notice. A zero-length body yields a new notice with msgid
    /// MULTI_CHATTING_ROOM_LEAVE_NTF.
    /// </summary>
    private static marble.gsf.chatting.protocol.multi_chatting_room_leave_ntf Read(marble.gsf.chatting.protocol.multi_chatting_room_leave_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_leave_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_leave_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the multi-room leave request, skipping msgid at its initial value.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.multi_chatting_room_leave_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.multi_chatting_room_leave_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.multi_chatting_room_leave_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_LEAVE_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the leave request. All fields except 1 are kept as extension data.
    /// </summary>
    private static marble.gsf.chatting.protocol.multi_chatting_room_leave_req Read(marble.gsf.chatting.protocol.multi_chatting_room_leave_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_leave_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_leave_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the multi-room leave reply with its optional error_code at field 2.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.multi_chatting_room_leave_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.multi_chatting_room_leave_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.multi_chatting_room_leave_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_LEAVE_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the leave reply, merging repeated field 2 entries into one error_code.
    /// </summary>
    private static marble.gsf.chatting.protocol.multi_chatting_room_leave_res Read(marble.gsf.chatting.protocol.multi_chatting_room_leave_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_leave_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.multi_chatting_room_leave_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the notice: msgid at field 1 unless it is NOTIFICATION_NTF, and chatting_msg at field
    /// 2 when set.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.notification_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.notification_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.notification_ntf), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.NOTIFICATION_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        // A non-null chatting_message with the default type and an empty payload is still written,
        // as 12 00.
        if (obj.chatting_msg != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.chatting_msg, writer);
            Write(obj.chatting_msg, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the notice. chatting_msg starts null in the class, so the first field 2 creates it and
    /// later ones merge into it.
    /// </summary>
    private static marble.gsf.chatting.protocol.notification_ntf Read(marble.gsf.chatting.protocol.notification_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.notification_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.chatting_msg = Read(obj.chatting_msg, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.notification_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the notification request, which declares only msgid.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.notification_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.notification_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.notification_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.NOTIFICATION_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the notification request. Empty input yields msgid NOTIFICATION_REQ from the class
    /// initializer.
    /// </summary>
    private static marble.gsf.chatting.protocol.notification_req Read(marble.gsf.chatting.protocol.notification_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.notification_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.notification_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the notification reply: msgid when non-default, and error_code when non-null.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.notification_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.notification_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.notification_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.NOTIFICATION_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the notification reply. error_code remains null when field 2 is absent.
    /// </summary>
    private static marble.gsf.chatting.protocol.notification_res Read(marble.gsf.chatting.protocol.notification_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.notification_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.notification_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the ping request. A default ping_req with no extension data writes no bytes at all.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.ping_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.ping_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.ping_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.PING_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the ping request. Zero bytes of input produce a ping_req whose msgid is PING_REQ from
    /// the class initializer.
    /// </summary>
    private static marble.gsf.chatting.protocol.ping_req Read(marble.gsf.chatting.protocol.ping_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.ping_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.ping_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the ping reply: msgid unless it is PING_RES, and error_code when set.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.ping_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.ping_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.ping_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.PING_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the ping reply. A field 2 body of 08 07 yields an error_code with value 7.
    /// </summary>
    private static marble.gsf.chatting.protocol.ping_res Read(marble.gsf.chatting.protocol.ping_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.ping_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.ping_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes published_notify_message purely from its extension data, since the class declares no
    /// members. Whatever fields Read captured are replayed in the order they were read.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.published_notify_message obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.published_notify_message))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.published_notify_message), obj.GetType());
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Every field header falls to the default case, so the whole body is captured as extension
    /// data.
    /// </summary>
    private static marble.gsf.chatting.protocol.published_notify_message Read(marble.gsf.chatting.protocol.published_notify_message obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.published_notify_message(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                // The switch has only a default branch, but the loop still advances header by
                // header, so each field is stored whole.
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.published_notify_message(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes published_relay_message from extension data alone. A new instance writes nothing.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.published_relay_message obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.published_relay_message))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.published_relay_message), obj.GetType());
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads published_relay_message by storing every field it meets as extension data.
    /// </summary>
    private static marble.gsf.chatting.protocol.published_relay_message Read(marble.gsf.chatting.protocol.published_relay_message obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.published_relay_message(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.published_relay_message(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the sign-in request. The string fields 2, 4 and 5 are skipped when null or empty, and
    /// user_token at field 3 only when null.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.signin_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.signin_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.signin_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.SIGNIN_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.user_id != null && obj.user_id != "")
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.user_id, writer);
        }
        // An empty byte array is not treated as absent: new byte[0] is written as 1A 00.
        if (obj.user_token != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            // WriteBytes writes the length prefix and the raw bytes. The string fields use the
            // same wire type, carrying UTF-8 text.
            ProtoBuf.ProtoWriter.WriteBytes(obj.user_token, writer);
        }
        if (obj.game_code != null && obj.game_code != "")
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.game_code, writer);
        }
        // api_key goes under header 0x2A, which is (5 << 3) | 2.
        if (obj.api_key != null && obj.api_key != "")
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.api_key, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the sign-in request. Fields 2, 4 and 5 are read as UTF-8 strings and field 3 as raw
    /// bytes.
    /// </summary>
    private static marble.gsf.chatting.protocol.signin_req Read(marble.gsf.chatting.protocol.signin_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.signin_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    obj.user_id = reader.ReadString();
                    continue;
                case 3:
                    // AppendBytes with null allocates a new array for this field, so a repeated
                    // field 3 replaces the token instead of appending to the earlier bytes.
                    obj.user_token = ProtoBuf.ProtoReader.AppendBytes(null, reader);
                    continue;
                case 4:
                    obj.game_code = reader.ReadString();
                    continue;
                case 5:
                    obj.api_key = reader.ReadString();
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        // With no field 3, the token stays null, the class's initial value. The strings stay ""
        // when their fields are absent.
        if (obj == null) { obj = new marble.gsf.chatting.protocol.signin_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the sign-in reply: msgid when not SIGNIN_RES, and error_code when non-null.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.signin_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.signin_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.signin_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.SIGNIN_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the sign-in reply. error_code stays null, its initial value, unless field 2 is
    /// present.
    /// </summary>
    private static marble.gsf.chatting.protocol.signin_res Read(marble.gsf.chatting.protocol.signin_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.signin_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.signin_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the termination notice. A default instance with no extension data encodes to nothing.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.termination_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.termination_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.termination_ntf), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.TERMINATION_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the termination notice, keeping any field other than 1 as extension data.
    /// </summary>
    private static marble.gsf.chatting.protocol.termination_ntf Read(marble.gsf.chatting.protocol.termination_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.termination_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.termination_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the whisper notice, which declares only msgid.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.whisper_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.whisper_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.whisper_ntf), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.WHISPER_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the whisper notice. An undefined msgid number throws and aborts the read.
    /// </summary>
    private static marble.gsf.chatting.protocol.whisper_ntf Read(marble.gsf.chatting.protocol.whisper_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.whisper_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.whisper_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the whisper request, skipping msgid while it equals WHISPER_REQ.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.whisper_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.whisper_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.whisper_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.WHISPER_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the whisper request. Unknown fields are stored via the class's extensionObject.
    /// </summary>
    private static marble.gsf.chatting.protocol.whisper_req Read(marble.gsf.chatting.protocol.whisper_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.whisper_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.whisper_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the whisper reply: msgid when non-default, and error_code at field 2 when non-null.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.whisper_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.whisper_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.whisper_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.WHISPER_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the whisper reply, merging a repeated field 2 into the error_code already read.
    /// </summary>
    private static marble.gsf.chatting.protocol.whisper_res Read(marble.gsf.chatting.protocol.whisper_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.whisper_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.whisper_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the zone chat notice, which declares only msgid, skipped at
    /// ZONE_CHATTING_ROOM_CHAT_NTF.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.zone_chatting_room_chatting_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.zone_chatting_room_chatting_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.zone_chatting_room_chatting_ntf), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_CHAT_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the zone chat notice. Empty input still returns a new notice.
    /// </summary>
    private static marble.gsf.chatting.protocol.zone_chatting_room_chatting_ntf Read(marble.gsf.chatting.protocol.zone_chatting_room_chatting_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_chatting_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_chatting_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the zone chat request: msgid when changed, then extension data.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.zone_chatting_room_chatting_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.zone_chatting_room_chatting_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.zone_chatting_room_chatting_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_CHAT_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the zone chat request. Every field other than 1 is treated as unknown.
    /// </summary>
    private static marble.gsf.chatting.protocol.zone_chatting_room_chatting_req Read(marble.gsf.chatting.protocol.zone_chatting_room_chatting_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_chatting_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_chatting_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the zone chat reply with an optional error_code sub-message.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.zone_chatting_room_chatting_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.zone_chatting_room_chatting_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.zone_chatting_room_chatting_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_CHAT_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the zone chat reply. The nested error_code read is confined to its length prefix.
    /// </summary>
    private static marble.gsf.chatting.protocol.zone_chatting_room_chatting_res Read(marble.gsf.chatting.protocol.zone_chatting_room_chatting_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_chatting_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_chatting_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes zone_chatting_room_info from extension data only. A new, empty instance writes
    /// nothing, which makes each zone_list entry of such an instance 1A 00.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.zone_chatting_room_info obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.zone_chatting_room_info))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.zone_chatting_room_info), obj.GetType());
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads zone_chatting_room_info by keeping every field as extension data. Called once per
    /// zone_list entry with a null obj.
    /// </summary>
    private static marble.gsf.chatting.protocol.zone_chatting_room_info Read(marble.gsf.chatting.protocol.zone_chatting_room_info obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_info(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_info(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the zone join notice, omitting msgid at its initial ZONE_CHATTING_ROOM_JOIN_NTF.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.zone_chatting_room_join_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.zone_chatting_room_join_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.zone_chatting_room_join_ntf), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_JOIN_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the zone join notice. Field 1 is checked against MsgId, and other fields are stored as
    /// extension data.
    /// </summary>
    private static marble.gsf.chatting.protocol.zone_chatting_room_join_ntf Read(marble.gsf.chatting.protocol.zone_chatting_room_join_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_join_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_join_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the zone join request, which declares only msgid.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.zone_chatting_room_join_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.zone_chatting_room_join_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.zone_chatting_room_join_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_JOIN_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the zone join request. An empty payload yields the initializer's msgid.
    /// </summary>
    private static marble.gsf.chatting.protocol.zone_chatting_room_join_req Read(marble.gsf.chatting.protocol.zone_chatting_room_join_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_join_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_join_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the zone join reply: msgid when non-default, and error_code when non-null.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.zone_chatting_room_join_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.zone_chatting_room_join_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.zone_chatting_room_join_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_JOIN_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the zone join reply. With no field 2, error_code keeps its initial null.
    /// </summary>
    private static marble.gsf.chatting.protocol.zone_chatting_room_join_res Read(marble.gsf.chatting.protocol.zone_chatting_room_join_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_join_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_join_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the zone leave notice, which carries msgid only.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.zone_chatting_room_leave_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.zone_chatting_room_leave_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.zone_chatting_room_leave_ntf), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_LEAVE_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the zone leave notice, capturing unknown fields as extension data.
    /// </summary>
    private static marble.gsf.chatting.protocol.zone_chatting_room_leave_ntf Read(marble.gsf.chatting.protocol.zone_chatting_room_leave_ntf obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_leave_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_leave_ntf(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the zone leave request. A default request with no extension data writes no bytes.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.zone_chatting_room_leave_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.zone_chatting_room_leave_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.zone_chatting_room_leave_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_LEAVE_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the zone leave request, checking field 1 against MsgId.
    /// </summary>
    private static marble.gsf.chatting.protocol.zone_chatting_room_leave_req Read(marble.gsf.chatting.protocol.zone_chatting_room_leave_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_leave_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_leave_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the zone leave reply with its optional error_code at field 2.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.zone_chatting_room_leave_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.zone_chatting_room_leave_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.zone_chatting_room_leave_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_LEAVE_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the zone leave reply, merging repeated error_code entries.
    /// </summary>
    private static marble.gsf.chatting.protocol.zone_chatting_room_leave_res Read(marble.gsf.chatting.protocol.zone_chatting_room_leave_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_leave_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_leave_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the zone list request, which declares only msgid, skipped at
    /// ZONE_CHATTING_ROOM_LIST_REQ.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.zone_chatting_room_list_req obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.zone_chatting_room_list_req))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.zone_chatting_room_list_req), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_LIST_REQ)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the zone list request. Empty input gives a request with its initial msgid.
    /// </summary>
    private static marble.gsf.chatting.protocol.zone_chatting_room_list_req Read(marble.gsf.chatting.protocol.zone_chatting_room_list_req obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_list_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_list_req(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the zone list reply: msgid, an optional error_code, then every zone_list entry as its
    /// own field 3.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.zone_chatting_room_list_res obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.zone_chatting_room_list_res))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.zone_chatting_room_list_res), obj.GetType());
        }
        if (obj.msgid != marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_LIST_RES)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            WriteMsgIdValue(obj.msgid, writer);
        }
        if (obj.error_code != null)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.error_code, writer);
            Write(obj.error_code, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Entries are not packed: each gets its own 0x1A header and length prefix, in list order.
        // An empty list writes nothing for field 3, and two empty entries give 1A 00 1A 00.
        foreach (marble.gsf.chatting.protocol.zone_chatting_room_info item in obj.zone_list)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
            Write(item, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads the zone list reply. Field 3 entries are appended to obj.zone_list, so merging into an
    /// existing reply adds to its list instead of replacing it.
    /// </summary>
    private static marble.gsf.chatting.protocol.zone_chatting_room_list_res Read(marble.gsf.chatting.protocol.zone_chatting_room_list_res obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_list_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1:
                    obj.msgid = ReadMsgIdValue(reader);
                    continue;
                case 2:
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        obj.error_code = Read(obj.error_code, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    }
                    continue;
                case 3:
                    {
                        // Keeps the current field number so the do-while can take further entries
                        // with that number directly.
                        int fieldNumber = reader.FieldNumber;
                        // TryReadFieldHeader consumes the next header only if it is field 3 again.
                        // Three back-to-back entries are read in one pass, while an entry that
                        // follows a field 2 re-enters case 3 and is still appended in wire order.
                        do
                        {
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // The null cast selects the zone_chatting_room_info overload and
                            // forces a new object for each entry, so entries never merge into each
                            // other.
                            obj.zone_list.Add(Read((marble.gsf.chatting.protocol.zone_chatting_room_info)null, reader));
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    continue;
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.chatting.protocol.zone_chatting_room_list_res(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes GSFServerConfig from extension data alone. This Write emits no declared field, so
    /// only the fields Read captured go back out, in the order they were read.
    /// </summary>
    private static void Write(marble.gsf.constant.GSFServerConfig obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.constant.GSFServerConfig))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.constant.GSFServerConfig), obj.GetType());
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads GSFServerConfig by sending every field, whatever its number, to extension storage. The
    /// contents stay opaque to this serializer.
    /// </summary>
    private static marble.gsf.constant.GSFServerConfig Read(marble.gsf.constant.GSFServerConfig obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.constant.GSFServerConfig(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.constant.GSFServerConfig(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes HttpAdmin the same way: no declared fields, only the extension data captured earlier.
    /// </summary>
    private static void Write(marble.gsf.constant.HttpAdmin obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.constant.HttpAdmin))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.constant.HttpAdmin), obj.GetType());
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads HttpAdmin, storing each field whole as extension data.
    /// </summary>
    private static marble.gsf.constant.HttpAdmin Read(marble.gsf.constant.HttpAdmin obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.constant.HttpAdmin(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.constant.HttpAdmin(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes this config type from extension data only. A newly constructed instance produces no
    /// bytes.
    /// </summary>
    private static void Write(marble.gsf.constant.AWSInfo obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.constant.AWSInfo))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.constant.AWSInfo), obj.GetType());
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads this config type. Every field falls to the default branch and is kept as extension
    /// data.
    /// </summary>
    private static marble.gsf.constant.AWSInfo Read(marble.gsf.constant.AWSInfo obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.constant.AWSInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.constant.AWSInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes this config type by replaying its captured extension fields.
    /// </summary>
    private static void Write(marble.gsf.constant.AWSAutoScalingInfo obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.constant.AWSAutoScalingInfo))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.constant.AWSAutoScalingInfo), obj.GetType());
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads this config type. Empty input still returns a new instance.
    /// </summary>
    private static marble.gsf.constant.AWSAutoScalingInfo Read(marble.gsf.constant.AWSAutoScalingInfo obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.constant.AWSAutoScalingInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.constant.AWSAutoScalingInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes this config type from extension data alone, after the exact-type check.
    /// </summary>
    private static void Write(marble.gsf.constant.AWSMetricAlarmInfo obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.constant.AWSMetricAlarmInfo))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.constant.AWSMetricAlarmInfo), obj.GetType());
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads this config type, keeping all of its fields as extension data for a later Write.
    /// </summary>
    private static marble.gsf.constant.AWSMetricAlarmInfo Read(marble.gsf.constant.AWSMetricAlarmInfo obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new marble.gsf.constant.AWSMetricAlarmInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                default:
                    reader.AppendExtensionData(obj);
                    continue;
            }
        }
        if (obj == null) { obj = new marble.gsf.constant.AWSMetricAlarmInfo(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
}
