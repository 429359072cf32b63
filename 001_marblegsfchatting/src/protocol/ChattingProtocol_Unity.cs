/*
 * Declares the protobuf-net wire contracts for the chatting protocol: one response message that
 * lists zone chatting rooms, and enums for authentication type, multicast type, chatting error
 * codes, message ids and message kinds. protobuf-net serializes every member by the numeric tag or
 * enum value in its attribute, not by its C# name. Renaming a member is therefore invisible on the
 * wire, but changing a tag or value breaks every peer using the old numbers. The response's msgid
 * field starts out as one MsgId member, which ties the message to that id. The types share no
 * state, and nothing is needed before use beyond constructing a message and filling it.
 */
namespace marble.gsf.chatting.protocol {
  /// <summary>
  /// Message carried as the answer to ZONE_CHATTING_ROOM_LIST_REQ. It has three fields (tags 1, 2
  /// and 3) and keeps any unknown fields it receives in its extension object.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"zone_chatting_room_list_res")]
  public class zone_chatting_room_list_res : global::ProtoBuf.IExtensible
  {
    public zone_chatting_room_list_res() {}
    
    /// <summary>
    /// Starting value equals the DefaultValue attribute on msgid below. protobuf-net omits a
    /// non-required field whose value equals its declared default, so an unchanged msgid is not
    /// written at all. A reader then gets ZONE_CHATTING_ROOM_LIST_RES from this initializer instead
    /// of from the stream.
    /// </summary>
    private MsgId _msgid = MsgId.ZONE_CHATTING_ROOM_LIST_RES;
    /// <summary>
    /// Null means no error object was set locally or read from the stream. With DefaultValue(null),
    /// a null field is left out when serializing.
    /// </summary>
    private error_code _error_code = null;
    /// <summary>
    /// Tag 1 is encoded as a varint of the enum's number, so ZONE_CHATTING_ROOM_LIST_RES travels as
    /// 410. Any other MsgId value assigned here is written out, because only the default is
    /// skipped.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"msgid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(MsgId.ZONE_CHATTING_ROOM_LIST_RES)]
    public MsgId msgid
    {
      get { return _msgid; }
      set { _msgid = value; }
    }
    /// <summary>
    /// Tag 2 holds a nested error_code message, so a reader sees null unless the sender filled it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public error_code error_code
    {
      // The getter returns the stored field as is, including null.
      get { return _error_code ?? null; }
      set { _error_code = value; }
    }
    /// <summary>
    /// Readonly and created up front, so zone_list is never null and is empty when the message
    /// carries no rooms.
    /// </summary>
    private readonly global::System.Collections.Generic.List<zone_chatting_room_info> _zone_list = new global::System.Collections.Generic.List<zone_chatting_room_info>();
    /// <summary>
    /// Tag 3 is a repeated field. Because the property has no setter, protobuf-net reads it through
    /// the getter and appends each decoded zone_chatting_room_info to this same list. Callers build
    /// a response by adding to the list, not by replacing it. Decoding into a message that already
    /// has entries keeps the old ones and adds the new ones after them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"zone_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<zone_chatting_room_info> zone_list
    {
      get { return _zone_list; }
    }
    /// <summary>
    /// Storage for fields whose tags this class does not declare. It stays null until protobuf-net
    /// asks for it with createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible implementation that hands the backing field by reference to
    /// protobuf-net's Extensible helper. The helper creates the extension object only when it is
    /// missing and createIfMissing is true, so unknown tags read from the stream can be kept and
    /// written back out again.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace marble.gsf.chatting.constant {
  /// <summary>
  /// Authentication kinds, serialized by the numbers in the ProtoEnum attributes. Zero is
  /// auth_type_none, so an unset field of this type reads as that member.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"auth_type")]
  public enum auth_type
  {
        
