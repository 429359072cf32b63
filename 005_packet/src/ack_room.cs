/*
 * Holds the ack_room protobuf message: uid and roomNo ints in fields 1 and 2 and an owner long in
 * field 3. Each is written as a varint only when it is not 0, and unknown fields are kept through
 * the extension object.
 */
namespace packet
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ack_room")]
  public class ack_room : global::ProtoBuf.IExtensible
  {
    public ack_room() {}
    
    private int _uid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
  
    private int _roomNo = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roomNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roomNo
    {
      get { return _roomNo; }
      set { _roomNo = value; }
    }
  
    /// <summary>
    /// A long, so owner values above 2147483647 fit, and a reader sees 0 when the sender left it
    /// unset.
    /// </summary>
    private long _owner = default(long);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"owner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long owner
    {
      get { return _owner; }
      set { _owner = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
