public sealed partial class ChattingProtocol_Unity_Serializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Maps each registered message, enum or config type to a small integer key, from 0 to 86 with
    /// no gaps. The capacity of 87 equals the number of entries added, so filling the map never has
    /// to resize it. Because Dictionary.Add throws on a duplicate key, registering the same type
    /// twice would make the static constructor fail, and then the whole class could not be used.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<System.Type, int> knownTypes = new System.Collections.Generic.Dictionary<System.Type, int>(87);
    /// <summary>
    /// Runs once, before the class is first used, and fills knownTypes. Nothing shown writes to the
    /// map after this, so GetKeyImpl only ever reads it. A new type needs its own unused key; the
    /// next free one is 87.
    /// </summary>
    static ChattingProtocol_Unity_Serializer() {
      knownTypes.Add(typeof(marble.gsf.chatting.constant.auth_type), 0);
      knownTypes.Add(typeof(marble.gsf.chatting.constant.chatting_server_config), 1);
      knownTypes.Add(typeof(marble.gsf.chatting.constant.connection_info), 2);
      knownTypes.Add(typeof(marble.gsf.chatting.constant.influxdb_config), 3);
      knownTypes.Add(typeof(marble.gsf.chatting.constant.mconsole_config), 4);
      knownTypes.Add(typeof(marble.gsf.chatting.constant.mconsole_info), 5);
      knownTypes.Add(typeof(marble.gsf.chatting.constant.mobileauth_sign_in), 6);
      knownTypes.Add(typeof(marble.gsf.chatting.constant.monitor_data), 7);
      knownTypes.Add(typeof(marble.gsf.chatting.constant.multicast_config), 8);
      knownTypes.Add(typeof(marble.gsf.chatting.constant.multicast_type), 9);
      knownTypes.Add(typeof(marble.gsf.chatting.constant.qos_info), 10);
      knownTypes.Add(typeof(marble.gsf.chatting.constant.redis_sign_in), 11);
      knownTypes.Add(typeof(marble.gsf.chatting.constant.room_status), 12);
      knownTypes.Add(typeof(marble.gsf.chatting.constant.stand_alone_config_without_mconsole), 13);
      knownTypes.Add(typeof(marble.gsf.chatting.constant.system_status), 14);
      knownTypes.Add(typeof(marble.gsf.chatting.error.chatting_error_code), 15);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.channel_chatting_room_chatting_ntf), 16);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.channel_chatting_room_chatting_req), 17);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.channel_chatting_room_chatting_res), 18);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.channel_chatting_room_join_req), 19);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.channel_chatting_room_join_res), 20);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.channel_chatting_room_leave_req), 21);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.channel_chatting_room_leave_res), 22);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.channel_chatting_room_move_req), 23);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.channel_chatting_room_move_res), 24);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.chatting_message), 25);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.error_code), 26);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.guild_chatting_room_chatting_ntf), 27);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.guild_chatting_room_chatting_req), 28);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.guild_chatting_room_chatting_res), 29);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.guild_chatting_room_info), 30);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.guild_chatting_room_join_ntf), 31);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.guild_chatting_room_join_req), 32);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.guild_chatting_room_join_res), 33);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.guild_chatting_room_leave_ntf), 34);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.guild_chatting_room_leave_req), 35);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.guild_chatting_room_leave_res), 36);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.guild_withdraw_ntf), 37);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.guild_withdraw_req), 38);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.guild_withdraw_res), 39);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.message_type), 40);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.MsgId), 41);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.multi_chatting_room_accept_ntf), 42);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.multi_chatting_room_accept_req), 43);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.multi_chatting_room_accept_res), 44);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.multi_chatting_room_chatting_ntf), 45);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.multi_chatting_room_chatting_req), 46);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.multi_chatting_room_chatting_res), 47);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.multi_chatting_room_invite_ntf), 48);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.multi_chatting_room_invite_req), 49);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.multi_chatting_room_invite_res), 50);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.multi_chatting_room_kick_ntf), 51);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.multi_chatting_room_kick_req), 52);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.multi_chatting_room_kick_res), 53);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.multi_chatting_room_leave_ntf), 54);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.multi_chatting_room_leave_req), 55);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.multi_chatting_room_leave_res), 56);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.notification_ntf), 57);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.notification_req), 58);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.notification_res), 59);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.ping_req), 60);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.ping_res), 61);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.published_notify_message), 62);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.published_relay_message), 63);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.signin_req), 64);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.signin_res), 65);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.termination_ntf), 66);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.whisper_ntf), 67);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.whisper_req), 68);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.whisper_res), 69);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.zone_chatting_room_chatting_ntf), 70);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.zone_chatting_room_chatting_req), 71);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.zone_chatting_room_chatting_res), 72);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.zone_chatting_room_info), 73);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.zone_chatting_room_join_ntf), 74);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.zone_chatting_room_join_req), 75);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.zone_chatting_room_join_res), 76);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.zone_chatting_room_leave_ntf), 77);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.zone_chatting_room_leave_req), 78);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.zone_chatting_room_leave_res), 79);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.zone_chatting_room_list_req), 80);
      knownTypes.Add(typeof(marble.gsf.chatting.protocol.zone_chatting_room_list_res), 81);
      knownTypes.Add(typeof(marble.gsf.constant.GSFServerConfig), 82);
      knownTypes.Add(typeof(marble.gsf.constant.HttpAdmin), 83);
      knownTypes.Add(typeof(marble.gsf.constant.AWSInfo), 84);
      knownTypes.Add(typeof(marble.gsf.constant.AWSAutoScalingInfo), 85);
      knownTypes.Add(typeof(marble.gsf.constant.AWSMetricAlarmInfo), 86);
    }
    /// <summary>
    /// Every instance shares the single static knownTypes map, so constructing more serializers
    /// does not rebuild or copy the type table.
    /// </summary>
    public ChattingProtocol_Unity_Serializer() {
    }
    /// <summary>
    /// Obtains the key for a specified type (or -1 if not recognised)
    /// </summary>
    protected override int GetKeyImpl(System.Type type) {
      // The lookup matches the exact Type only, because a Dictionary keyed on Type compares for
      // equality. A subclass of a registered type therefore gets -1 even though its base class is
      // listed.
      int key;
      // For example, typeof(marble.gsf.chatting.protocol.ping_req) returns 60 and
      // typeof(marble.gsf.constant.AWSInfo) returns 84, while a type that was never registered,
      // such as typeof(string), falls through to -1.
      return knownTypes.TryGetValue(type, out key) ? key : -1;
    }
    /// <summary>
    /// Writes an auth_type as field 1 with a varint value. The field is written for every valid
    /// value, auth_type_none included; unlike the optional fields further down, there is no default
    /// that gets skipped.
    /// </summary>
    private static void Write(marble.gsf.chatting.constant.auth_type obj, ProtoBuf.ProtoWriter writer) {
      // The field header is written before the switch checks the value, so it is already in the
      // stream by the time the default branch raises the enum exception.
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
      // The number written comes from a literal in each case and not from the enum's underlying
      // value. Reordering or renumbering the C# enum therefore leaves the wire format as it is.
      // For example, auth_type_dravelio3_remote_verify is always sent as 3.
      switch (obj) {
        case marble.gsf.chatting.constant.auth_type.auth_type_none:
          ProtoBuf.ProtoWriter.WriteInt32(0, writer);
          break;
        case marble.gsf.chatting.constant.auth_type.auth_type_dravelio3_local_verify:
          ProtoBuf.ProtoWriter.WriteInt32(1, writer);
          break;
        case marble.gsf.chatting.constant.auth_type.auth_type_etc:
          ProtoBuf.ProtoWriter.WriteInt32(2, writer);
          break;
        case marble.gsf.chatting.constant.auth_type.auth_type_dravelio3_remote_verify:
          ProtoBuf.ProtoWriter.WriteInt32(3, writer);
          break;
        default:
          // An auth_type value outside auth_type_none..auth_type_dravelio3_remote_verify, for example one cast from an int, is
          // rejected here rather than written as its raw number.
          ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
          break;
      }
    }
    /// <summary>
    /// Turns the varint just read back into an auth_type by matching it against the same four
    /// numbers the writer uses, 0 to 3. The two switch statements have to stay in step, or a value
    /// could be written in one form and read back as another.
    /// </summary>
    private static marble.gsf.chatting.constant.auth_type Read(marble.gsf.chatting.constant.auth_type obj, ProtoBuf.ProtoReader reader) {
      // Starting from the default lets result be definitely assigned on every path, the default
      // branch included, so the method compiles.
      marble.gsf.chatting.constant.auth_type result = default(marble.gsf.chatting.constant.auth_type);
      // Only the value is read here. The caller must already have consumed field 1's header,
      // because this method reads no header of its own.
      int value = reader.ReadInt32();
      switch (value) {
        case 0:
          result = marble.gsf.chatting.constant.auth_type.auth_type_none;
          break;
        case 1:
          result = marble.gsf.chatting.constant.auth_type.auth_type_dravelio3_local_verify;
          break;
        case 2:
          result = marble.gsf.chatting.constant.auth_type.auth_type_etc;
          break;
        case 3:
          result = marble.gsf.chatting.constant.auth_type.auth_type_dravelio3_remote_verify;
          break;
        // Any number outside 0 to 3, for example 7 from a newer peer, is passed to
        // ThrowEnumException together with the enum type and the raw value, instead of being
        // mapped to some member.
        default:
          reader.ThrowEnumException(typeof(marble.gsf.chatting.constant.auth_type), value);
          break;
      }
      return result;
    }
  
    /// <summary>
    /// Serializes a chatting_server_config field by field, in ascending field-number order from 1
    /// to 25. Nested configs go out as length-delimited sub-items through their own Write
    /// overloads, and plain integers and bools go out as varints. Extension data is appended last.
    /// </summary>
    private static void Write(marble.gsf.chatting.constant.chatting_server_config obj, ProtoBuf.ProtoWriter writer) {
      // The check compares exact runtime types. A derived instance is rejected through
      // ThrowUnexpectedSubtype before any bytes are written for it.
      if(obj.GetType() != typeof(marble.gsf.chatting.constant.chatting_server_config)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.constant.chatting_server_config), obj.GetType());
      // A null sub-config is skipped completely, with neither a header nor an empty body. The
      // Write call inside goes to the overload chosen by the field's static type, so each nested
      // config uses its own field mapping.
      if(obj.gsf_server_config != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
        // StartSubItem opens a length-delimited region that EndSubItem closes with the same token.
        // The pair must stay matched and properly nested around the inner Write, or the length
        // prefix of this sub-message will not be resolved correctly.
        ProtoBuf.SubItemToken token_gsf_server_config = ProtoBuf.ProtoWriter.StartSubItem(obj.gsf_server_config, writer);
        Write(obj.gsf_server_config, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token_gsf_server_config, writer);
      }
      if(obj.multicast_config != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken token_multicast_config = ProtoBuf.ProtoWriter.StartSubItem(obj.multicast_config, writer);
        Write(obj.multicast_config, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token_multicast_config, writer);
      }
      if(obj.mconsole_config != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken token_mconsole_config = ProtoBuf.ProtoWriter.StartSubItem(obj.mconsole_config, writer);
        Write(obj.mconsole_config, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token_mconsole_config, writer);
      }
      if(obj.stand_alone_config_without_mconsole != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken token_stand_alone_config_without_mconsole = ProtoBuf.ProtoWriter.StartSubItem(obj.stand_alone_config_without_mconsole, writer);
        Write(obj.stand_alone_config_without_mconsole, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token_stand_alone_config_without_mconsole, writer);
      }
      if(obj.redis_sign_in != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken token_redis_sign_in = ProtoBuf.ProtoWriter.StartSubItem(obj.redis_sign_in, writer);
        Write(obj.redis_sign_in, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token_redis_sign_in, writer);
      }
      if(obj.mobileauth_sign_in != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken token_mobileauth_sign_in = ProtoBuf.ProtoWriter.StartSubItem(obj.mobileauth_sign_in, writer);
        Write(obj.mobileauth_sign_in, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token_mobileauth_sign_in, writer);
      }
      // Only true is written, as field 7 with the value 1. False is the skipped default and
      // produces no bytes at all.
      if(obj.guild_authentication_option != (bool)false) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteBoolean(obj.guild_authentication_option, writer);
      }
      // The five QoS settings, fields 8 to 12, all follow the same pattern: each is written as a
      // sub-message only when it is non-null.
      if(obj.user_qos != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken token_user_qos = ProtoBuf.ProtoWriter.StartSubItem(obj.user_qos, writer);
        Write(obj.user_qos, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token_user_qos, writer);
      }
      if(obj.channel_qos != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken token_channel_qos = ProtoBuf.ProtoWriter.StartSubItem(obj.channel_qos, writer);
        Write(obj.channel_qos, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token_channel_qos, writer);
      }
      if(obj.guild_qos != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken token_guild_qos = ProtoBuf.ProtoWriter.StartSubItem(obj.guild_qos, writer);
        Write(obj.guild_qos, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token_guild_qos, writer);
      }
      if(obj.zone_qos != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken token_zone_qos = ProtoBuf.ProtoWriter.StartSubItem(obj.zone_qos, writer);
        Write(obj.zone_qos, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token_zone_qos, writer);
      }
      if(obj.multi_qos != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken token_multi_qos = ProtoBuf.ProtoWriter.StartSubItem(obj.multi_qos, writer);
        Write(obj.multi_qos, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token_multi_qos, writer);
      }
      // Fields 13 to 16 are written every time, with no default check. A max_users_per_channel of
      // 0 still costs a header for field 13 plus a zero varint, whereas http_listen_port below
      // disappears when it is 0.
      ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(obj.max_users_per_channel, writer);
      ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(obj.max_users_per_guild, writer);
      ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(obj.max_users_per_zone, writer);
      ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, writer);
      ProtoBuf.ProtoWriter.WriteInt32(obj.max_users_per_multi, writer);
      // 0 is the skipped default here. A port of 8080, for example, is written as field 17, while
      // 0 is left out.
      if(obj.http_listen_port != default(int)) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(obj.http_listen_port, writer);
      }
      // The skipped default for this field is 120, not 0. A value of 60 is written as field 18,
      // 120 produces nothing, and 0 is written because it differs from 120.
      if(obj.http_session_timeout_sec != (int)120) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(obj.http_session_timeout_sec, writer);
      }
      if(obj.influxdb_config != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken token_influxdb_config = ProtoBuf.ProtoWriter.StartSubItem(obj.influxdb_config, writer);
        Write(obj.influxdb_config, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token_influxdb_config, writer);
      }
      if(obj.redis_stat != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken token_redis_stat = ProtoBuf.ProtoWriter.StartSubItem(obj.redis_stat, writer);
        Write(obj.redis_stat, writer);
        ProtoBuf.ProtoWriter.EndSubItem(token_redis_stat, writer);
      }
      // The skip value differs per field. Channel (21) and zone (23) omit multicast_type_udp, while
      // guild (22) and multi (24) omit multicast_type_redis. Each must match the default the reader assumes
      // for that field.
      if(obj.channel_chatting_multicast_type != (marble.gsf.chatting.constant.multicast_type)(marble.gsf.chatting.constant.multicast_type.multicast_type_udp)) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, writer);
        switch (obj.channel_chatting_multicast_type) {
          // This case is unreachable, because multicast_type_udp was filtered out just above. It is
          // kept so the switch mirrors the enum mapping.
          case marble.gsf.chatting.constant.multicast_type.multicast_type_udp:
            ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            break;
          case marble.gsf.chatting.constant.multicast_type.multicast_type_redis:
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            break;
          default:
            // Any multicast_type other than the two named members lands here, after the header for
            // field 21 has already been written.
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.channel_chatting_multicast_type);
            break;
        }
      }
      // Here multicast_type_redis is the default and is omitted, so only multicast_type_udp, written as 0, ever
      // reaches the stream for field 22.
      if(obj.guild_chatting_multicast_type != (marble.gsf.chatting.constant.multicast_type)(marble.gsf.chatting.constant.multicast_type.multicast_type_redis)) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, writer);
        switch (obj.guild_chatting_multicast_type) {
          case marble.gsf.chatting.constant.multicast_type.multicast_type_udp:
            ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            break;
          // This case is unreachable for the same reason, since multicast_type_redis is the skipped default
          // of this field.
          case marble.gsf.chatting.constant.multicast_type.multicast_type_redis:
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            break;
          default:
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.guild_chatting_multicast_type);
            break;
        }
      }
      // Worked example: zone_chatting_multicast_type set to multicast_type_redis writes the header
      // for field 23 followed by the varint 1. Setting it to multicast_type_udp writes nothing for
      // field 23.
      if(obj.zone_chatting_multicast_type != (marble.gsf.chatting.constant.multicast_type)(marble.gsf.chatting.constant.multicast_type.multicast_type_udp)) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, writer);
        switch (obj.zone_chatting_multicast_type) {
          case marble.gsf.chatting.constant.multicast_type.multicast_type_udp:
            ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            break;
          case marble.gsf.chatting.constant.multicast_type.multicast_type_redis:
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            break;
          default:
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.zone_chatting_multicast_type);
            break;
        }
      }
      // Field 24 follows the same rule as field 22: multicast_type_redis is omitted and only multicast_type_udp
      // is written.
      if(obj.multi_chatting_multicast_type != (marble.gsf.chatting.constant.multicast_type)(marble.gsf.chatting.constant.multicast_type.multicast_type_redis)) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.Variant, writer);
        switch (obj.multi_chatting_multicast_type) {
          case marble.gsf.chatting.constant.multicast_type.multicast_type_udp:
            ProtoBuf.ProtoWriter.WriteInt32(0, writer);
            break;
          case marble.gsf.chatting.constant.multicast_type.multicast_type_redis:
            ProtoBuf.ProtoWriter.WriteInt32(1, writer);
            break;
          default:
            ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.multi_chatting_multicast_type);
            break;
        }
      }
      // Here the skipped default is 3. A level of 4 is written as field 25, and so is 0.
      if(obj.log_severity_level != (int)3) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(obj.log_severity_level, writer);
      }
      // Any extension data held by obj, meaning fields outside this mapping, is written after all
      // the known fields, behind field 25.
      ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
  
}
