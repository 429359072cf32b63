/*
 * Holds the req_join protobuf message: a long sequence in field 1 and three ints in fields 2 to 4.
 * Each is a varint written only when it is not 0, and unknown fields are kept and re-sent through
 * the extension object.
 */
namespace packet
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"req_join")]
  public class req_join : global::ProtoBuf.IExtensible
  {
    public req_join() {}
    
    /// <summary>
    /// A sequence of 0 is not sent at all, and the receiver reads the missing field back as 0.
    /// </summary>
    private long _sequence = default(long);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long sequence
    {
      get { return _sequence; }
      set { _sequence = value; }
    }
  
    private int _gamedb = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gamedb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gamedb
    {
      get { return _gamedb; }
      set { _gamedb = value; }
    }
  
    private int _uid = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int uid
    {
      get { return _uid; }
      set { _uid = value; }
    }
  
    /// <summary>
    /// Field 4: a roomNo of 300 is written as the bytes 20 AC 02, the tag followed by the two-byte
    /// varint.
    /// </summary>
    private int _roomNo = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"roomNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roomNo
    {
      get { return _roomNo; }
      set { _roomNo = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
