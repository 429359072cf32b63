/*
 * Holds the ack_item protobuf message: a long in field 1, five ints in fields 2 to 6 and a byte
 * array in field 7. Each scalar is written as a varint only when it is not 0, and the array only
 * when it is not null, so a fresh instance serializes to no bytes at all. Fields this class has no
 * member for survive a read-and-write through the extension object.
 */
namespace packet
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ack_item")]
  public class ack_item : global::ProtoBuf.IExtensible
  {
    public ack_item() {}
    
    private long _sequence = default(long);
    /// <summary>
    /// Field 1 is a long varint: values up to 127 take one byte after the tag, and 128 takes two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long sequence
    {
      get { return _sequence; }
      set { _sequence = value; }
    }
  
    private int _code = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int code
    {
      get { return _code; }
      set { _code = value; }
    }
  
    private int _type = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
  
    private int _count = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
  
    private int _characterCode = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"characterCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int characterCode
    {
      get { return _characterCode; }
      set { _characterCode = value; }
    }
  
    private int _enchantExp = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"enchantExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int enchantExp
    {
      get { return _enchantExp; }
      set { _enchantExp = value; }
    }
  
    /// <summary>
    /// Assigned by reference: the message holds the caller's array, so editing that array
    /// afterwards changes what gets written.
    /// </summary>
    private byte[] _attribute = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"attribute", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] attribute
    {
      get { return _attribute; }
      set { _attribute = value; }
    }
  
    /// <summary>
    /// The library creates this only on demand, so it stays null when no unknown field was read.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
