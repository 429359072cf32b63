/*
 * Holds one attack record as a protobuf contract of nine optional fields, numbered 1 to 9: a long
 * sequence, one uint and seven ints. Each DefaultValue equals its backing field's start value, so
 * zero values stay off the wire and read back as zero. Unknown fields go to the extension object.
 */
namespace packet
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ack_atkData")]
  public class ack_atkData : global::ProtoBuf.IExtensible
  {
    public ack_atkData() {}
    
    private long _sequence = default(long);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long sequence
    {
      get { return _sequence; }
      set { _sequence = value; }
    }
  
    /// <summary>
    /// x and y are separate int fields, 2 and 3. A negative value in either takes ten bytes on the
    /// wire.
    /// </summary>
    private int _x = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }
  
    private int _y = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int y
    {
      get { return _y; }
      set { _y = value; }
    }
  
    /// <summary>
    /// This is the only unsigned field. As a varint it spans at most five bytes and is never
    /// negative; for example, 4294967295 becomes FF FF FF FF 0F.
    /// </summary>
    private uint _damageType = default(uint);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"damageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint damageType
    {
      get { return _damageType; }
      set { _damageType = value; }
    }
  
    /// <summary>
    /// damageValue and attrDamageValue are stored as given. This class neither adds them together
    /// nor checks them against hp.
    /// </summary>
    private int _damageValue = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"damageValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int damageValue
    {
      get { return _damageValue; }
      set { _damageValue = value; }
    }
  
    private int _damageIdx = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"damageIdx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int damageIdx
    {
      get { return _damageIdx; }
      set { _damageIdx = value; }
    }
  
    private int _attrDamageType = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"attrDamageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int attrDamageType
    {
      get { return _attrDamageType; }
      set { _attrDamageType = value; }
    }
  
    private int _attrDamageValue = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"attrDamageValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int attrDamageValue
    {
      get { return _attrDamageValue; }
      set { _attrDamageValue = value; }
    }
  
    /// <summary>
    /// Field 9 is an int like the others: a zero value is not sent, and a missing field reads as 0.
    /// </summary>
    private int _hp = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hp
    {
      get { return _hp; }
      set { _hp = value; }
    }
  
    /// <summary>
    /// Keeps fields read from the wire whose numbers are not declared above.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
