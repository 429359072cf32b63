/*
 * Decodes and encodes protocol-buffer messages for the chatting server configuration and its
 * nested settings, using protobuf-net's ProtoReader and ProtoWriter. The top-level Read walks the
 * field headers of a chatting_server_config until the reader reports no more fields. It sends each
 * field number either to a scalar read or to a nested Read overload bracketed by StartSubItem and
 * EndSubItem, so the connection_info, influxdb_config and mconsole_config readers below run inside
 * it. Every Read here creates its target lazily on the first field and still returns a fresh
 * object for an empty message. Each Write rejects derived types, emits fields in ascending number
 * order, skips null strings and values equal to their listed defaults, and ends by replaying
 * unknown fields that a Read kept as extension data.
 */
using Type = System.Type;

public sealed partial class ChattingProtocol_Unity_Serializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Merges the fields of the current message into instance, or into a new chatting_server_config
    /// when instance is null, and returns the object that received them. Field numbers 1 to 25 map
    /// to known members. If a field repeats later in the stream, a scalar is overwritten and a
    /// sub-message is merged again into the object already held.
    /// </summary>
    private static marble.gsf.chatting.constant.chatting_server_config Read(marble.gsf.chatting.constant.chatting_server_config instance, ProtoBuf.ProtoReader source) {
        // Scratch value shared by the four multicast-type fields 21 to 24. Each of those cases
        // sets it from the wire value before copying it into its own member.
        marble.gsf.chatting.constant.multicast_type tmpMulticastType = default(marble.gsf.chatting.constant.multicast_type);
    	int num;
    	// ReadFieldHeader returns zero once the message or the current sub-item has no more
    	// fields, which ends the loop. A positive result is the field number used for dispatch,
    	// and the reader keeps the wire type for the read calls that follow.
    	for ( ; (num = source.ReadFieldHeader()) > 0; ) {
    	    switch (num) {
    	    case 1:
    	        // Creation is deferred until a field actually arrives and is repeated in every
    	        // case, because any field number can come first. NoteObject registers the new
    	        // object with the reader before its members are filled.
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // The existing sub-object, possibly null, is handed to the nested Read, so a
    	        // second occurrence of field 1 merges into it instead of starting over.
    	        marble.gsf.constant.GSFServerConfig subItemMsg = instance.gsf_server_config;
    	        // StartSubItem consumes the length prefix and confines the reader to this embedded
    	        // message. The token must go back to EndSubItem after the nested Read, otherwise
    	        // the outer loop would resume at the wrong position in the stream.
    	        ProtoBuf.SubItemToken __token0 = ProtoBuf.ProtoReader.StartSubItem(source);
    	        marble.gsf.constant.GSFServerConfig __typedObj0 = Read(subItemMsg, source);
    	        ProtoBuf.ProtoReader.EndSubItem(__token0, source);
    	        // Only a non-null result is assigned, so the member keeps its previous value if
    	        // the nested Read yields nothing.
    	        if ((object)__typedObj0 != null)
    	            instance.gsf_server_config = __typedObj0;
    	        continue;
    	    case 2:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // Same sub-message pattern as field 1; the Read overload is picked by the static
    	        // type of the argument, here multicast_config.
    	        marble.gsf.chatting.constant.multicast_config mconfigMulticast_config = instance.multicast_config;
    	        ProtoBuf.SubItemToken __token1 = ProtoBuf.ProtoReader.StartSubItem(source);
    	        marble.gsf.chatting.constant.multicast_config __typedObj1 = Read(mconfigMulticast_config, source);
    	        ProtoBuf.ProtoReader.EndSubItem(__token1, source);
    	        if ((object)__typedObj1 != null)
    	            instance.multicast_config = __typedObj1;
    	        continue;
    	    case 3:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // Field 3 is decoded by the mconsole_config reader further down, which accepts
    	        // api_uri and refresh_sec.
    	        marble.gsf.chatting.constant.mconsole_config mconfigMconsole_config = instance.mconsole_config;
    	        ProtoBuf.SubItemToken __token2 = ProtoBuf.ProtoReader.StartSubItem(source);
    	        marble.gsf.chatting.constant.mconsole_config __typedObj2 = Read(mconfigMconsole_config, source);
    	        ProtoBuf.ProtoReader.EndSubItem(__token2, source);
    	        if ((object)__typedObj2 != null)
    	            instance.mconsole_config = __typedObj2;
    	        continue;
    	    case 4:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // Field 4 uses the same bracketed nested read, with the member's current value as
    	        // the merge target.
    	        marble.gsf.chatting.constant.stand_alone_config_without_mconsole subItemMsg3 = instance.stand_alone_config_without_mconsole;
    	        ProtoBuf.SubItemToken __token3 = ProtoBuf.ProtoReader.StartSubItem(source);
    	        marble.gsf.chatting.constant.stand_alone_config_without_mconsole __typedObj3 = Read(subItemMsg3, source);
    	        ProtoBuf.ProtoReader.EndSubItem(__token3, source);
    	        if ((object)__typedObj3 != null)
    	            instance.stand_alone_config_without_mconsole = __typedObj3;
    	        continue;
    	    case 5:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // Fields 5 and 6 each hold their own sign-in sub-message, read and assigned with
    	        // the same token pattern.
    	        marble.gsf.chatting.constant.redis_sign_in esignInRedis_sign_in = instance.redis_sign_in;
    	        ProtoBuf.SubItemToken __token4 = ProtoBuf.ProtoReader.StartSubItem(source);
    	        marble.gsf.chatting.constant.redis_sign_in __typedObj4 = Read(esignInRedis_sign_in, source);
    	        ProtoBuf.ProtoReader.EndSubItem(__token4, source);
    	        if ((object)__typedObj4 != null)
    	            instance.redis_sign_in = __typedObj4;
    	        continue;
    	    case 6:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        marble.gsf.chatting.constant.mobileauth_sign_in emobileauthSignInMobileauth_sign_in = instance.mobileauth_sign_in;
    	        ProtoBuf.SubItemToken __token5 = ProtoBuf.ProtoReader.StartSubItem(source);
    	        marble.gsf.chatting.constant.mobileauth_sign_in __typedObj5 = Read(emobileauthSignInMobileauth_sign_in, source);
    	        ProtoBuf.ProtoReader.EndSubItem(__token5, source);
    	        if ((object)__typedObj5 != null)
    	            instance.mobileauth_sign_in = __typedObj5;
    	        continue;
    	    case 7:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // Field 7 is a varint decoded as bool and assigned directly, so the last
    	        // occurrence in the stream wins.
    	        bool guild_authentication_option_my_copy = source.ReadBoolean();
                instance.guild_authentication_option=guild_authentication_option_my_copy;
    	        continue;
    	    case 8:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // Fields 8 to 12 all hold qos_info and go through one Read overload; they differ
    	        // only in which member receives the result: user, channel, guild, zone or multi.
    	        marble.gsf.chatting.constant.qos_info subItemMsg9 = instance.user_qos;
    	        ProtoBuf.SubItemToken __token9 = ProtoBuf.ProtoReader.StartSubItem(source);
    	        marble.gsf.chatting.constant.qos_info __typedObj9 = Read(subItemMsg9, source);
    	        ProtoBuf.ProtoReader.EndSubItem(__token9, source);
    	        if ((object)__typedObj9 != null)
    	            instance.user_qos = __typedObj9;
    	        continue;
    	    case 9:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // Each qos member is merged separately, so data for field 9 never touches the
    	        // object stored for field 8.
    	        marble.gsf.chatting.constant.qos_info subItemMsg10 = instance.channel_qos;
    	        ProtoBuf.SubItemToken __token10 = ProtoBuf.ProtoReader.StartSubItem(source);
    	        marble.gsf.chatting.constant.qos_info __typedObj10 = Read(subItemMsg10, source);
    	        ProtoBuf.ProtoReader.EndSubItem(__token10, source);
    	        if ((object)__typedObj10 != null)
    	            instance.channel_qos = __typedObj10;
    	        continue;
    	    case 10:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        marble.gsf.chatting.constant.qos_info subItemMsg11 = instance.guild_qos;
    	        ProtoBuf.SubItemToken __token11 = ProtoBuf.ProtoReader.StartSubItem(source);
    	        marble.gsf.chatting.constant.qos_info __typedObj11 = Read(subItemMsg11, source);
    	        ProtoBuf.ProtoReader.EndSubItem(__token11, source);
    	        if ((object)__typedObj11 != null)
    	            instance.guild_qos = __typedObj11;
    	        continue;
    	    case 11:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        marble.gsf.chatting.constant.qos_info subItemMsg12 = instance.zone_qos;
    	        ProtoBuf.SubItemToken __token12 = ProtoBuf.ProtoReader.StartSubItem(source);
    	        marble.gsf.chatting.constant.qos_info __typedObj12 = Read(subItemMsg12, source);
    	        ProtoBuf.ProtoReader.EndSubItem(__token12, source);
    	        if ((object)__typedObj12 != null)
    	            instance.zone_qos = __typedObj12;
    	        continue;
    	    case 12:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        marble.gsf.chatting.constant.qos_info subItemMsg13 = instance.multi_qos;
    	        ProtoBuf.SubItemToken __token13 = ProtoBuf.ProtoReader.StartSubItem(source);
    	        marble.gsf.chatting.constant.qos_info __typedObj13 = Read(subItemMsg13, source);
    	        ProtoBuf.ProtoReader.EndSubItem(__token13, source);
    	        if ((object)__typedObj13 != null)
    	            instance.multi_qos = __typedObj13;
    	        continue;
    	    case 13:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // Fields 13 to 16 are plain Int32 values with no range check, so zero or negative
    	        // limits are stored exactly as received.
    	        int max_users_per_channel_my_copy = source.ReadInt32();
                instance.max_users_per_channel=max_users_per_channel_my_copy;
    	        continue;
    	    case 14:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        int max_users_per_guild_my_copy = source.ReadInt32();
                instance.max_users_per_guild=max_users_per_guild_my_copy;
    	        continue;
    	    case 15:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        int max_users_per_zone_my_copy = source.ReadInt32();
                instance.max_users_per_zone=max_users_per_zone_my_copy;
    	        continue;
    	    case 16:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        int max_users_per_multi_my_copy = source.ReadInt32();
                instance.max_users_per_multi=max_users_per_multi_my_copy;
    	        continue;
    	    case 17:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // The port is kept as a full Int32 and is not restricted to a port range here.
    	        int http_listen_port_my_copy = source.ReadInt32();
                instance.http_listen_port=http_listen_port_my_copy;
    	        continue;
    	    case 18:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // The timeout is stored as a raw count with no lower bound, so zero or negative
    	        // values pass through.
    	        int http_session_timeout_sec_my_copy = source.ReadInt32();
                instance.http_session_timeout_sec=http_session_timeout_sec_my_copy;
    	        continue;
    	    case 19:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // Field 19 is decoded by the influxdb_config reader below, which fills address,
    	        // ports, credentials, database and interval.
    	        marble.gsf.chatting.constant.influxdb_config mconfigInfluxdb_config = instance.influxdb_config;
    	        ProtoBuf.SubItemToken __token19 = ProtoBuf.ProtoReader.StartSubItem(source);
    	        marble.gsf.chatting.constant.influxdb_config __typedObj19 = Read(mconfigInfluxdb_config, source);
    	        ProtoBuf.ProtoReader.EndSubItem(__token19, source);
    	        if ((object)__typedObj19 != null)
    	            instance.influxdb_config = __typedObj19;
    	        continue;
    	    case 20:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // Field 20 uses the connection_info reader below; members that the stream leaves
    	        // out keep whatever the target object already holds.
    	        marble.gsf.chatting.constant.connection_info mconfigRedis_stat = instance.redis_stat;
    	        ProtoBuf.SubItemToken __token20 = ProtoBuf.ProtoReader.StartSubItem(source);
    	        marble.gsf.chatting.constant.connection_info __typedObj20 = Read(mconfigRedis_stat, source);
    	        ProtoBuf.ProtoReader.EndSubItem(__token20, source);
    	        if ((object)__typedObj20 != null)
    	            instance.redis_stat = __typedObj20;
    	        continue;
    	    case 21:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }

    	        // The varint is checked against the only two values this enum accepts here. 0 and
    	        // 1 are cast to multicast_type, while any other value, for example 2 or -1, goes
    	        // to ThrowEnumException together with the enum type.
    	        int channelMulticastTypeValue = source.ReadInt32();
    	        switch (channelMulticastTypeValue) {
    	            case 0:
    	            case 1: tmpMulticastType = (marble.gsf.chatting.constant.multicast_type)channelMulticastTypeValue; break;
    	            default: source.ThrowEnumException(typeof(marble.gsf.chatting.constant.multicast_type), channelMulticastTypeValue); break;
    	        }

    	        // Copies the checked value into the channel member; cases 22 to 24 repeat the same
    	        // check for guild, zone and multi.
    	        instance.channel_chatting_multicast_type=tmpMulticastType;
    	        continue;
    	    case 22:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }

    	        // Reads into its own local so the guild value cannot be confused with the channel
    	        // value decoded earlier in the loop.
    	        int guildMulticastTypeValue = source.ReadInt32();
    	        switch (guildMulticastTypeValue) {
    	            case 0:
    	            case 1: tmpMulticastType = (marble.gsf.chatting.constant.multicast_type)guildMulticastTypeValue; break;
    	            default: source.ThrowEnumException(typeof(marble.gsf.chatting.constant.multicast_type), guildMulticastTypeValue); break;
    	        }

    	        instance.guild_chatting_multicast_type=tmpMulticastType;
    	        continue;
    	    case 23:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }

    	        int zoneMulticastTypeValue = source.ReadInt32();
    	        switch (zoneMulticastTypeValue) {
    	            case 0:
    	            case 1: tmpMulticastType = (marble.gsf.chatting.constant.multicast_type)zoneMulticastTypeValue; break;
    	            default: source.ThrowEnumException(typeof(marble.gsf.chatting.constant.multicast_type), zoneMulticastTypeValue); break;
    	        }

    	        instance.zone_chatting_multicast_type=tmpMulticastType;
    	        continue;
    	    case 24:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }

    	        int multiMulticastTypeValue = source.ReadInt32();
    	        switch (multiMulticastTypeValue) {
    	            case 0:
    	            case 1: tmpMulticastType = (marble.gsf.chatting.constant.multicast_type)multiMulticastTypeValue; break;
    	            default: source.ThrowEnumException(typeof(marble.gsf.chatting.constant.multicast_type), multiMulticastTypeValue); break;
    	        }

    	        instance.multi_chatting_multicast_type=tmpMulticastType;
    	        continue;
    	    case 25:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // Field 25 is kept as a raw Int32 rather than an enum, so no value check applies.
    	        int log_severity_level_my_copy = source.ReadInt32();
                instance.log_severity_level=log_severity_level_my_copy;
    	        continue;
    	    default:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // Unknown field numbers, such as 26 or a number a newer peer adds, are stored on
    	        // the instance as extension data rather than dropped. A writer that calls
    	        // ProtoWriter.AppendExtensionData, as the Write methods below do for their own
    	        // types, can emit them again.
    	        source.AppendExtensionData(instance);
    	        continue;
    	    }
    	}
       	// An empty message never enters a case, so the object is created here; with this step the
       	// method returns non-null even for zero fields.
       	if ((object)instance == null) {
       	    marble.gsf.chatting.constant.chatting_server_config tmp = new marble.gsf.chatting.constant.chatting_server_config();
       	    ProtoBuf.ProtoReader.NoteObject(tmp, source);
       	    instance = tmp;
       	}
    	return instance;
    }
    /// <summary>
    /// Encodes a connection_info as fields 1 to 5, in field order, followed by any preserved
    /// unknown fields.
    /// </summary>
    private static void Write(marble.gsf.chatting.constant.connection_info instance, ProtoBuf.ProtoWriter dest) {
        // Only the exact type is accepted; a derived instance makes ThrowUnexpectedSubtype raise.
        // instance must not be null, since GetType is called on it directly.
        if (instance.GetType() != typeof(marble.gsf.chatting.constant.connection_info))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.constant.connection_info), instance.GetType());
        string addressMyCopy = instance.address;
        // A null address is left out entirely, while an empty string is still written as a
        // zero-length field 1.
        if (addressMyCopy != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(addressMyCopy, dest);
        }
        // port has no default comparison, so it is written on every call, even when zero.
        int portMyCopy = instance.port;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(portMyCopy, dest);
        // Values equal to 5000 are omitted. A timeout of 5000 writes nothing, while 3000 writes
        // header 3 followed by the varint 3000.
        int connect_timeout_msecDefaultValue = 5000;
        int connect_timeout_msecMyCopy = instance.connect_timeout_msec;
        if (connect_timeout_msecMyCopy != connect_timeout_msecDefaultValue) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(connect_timeout_msecMyCopy, dest);
        }
        // Same rule for field 4: only a reconnect delay other than 5000 reaches the stream.
        int reconnect_delay_msecDefaultValue = 5000;
        int reconnect_delay_msecMyCopy = instance.reconnect_delay_msec;
        if (reconnect_delay_msecMyCopy != reconnect_delay_msecDefaultValue) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(reconnect_delay_msecMyCopy, dest);
        }
        // With a default of 0, field 5 appears only for a nonzero ping interval; for example 30
        // writes header 5 and the varint 30.
        int ping_interval_secDefaultValue = 0;
        int ping_interval_secMyCopy = instance.ping_interval_sec;
        if (ping_interval_secMyCopy != ping_interval_secDefaultValue) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(ping_interval_secMyCopy, dest);
        }
        // Written last, so fields captured as extension data by Read follow the known fields in
        // the output.
        ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }
    /// <summary>
    /// Counterpart of the Write above: fields 1 to 5 fill the matching members, and any other
    /// number goes to extension data on the instance.
    /// </summary>
    private static marble.gsf.chatting.constant.connection_info Read(marble.gsf.chatting.constant.connection_info instance, ProtoBuf.ProtoReader source) {
        int num;
    	for ( ; (num = source.ReadFieldHeader()) > 0; ) {
    	    switch (num) {
    	    case 1:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.connection_info tmp = new marble.gsf.chatting.constant.connection_info();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // A null result leaves address unchanged; otherwise the read string replaces it.
    	        string addressMyCopy = source.ReadString();
                if (addressMyCopy!=null){
                    instance.address = addressMyCopy;
                }
    	        continue;
    	    case 2:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.connection_info tmp = new marble.gsf.chatting.constant.connection_info();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // The port is assigned unconditionally, so a later field 2 in the same message
    	        // overrides an earlier one.
    	        int portMyCopy = source.ReadInt32();
                instance.port=portMyCopy;
    	        continue;
    	    case 3:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.connection_info tmp = new marble.gsf.chatting.constant.connection_info();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // If field 3 is absent, the member keeps whatever the target held, so Write's
    	        // omission of 5000 round-trips only when that is also the starting value of the
    	        // object.
    	        int connect_timeout_msecMyCopy = source.ReadInt32();
                instance.connect_timeout_msec=connect_timeout_msecMyCopy;
    	        continue;
    	    case 4:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.connection_info tmp = new marble.gsf.chatting.constant.connection_info();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        int reconnect_delay_msecMyCopy = source.ReadInt32();
                instance.reconnect_delay_msec=reconnect_delay_msecMyCopy;
    	        continue;
    	    case 5:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.connection_info tmp = new marble.gsf.chatting.constant.connection_info();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // A ping interval of 0 on the wire is assigned like any other value, even though
    	        // Write never sends 0.
    	        int ping_interval_secMyCopy = source.ReadInt32();
                instance.ping_interval_sec=ping_interval_secMyCopy;
    	        continue;
    	    default:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.connection_info tmp = new marble.gsf.chatting.constant.connection_info();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // Keeps the unrecognised field so the Write above can append it again.
    	        source.AppendExtensionData(instance);
    	        continue;
    	    }
    	}
       	// Guarantees a non-null result when the sub-message body had no fields.
       	if ((object)instance == null) {
       	    marble.gsf.chatting.constant.connection_info tmp = new marble.gsf.chatting.constant.connection_info();
       	    ProtoBuf.ProtoReader.NoteObject(tmp, source);
       	    instance = tmp;
       	}
    	return instance;
    }
    /// <summary>
    /// Encodes an influxdb_config as fields 1 to 7. Both ports are always written, strings only
    /// when present, and the interval only when it is not 60.
    /// </summary>
    private static void Write(marble.gsf.chatting.constant.influxdb_config instance, ProtoBuf.ProtoWriter dest) {
        if (instance.GetType() != typeof(marble.gsf.chatting.constant.influxdb_config))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.constant.influxdb_config), instance.GetType());
        string addressMyCopy = instance.address;
        if (addressMyCopy != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(addressMyCopy, dest);
        }
        int port_httpMyCopy = instance.port_http;
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
        // port_http and port_udp are written even at zero, so a reader always sees both fields.
        ProtoBuf.ProtoWriter.WriteInt32(port_httpMyCopy, dest);
        int port_udpMyCopy = instance.port_udp;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(port_udpMyCopy, dest);
        // Username and password follow the same null-only rule as address, so an empty string is
        // still sent as a field.
        string usernameMyCopy = instance.username;
        if (usernameMyCopy != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(usernameMyCopy, dest);
        }
        string passwordMyCopy = instance.password;
        if (passwordMyCopy != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(passwordMyCopy, dest);
        }
        string databaseMyCopy = instance.database;
        // database alone is also skipped when empty, so null and "" both produce no field 6.
        if (databaseMyCopy != null && databaseMyCopy != "") {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(databaseMyCopy, dest);
        }
        // interval_sec is omitted when it equals 60; a value of 120 is written as header 7 and the
        // varint 120.
        int interval_secDefaultValue = 60;
        int interval_secMyCopy = instance.interval_sec;
        if (interval_secMyCopy != interval_secDefaultValue) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(interval_secMyCopy, dest);
        }
        // Unknown fields kept by Read go after field 7.
        ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }
    /// <summary>
    /// Reads influxdb_config fields 1 to 7. String fields keep their previous value when the reader
    /// yields null, and integers are assigned as read.
    /// </summary>
    private static marble.gsf.chatting.constant.influxdb_config Read(marble.gsf.chatting.constant.influxdb_config instance, ProtoBuf.ProtoReader source) {
        int num;
    	for ( ; (num = source.ReadFieldHeader()) > 0; ) {
    	    switch (num) {
    	    case 1:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.influxdb_config tmp = new marble.gsf.chatting.constant.influxdb_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        string addressMyCopy = source.ReadString();
                if (addressMyCopy!=null){
                    instance.address = addressMyCopy;
                }
    	        continue;
    	    case 2:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.influxdb_config tmp = new marble.gsf.chatting.constant.influxdb_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // Both ports are stored as raw Int32 values with no range check.
    	        int port_httpMyCopy = source.ReadInt32();
                instance.port_http=port_httpMyCopy;
    	        continue;
    	    case 3:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.influxdb_config tmp = new marble.gsf.chatting.constant.influxdb_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        int port_udpMyCopy = source.ReadInt32();
                instance.port_udp=port_udpMyCopy;
    	        continue;
    	    case 4:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.influxdb_config tmp = new marble.gsf.chatting.constant.influxdb_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        string usernameMyCopy = source.ReadString();
                if (usernameMyCopy!=null){
                    instance.username = usernameMyCopy;
                }
    	        continue;
    	    case 5:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.influxdb_config tmp = new marble.gsf.chatting.constant.influxdb_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        string passwordMyCopy = source.ReadString();
                if (passwordMyCopy!=null){
                    instance.password = passwordMyCopy;
                }
    	        continue;
    	    case 6:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.influxdb_config tmp = new marble.gsf.chatting.constant.influxdb_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // An empty database string is accepted and stored here, although the Write above
    	        // never emits one.
    	        string databaseMyCopy = source.ReadString();
                if (databaseMyCopy!=null){
                    instance.database = databaseMyCopy;
                }
    	        continue;
    	    case 7:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.influxdb_config tmp = new marble.gsf.chatting.constant.influxdb_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // When field 7 is absent, interval_sec stays at the target's current value rather
    	        // than being forced to 60.
    	        int interval_secMyCopy = source.ReadInt32();
                instance.interval_sec=interval_secMyCopy;
    	        continue;
    	    default:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.influxdb_config tmp = new marble.gsf.chatting.constant.influxdb_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // Any field number beyond 7 is preserved on the instance rather than skipped.
    	        source.AppendExtensionData(instance);
    	        continue;
    	    }
    	}
       	// Covers an influxdb_config sub-message whose body has no fields.
       	if ((object)instance == null) {
       	    marble.gsf.chatting.constant.influxdb_config tmp = new marble.gsf.chatting.constant.influxdb_config();
       	    ProtoBuf.ProtoReader.NoteObject(tmp, source);
       	    instance = tmp;
       	}
    	return instance;
    }
    /// <summary>
    /// Encodes mconsole_config: api_uri as field 1 when non-null, and refresh_sec as field 2 only
    /// when it differs from 60.
    /// </summary>
    private static void Write(marble.gsf.chatting.constant.mconsole_config instance, ProtoBuf.ProtoWriter dest) {
        if (instance.GetType() != typeof(marble.gsf.chatting.constant.mconsole_config))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.constant.mconsole_config), instance.GetType());
        string api_uriMyCopy = instance.api_uri;
        if (api_uriMyCopy != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(api_uriMyCopy, dest);
        }
        int refresh_secDefaultValue = 60;
        int refresh_secMyCopy = instance.refresh_sec;
        // For example, a refresh_sec of 60 writes nothing, while 30 writes header 2 and the varint
        // 30.
        if (refresh_secMyCopy != refresh_secDefaultValue) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(refresh_secMyCopy, dest);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }
    /// <summary>
    /// Reads mconsole_config with the same lazy creation, null-string handling and extension-data
    /// capture as the other readers.
    /// </summary>
    private static marble.gsf.chatting.constant.mconsole_config Read(marble.gsf.chatting.constant.mconsole_config instance, ProtoBuf.ProtoReader source) {
        int num;
    	for ( ; (num = source.ReadFieldHeader()) > 0; ) {
    	    switch (num) {
    	    case 1:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.mconsole_config tmp = new marble.gsf.chatting.constant.mconsole_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        string api_uriMyCopy = source.ReadString();
                if (api_uriMyCopy!=null){
                    instance.api_uri = api_uriMyCopy;
                }
    	        continue;
    	    case 2:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.mconsole_config tmp = new marble.gsf.chatting.constant.mconsole_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        // refresh_sec is assigned as read, so an explicit 0 or a negative value on the
    	        // wire replaces the current value.
    	        int refresh_secMyCopy = source.ReadInt32();
                instance.refresh_sec=refresh_secMyCopy;
    	        continue;
    	    default:
    	        if ((object)instance == null) {
    	            marble.gsf.chatting.constant.mconsole_config tmp = new marble.gsf.chatting.constant.mconsole_config();
    	            ProtoBuf.ProtoReader.NoteObject(tmp, source);
    	            instance = tmp;
    	        }
    	        source.AppendExtensionData(instance);
    	        continue;
    	    }
    	}
       	// Returns a fresh object for an empty sub-message, keeping the caller's null check
       	// meaningful only for the merge path.
       	if ((object)instance == null) {
       	    marble.gsf.chatting.constant.mconsole_config tmp = new marble.gsf.chatting.constant.mconsole_config();
       	    ProtoBuf.ProtoReader.NoteObject(tmp, source);
       	    instance = tmp;
       	}
    	return instance;
    }
    /// <summary>
    /// Encodes mconsole_info as fields 1 to 3 after the same exact-type check as the other writers.
    /// </summary>
    private static void Write(marble.gsf.chatting.constant.mconsole_info instance, ProtoBuf.ProtoWriter dest) {
        if (instance.GetType() != typeof(marble.gsf.chatting.constant.mconsole_info))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(marble.gsf.chatting.constant.mconsole_info), instance.GetType());
        // game_code and api_key are each written only when non-null, as length-delimited fields 1
        // and 2.
        string game_codeMyCopy = instance.game_code;
        if (game_codeMyCopy != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(game_codeMyCopy, dest);
        }
        string api_keyMyCopy = instance.api_key;
        if (api_keyMyCopy != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(api_keyMyCopy, dest);
        }
        // auth_type has no default comparison and is written on every call, including value 0.
        marble.gsf.chatting.constant.auth_type auth_typeMyCopy = instance.auth_type;
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest);
        int auth_typeValue = (int)auth_typeMyCopy;
        // Only enum values 0 to 3 are encoded. A cast value of 4, for example, reaches
        // ThrowEnumException after field header 3 has already been written to dest.
        switch (auth_typeValue) {
            case 0:
            case 1:
            case 2:
            case 3: ProtoBuf.ProtoWriter.WriteInt32(auth_typeValue, dest); break;
            default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, auth_typeMyCopy); break;
        }
        // Replays any unknown fields stored on the instance after field 3.
        ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
    }
}
