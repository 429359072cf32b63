/*
 * Holds one protobuf-net message, ack_attack, with five scalar fields and a repeated field of
 * ack_atkData entries. The serializer reads and writes each member by the field number on its
 * attribute, 1 to 6. A scalar equal to 0 is left off the wire and reads back as 0, so a receiver
 * cannot tell an unset field from a zero. Fields this class has no member for are kept in the
 * extension object, so they are written again when the message is re-serialized.
 */
namespace packet
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ack_attack")]
  public class ack_attack : global::ProtoBuf.IExtensible
  {
    public ack_attack() {}
    
    private int _fromType = default(int);
    /// <summary>
    /// TwosComplement writes a plain varint, not zigzag, so a negative value such as -1 takes ten
    /// bytes while 5 takes one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fromType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fromType
    {
      get { return _fromType; }
      set { _fromType = value; }
    }
  
    private long _from = default(long);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"from", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long from
    {
      get { return _from; }
      set { _from = value; }
    }
  
    private int _x = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }
  
    private int _y = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int y
    {
      get { return _y; }
      set { _y = value; }
    }
  
    private int _bumped = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"bumped", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int bumped
    {
      get { return _bumped; }
      set { _bumped = value; }
    }
  
    /// <summary>
    /// Readonly and never null: the serializer appends each incoming field-6 entry to this list,
    /// and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::packet.ack_atkData> _to = new global::System.Collections.Generic.List<global::packet.ack_atkData>();
    [global::ProtoBuf.ProtoMember(6, Name=@"to", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::packet.ack_atkData> to
    {
      get { return _to; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
