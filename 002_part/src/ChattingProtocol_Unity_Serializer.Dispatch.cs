public sealed partial class ChattingProtocol_Unity_Serializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Writes one object by turning the integer key into a call to the Write overload for one
    /// concrete type. The key alone chooses the overload, so the caller must pass a value whose
    /// runtime type matches the key. For example, key 25 with a chatting_message writes it, but key
    /// 25 with any other type fails the cast with an InvalidCastException before anything is
    /// written. Deserialize uses the same numbering, so each key has to name the same type in both
    /// switches for a written value to read back correctly.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter dest)
    {
        // The keys run without gaps from 0 to 86, one type each, so 87 types in all. Keys 0–14
        // cover chatting.constant types, 15 the chatting.error code, 16–81 chatting.protocol types
        // and 82–86 gsf.constant types. To add a type, give it a case here and in Deserialize at
        // the same key; moving an existing key in only one switch would make bytes written under
        // it read back as a different type.
        switch(key)
        {
            // Keys 0, 9, 15, 40 and 41 are the types that Deserialize reads through the
            // null-guarded helpers Read0, Read9, Read15, Read40 and Read41. Here they are cast
            // straight from value with no such guard, so writing a null under one of these keys
            // throws at the cast rather than writing a default.
            case 0: Write((marble.gsf.chatting.constant.auth_type)value, dest); break;
            case 1: Write((marble.gsf.chatting.constant.chatting_server_config)value, dest); break;
            case 2: Write((marble.gsf.chatting.constant.connection_info)value, dest); break;
            case 3: Write((marble.gsf.chatting.constant.influxdb_config)value, dest); break;
            case 4: Write((marble.gsf.chatting.constant.mconsole_config)value, dest); break;
            case 5: Write((marble.gsf.chatting.constant.mconsole_info)value, dest); break;
            case 6: Write((marble.gsf.chatting.constant.mobileauth_sign_in)value, dest); break;
            // Key 15 is the only type taken from the chatting.error namespace, which sits between
            // the constant keys 0–14 and the protocol keys 16–81.
            case 7: Write((marble.gsf.chatting.constant.monitor_data)value, dest); break;
            // From here to key 81 each protocol type gets its own key, and every family of
            // request, response and notification types is listed next to one another. Each of
            // these casts, like the rest of the switch, hands value to the matching Write overload
            // unchanged.
            case 8: Write((marble.gsf.chatting.constant.multicast_config)value, dest); break;
            case 9: Write((marble.gsf.chatting.constant.multicast_type)value, dest); break;
            case 10: Write((marble.gsf.chatting.constant.qos_info)value, dest); break;
            case 11: Write((marble.gsf.chatting.constant.redis_sign_in)value, dest); break;
            case 12: Write((marble.gsf.chatting.constant.room_status)value, dest); break;
            case 13: Write((marble.gsf.chatting.constant.stand_alone_config_without_mconsole)value, dest); break;
            case 14: Write((marble.gsf.chatting.constant.system_status)value, dest); break;
            case 15: Write((marble.gsf.chatting.error.chatting_error_code)value, dest); break;
            case 16: Write((marble.gsf.chatting.protocol.channel_chatting_room_chatting_ntf)value, dest); break;
            case 17: Write((marble.gsf.chatting.protocol.channel_chatting_room_chatting_req)value, dest); break;
            case 18: Write((marble.gsf.chatting.protocol.channel_chatting_room_chatting_res)value, dest); break;
            case 19: Write((marble.gsf.chatting.protocol.channel_chatting_room_join_req)value, dest); break;
            case 20: Write((marble.gsf.chatting.protocol.channel_chatting_room_join_res)value, dest); break;
            case 21: Write((marble.gsf.chatting.protocol.channel_chatting_room_leave_req)value, dest); break;
            case 22: Write((marble.gsf.chatting.protocol.channel_chatting_room_leave_res)value, dest); break;
            case 23: Write((marble.gsf.chatting.protocol.channel_chatting_room_move_req)value, dest); break;
            case 24: Write((marble.gsf.chatting.protocol.channel_chatting_room_move_res)value, dest); break;
            case 25: Write((marble.gsf.chatting.protocol.chatting_message)value, dest); break;
            case 26: Write((marble.gsf.chatting.protocol.error_code)value, dest); break;
            case 27: Write((marble.gsf.chatting.protocol.guild_chatting_room_chatting_ntf)value, dest); break;
            case 28: Write((marble.gsf.chatting.protocol.guild_chatting_room_chatting_req)value, dest); break;
            case 29: Write((marble.gsf.chatting.protocol.guild_chatting_room_chatting_res)value, dest); break;
            case 30: Write((marble.gsf.chatting.protocol.guild_chatting_room_info)value, dest); break;
            case 31: Write((marble.gsf.chatting.protocol.guild_chatting_room_join_ntf)value, dest); break;
            // message_type and MsgId, at keys 40 and 41, sit among the message classes, but
            // Deserialize treats them like keys 0, 9 and 15 and reads them through the
            // null-guarded helpers.
            case 32: Write((marble.gsf.chatting.protocol.guild_chatting_room_join_req)value, dest); break;
            case 33: Write((marble.gsf.chatting.protocol.guild_chatting_room_join_res)value, dest); break;
            case 34: Write((marble.gsf.chatting.protocol.guild_chatting_room_leave_ntf)value, dest); break;
            case 35: Write((marble.gsf.chatting.protocol.guild_chatting_room_leave_req)value, dest); break;
            case 36: Write((marble.gsf.chatting.protocol.guild_chatting_room_leave_res)value, dest); break;
            case 37: Write((marble.gsf.chatting.protocol.guild_withdraw_ntf)value, dest); break;
            case 38: Write((marble.gsf.chatting.protocol.guild_withdraw_req)value, dest); break;
            case 39: Write((marble.gsf.chatting.protocol.guild_withdraw_res)value, dest); break;
            case 40: Write((marble.gsf.chatting.protocol.message_type)value, dest); break;
            case 41: Write((marble.gsf.chatting.protocol.MsgId)value, dest); break;
            case 42: Write((marble.gsf.chatting.protocol.multi_chatting_room_accept_ntf)value, dest); break;
            case 43: Write((marble.gsf.chatting.protocol.multi_chatting_room_accept_req)value, dest); break;
            case 44: Write((marble.gsf.chatting.protocol.multi_chatting_room_accept_res)value, dest); break;
            case 45: Write((marble.gsf.chatting.protocol.multi_chatting_room_chatting_ntf)value, dest); break;
            case 46: Write((marble.gsf.chatting.protocol.multi_chatting_room_chatting_req)value, dest); break;
            case 47: Write((marble.gsf.chatting.protocol.multi_chatting_room_chatting_res)value, dest); break;
            case 48: Write((marble.gsf.chatting.protocol.multi_chatting_room_invite_ntf)value, dest); break;
            case 49: Write((marble.gsf.chatting.protocol.multi_chatting_room_invite_req)value, dest); break;
            case 50: Write((marble.gsf.chatting.protocol.multi_chatting_room_invite_res)value, dest); break;
            case 51: Write((marble.gsf.chatting.protocol.multi_chatting_room_kick_ntf)value, dest); break;
            case 52: Write((marble.gsf.chatting.protocol.multi_chatting_room_kick_req)value, dest); break;
            case 53: Write((marble.gsf.chatting.protocol.multi_chatting_room_kick_res)value, dest); break;
            case 54: Write((marble.gsf.chatting.protocol.multi_chatting_room_leave_ntf)value, dest); break;
            case 55: Write((marble.gsf.chatting.protocol.multi_chatting_room_leave_req)value, dest); break;
            case 56: Write((marble.gsf.chatting.protocol.multi_chatting_room_leave_res)value, dest); break;
            case 57: Write((marble.gsf.chatting.protocol.notification_ntf)value, dest); break;
            case 58: Write((marble.gsf.chatting.protocol.notification_req)value, dest); break;
            case 59: Write((marble.gsf.chatting.protocol.notification_res)value, dest); break;
            case 60: Write((marble.gsf.chatting.protocol.ping_req)value, dest); break;
            case 61: Write((marble.gsf.chatting.protocol.ping_res)value, dest); break;
            case 62: Write((marble.gsf.chatting.protocol.published_notify_message)value, dest); break;
            case 63: Write((marble.gsf.chatting.protocol.published_relay_message)value, dest); break;
            case 64: Write((marble.gsf.chatting.protocol.signin_req)value, dest); break;
            case 65: Write((marble.gsf.chatting.protocol.signin_res)value, dest); break;
            case 66: Write((marble.gsf.chatting.protocol.termination_ntf)value, dest); break;
            case 67: Write((marble.gsf.chatting.protocol.whisper_ntf)value, dest); break;
            case 68: Write((marble.gsf.chatting.protocol.whisper_req)value, dest); break;
            case 69: Write((marble.gsf.chatting.protocol.whisper_res)value, dest); break;
            case 70: Write((marble.gsf.chatting.protocol.zone_chatting_room_chatting_ntf)value, dest); break;
            case 71: Write((marble.gsf.chatting.protocol.zone_chatting_room_chatting_req)value, dest); break;
            case 72: Write((marble.gsf.chatting.protocol.zone_chatting_room_chatting_res)value, dest); break;
            case 73: Write((marble.gsf.chatting.protocol.zone_chatting_room_info)value, dest); break;
            // Keys 82–86 come from marble.gsf.constant rather than the chatting namespaces, yet
            // they go through the same dispatch, so these server and hosting settings are written
            // with the same model as the chat messages.
            case 74: Write((marble.gsf.chatting.protocol.zone_chatting_room_join_ntf)value, dest); break;
            case 75: Write((marble.gsf.chatting.protocol.zone_chatting_room_join_req)value, dest); break;
            case 76: Write((marble.gsf.chatting.protocol.zone_chatting_room_join_res)value, dest); break;
            case 77: Write((marble.gsf.chatting.protocol.zone_chatting_room_leave_ntf)value, dest); break;
            case 78: Write((marble.gsf.chatting.protocol.zone_chatting_room_leave_req)value, dest); break;
            case 79: Write((marble.gsf.chatting.protocol.zone_chatting_room_leave_res)value, dest); break;
            case 80: Write((marble.gsf.chatting.protocol.zone_chatting_room_list_req)value, dest); break;
            case 81: Write((marble.gsf.chatting.protocol.zone_chatting_room_list_res)value, dest); break;
            case 82: Write((marble.gsf.constant.GSFServerConfig)value, dest); break;
            case 83: Write((marble.gsf.constant.HttpAdmin)value, dest); break;
            case 84: Write((marble.gsf.constant.AWSInfo)value, dest); break;
            case 85: Write((marble.gsf.constant.AWSAutoScalingInfo)value, dest); break;
            case 86: Write((marble.gsf.constant.AWSMetricAlarmInfo)value, dest); break;
            // Any key outside 0–86, negative ones included, lands here and the method returns
            // having written nothing to dest. A caller that passes a bad key therefore gets no
            // exception and no bytes, so an error only shows up later when the output is read
            // back.
            default:
                return;
        }
    }
    /// <summary>
    /// Reads one object from source, choosing the Read overload by the same key table that
    /// Serialize uses. As usual for a protobuf-net TypeModel, value is the instance already
    /// present, or null when there is none, and the result comes back boxed as object. Most keys
    /// cast value straight to the target type. Five keys go through the Read0, Read9, Read15,
    /// Read40 and Read41 helpers instead, because their null handling differs from the plain cast.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoBuf.ProtoReader source)
    {
        // Each case must stay paired with the Serialize case of the same number. Reading with the
        // wrong key decodes the bytes as a different type without any warning at this level.
        switch(key)
        {
            // Key 0 is routed through Read0 rather than an inline cast. The helper checks for a
            // null value before it casts, because casting a null object to a non-nullable value
            // type throws a NullReferenceException.
            case 0: return Read0(value, source);
            // For the ordinary keys a null value passes through the cast as null, which only works
            // for reference types. The overload then receives null, and whatever it does in that
            // case decides what is returned.
            case 1: return Read((marble.gsf.chatting.constant.chatting_server_config)value, source);
            case 2: return Read((marble.gsf.chatting.constant.connection_info)value, source);
            case 3: return Read((marble.gsf.chatting.constant.influxdb_config)value, source);
            case 4: return Read((marble.gsf.chatting.constant.mconsole_config)value, source);
            case 5: return Read((marble.gsf.chatting.constant.mconsole_info)value, source);
            case 6: return Read((marble.gsf.chatting.constant.mobileauth_sign_in)value, source);
            case 7: return Read((marble.gsf.chatting.constant.monitor_data)value, source);
            case 8: return Read((marble.gsf.chatting.constant.multicast_config)value, source);
            // Same guard as key 0: Read9 turns a null value into default(multicast_type) instead
            // of unboxing it. For example, Deserialize(9, null, source) calls Read9, which calls
            // Read(default(multicast_type), source), so no cast of null is ever attempted.
            case 9: return Read9(value, source);
            case 10: return Read((marble.gsf.chatting.constant.qos_info)value, source);
            case 11: return Read((marble.gsf.chatting.constant.redis_sign_in)value, source);
            case 12: return Read((marble.gsf.chatting.constant.room_status)value, source);
            case 13: return Read((marble.gsf.chatting.constant.stand_alone_config_without_mconsole)value, source);
            case 14: return Read((marble.gsf.chatting.constant.system_status)value, source);
            // Key 15, the error code type, takes the same guarded path through Read15, so a
            // missing existing value starts the read from the type's default.
            case 15: return Read15(value, source);
            case 16: return Read((marble.gsf.chatting.protocol.channel_chatting_room_chatting_ntf)value, source);
            case 17: return Read((marble.gsf.chatting.protocol.channel_chatting_room_chatting_req)value, source);
            case 18: return Read((marble.gsf.chatting.protocol.channel_chatting_room_chatting_res)value, source);
            case 19: return Read((marble.gsf.chatting.protocol.channel_chatting_room_join_req)value, source);
            case 20: return Read((marble.gsf.chatting.protocol.channel_chatting_room_join_res)value, source);
            case 21: return Read((marble.gsf.chatting.protocol.channel_chatting_room_leave_req)value, source);
            case 22: return Read((marble.gsf.chatting.protocol.channel_chatting_room_leave_res)value, source);
            case 23: return Read((marble.gsf.chatting.protocol.channel_chatting_room_move_req)value, source);
            case 24: return Read((marble.gsf.chatting.protocol.channel_chatting_room_move_res)value, source);
            case 25: return Read((marble.gsf.chatting.protocol.chatting_message)value, source);
            case 26: return Read((marble.gsf.chatting.protocol.error_code)value, source);
            case 27: return Read((marble.gsf.chatting.protocol.guild_chatting_room_chatting_ntf)value, source);
            case 28: return Read((marble.gsf.chatting.protocol.guild_chatting_room_chatting_req)value, source);
            case 29: return Read((marble.gsf.chatting.protocol.guild_chatting_room_chatting_res)value, source);
            case 30: return Read((marble.gsf.chatting.protocol.guild_chatting_room_info)value, source);
            case 31: return Read((marble.gsf.chatting.protocol.guild_chatting_room_join_ntf)value, source);
            case 32: return Read((marble.gsf.chatting.protocol.guild_chatting_room_join_req)value, source);
            case 33: return Read((marble.gsf.chatting.protocol.guild_chatting_room_join_res)value, source);
            case 34: return Read((marble.gsf.chatting.protocol.guild_chatting_room_leave_ntf)value, source);
            case 35: return Read((marble.gsf.chatting.protocol.guild_chatting_room_leave_req)value, source);
            case 36: return Read((marble.gsf.chatting.protocol.guild_chatting_room_leave_res)value, source);
            case 37: return Read((marble.gsf.chatting.protocol.guild_withdraw_ntf)value, source);
            case 38: return Read((marble.gsf.chatting.protocol.guild_withdraw_req)value, source);
            case 39: return Read((marble.gsf.chatting.protocol.guild_withdraw_res)value, source);
            // Keys 40 and 41 both use guarded helpers, Read40 and Read41, which put the type's
            // default in place of a null value before the typed Read is called.
            case 40: return Read40(value, source);
            case 41: return Read41(value, source);
            case 42: return Read((marble.gsf.chatting.protocol.multi_chatting_room_accept_ntf)value, source);
            case 43: return Read((marble.gsf.chatting.protocol.multi_chatting_room_accept_req)value, source);
            case 44: return Read((marble.gsf.chatting.protocol.multi_chatting_room_accept_res)value, source);
            case 45: return Read((marble.gsf.chatting.protocol.multi_chatting_room_chatting_ntf)value, source);
            case 46: return Read((marble.gsf.chatting.protocol.multi_chatting_room_chatting_req)value, source);
            case 47: return Read((marble.gsf.chatting.protocol.multi_chatting_room_chatting_res)value, source);
            case 48: return Read((marble.gsf.chatting.protocol.multi_chatting_room_invite_ntf)value, source);
            case 49: return Read((marble.gsf.chatting.protocol.multi_chatting_room_invite_req)value, source);
            case 50: return Read((marble.gsf.chatting.protocol.multi_chatting_room_invite_res)value, source);
            case 51: return Read((marble.gsf.chatting.protocol.multi_chatting_room_kick_ntf)value, source);
            case 52: return Read((marble.gsf.chatting.protocol.multi_chatting_room_kick_req)value, source);
            case 53: return Read((marble.gsf.chatting.protocol.multi_chatting_room_kick_res)value, source);
            case 54: return Read((marble.gsf.chatting.protocol.multi_chatting_room_leave_ntf)value, source);
            case 55: return Read((marble.gsf.chatting.protocol.multi_chatting_room_leave_req)value, source);
            case 56: return Read((marble.gsf.chatting.protocol.multi_chatting_room_leave_res)value, source);
            case 57: return Read((marble.gsf.chatting.protocol.notification_ntf)value, source);
            case 58: return Read((marble.gsf.chatting.protocol.notification_req)value, source);
            case 59: return Read((marble.gsf.chatting.protocol.notification_res)value, source);
            case 60: return Read((marble.gsf.chatting.protocol.ping_req)value, source);
            case 61: return Read((marble.gsf.chatting.protocol.ping_res)value, source);
            case 62: return Read((marble.gsf.chatting.protocol.published_notify_message)value, source);
            case 63: return Read((marble.gsf.chatting.protocol.published_relay_message)value, source);
            case 64: return Read((marble.gsf.chatting.protocol.signin_req)value, source);
            case 65: return Read((marble.gsf.chatting.protocol.signin_res)value, source);
            case 66: return Read((marble.gsf.chatting.protocol.termination_ntf)value, source);
            case 67: return Read((marble.gsf.chatting.protocol.whisper_ntf)value, source);
            case 68: return Read((marble.gsf.chatting.protocol.whisper_req)value, source);
            case 69: return Read((marble.gsf.chatting.protocol.whisper_res)value, source);
            case 70: return Read((marble.gsf.chatting.protocol.zone_chatting_room_chatting_ntf)value, source);
            case 71: return Read((marble.gsf.chatting.protocol.zone_chatting_room_chatting_req)value, source);
            case 72: return Read((marble.gsf.chatting.protocol.zone_chatting_room_chatting_res)value, source);
            case 73: return Read((marble.gsf.chatting.protocol.zone_chatting_room_info)value, source);
            case 74: return Read((marble.gsf.chatting.protocol.zone_chatting_room_join_ntf)value, source);
            case 75: return Read((marble.gsf.chatting.protocol.zone_chatting_room_join_req)value, source);
            case 76: return Read((marble.gsf.chatting.protocol.zone_chatting_room_join_res)value, source);
            case 77: return Read((marble.gsf.chatting.protocol.zone_chatting_room_leave_ntf)value, source);
            case 78: return Read((marble.gsf.chatting.protocol.zone_chatting_room_leave_req)value, source);
            case 79: return Read((marble.gsf.chatting.protocol.zone_chatting_room_leave_res)value, source);
            case 80: return Read((marble.gsf.chatting.protocol.zone_chatting_room_list_req)value, source);
            case 81: return Read((marble.gsf.chatting.protocol.zone_chatting_room_list_res)value, source);
            // As in Serialize, the gsf.constant keys 82–86 are read with plain casts and take no
            // null guard.
            case 82: return Read((marble.gsf.constant.GSFServerConfig)value, source);
            case 83: return Read((marble.gsf.constant.HttpAdmin)value, source);
            case 84: return Read((marble.gsf.constant.AWSInfo)value, source);
            case 85: return Read((marble.gsf.constant.AWSAutoScalingInfo)value, source);
            case 86: return Read((marble.gsf.constant.AWSMetricAlarmInfo)value, source);
            // An unknown key returns null and reads nothing from source. A caller cannot tell this
            // apart from a typed Read that itself returned null, and the reader is left where it
            // was, with the unread data still ahead of it.
            default:
                return null;
        }
    }
    /// <summary>
    /// Supplies the starting value for reading an auth_type when Deserialize gets key 0. A null
    /// value becomes default(auth_type), and any other value is unboxed as auth_type. Unboxing a
    /// value whose runtime type is not auth_type throws an InvalidCastException. The result of the
    /// typed Read is returned boxed as object.
    /// </summary>
    internal static object Read0(object value, ProtoBuf.ProtoReader source)
    {
        // Only null is swapped for the default; a value that is present, even one equal to the
        // default, goes through the cast in the else branch, so both paths call the same Read
        // overload.
        if(value == null)
            return Read(default(marble.gsf.chatting.constant.auth_type), source);
        else
            return Read((marble.gsf.chatting.constant.auth_type)value, source);
    }
    /// <summary>
    /// Does for multicast_type, key 9, what Read0 does for auth_type: null becomes
    /// default(multicast_type), and any other value is unboxed and passed to the typed Read.
    /// </summary>
    internal static object Read9(object value, ProtoBuf.ProtoReader source)
    {
        if(value == null)
            return Read(default(marble.gsf.chatting.constant.multicast_type), source);
        else
            return Read((marble.gsf.chatting.constant.multicast_type)value, source);
    }
    /// <summary>
    /// Guarded reader for key 15: a null value is replaced by default(chatting_error_code),
    /// otherwise value must be a chatting_error_code or the cast throws.
    /// </summary>
    internal static object Read15(object value, ProtoBuf.ProtoReader source)
    {
        if(value == null)
            return Read(default(marble.gsf.chatting.error.chatting_error_code), source);
        else
            return Read((marble.gsf.chatting.error.chatting_error_code)value, source);
    }
    /// <summary>
    /// Guarded reader for key 40: a null value is replaced by default(message_type) before the
    /// read, so a missing existing value never reaches the cast.
    /// </summary>
    internal static object Read40(object value, ProtoBuf.ProtoReader source)
    {
        if(value == null)
            return Read(default(marble.gsf.chatting.protocol.message_type), source);
        else
            return Read((marble.gsf.chatting.protocol.message_type)value, source);
    }
    /// <summary>
    /// Guarded reader for key 41, the last of the five helpers, with the same rule: null becomes
    /// default(MsgId), and any other value is unboxed as MsgId and its read result is returned as
    /// object.
    /// </summary>
    internal static object Read41(object value, ProtoBuf.ProtoReader source)
    {
        if(value == null)
            return Read(default(marble.gsf.chatting.protocol.MsgId), source);
        else
            return Read((marble.gsf.chatting.protocol.MsgId)value, source);
    }
}
