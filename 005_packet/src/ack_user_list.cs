/*
 * Holds the ack_user_list protobuf message: a result int in field 1, sent only when it is not 0,
 * and a repeated ack_user in field 2. Each user is a length-prefixed sub-message, so a reply with
 * three users carries three field-2 entries in order.
 */
namespace packet
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ack_user_list")]
  public class ack_user_list : global::ProtoBuf.IExtensible
  {
    public ack_user_list() {}
    
    private int _result = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
  
    /// <summary>
    /// Readonly, so callers add users to this list rather than replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::packet.ack_user> _users = new global::System.Collections.Generic.List<global::packet.ack_user>();
    [global::ProtoBuf.ProtoMember(2, Name=@"users", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::packet.ack_user> users
    {
      get { return _users; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