    [global::ProtoBuf.ProtoEnum(Name=@"auth_type_none", Value=0)]
    auth_type_none = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"auth_type_dravelio3_local_verify", Value=1)]
    auth_type_dravelio3_local_verify = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"auth_type_etc", Value=2)]
    auth_type_etc = 2,
    /// <summary>
    /// Value 3 comes after auth_type_etc. The numbers, not the declaration order, decide what is
    /// sent, so both sides must keep 3 for this member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"auth_type_dravelio3_remote_verify", Value=3)]
    auth_type_dravelio3_remote_verify = 3
  }
  
  /// <summary>
  /// Multicast transport choice. An unset value reads as multicast_type_udp, because that member is
  /// zero.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"multicast_type")]
  public enum multicast_type
  {
        
    [global::ProtoBuf.ProtoEnum(Name=@"multicast_type_udp", Value=0)]
    multicast_type_udp = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"multicast_type_redis", Value=1)]
    multicast_type_redis = 1
  }

}

namespace marble.gsf.chatting.error {
  /// <summary>
  /// Error codes are grouped into numeric ranges by concern. Each member's ProtoEnum value must
  /// match its C# value, because peers compare the numbers.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"chatting_error_code")]
  public enum chatting_error_code
  {
            
    /// <summary>
    /// Zero is the only success value, and it is also what an unset field of this enum reads as.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"err_success", Value=0)]
    err_success = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"err_system", Value=1)]
    err_system = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"err_msg_too_large", Value=2)]
    err_msg_too_large = 2,
    /// <summary>
    /// The 100 range holds errors about messages and packets themselves: timeouts, unknown ids and
    /// body size limits.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"err_timeout", Value=100)]
    err_timeout = 100,
    [global::ProtoBuf.ProtoEnum(Name=@"err_unknown_msg_id", Value=101)]
    err_unknown_msg_id = 101,
    [global::ProtoBuf.ProtoEnum(Name=@"err_limit_max_packet_body_size", Value=102)]
    err_limit_max_packet_body_size = 102,
    /// <summary>
    /// The 200 range holds sign-in and session checks: user id, keys, token, parameters, QoS count,
    /// game code and session limits.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"err_wrong_user_id", Value=200)]
    err_wrong_user_id = 200,
    [global::ProtoBuf.ProtoEnum(Name=@"err_invalid_secret_key", Value=201)]
    err_invalid_secret_key = 201,
    [global::ProtoBuf.ProtoEnum(Name=@"err_invalid_token", Value=202)]
    err_invalid_token = 202,
    [global::ProtoBuf.ProtoEnum(Name=@"err_invalid_param", Value=203)]
    err_invalid_param = 203,
    [global::ProtoBuf.ProtoEnum(Name=@"err_qos_limit_max_count", Value=204)]
    err_qos_limit_max_count = 204,
    [global::ProtoBuf.ProtoEnum(Name=@"err_invalid_api_key", Value=205)]
    err_invalid_api_key = 205,
    [global::ProtoBuf.ProtoEnum(Name=@"err_invalid_game_code", Value=206)]
    err_invalid_game_code = 206,
    [global::ProtoBuf.ProtoEnum(Name=@"err_already_signed_user", Value=207)]
    err_already_signed_user = 207,
    [global::ProtoBuf.ProtoEnum(Name=@"err_limit_max_session", Value=208)]
    err_limit_max_session = 208,
    /// <summary>
    /// The 300 range holds errors about joining and targeting chat rooms, up to
    /// err_no_available_room at 306.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"err_limit_max_users", Value=300)]
    err_limit_max_users = 300,
    [global::ProtoBuf.ProtoEnum(Name=@"err_already_joined", Value=301)]
    err_already_joined = 301,
    [global::ProtoBuf.ProtoEnum(Name=@"err_not_joined", Value=302)]
    err_not_joined = 302,
    [global::ProtoBuf.ProtoEnum(Name=@"err_invalid_target", Value=303)]
    err_invalid_target = 303,
    [global::ProtoBuf.ProtoEnum(Name=@"err_invalid_type", Value=304)]
    err_invalid_type = 304,
    [global::ProtoBuf.ProtoEnum(Name=@"err_invalid_noti_kind", Value=305)]
    err_invalid_noti_kind = 305,
    [global::ProtoBuf.ProtoEnum(Name=@"err_no_available_room", Value=306)]
    err_no_available_room = 306,
    /// <summary>
    /// The 400 range holds channel errors, plus err_not_found_user at 403.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"err_invalid_channel", Value=400)]
    err_invalid_channel = 400,
    [global::ProtoBuf.ProtoEnum(Name=@"err_already_joined_channel", Value=401)]
    err_already_joined_channel = 401,
    [global::ProtoBuf.ProtoEnum(Name=@"err_not_joined_channel", Value=402)]
    err_not_joined_channel = 402,
    [global::ProtoBuf.ProtoEnum(Name=@"err_not_found_user", Value=403)]
    err_not_found_user = 403,
    /// <summary>
    /// The 500 range holds guild membership errors.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"err_already_joined_guild", Value=500)]
    err_already_joined_guild = 500,
    [global::ProtoBuf.ProtoEnum(Name=@"err_not_joined_guild", Value=501)]
    err_not_joined_guild = 501,
    [global::ProtoBuf.ProtoEnum(Name=@"err_not_belonged_guild", Value=502)]
    err_not_belonged_guild = 502,
    /// <summary>
    /// The 600 range holds zone errors.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"err_zone_empty", Value=600)]
    err_zone_empty = 600,
    [global::ProtoBuf.ProtoEnum(Name=@"err_already_joined_zone", Value=601)]
    err_already_joined_zone = 601,
    [global::ProtoBuf.ProtoEnum(Name=@"err_not_joined_zone", Value=602)]
    err_not_joined_zone = 602,
    /// <summary>
    /// The 700 range holds errors for multi chatting rooms.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"err_multi_no_permission", Value=700)]
    err_multi_no_permission = 700,
    [global::ProtoBuf.ProtoEnum(Name=@"err_multi_expired", Value=701)]
    err_multi_expired = 701
  }

}
namespace marble.gsf.chatting.protocol {
  /// <summary>
  /// Message ids grouped by feature in blocks of a hundred. Within a block, a request, its response
  /// and any notification take consecutive numbers. No member has value 0, so default(MsgId) is not
  /// a named member.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"MsgId")]
  public enum MsgId
  {
            
