/*
 * Reads and writes the sign-in, monitoring, multicast and QoS messages in the protobuf wire format
 * through protobuf-net's ProtoReader and ProtoWriter, with one Write/Read overload pair per
 * message type. Each message Write rejects subclasses, emits its fields in field-number order with
 * the matching wire type, and finishes with any stored extension data. Nested messages are framed
 * by StartSubItem and EndSubItem around a recursive call to the overload for the inner type. Each
 * message Read loops over field headers until the message ends, creates the instance lazily and
 * registers it with NoteObject, and keeps unknown fields as extension data so a later Write sends
 * them out again. Repeated fields are read as runs of the same field number.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
using ProtoBuf;
using marble.gsf.chatting.constant;

public sealed partial class ChattingProtocol_Unity_Serializer : ProtoBuf.Meta.TypeModel {

  #region mconsole_info
  /// <summary>
  /// Fills mconsole_info from the reader: fields 1 and 2 are strings, field 3 is an int mapped to
  /// auth_type, and any other field is kept as extension data. Passing an existing instance merges
  /// into it, while passing null creates one.
  /// </summary>
  private static mconsole_info Read(mconsole_info instance, global::ProtoBuf.ProtoReader source)
  {
    // ReadFieldHeader returns 0 at the end of the current message, which ends the loop. For a
    // nested read, that end is the bound set by the caller's StartSubItem.
    while (source.ReadFieldHeader() > 0)
    {
      switch(source.FieldNumber)
      {
      case 1:
        // The instance is created only when a field arrives, and NoteObject records it with the
        // reader. Every case therefore repeats the same null check, and whichever field comes
        // first creates the object.
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new mconsole_info(), source);
        instance.game_code = source.ReadString();
        break;
      case 2:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new mconsole_info(), source);
        instance.api_key = source.ReadString();
        break;
      case 3:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new mconsole_info(), source);
        // Enum values arrive as plain varints. The switch maps 0 to 3 onto the four auth_type
        // members; for example, 3 becomes auth_type_dravelio3_remote_verify. Any other number,
        // such as 4, goes to ThrowEnumException instead of being stored as an unnamed value.
        int authValue = source.ReadInt32();
        switch(authValue)
        {
        case 0:
          instance.auth_type = auth_type.auth_type_none;
          break;
        case 1:
          instance.auth_type = auth_type.auth_type_dravelio3_local_verify;
          break;
        case 2:
          instance.auth_type = auth_type.auth_type_etc;
          break;
        case 3:
          instance.auth_type = auth_type.auth_type_dravelio3_remote_verify;
          break;
        default:
          source.ThrowEnumException(typeof(auth_type), authValue);
          break;
        }
        break;
      default:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new mconsole_info(), source);
        // AppendExtensionData stores the unknown field on the instance, so the instance must exist
        // first. The matching ProtoWriter.AppendExtensionData call in a Write sends these bytes
        // back out.
        source.AppendExtensionData(instance);
        break;
      }
    }
    // Reached after the last field, or at once for a message with no fields. A null input still
    // yields a fresh instance, so this method never returns null.
    if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new mconsole_info(), source);
    return instance;
  }
  #endregion
  #region mobileauth_sign_in
  /// <summary>
  /// Writes mobileauth_sign_in with a nested connection_info as field 1, then game_code and api_key
  /// as string fields 2 and 3. A null member is skipped entirely, but an empty string is still
  /// written.
  /// </summary>
  private static void Write(mobileauth_sign_in instance, global::ProtoBuf.ProtoWriter dest)
  {
    // Only the exact declared type is accepted. A subclass instance makes ThrowUnexpectedSubtype
    // throw, since only the fields listed here would be written.
    if (instance.GetType() != typeof(mobileauth_sign_in)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mobileauth_sign_in), instance.GetType());
    if(instance.mobileauth_config != null)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
      // StartSubItem and EndSubItem bracket the nested Write so the connection_info bytes become
      // one length-delimited field 1. The token returned here must be handed back to EndSubItem to
      // close that frame.
      var tok = ProtoWriter.StartSubItem(instance.mobileauth_config, dest);
      Write(instance.mobileauth_config, dest);
      ProtoWriter.EndSubItem(tok, dest);
    }
    if(instance.game_code != null)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.ProtoWriter.WriteString(instance.game_code, dest);
    }
    if(instance.api_key != null)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.ProtoWriter.WriteString(instance.api_key, dest);
    }
    // Extension data captured by an earlier Read is appended after all known fields.
    global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
  }
  /// <summary>
  /// Reads mobileauth_sign_in. A repeated field 1 merges into the connection_info already held,
  /// while repeated fields 2 and 3 simply overwrite with the last value seen.
  /// </summary>
  private static mobileauth_sign_in Read(mobileauth_sign_in instance, global::ProtoBuf.ProtoReader source)
  {
    while (source.ReadFieldHeader() > 0)
    {
      switch(source.FieldNumber)
      {
      case 1:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new mobileauth_sign_in(), source);
        // The current connection_info is passed into the nested Read, so a second field 1 merges
        // into the existing object instead of replacing it. The result is assigned back only when
        // it is non-null.
        connection_info _x_mobileauth_config = instance.mobileauth_config;
        // StartSubItem limits the reader to the nested message's length so the inner Read's loop
        // stops at its end. EndSubItem then resumes the outer message after those bytes.
        var tok = ProtoBuf.ProtoReader.StartSubItem(source);
        var _temp_x_mobileauth_config = Read(_x_mobileauth_config, source);
        ProtoBuf.ProtoReader.EndSubItem(tok, source);
        if(_temp_x_mobileauth_config != null) instance.mobileauth_config = _temp_x_mobileauth_config;
        break;
      case 2:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new mobileauth_sign_in(), source);
        instance.game_code = source.ReadString();
        break;
      case 3:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new mobileauth_sign_in(), source);
        instance.api_key = source.ReadString();
        break;
      default:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new mobileauth_sign_in(), source);
        source.AppendExtensionData(instance);
        break;
      }
    }
    if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new mobileauth_sign_in(), source);
    return instance;
  }
  #endregion
  #region monitor_data
  /// <summary>
  /// Writes monitor_data in this order: address when non-null, total_session_count always,
  /// system_log as nested field 3 when non-null, and then the four room_status lists as repeated
  /// fields 4 to 7.
  /// </summary>
  private static void Write(monitor_data instance, global::ProtoBuf.ProtoWriter dest)
  {
    if (instance.GetType() != typeof(monitor_data)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(monitor_data), instance.GetType());
    if(instance.address != null)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.ProtoWriter.WriteString(instance.address, dest);
    }
    // total_session_count has no default check, unlike multicast_port in multicast_config, so
    // field 2 is on the wire even when it is 0.
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(instance.total_session_count, dest);
    if(instance.system_log != null)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
      var tok = ProtoWriter.StartSubItem(instance.system_log, dest);
      Write(instance.system_log, dest);
      ProtoWriter.EndSubItem(tok, dest);
    }
    // A null or empty list writes nothing. Each element gets its own framed field 4 record, so a
    // list of three room_status values produces three field 4 entries in list order.
    if(instance.channel_log != null && instance.channel_log.Count != 0)
    {
      foreach(var item in instance.channel_log)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        var tok = ProtoWriter.StartSubItem(item, dest);
        Write(item, dest);
        ProtoWriter.EndSubItem(tok, dest);
      }
    }
    if(instance.guild_log != null && instance.guild_log.Count != 0)
    {
      foreach(var item in instance.guild_log)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
        var tok = ProtoWriter.StartSubItem(item, dest);
        Write(item, dest);
        ProtoWriter.EndSubItem(tok, dest);
      }
    }
    if(instance.zone_log != null && instance.zone_log.Count != 0)
    {
      foreach(var item in instance.zone_log)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
        var tok = ProtoWriter.StartSubItem(item, dest);
        Write(item, dest);
        ProtoWriter.EndSubItem(tok, dest);
      }
    }
    if(instance.multi_log != null && instance.multi_log.Count != 0)
    {
      foreach(var item in instance.multi_log)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
        var tok = ProtoWriter.StartSubItem(item, dest);
        Write(item, dest);
        ProtoWriter.EndSubItem(tok, dest);
      }
    }
    global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
  }
  /// <summary>
  /// Reads monitor_data. Scalars overwrite, system_log merges into any existing value, and fields 4
  /// to 7 each read one or more room_status entries per visit to their case.
  /// </summary>
  private static monitor_data Read(monitor_data instance, global::ProtoBuf.ProtoReader source)
  {
    while (source.ReadFieldHeader() > 0)
    {
      switch(source.FieldNumber)
      {
      case 1:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new monitor_data(), source);
        instance.address = source.ReadString();
        break;
      case 2:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new monitor_data(), source);
        instance.total_session_count = source.ReadInt32();
        break;
      case 3:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new monitor_data(), source);
        // The existing system_log is handed to the nested Read, so repeated field 3 entries merge
        // into one system_status object.
        system_status _x_system_log = instance.system_log;
        var tok = ProtoBuf.ProtoReader.StartSubItem(source);
        var _temp_x_system_log = Read(_x_system_log, source);
        ProtoBuf.ProtoReader.EndSubItem(tok, source);
        if(_temp_x_system_log != null) instance.system_log = _temp_x_system_log;
        break;
      case 4:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new monitor_data(), source);
        var _x_channel_log = instance.channel_log;
        if(_x_channel_log == null) _x_channel_log = new global::System.Collections.Generic.List<room_status>();
        {
          // One room_status is read per iteration, and the loop continues while TryReadFieldHeader
          // finds the next header with the same field number. For example, three consecutive field
          // 4 entries are consumed in one pass. A different number ends the loop and is picked up
          // by the outer ReadFieldHeader on its next turn.
          int fieldNumber = source.FieldNumber;
          do
          {
            var _tmp = _x_channel_log;
            var tok2 = ProtoBuf.ProtoReader.StartSubItem(source);
            // Each element is read into default(room_status), which is null for this class, so
            // every entry is a fresh object and never merges into an earlier one.
            var _temp_x_channel_log = Read(default(room_status), source);
            ProtoBuf.ProtoReader.EndSubItem(tok2, source);
            _tmp.Add(_temp_x_channel_log);
          } while (source.TryReadFieldHeader(fieldNumber));
        }
        break;
      case 5:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new monitor_data(), source);
        // Same run-of-one-field-number loop as field 4, here for field 5 entries.
        var _x_guild_log = instance.guild_log;
        if(_x_guild_log == null) _x_guild_log = new global::System.Collections.Generic.List<room_status>();
        {
          int fieldNumber = source.FieldNumber;
          do
          {
            var _tmp = _x_guild_log;
            var tok2 = ProtoBuf.ProtoReader.StartSubItem(source);
            var _temp_x_guild_log = Read(default(room_status), source);
            ProtoBuf.ProtoReader.EndSubItem(tok2, source);
            _tmp.Add(_temp_x_guild_log);
          } while (source.TryReadFieldHeader(fieldNumber));
        }
        break;
      case 6:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new monitor_data(), source);
        // Same loop again for field 6; each entry is a separate room_status read with a null
        // instance.
        var _x_zone_log = instance.zone_log;
        if(_x_zone_log == null) _x_zone_log = new global::System.Collections.Generic.List<room_status>();
        {
          int fieldNumber = source.FieldNumber;
          do
          {
            var _tmp = _x_zone_log;
            var tok2 = ProtoBuf.ProtoReader.StartSubItem(source);
            var _temp_x_zone_log = Read(default(room_status), source);
            ProtoBuf.ProtoReader.EndSubItem(tok2, source);
            _tmp.Add(_temp_x_zone_log);
          } while (source.TryReadFieldHeader(fieldNumber));
        }
        break;
      case 7:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new monitor_data(), source);
        // Same loop for field 7, the last of the four room_status list fields.
        var _x_multi_log = instance.multi_log;
        if(_x_multi_log == null) _x_multi_log = new global::System.Collections.Generic.List<room_status>();
        {
          int fieldNumber = source.FieldNumber;
          do
          {
            var _tmp = _x_multi_log;
            var tok2 = ProtoBuf.ProtoReader.StartSubItem(source);
            var _temp_x_multi_log = Read(default(room_status), source);
            ProtoBuf.ProtoReader.EndSubItem(tok2, source);
            _tmp.Add(_temp_x_multi_log);
          } while (source.TryReadFieldHeader(fieldNumber));
        }
        break;
      default:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new monitor_data(), source);
        source.AppendExtensionData(instance);
        break;
      }
    }
    // Reached for a monitor_data message with no fields, so a null input still produces an
    // instance.
    if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new monitor_data(), source);
    return instance;
  }
  #endregion
  #region multicast_config
  /// <summary>
  /// Writes multicast_config. redis_cluster goes out as repeated nested field 1. multicast_ip and
  /// multicast_port are written only when they differ from their defaults, so a null or empty
  /// address and a port of 0 produce no bytes at all.
  /// </summary>
  private static void Write(multicast_config instance, global::ProtoBuf.ProtoWriter dest)
  {
    if (instance.GetType() != typeof(multicast_config)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(multicast_config), instance.GetType());
    if(instance.redis_cluster != null && instance.redis_cluster.Count != 0)
    {
      foreach(var item in instance.redis_cluster)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
        var tok = ProtoWriter.StartSubItem(item, dest);
        Write(item, dest);
        ProtoWriter.EndSubItem(tok, dest);
      }
    }
    if(!string.IsNullOrEmpty(instance.multicast_ip))
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.ProtoWriter.WriteString(instance.multicast_ip, dest);
    }
    // A port of 0 is omitted. A reader starting from a new instance still ends with 0 because an
    // int member defaults to 0, so the value round-trips.
    if(instance.multicast_port != default(int))
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(instance.multicast_port, dest);
    }
    global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
  }
  private static multicast_config Read(multicast_config instance, global::ProtoBuf.ProtoReader source)
  {
    while (source.ReadFieldHeader() > 0)
    {
      switch(source.FieldNumber)
      {
      case 1:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new multicast_config(), source);
        // Field 1 uses the same repeated-entry loop as the room_status lists in monitor_data,
        // reading one fresh connection_info per entry while the field number stays 1.
        var _x_redis_cluster = instance.redis_cluster;
        if(_x_redis_cluster == null) _x_redis_cluster = new global::System.Collections.Generic.List<connection_info>();
        {
          int fieldNumber = source.FieldNumber;
          do
          {
            var _tmp = _x_redis_cluster;
            var tok2 = ProtoBuf.ProtoReader.StartSubItem(source);
            var _temp_x_redis_cluster = Read(default(connection_info), source);
            ProtoBuf.ProtoReader.EndSubItem(tok2, source);
            _tmp.Add(_temp_x_redis_cluster);
          } while (source.TryReadFieldHeader(fieldNumber));
        }
        break;
      case 2:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new multicast_config(), source);
        instance.multicast_ip = source.ReadString();
        break;
      case 3:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new multicast_config(), source);
        instance.multicast_port = source.ReadInt32();
        break;
      default:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new multicast_config(), source);
        source.AppendExtensionData(instance);
        break;
      }
    }
    if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new multicast_config(), source);
    return instance;
  }
  #endregion
  #region multicast_type
  /// <summary>
  /// Writes the enum as a varint under field 1. Unlike the message writers, it has no subtype check
  /// and no extension data.
  /// </summary>
  private static void Write(multicast_type instance, global::ProtoBuf.ProtoWriter dest)
  {
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
    switch(instance)
    {
    case multicast_type.multicast_type_udp:
      // multicast_type_udp maps to 0 and multicast_type_redis to 1; any other value throws instead of writing an unknown
      // number.
      ProtoWriter.WriteInt32(0, dest);
      break;
    case multicast_type.multicast_type_redis:
      ProtoWriter.WriteInt32(1, dest);
      break;
    default:
      ProtoWriter.ThrowEnumException(dest, instance);
      break;
    }
  }
  /// <summary>
  /// Reads a single varint with no field-header loop, so the reader must already be positioned on
  /// the value. The passed instance is ignored, and the result depends only on the number read.
  /// </summary>
  private static multicast_type Read(multicast_type instance, global::ProtoBuf.ProtoReader source)
  {
    int value = source.ReadInt32();
    switch(value)
    {
    case 0:
      return multicast_type.multicast_type_udp;
    case 1:
      return multicast_type.multicast_type_redis;
    default:
      source.ThrowEnumException(typeof(multicast_type), value);
      // ThrowEnumException raises an exception, so this return only keeps every path of the switch
      // returning a value.
      return default(multicast_type);
    }
  }
  #endregion
  #region qos_info
  /// <summary>
  /// Writes period_msec and max_count as varint fields 1 and 2 without any default check, so zeros
  /// are sent too.
  /// </summary>
  private static void Write(qos_info instance, global::ProtoBuf.ProtoWriter dest)
  {
    if (instance.GetType() != typeof(qos_info)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(qos_info), instance.GetType());
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(instance.period_msec, dest);
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(instance.max_count, dest);
    global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
  }
  /// <summary>
  /// Reads qos_info. Each case overwrites its member, so a field sent twice keeps its last value,
  /// and a field that never arrives leaves the instance's current value.
  /// </summary>
  private static qos_info Read(qos_info instance, global::ProtoBuf.ProtoReader source)
  {
    while (source.ReadFieldHeader() > 0)
    {
      switch(source.FieldNumber)
      {
      case 1:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new qos_info(), source);
        instance.period_msec = source.ReadInt32();
        break;
      case 2:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new qos_info(), source);
        instance.max_count = source.ReadInt32();
        break;
      default:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new qos_info(), source);
        source.AppendExtensionData(instance);
        break;
      }
    }
    if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new qos_info(), source);
    return instance;
  }
  #endregion
  #region redis_sign_in
  /// <summary>
  /// Writes redis_sign_in with redis_config as nested field 1 when non-null. aes_secret_key and
  /// aes_iv are written as fields 2 and 3 only when non-empty, so an empty string is treated like
  /// null here, unlike game_code in mobileauth_sign_in.
  /// </summary>
  private static void Write(redis_sign_in instance, global::ProtoBuf.ProtoWriter dest)
  {
    if (instance.GetType() != typeof(redis_sign_in)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(redis_sign_in), instance.GetType());
    if(instance.redis_config != null)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
      var tok = ProtoWriter.StartSubItem(instance.redis_config, dest);
      Write(instance.redis_config, dest);
      ProtoWriter.EndSubItem(tok, dest);
    }
    if(!string.IsNullOrEmpty(instance.aes_secret_key))
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.ProtoWriter.WriteString(instance.aes_secret_key, dest);
    }
    if(!string.IsNullOrEmpty(instance.aes_iv))
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.ProtoWriter.WriteString(instance.aes_iv, dest);
    }
    global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
  }
  /// <summary>
  /// Reads redis_sign_in. Field 1 merges into any redis_config already present, fields 2 and 3
  /// overwrite, and unknown fields are kept as extension data.
  /// </summary>
  private static redis_sign_in Read(redis_sign_in instance, global::ProtoBuf.ProtoReader source)
  {
    while (source.ReadFieldHeader() > 0)
    {
      switch(source.FieldNumber)
      {
      case 1:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new redis_sign_in(), source);
        connection_info _x_redis_config = instance.redis_config;
        var tok = ProtoBuf.ProtoReader.StartSubItem(source);
        var _temp_x_redis_config = Read(_x_redis_config, source);
        ProtoBuf.ProtoReader.EndSubItem(tok, source);
        if(_temp_x_redis_config != null) instance.redis_config = _temp_x_redis_config;
        break;
      case 2:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new redis_sign_in(), source);
        instance.aes_secret_key = source.ReadString();
        break;
      case 3:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new redis_sign_in(), source);
        instance.aes_iv = source.ReadString();
        break;
      default:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new redis_sign_in(), source);
        source.AppendExtensionData(instance);
        break;
      }
    }
    if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new redis_sign_in(), source);
    return instance;
  }
  #endregion
  #region room_status
  /// <summary>
  /// Writes room_status. game_code is written whenever it is non-null, including an empty string.
  /// room_count and total_user_count are always written, so every entry carries fields 2 and 3 even
  /// when they are 0.
  /// </summary>
  private static void Write(room_status instance, global::ProtoBuf.ProtoWriter dest)
  {
    if (instance.GetType() != typeof(room_status)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(room_status), instance.GetType());
    if(instance.game_code != null)
    {
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
      global::ProtoBuf.ProtoWriter.WriteString(instance.game_code, dest);
    }
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(instance.room_count, dest);
    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
    global::ProtoBuf.ProtoWriter.WriteInt32(instance.total_user_count, dest);
    global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
  }
  /// <summary>
  /// Reads room_status. The monitor_data list readers call it with a null instance, so each call
  /// there builds a new object registered through NoteObject.
  /// </summary>
  private static room_status Read(room_status instance, global::ProtoBuf.ProtoReader source)
  {
    while (source.ReadFieldHeader() > 0)
    {
      switch(source.FieldNumber)
      {
      case 1:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new room_status(), source);
        instance.game_code = source.ReadString();
        break;
      case 2:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new room_status(), source);
        instance.room_count = source.ReadInt32();
        break;
      case 3:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new room_status(), source);
        instance.total_user_count = source.ReadInt32();
        break;
      default:
        if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new room_status(), source);
        source.AppendExtensionData(instance);
        break;
      }
    }
    // Reached when an entry is empty. A null input still returns a new room_status, so a
    // zero-length field 4 to 7 entry in monitor_data adds a default element rather than null.
    if(instance == null) ProtoBuf.ProtoReader.NoteObject(instance = new room_status(), source);
    return instance;
  }
  #endregion
}
