public sealed partial class ChattingProtocol_Unity_Serializer : ProtoBuf.Meta.TypeModel
{
    private static void Write(marble.gsf.chatting.constant.stand_alone_config_without_mconsole obj, ProtoBuf.ProtoWriter writer)
    {
        // Exact type comparison: an instance of a derived type is rejected with an exception, so
        // it is never written using only this type's field layout.
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.constant.stand_alone_config_without_mconsole))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.constant.stand_alone_config_without_mconsole), obj.GetType());
        }
        {
            // A null list writes nothing. An empty list also writes nothing. A reader therefore
            // cannot tell the two apart, and the matching Read below never assigns the list back.
            System.Collections.Generic.List<marble.gsf.chatting.constant.mconsole_info> infos = obj.mconsole_info;
            if (infos != null)
            {
                // The List struct enumerator avoids an allocation. As with any List enumeration,
                // adding or removing elements while this loop runs makes MoveNext throw
                // InvalidOperationException.
                System.Collections.Generic.List<marble.gsf.chatting.constant.mconsole_info>.Enumerator enumerator = infos.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    marble.gsf.chatting.constant.mconsole_info info = enumerator.Current;
                    // Each element gets its own header for field 1 with the length-delimited wire
                    // type, so the list goes out as repeated field 1 entries, one per element. The
                    // order header, StartSubItem, body, EndSubItem must be kept for the length
                    // prefix to match the bytes written.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    // The token links this sub-item to the EndSubItem call two lines below. Nested
                    // sub-items must be ended in reverse order of starting.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(info, writer);
                    // Overload resolution on the static type mconsole_info selects that type's
                    // writer, not this method, so this line does not recurse into itself.
                    Write(info, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        // Unknown fields kept from an earlier read are written after the known fields, so a
        // read-then-write round trip keeps data this model does not know.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads fields into obj, which may be an existing instance to merge into or null. The instance
    /// is created lazily on the first field, or at the end if there were none, so the result is
    /// never null.
    /// </summary>
    private static marble.gsf.chatting.constant.stand_alone_config_without_mconsole Read(marble.gsf.chatting.constant.stand_alone_config_without_mconsole obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. Fields may arrive in any order.
        while ((field = reader.ReadFieldHeader()) > 0)
            if (field != 1)
            {
                // The instance is created on first need in every branch. NoteObject lets the
                // reader record the new object before any of its content is read.
                if (obj == null)
                {
                    marble.gsf.chatting.constant.stand_alone_config_without_mconsole created = new marble.gsf.chatting.constant.stand_alone_config_without_mconsole();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // Any field other than 1 is stored as extension data on obj rather than dropped.
                // The matching Write emits it again.
                reader.AppendExtensionData(obj);
            }
            else
            {
                if (obj == null)
                {
                    marble.gsf.chatting.constant.stand_alone_config_without_mconsole created = new marble.gsf.chatting.constant.stand_alone_config_without_mconsole();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                System.Collections.Generic.List<marble.gsf.chatting.constant.mconsole_info> infos = obj.mconsole_info;
                if (infos == null)
                    infos = new System.Collections.Generic.List<marble.gsf.chatting.constant.mconsole_info>();
                {
                    // The field number is captured so that the do-while can take a run of
                    // consecutive field 1 entries in one pass. For example, three field 1 entries
                    // in a row cause three Adds here. Field 1, then field 5, then field 1 again
                    // runs this branch twice, with field 5 handled by the outer loop in between.
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<marble.gsf.chatting.constant.mconsole_info> target = infos;
                        // StartSubItem consumes the length prefix and limits the reader to this
                        // element's bytes until EndSubItem.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Passing null makes the element reader create a fresh mconsole_info for
                        // every element.
                        marble.gsf.chatting.constant.mconsole_info info = Read((marble.gsf.chatting.constant.mconsole_info)null, reader);
                        // EndSubItem returns the reader to the enclosing message. The following
                        // TryReadFieldHeader therefore looks at the next field of this object.
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        // Appending keeps any entries the list already had when it came from obj.
                        // New elements follow them in wire order.
                        target.Add(info);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                }
            }
        // Reached when the input held no fields at all. An empty message still yields a new,
        // default instance rather than null.
        if (obj == null)
        {
            marble.gsf.chatting.constant.stand_alone_config_without_mconsole created = new marble.gsf.chatting.constant.stand_alone_config_without_mconsole();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    /// <summary>
    /// Writes the three 64-bit counts as fields 1, 2 and 3 in that fixed order. Each is written
    /// even when it is zero, so every message carries all three headers.
    /// </summary>
    private static void Write(marble.gsf.chatting.constant.system_status obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.constant.system_status))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.constant.system_status), obj.GetType());
        }
        {
            // Worked example: session_count 5 is sent as header byte 0x08 (field 1 shifted left by
            // 3, wire type 0) followed by varint 0x05. Fields 2 and 3 use header bytes 0x10 and
            // 0x18.
            long sessionCount = obj.session_count;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            // Negative counts are legal for long. Under standard varint encoding they take ten
            // bytes each.
            ProtoBuf.ProtoWriter.WriteInt64(sessionCount, writer);
        }
        {
            long connectedCount = obj.connected_count;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(connectedCount, writer);
        }
        {
            long disconnectedCount = obj.disconnected_count;
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt64(disconnectedCount, writer);
        }
        // Extension data from an earlier read is appended after the three counts.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Each known field overwrites its property. If a field appears twice, the later value wins.
    /// Unknown field numbers go to extension data, and an empty input returns a new instance with
    /// default counts.
    /// </summary>
    private static marble.gsf.chatting.constant.system_status Read(marble.gsf.chatting.constant.system_status obj, ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
            if (field == 1)
            {
                // Lazy creation happens on the first field read. An instance passed in by the
                // caller is updated in place instead.
                if (obj == null) { marble.gsf.chatting.constant.system_status created = new marble.gsf.chatting.constant.system_status(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                // Reads a varint as a signed 64-bit value, matching WriteInt64 in the writer
                // above.
                long sessionCount = reader.ReadInt64();
                obj.session_count = sessionCount;
            }
            else if (field == 2)
            {
                if (obj == null) { marble.gsf.chatting.constant.system_status created = new marble.gsf.chatting.constant.system_status(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                long connectedCount = reader.ReadInt64();
                obj.connected_count = connectedCount;
            }
            else if (field == 3)
            {
                if (obj == null) { marble.gsf.chatting.constant.system_status created = new marble.gsf.chatting.constant.system_status(); ProtoBuf.ProtoReader.NoteObject(created, reader); obj = created; }
                long disconnectedCount = reader.ReadInt64();
                obj.disconnected_count = disconnectedCount;
            }
            else
            {
                if (obj == null)
                {
                    marble.gsf.chatting.constant.system_status created = new marble.gsf.chatting.constant.system_status();
                    ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = created;
                }
                // Unknown fields are kept so that they can be written back out by Write.
                reader.AppendExtensionData(obj);
            }
        // No fields were read and no instance was supplied, so a default instance is returned.
        if (obj == null)
        {
            marble.gsf.chatting.constant.system_status created = new marble.gsf.chatting.constant.system_status();
            ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = created;
        }
        return obj;
    }
    /// <summary>
    /// Maps each error member to an explicit wire number through a chain of comparisons. The
    /// numbers are grouped by hundreds with gaps; err_success is 0.
    /// </summary>
    private static void Write(marble.gsf.chatting.error.chatting_error_code value, ProtoBuf.ProtoWriter writer)
    {
        // The header is written before the value is checked, so err_success is still sent
        // explicitly as 0. A member missing from the table throws only after the header has
        // already been written.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        // The number sent comes from this table, not from a cast of the enum value. Adding a
        // member means adding a branch here and a matching case in Read below, or writing that
        // member throws.
        if (value == marble.gsf.chatting.error.chatting_error_code.err_success)
        {
            ProtoBuf.ProtoWriter.WriteInt32(0, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_system)
        {
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_msg_too_large)
        {
            ProtoBuf.ProtoWriter.WriteInt32(2, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_timeout)
        {
            // The wire numbers jump here: err_msg_too_large is 2, but err_timeout is 100.
            ProtoBuf.ProtoWriter.WriteInt32(100, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_unknown_msg_id)
        {
            ProtoBuf.ProtoWriter.WriteInt32(101, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_limit_max_packet_body_size)
        {
            ProtoBuf.ProtoWriter.WriteInt32(102, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_wrong_user_id)
        {
            ProtoBuf.ProtoWriter.WriteInt32(200, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_invalid_secret_key)
        {
            ProtoBuf.ProtoWriter.WriteInt32(201, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_invalid_token)
        {
            ProtoBuf.ProtoWriter.WriteInt32(202, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_invalid_param)
        {
            ProtoBuf.ProtoWriter.WriteInt32(203, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_qos_limit_max_count)
        {
            ProtoBuf.ProtoWriter.WriteInt32(204, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_invalid_api_key)
        {
            ProtoBuf.ProtoWriter.WriteInt32(205, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_invalid_game_code)
        {
            ProtoBuf.ProtoWriter.WriteInt32(206, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_already_signed_user)
        {
            ProtoBuf.ProtoWriter.WriteInt32(207, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_limit_max_session)
        {
            ProtoBuf.ProtoWriter.WriteInt32(208, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_limit_max_users)
        {
            ProtoBuf.ProtoWriter.WriteInt32(300, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_already_joined)
        {
            ProtoBuf.ProtoWriter.WriteInt32(301, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_not_joined)
        {
            ProtoBuf.ProtoWriter.WriteInt32(302, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_invalid_target)
        {
            ProtoBuf.ProtoWriter.WriteInt32(303, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_invalid_type)
        {
            ProtoBuf.ProtoWriter.WriteInt32(304, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_invalid_noti_kind)
        {
            ProtoBuf.ProtoWriter.WriteInt32(305, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_no_available_room)
        {
            ProtoBuf.ProtoWriter.WriteInt32(306, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_invalid_channel)
        {
            ProtoBuf.ProtoWriter.WriteInt32(400, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_already_joined_channel)
        {
            ProtoBuf.ProtoWriter.WriteInt32(401, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_not_joined_channel)
        {
            ProtoBuf.ProtoWriter.WriteInt32(402, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_not_found_user)
        {
            ProtoBuf.ProtoWriter.WriteInt32(403, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_already_joined_guild)
        {
            ProtoBuf.ProtoWriter.WriteInt32(500, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_not_joined_guild)
        {
            ProtoBuf.ProtoWriter.WriteInt32(501, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_not_belonged_guild)
        {
            ProtoBuf.ProtoWriter.WriteInt32(502, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_zone_empty)
        {
            ProtoBuf.ProtoWriter.WriteInt32(600, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_already_joined_zone)
        {
            ProtoBuf.ProtoWriter.WriteInt32(601, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_not_joined_zone)
        {
            ProtoBuf.ProtoWriter.WriteInt32(602, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_multi_no_permission)
        {
            ProtoBuf.ProtoWriter.WriteInt32(700, writer);
        }
        else if (value == marble.gsf.chatting.error.chatting_error_code.err_multi_expired)
        {
            ProtoBuf.ProtoWriter.WriteInt32(701, writer);
        }
        else
        {
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, value);
        }
    }
    /// <summary>
    /// The inverse of the table in the writer above. The value parameter is ignored, and the result
    /// depends only on the number read. Worked example: 403 returns err_not_found_user. A number
    /// absent from the table, such as 3, goes to the default case and throws.
    /// </summary>
    private static marble.gsf.chatting.error.chatting_error_code Read(marble.gsf.chatting.error.chatting_error_code value, ProtoBuf.ProtoReader reader)
    {
        // Only the value is read here. The caller must already have consumed the field header.
        int number = reader.ReadInt32();
        switch (number)
        {
            case 0:
                return marble.gsf.chatting.error.chatting_error_code.err_success;
            case 1:
                return marble.gsf.chatting.error.chatting_error_code.err_system;
            case 2:
                return marble.gsf.chatting.error.chatting_error_code.err_msg_too_large;
            case 100:
                return marble.gsf.chatting.error.chatting_error_code.err_timeout;
            case 101:
                return marble.gsf.chatting.error.chatting_error_code.err_unknown_msg_id;
            case 102:
                return marble.gsf.chatting.error.chatting_error_code.err_limit_max_packet_body_size;
            case 200:
                return marble.gsf.chatting.error.chatting_error_code.err_wrong_user_id;
            case 201:
                return marble.gsf.chatting.error.chatting_error_code.err_invalid_secret_key;
            case 202:
                return marble.gsf.chatting.error.chatting_error_code.err_invalid_token;
            case 203:
                return marble.gsf.chatting.error.chatting_error_code.err_invalid_param;
            case 204:
                return marble.gsf.chatting.error.chatting_error_code.err_qos_limit_max_count;
            case 205:
                return marble.gsf.chatting.error.chatting_error_code.err_invalid_api_key;
            case 206:
                return marble.gsf.chatting.error.chatting_error_code.err_invalid_game_code;
            case 207:
                return marble.gsf.chatting.error.chatting_error_code.err_already_signed_user;
            case 208:
                return marble.gsf.chatting.error.chatting_error_code.err_limit_max_session;
            case 300:
                return marble.gsf.chatting.error.chatting_error_code.err_limit_max_users;
            case 301:
                return marble.gsf.chatting.error.chatting_error_code.err_already_joined;
            case 302:
                return marble.gsf.chatting.error.chatting_error_code.err_not_joined;
            case 303:
                return marble.gsf.chatting.error.chatting_error_code.err_invalid_target;
            case 304:
                return marble.gsf.chatting.error.chatting_error_code.err_invalid_type;
            case 305:
                return marble.gsf.chatting.error.chatting_error_code.err_invalid_noti_kind;
            case 306:
                return marble.gsf.chatting.error.chatting_error_code.err_no_available_room;
            case 400:
                return marble.gsf.chatting.error.chatting_error_code.err_invalid_channel;
            case 401:
                return marble.gsf.chatting.error.chatting_error_code.err_already_joined_channel;
            case 402:
                return marble.gsf.chatting.error.chatting_error_code.err_not_joined_channel;
            case 403:
                return marble.gsf.chatting.error.chatting_error_code.err_not_found_user;
            case 500:
                return marble.gsf.chatting.error.chatting_error_code.err_already_joined_guild;
            case 501:
                return marble.gsf.chatting.error.chatting_error_code.err_not_joined_guild;
            case 502:
                return marble.gsf.chatting.error.chatting_error_code.err_not_belonged_guild;
            case 600:
                return marble.gsf.chatting.error.chatting_error_code.err_zone_empty;
            case 601:
                return marble.gsf.chatting.error.chatting_error_code.err_already_joined_zone;
            case 602:
                return marble.gsf.chatting.error.chatting_error_code.err_not_joined_zone;
            case 700:
                return marble.gsf.chatting.error.chatting_error_code.err_multi_no_permission;
            case 701:
                return marble.gsf.chatting.error.chatting_error_code.err_multi_expired;
            default:
                // Any number without a case raises an enum exception reporting the type and the
                // raw number.
                reader.ThrowEnumException(typeof(marble.gsf.chatting.error.chatting_error_code), number);
                // This return only satisfies C#'s rule that every path yields a value. It runs
                // only if ThrowEnumException returns without throwing.
                return default(marble.gsf.chatting.error.chatting_error_code);
        }
    }
    /// <summary>
    /// Writes up to three fields in order: msgid as field 1, from_user_id as field 2 and
    /// chatting_msg as field 3, followed by extension data. Each field is skipped when it holds its
    /// omitted value.
    /// </summary>
    private static void Write(marble.gsf.chatting.protocol.channel_chatting_room_chatting_ntf obj, ProtoBuf.ProtoWriter writer)
    {
        if ((object)obj.GetType() != (object)typeof(marble.gsf.chatting.protocol.channel_chatting_room_chatting_ntf))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.protocol.channel_chatting_room_chatting_ntf), obj.GetType());
        }
        marble.gsf.chatting.protocol.MsgId msgId = obj.msgid;
        // When msgid equals CHANNEL_CHATTING_ROOM_CHAT_NTF, field 1 is left out entirely, and the receiver
        // falls back to its own default for that field. Every other id is written with its wire
        // number.
        if (msgId != marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_CHAT_NTF)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            // Each MsgId member maps to a fixed wire number grouped by hundreds. For example,
            // PING_RES is 4, WHISPER_REQ is 100 and GUILD_CHATTING_ROOM_JOIN_REQ is 301.
            marble.gsf.chatting.protocol.MsgId id = msgId;
            if (id == marble.gsf.chatting.protocol.MsgId.SIGNIN_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.SIGNIN_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.PING_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.PING_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(4, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.WHISPER_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(100, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.WHISPER_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(101, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.WHISPER_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(102, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_JOIN_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(200, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_JOIN_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(201, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_LEAVE_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(202, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_LEAVE_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(203, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_CHAT_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(204, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_CHAT_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(205, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_CHAT_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(206, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_MOVE_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(207, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.CHANNEL_CHATTING_ROOM_MOVE_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(208, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_JOIN_REQ)
            {
                // The guild range starts at 301, not 300, so guild ids cannot be derived from a
                // base of 300.
                ProtoBuf.ProtoWriter.WriteInt32(301, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_JOIN_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(302, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_JOIN_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(303, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_LEAVE_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(304, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_LEAVE_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(305, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_LEAVE_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(306, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_CHAT_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(307, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_CHAT_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(308, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.GUILD_CHATTING_ROOM_CHAT_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(309, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.GUILD_WITHDRAW_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(310, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.GUILD_WITHDRAW_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(311, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.GUILD_WITHDRAW_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(312, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_JOIN_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(400, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_JOIN_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(401, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_JOIN_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(402, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_LEAVE_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(403, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_LEAVE_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(404, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_LEAVE_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(405, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_CHAT_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(406, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_CHAT_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(407, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_CHAT_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(408, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_LIST_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(409, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.ZONE_CHATTING_ROOM_LIST_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(410, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_INVITE_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(500, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_INVITE_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(501, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_INVITE_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(502, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_ACCEPT_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(503, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_ACCEPT_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(504, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_ACCEPT_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(505, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_LEAVE_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(506, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_LEAVE_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(507, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_LEAVE_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(508, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_CHAT_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(509, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_CHAT_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(510, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_CHAT_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(511, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_KICK_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(512, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_KICK_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(513, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.MULTI_CHATTING_ROOM_KICK_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(514, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.NOTIFICATION_REQ)
            {
                ProtoBuf.ProtoWriter.WriteInt32(600, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.NOTIFICATION_RES)
            {
                ProtoBuf.ProtoWriter.WriteInt32(601, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.NOTIFICATION_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(602, writer);
            }
            else if (id == marble.gsf.chatting.protocol.MsgId.TERMINATION_NTF)
            {
                ProtoBuf.ProtoWriter.WriteInt32(700, writer);
            }
            else
            {
                // An id missing from this chain throws after the field 1 header has already been
                // written, leaving the output incomplete.
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, id);
            }
        }
        {
            // Both a null string and an empty string skip field 2. After a round trip, the
            // receiver cannot tell which one the sender had.
            string fromUserId = obj.from_user_id;
            if (fromUserId != null && fromUserId != "")
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                // WriteString writes the length-prefixed string bytes for the header just written.
                ProtoBuf.ProtoWriter.WriteString(fromUserId, writer);
            }
        }
        {
            // A null message leaves field 3 out. A non-null message is written as a nested,
            // length-delimited sub-item.
            marble.gsf.chatting.protocol.chatting_message chattingMessage = obj.chatting_msg;
            if (chattingMessage != null)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(chattingMessage, writer);
                // The static type chatting_message selects that type's writer. StartSubItem and
                // EndSubItem frame its bytes with the length prefix.
                Write(chattingMessage, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Unknown fields kept from an earlier read come last, after field 3.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
}