    /// <summary>
    /// Sign-in and ping pairs take the lowest numbers, 1 to 4.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"SIGNIN_REQ", Value=1)]
    SIGNIN_REQ = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"SIGNIN_RES", Value=2)]
    SIGNIN_RES = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"PING_REQ", Value=3)]
    PING_REQ = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"PING_RES", Value=4)]
    PING_RES = 4,
    /// <summary>
    /// WHISPER has request, response and notification ids at 100 to 102.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"WHISPER_REQ", Value=100)]
    WHISPER_REQ = 100,
    [global::ProtoBuf.ProtoEnum(Name=@"WHISPER_RES", Value=101)]
    WHISPER_RES = 101,
    [global::ProtoBuf.ProtoEnum(Name=@"WHISPER_NTF", Value=102)]
    WHISPER_NTF = 102,
    [global::ProtoBuf.ProtoEnum(Name=@"CHANNEL_CHATTING_ROOM_JOIN_REQ", Value=200)]
    CHANNEL_CHATTING_ROOM_JOIN_REQ = 200,
    [global::ProtoBuf.ProtoEnum(Name=@"CHANNEL_CHATTING_ROOM_JOIN_RES", Value=201)]
    CHANNEL_CHATTING_ROOM_JOIN_RES = 201,
    [global::ProtoBuf.ProtoEnum(Name=@"CHANNEL_CHATTING_ROOM_LEAVE_REQ", Value=202)]
    CHANNEL_CHATTING_ROOM_LEAVE_REQ = 202,
    [global::ProtoBuf.ProtoEnum(Name=@"CHANNEL_CHATTING_ROOM_LEAVE_RES", Value=203)]
    CHANNEL_CHATTING_ROOM_LEAVE_RES = 203,
    [global::ProtoBuf.ProtoEnum(Name=@"CHANNEL_CHATTING_ROOM_CHAT_REQ", Value=204)]
    CHANNEL_CHATTING_ROOM_CHAT_REQ = 204,
    [global::ProtoBuf.ProtoEnum(Name=@"CHANNEL_CHATTING_ROOM_CHAT_RES", Value=205)]
    CHANNEL_CHATTING_ROOM_CHAT_RES = 205,
    [global::ProtoBuf.ProtoEnum(Name=@"CHANNEL_CHATTING_ROOM_CHAT_NTF", Value=206)]
    CHANNEL_CHATTING_ROOM_CHAT_NTF = 206,
    [global::ProtoBuf.ProtoEnum(Name=@"CHANNEL_CHATTING_ROOM_MOVE_REQ", Value=207)]
    CHANNEL_CHATTING_ROOM_MOVE_REQ = 207,
    [global::ProtoBuf.ProtoEnum(Name=@"CHANNEL_CHATTING_ROOM_MOVE_RES", Value=208)]
    CHANNEL_CHATTING_ROOM_MOVE_RES = 208,
    /// <summary>
    /// The guild block starts at 301, not 300, and its join, leave and chat groups each have a
    /// notification as their third id.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_CHATTING_ROOM_JOIN_REQ", Value=301)]
    GUILD_CHATTING_ROOM_JOIN_REQ = 301,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_CHATTING_ROOM_JOIN_RES", Value=302)]
    GUILD_CHATTING_ROOM_JOIN_RES = 302,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_CHATTING_ROOM_JOIN_NTF", Value=303)]
    GUILD_CHATTING_ROOM_JOIN_NTF = 303,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_CHATTING_ROOM_LEAVE_REQ", Value=304)]
    GUILD_CHATTING_ROOM_LEAVE_REQ = 304,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_CHATTING_ROOM_LEAVE_RES", Value=305)]
    GUILD_CHATTING_ROOM_LEAVE_RES = 305,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_CHATTING_ROOM_LEAVE_NTF", Value=306)]
    GUILD_CHATTING_ROOM_LEAVE_NTF = 306,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_CHATTING_ROOM_CHAT_REQ", Value=307)]
    GUILD_CHATTING_ROOM_CHAT_REQ = 307,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_CHATTING_ROOM_CHAT_RES", Value=308)]
    GUILD_CHATTING_ROOM_CHAT_RES = 308,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_CHATTING_ROOM_CHAT_NTF", Value=309)]
    GUILD_CHATTING_ROOM_CHAT_NTF = 309,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_WITHDRAW_REQ", Value=310)]
    GUILD_WITHDRAW_REQ = 310,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_WITHDRAW_RES", Value=311)]
    GUILD_WITHDRAW_RES = 311,
    [global::ProtoBuf.ProtoEnum(Name=@"GUILD_WITHDRAW_NTF", Value=312)]
    GUILD_WITHDRAW_NTF = 312,
    /// <summary>
    /// The zone block runs from 400 to 410. ZONE_CHATTING_ROOM_LIST_RES at 410 is the default msgid
    /// of zone_chatting_room_list_res above.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ZONE_CHATTING_ROOM_JOIN_REQ", Value=400)]
    ZONE_CHATTING_ROOM_JOIN_REQ = 400,
    [global::ProtoBuf.ProtoEnum(Name=@"ZONE_CHATTING_ROOM_JOIN_RES", Value=401)]
    ZONE_CHATTING_ROOM_JOIN_RES = 401,
    [global::ProtoBuf.ProtoEnum(Name=@"ZONE_CHATTING_ROOM_JOIN_NTF", Value=402)]
    ZONE_CHATTING_ROOM_JOIN_NTF = 402,
    [global::ProtoBuf.ProtoEnum(Name=@"ZONE_CHATTING_ROOM_LEAVE_REQ", Value=403)]
    ZONE_CHATTING_ROOM_LEAVE_REQ = 403,
    [global::ProtoBuf.ProtoEnum(Name=@"ZONE_CHATTING_ROOM_LEAVE_RES", Value=404)]
    ZONE_CHATTING_ROOM_LEAVE_RES = 404,
    [global::ProtoBuf.ProtoEnum(Name=@"ZONE_CHATTING_ROOM_LEAVE_NTF", Value=405)]
    ZONE_CHATTING_ROOM_LEAVE_NTF = 405,
    [global::ProtoBuf.ProtoEnum(Name=@"ZONE_CHATTING_ROOM_CHAT_REQ", Value=406)]
    ZONE_CHATTING_ROOM_CHAT_REQ = 406,
    [global::ProtoBuf.ProtoEnum(Name=@"ZONE_CHATTING_ROOM_CHAT_RES", Value=407)]
    ZONE_CHATTING_ROOM_CHAT_RES = 407,
    [global::ProtoBuf.ProtoEnum(Name=@"ZONE_CHATTING_ROOM_CHAT_NTF", Value=408)]
    ZONE_CHATTING_ROOM_CHAT_NTF = 408,
    /// <summary>
    /// The list request and response have no notification id.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ZONE_CHATTING_ROOM_LIST_REQ", Value=409)]
    ZONE_CHATTING_ROOM_LIST_REQ = 409,
    [global::ProtoBuf.ProtoEnum(Name=@"ZONE_CHATTING_ROOM_LIST_RES", Value=410)]
    ZONE_CHATTING_ROOM_LIST_RES = 410,
    /// <summary>
    /// The multi chatting room block covers invite, accept, leave, chat and kick, each as a
    /// request, response and notification triple from 500 to 514.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_CHATTING_ROOM_INVITE_REQ", Value=500)]
    MULTI_CHATTING_ROOM_INVITE_REQ = 500,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_CHATTING_ROOM_INVITE_RES", Value=501)]
    MULTI_CHATTING_ROOM_INVITE_RES = 501,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_CHATTING_ROOM_INVITE_NTF", Value=502)]
    MULTI_CHATTING_ROOM_INVITE_NTF = 502,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_CHATTING_ROOM_ACCEPT_REQ", Value=503)]
    MULTI_CHATTING_ROOM_ACCEPT_REQ = 503,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_CHATTING_ROOM_ACCEPT_RES", Value=504)]
    MULTI_CHATTING_ROOM_ACCEPT_RES = 504,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_CHATTING_ROOM_ACCEPT_NTF", Value=505)]
    MULTI_CHATTING_ROOM_ACCEPT_NTF = 505,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_CHATTING_ROOM_LEAVE_REQ", Value=506)]
    MULTI_CHATTING_ROOM_LEAVE_REQ = 506,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_CHATTING_ROOM_LEAVE_RES", Value=507)]
    MULTI_CHATTING_ROOM_LEAVE_RES = 507,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_CHATTING_ROOM_LEAVE_NTF", Value=508)]
    MULTI_CHATTING_ROOM_LEAVE_NTF = 508,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_CHATTING_ROOM_CHAT_REQ", Value=509)]
    MULTI_CHATTING_ROOM_CHAT_REQ = 509,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_CHATTING_ROOM_CHAT_RES", Value=510)]
    MULTI_CHATTING_ROOM_CHAT_RES = 510,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_CHATTING_ROOM_CHAT_NTF", Value=511)]
    MULTI_CHATTING_ROOM_CHAT_NTF = 511,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_CHATTING_ROOM_KICK_REQ", Value=512)]
    MULTI_CHATTING_ROOM_KICK_REQ = 512,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_CHATTING_ROOM_KICK_RES", Value=513)]
    MULTI_CHATTING_ROOM_KICK_RES = 513,
    [global::ProtoBuf.ProtoEnum(Name=@"MULTI_CHATTING_ROOM_KICK_NTF", Value=514)]
    MULTI_CHATTING_ROOM_KICK_NTF = 514,
    /// <summary>
    /// Notification messages use the 600 block.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"NOTIFICATION_REQ", Value=600)]
    NOTIFICATION_REQ = 600,
    [global::ProtoBuf.ProtoEnum(Name=@"NOTIFICATION_RES", Value=601)]
    NOTIFICATION_RES = 601,
    [global::ProtoBuf.ProtoEnum(Name=@"NOTIFICATION_NTF", Value=602)]
    NOTIFICATION_NTF = 602,
    /// <summary>
    /// TERMINATION_NTF at 700 is a notification with no matching request or response.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"TERMINATION_NTF", Value=700)]
    TERMINATION_NTF = 700
  }
  
  /// <summary>
  /// Kinds of message content, numbered from 1. Zero is unassigned, so an unset field of this type
  /// does not equal any named member.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"message_type")]
  public enum message_type
  {
        
    [global::ProtoBuf.ProtoEnum(Name=@"message_type_chatting", Value=1)]
    message_type_chatting = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"message_type_system", Value=2)]
    message_type_system = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"message_type_notification", Value=3)]
    message_type_notification = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"message_type_admin", Value=4)]
    message_type_admin = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"message_type_user_defined", Value=5)]
    message_type_user_defined = 5
  }

}
