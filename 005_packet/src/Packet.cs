/*
 * Defines protobuf-net message contracts that map plain mutable C# objects to Protocol Buffers
 * messages: one carrying a block of integer combat stats, two that wrap a single 32- or 64-bit
 * integer, and one carrying a position with a list of 64-bit ids. protobuf-net reads and writes
 * each class through its public properties, keyed by the tag numbers in the ProtoMember
 * attributes, so both peers must agree on tags and types rather than on C# names. The classes hold
 * storage only, and each keeps an extension object so fields it does not declare survive a read
 * and re-write.
 */
namespace packet
{
  /// <summary>
  /// Serializable also allows .NET runtime serialization, and ProtoContract's Name sets the message
  /// name protobuf-net uses in its schema output. The 28 properties below carry tags 1 through 28
  /// in declaration order, all optional int32 values.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"req_load_finish")]
  public class req_load_finish : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Every backing field starts at 0, which matches the DefaultValue on its property, so a field
    /// that never arrives on the wire reads back as 0.
    /// </summary>
    private int _strength = default(int);
    private int _dex = default(int);
    private int _intelligence = default(int);
    private int _constitution = default(int);
    private int _healthpoint = default(int);
    private int _defense = default(int);
    private int _magicdefense = default(int);
    private int _attackdistance = default(int);
    private int _attackspeed = default(int);
    private int _movespeed = default(int);
    private int _projectilespeed = default(int);
    private int _critical = default(int);
    private int _criticaldamage = default(int);
    private int _shieldrate = default(int);
    private int _evade = default(int);
    private int _hpsteal = default(int);
    private int _ignoredefense = default(int);
    private int _reflectdamage = default(int);
    private int _ignoremagicdefense = default(int);
    private int _knockbackdecrease = default(int);
    private int _knockbackincrease = default(int);
    private int _cooltimedecrease = default(int);
    private int _cooltimeincrease = default(int);
    private int _power_min = default(int);
    private int _power_max = default(int);
    private int _magicpower_min = default(int);
    private int _magicpower_max = default(int);
    private int _attacktype = default(int);
    /// <summary>
    /// Holds fields from incoming data whose tags this class does not declare. It stays null until
    /// protobuf-net asks for it with createIfMissing set, so messages with only known fields
    /// allocate nothing extra.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Passes the field by ref so the library helper can create the extension object on first use
    /// and store it back here. Later calls then get that same instance.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// IsRequired = false together with DefaultValue(0) tells protobuf-net to skip writing the
    /// member when it is 0. TwosComplement writes the value as a plain varint. For example,
    /// strength = 300 encodes as key byte 0x08 followed by 0xAC 0x02, three bytes in all, while
    /// strength = -1 takes ten value bytes because a negative int is sign-extended to 64 bits.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"strength", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int strength
    {
      get { return _strength; }
      set { _strength = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dex
    {
      get { return _dex; }
      set { _dex = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"intelligence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int intelligence
    {
      get { return _intelligence; }
      set { _intelligence = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"constitution", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int constitution
    {
      get { return _constitution; }
      set { _constitution = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"healthpoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int healthpoint
    {
      get { return _healthpoint; }
      set { _healthpoint = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"defense", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int defense
    {
      get { return _defense; }
      set { _defense = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"magicdefense", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int magicdefense
    {
      get { return _magicdefense; }
      set { _magicdefense = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"attackdistance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int attackdistance
    {
      get { return _attackdistance; }
      set { _attackdistance = value; }
    }
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"attackspeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int attackspeed
    {
      get { return _attackspeed; }
      set { _attackspeed = value; }
    }
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"movespeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int movespeed
    {
      get { return _movespeed; }
      set { _movespeed = value; }
    }
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"projectilespeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int projectilespeed
    {
      get { return _projectilespeed; }
      set { _projectilespeed = value; }
    }
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"critical", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int critical
    {
      get { return _critical; }
      set { _critical = value; }
    }
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"criticaldamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int criticaldamage
    {
      get { return _criticaldamage; }
      set { _criticaldamage = value; }
    }
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"shieldrate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int shieldrate
    {
      get { return _shieldrate; }
      set { _shieldrate = value; }
    }
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"evade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int evade
    {
      get { return _evade; }
      set { _evade = value; }
    }
    /// <summary>
    /// From tag 16 onward the field key needs two bytes instead of one: (16 &lt;&lt; 3) | 0 = 128,
    /// which exceeds the single-byte varint limit of 127.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"hpsteal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hpsteal
    {
      get { return _hpsteal; }
      set { _hpsteal = value; }
    }
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"ignoredefense", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ignoredefense
    {
      get { return _ignoredefense; }
      set { _ignoredefense = value; }
    }
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"reflectdamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reflectdamage
    {
      get { return _reflectdamage; }
      set { _reflectdamage = value; }
    }
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"ignoremagicdefense", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ignoremagicdefense
    {
      get { return _ignoremagicdefense; }
      set { _ignoremagicdefense = value; }
    }
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"knockbackdecrease", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int knockbackdecrease
    {
      get { return _knockbackdecrease; }
      set { _knockbackdecrease = value; }
    }
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"knockbackincrease", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int knockbackincrease
    {
      get { return _knockbackincrease; }
      set { _knockbackincrease = value; }
    }
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"cooltimedecrease", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cooltimedecrease
    {
      get { return _cooltimedecrease; }
      set { _cooltimedecrease = value; }
    }
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"cooltimeincrease", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cooltimeincrease
    {
      get { return _cooltimeincrease; }
      set { _cooltimeincrease = value; }
    }
    /// <summary>
    /// This and the next three properties are independent plain ints. Nothing in this class relates
    /// a min value to its max or limits either one, so any int, including a negative one, is stored
    /// and sent as given.
    /// </summary>
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"power_min", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int power_min
    {
      get { return _power_min; }
      set { _power_min = value; }
    }
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"power_max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int power_max
    {
      get { return _power_max; }
      set { _power_max = value; }
    }
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"magicpower_min", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int magicpower_min
    {
      get { return _magicpower_min; }
      set { _magicpower_min = value; }
    }
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"magicpower_max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int magicpower_max
    {
      get { return _magicpower_max; }
      set { _magicpower_max = value; }
    }
    /// <summary>
    /// Stored and sent as a bare int like the others. This class gives the number no meaning and
    /// does not check it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"attacktype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int attacktype
    {
      get { return _attacktype; }
      set { _attacktype = value; }
    }
  }

  /// <summary>
  /// Wraps one int32 under tag 1, so a single number travels as its own message. A value of 0
  /// produces an empty message, and an empty message decodes back to 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"req_msgInt32")]
  public class req_msgInt32 : global::ProtoBuf.IExtensible
  {
    private int _value = default(int);
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// With TwosComplement, value = 5 becomes two bytes, 0x08 0x05, while any negative value takes
    /// eleven bytes: one key byte and ten value bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }
  }
  
  /// <summary>
  /// Same shape as req_msgInt32 but holding an int64, for numbers that do not fit in 32 bits.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"req_msgInt64")]
  public class req_msgInt64 : global::ProtoBuf.IExtensible
  {
    private long _value = default(long);
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Large magnitudes cost more bytes. For example, 2^40 needs six varint bytes, and every
    /// negative long needs ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long value
    {
      get { return _value; }
      set { _value = value; }
    }
  }
  /// <summary>
  /// Carries x, y and dir backing fields, three auto-properties and a repeated list of longs, under
  /// tags 1 through 7.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"req_point")]
  public class req_point : global::ProtoBuf.IExtensible
  {
    private int _x = default(int);
    private int _y = default(int);
    private int _dir = default(int);
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Coordinates use the same plain varint encoding, so negative positions each cost ten bytes on
    /// the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int y
    {
      get { return _y; }
      set { _y = value; }
    }
    /// <summary>
    /// dir is an opaque int here. This class neither limits nor normalizes it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dir
    {
      get { return _dir; }
      set { _dir = value; }
    }

    /// <summary>
    /// stateType, stateValue and bumped are auto-properties, but protobuf-net treats them the same
    /// as the field-backed ones: each is optional and omitted when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"stateType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stateType { get; set; }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"stateValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stateValue { get; set; }

    /// <summary>
    /// bumped is an int rather than a bool, so any int value passes through unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"bumped", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int bumped { get; set; }

    /// <summary>
    /// readonly and set by an initializer, so the list is never null. Callers fill it with to.Add,
    /// and the reference can't be swapped out.
    /// </summary>
    private readonly global::System.Collections.Generic.List<long> _to = new global::System.Collections.Generic.List<long>();
    /// <summary>
    /// A repeated int64 field with no IsPacked, so each element is written with its own tag byte.
    /// For example, three ids cost three keys plus their varints. An empty list writes nothing and
    /// reads back as an empty list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"to", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> to
    {
      // There is no setter, so protobuf-net adds decoded items to this existing list. Reading into
      // an instance whose list already has entries therefore appends to them rather than replacing
      // them.
      get { return _to; }
    }
  }
}
