/*
 * Holds the ack_user protobuf message: a nested ack_account in field 1 and repeated ack_character
 * and ack_item messages in fields 2 and 3. Each is written as a length-prefixed sub-message. The
 * nested field is skipped while it is null, and both lists are never null.
 */
namespace packet
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ack_user")]
  public class ack_user : global::ProtoBuf.IExtensible
  {
    public ack_user() {}
    
    private global::packet.ack_account _accInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"accInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::packet.ack_account accInfo
    {
      get { return _accInfo; }
      set { _accInfo = value; }
    }
  
    /// <summary>
    /// Getter only: deserializing appends to this list, so reading into an instance that already
    /// has entries keeps them and adds the new ones after.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::packet.ack_character> _chars = new global::System.Collections.Generic.List<global::packet.ack_character>();
    [global::ProtoBuf.ProtoMember(2, Name=@"chars", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::packet.ack_character> chars
    {
      get { return _chars; }
    }
  
    private readonly global::System.Collections.Generic.List<global::packet.ack_item> _items = new global::System.Collections.Generic.List<global::packet.ack_item>();
    [global::ProtoBuf.ProtoMember(3, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::packet.ack_item> items
    {
      get { return _items; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
