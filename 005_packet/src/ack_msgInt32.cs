/*
 * Holds the ack_msgInt32 protobuf message: a result int in field 1 and a value int in field 2.
 * Both are plain varints, each left off the wire when 0, and unknown fields are kept through the
 * extension object.
 */
namespace packet
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ack_msgInt32")]
  public class ack_msgInt32 : global::ProtoBuf.IExtensible
  {
    public ack_msgInt32() {}
    
    private int _result = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
  
    /// <summary>
    /// A negative value is sign-extended to ten bytes on the wire, because TwosComplement is not
    /// zigzag encoding.
    /// </summary>
    private int _value = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
