/*
 * Holds the ack_msgInt64 protobuf message, laid out like ack_msgInt32 except that field 2 is a
 * long. Values past the int range, such as 3000000000, therefore fit. Both fields are varints that
 * are skipped when 0.
 */
namespace packet
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ack_msgInt64")]
  public class ack_msgInt64 : global::ProtoBuf.IExtensible
  {
    public ack_msgInt64() {}
    
    private int _result = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
  
    /// <summary>
    /// Zero is not written and reads back as 0, so a reply carrying 0 looks the same as one with no
    /// value.
    /// </summary>
    private long _value = default(long);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long value
    {
      get { return _value; }
      set { _value = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
