/*
 * Holds one account's values as a protobuf contract of 29 optional fields, numbered 1 to 29 in
 * declaration order: two longs, three strings and 24 ints. A PROTO_BUF message body can be read
 * into it with message.get<ack_account>(). Every property's DefaultValue matches its backing
 * field's initial value. A field left at that default is therefore not put on the wire, and when
 * it is missing it reads back as the same default. Field numbers the class does not declare go to
 * the extension object at the end.
 */
namespace packet
{
  /// <summary>
  /// The field numbers below, not the property names, identify each value on the wire. Changing a
  /// number breaks reading with the other side.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ack_account")]
  public class ack_account : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Deserialization needs this constructor: it builds an empty instance and then fills in the
    /// fields it finds.
    /// </summary>
    public ack_account() {}
    
    /// <summary>
    /// Field 1 uses tag byte 08. A sequence of 0 is the default and is therefore not sent at all.
    /// </summary>
    private long _sequence = default(long);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sequence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long sequence
    {
      get { return _sequence; }
      set { _sequence = value; }
    }
  
    /// <summary>
    /// Like every TwosComplement int here, a negative value takes ten bytes on the wire, while 0
    /// takes none.
    /// </summary>
    private int _gamedb = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gamedb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gamedb
    {
      get { return _gamedb; }
      set { _gamedb = value; }
    }
  
    /// <summary>
    /// Starts as "" to match DefaultValue(""). An empty nickname is not sent, and an absent one
    /// reads back as "" rather than null.
    /// </summary>
    private string _nickname = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string nickname
    {
      get { return _nickname; }
      set { _nickname = value; }
    }
  
    /// <summary>
    /// A level of 5 encodes as 20 05: the tag (4 &lt;&lt; 3 = 32) followed by the value in one
    /// byte.
    /// </summary>
    private int _level = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
  
    /// <summary>
    /// Declared long like sequence; the declared type, not the field number, sets the range.
    /// </summary>
    private long _exp = default(long);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
  
    /// <summary>
    /// A gold value of 1000 encodes as 30 E8 07: the tag, then 1000 in seven-bit groups, low group
    /// first, with the continuation bit set on every byte but the last.
    /// </summary>
    private int _gold = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gold
    {
      get { return _gold; }
      set { _gold = value; }
    }
  
    private int _cash = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"cash", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cash
    {
      get { return _cash; }
      set { _cash = value; }
    }
  
    private int _action = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int action
    {
      get { return _action; }
      set { _action = value; }
    }
  
    /// <summary>
    /// action and actionMax are separate fields. Nothing in this class ties one to the other or
    /// checks that action stays within actionMax.
    /// </summary>
    private int _actionMax = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"actionMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int actionMax
    {
      get { return _actionMax; }
      set { _actionMax = value; }
    }
  
    private int _battle = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"battle", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battle
    {
      get { return _battle; }
      set { _battle = value; }
    }
  
    private int _dungeon = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"dungeon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dungeon
    {
      get { return _dungeon; }
      set { _dungeon = value; }
    }
  
    private int _community = default(int);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"community", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int community
    {
      get { return _community; }
      set { _community = value; }
    }
  
    private int _honor = default(int);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"honor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int honor
    {
      get { return _honor; }
      set { _honor = value; }
    }
  
    private int _spirit = default(int);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"spirit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int spirit
    {
      get { return _spirit; }
      set { _spirit = value; }
    }
  
    /// <summary>
    /// From field 16 on, the tag needs two bytes. Field 16 as a varint tag is 16 &lt;&lt; 3 = 128,
    /// which is written 80 01.
    /// </summary>
    private int _representChar = default(int);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"representChar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int representChar
    {
      get { return _representChar; }
      set { _representChar = value; }
    }
  
    private int _representAvatar = default(int);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"representAvatar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int representAvatar
    {
      get { return _representAvatar; }
      set { _representAvatar = value; }
    }
  
    private int _invenSlot = default(int);
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"invenSlot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int invenSlot
    {
      get { return _invenSlot; }
      set { _invenSlot = value; }
    }
  
    private int _soulSlot = default(int);
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"soulSlot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int soulSlot
    {
      get { return _soulSlot; }
      set { _soulSlot = value; }
    }
  
    /// <summary>
    /// Field 19 keeps the value as received; nothing in this class counts it down.
    /// </summary>
    private int _actionRemainSec = default(int);
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"actionRemainSec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int actionRemainSec
    {
      get { return _actionRemainSec; }
      set { _actionRemainSec = value; }
    }
  
    private int _guildSeq = default(int);
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"guildSeq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int guildSeq
    {
      get { return _guildSeq; }
      set { _guildSeq = value; }
    }
  
    private int _guildMark = default(int);
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"guildMark", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int guildMark
    {
      get { return _guildMark; }
      set { _guildMark = value; }
    }
  
    /// <summary>
    /// formation1 to formation4 are four independent fields (22 to 25), not a list. Each one is
    /// sent only when it is non-zero.
    /// </summary>
    private int _formation1 = default(int);
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"formation1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int formation1
    {
      get { return _formation1; }
      set { _formation1 = value; }
    }
  
    private int _formation2 = default(int);
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"formation2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int formation2
    {
      get { return _formation2; }
      set { _formation2 = value; }
    }
  
    private int _formation3 = default(int);
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"formation3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int formation3
    {
      get { return _formation3; }
      set { _formation3 = value; }
    }
  
    private int _formation4 = default(int);
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"formation4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int formation4
    {
      get { return _formation4; }
      set { _formation4 = value; }
    }
  
    private int _formationOwner = default(int);
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"formationOwner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int formationOwner
    {
      get { return _formationOwner; }
      set { _formationOwner = value; }
    }
  
    /// <summary>
    /// Like nickname, both charge strings start as "". After a round trip, an unset string and an
    /// empty one look the same.
    /// </summary>
    private string _fixedChargeLimit = "";
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"fixedChargeLimit", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fixedChargeLimit
    {
      get { return _fixedChargeLimit; }
      set { _fixedChargeLimit = value; }
    }
  
    private string _fixedChargeGet = "";
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"fixedChargeGet", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fixedChargeGet
    {
      get { return _fixedChargeGet; }
      set { _fixedChargeGet = value; }
    }
  
    /// <summary>
    /// Field 29 is the highest number. A new field needs a number not used above.
    /// </summary>
    private int _vipPointAcc = default(int);
    [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"vipPointAcc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int vipPointAcc
    {
      get { return _vipPointAcc; }
      set { _vipPointAcc = value; }
    }
  
    /// <summary>
    /// Holds fields read from the wire whose numbers this class does not declare, so they are kept
    /// rather than dropped. GetExtensionObject creates it only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
