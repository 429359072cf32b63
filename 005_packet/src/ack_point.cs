/*
 * Holds the ack_point protobuf message: a long in field 1 followed by six ints in fields 2 to 7,
 * all plain varints. Any field left at 0 is skipped when writing, so a point at x 0 and y 0 sends
 * nothing for those two and the reader fills 0 back in. Unknown fields read from the wire are kept
 * and written out again through the extension object.
 */
namespace packet
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ack_point")]
  public class ack_point : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The deserializer creates an empty instance through this constructor before it fills in the
    /// fields it finds on the wire.
    /// </summary>
    public ack_point() {}
    
    private long _sequence = default(long);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long sequence
    {
      get { return _sequence; }
      set { _sequence = value; }
    }
  
    private int _x = default(int);
    /// <summary>
    /// A negative coordinate costs ten bytes, since -1 is sign-extended to 64 bits before varint
    /// encoding. A 0 costs nothing, and 100 costs one byte plus the tag.
    /// </summary>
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
  
    private int _dir = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
  
    private int _entityType = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"entityType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int entityType
    {
      get { return _entityType; }
      set { _entityType = value; }
    }
  
    /// <summary>
    /// Fields 6 and 7 are independent ints, and the serializer checks no relation between them.
    /// </summary>
    private int _statetype = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"statetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int statetype
    {
      get { return _statetype; }
      set { _statetype = value; }
    }
  
    private int _stateValue = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"stateValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stateValue
    {
      get { return _stateValue; }
      set { _stateValue = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
