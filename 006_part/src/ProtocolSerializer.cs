/// <summary>
/// Converts sixteen message types from the packet namespace to and from the protocol-buffers wire
/// format, using explicit code for each type. The TypeModel base class first calls GetKeyImpl to
/// turn a runtime type into its position in knownTypes. It then passes that position to Serialize
/// or Deserialize, which switch to the matching static Write or Read overload. Each Write emits
/// only non-default fields, in ascending field-number order, and nests child messages as
/// length-prefixed sub-items. Each Read loops over field headers, creating its target lazily or
/// merging into an instance passed in. The array order and both switches' case numbers must stay in
/// step.
/// </summary>
public sealed class ProtocolSerializer : global::ProtoBuf.Meta.TypeModel 
{
    /// <summary>
    /// Holds no instance state: the type table and every encoder and decoder are static, so one
    /// instance behaves the same as any other.
    /// </summary>
    public ProtocolSerializer() {
    }
    /// <summary>
    /// Each type's index here is its key for Serialize and Deserialize, so ack_account is 0 and
    /// req_point is 15. Adding a type means appending it and adding a case with the same number to
    /// both switches. Reordering entries silently changes every key after the move. Lookup goes
    /// through Array.IndexOf, which compares Type objects, so a class derived from a listed type is
    /// not found.
    /// </summary>
    private static readonly global::System.Type[] knownTypes = new global::System.Type[] {
        typeof(global::packet.ack_account), typeof(global::packet.ack_atkData), typeof(global::packet.ack_attack), typeof(global::packet.ack_character), typeof(global::packet.ack_item), typeof(global::packet.ack_msgInt32), typeof(global::packet.ack_msgInt64), typeof(global::packet.ack_point), typeof(global::packet.ack_room), typeof(global::packet.ack_user), typeof(global::packet.ack_user_list), typeof(global::packet.req_join), typeof(global::packet.req_load_finish), typeof(global::packet.req_msgInt32), typeof(global::packet.req_msgInt64), typeof(global::packet.req_point)
    };
    /// <summary>
    /// Writes ack_account's 29 members as fields 1 to 29, then any stored extension data. A member
    /// equal to its default (0, or a null or empty string) produces no bytes, so an all-default
    /// account encodes to nothing beyond its extension data. obj must not be null: obj.GetType() on
    /// the next line would throw a NullReferenceException before anything is written.
    /// </summary>
    private static void Write(global::packet.ack_account obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Accepts only the exact type. A derived instance is refused through
        // ThrowUnexpectedSubtype because the field list below covers only the members ack_account
        // declares.
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.ack_account))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.ack_account), obj.GetType()); }
        {
            // Each member is copied to a local and compared with its type's default. Skipping
            // zeros keeps messages short, but a reader merging into an existing object then keeps
            // its old value. For example, if the target already has sequence 42 and the sender's
            // sequence is 0, the target still holds 42 after decoding.
            long val = obj.sequence;
            if (val != default(long))
            {
                // Field 1 with the varint wire type produces the one-byte tag (1 << 3) | 0 = 0x08.
                // The field numbers written here must match the case labels in Read(ack_account),
                // or values land in the wrong members.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                // WriteInt64 emits a base-128 varint: 300 becomes the two bytes 0xAC 0x02, and any
                // negative value takes the full ten bytes.
                global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
            }
        }
        {
            int val = obj.gamedb;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            string val = obj.nickname;
            // Null and empty text are both left out, so the reader cannot tell them apart. After
            // decoding, nickname keeps whatever value the target object already had.
            if (val != default(string) && val != "")
            {
                // The String wire type gives tag (3 << 3) | 2 = 0x1A, followed by a varint byte
                // count and the UTF-8 bytes of the text. For example, "abc" is 0x1A 0x03 followed
                // by three bytes.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(val, writer);
            }
        }
        {
            int val = obj.level;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            long val = obj.exp;
            if (val != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
            }
        }
        {
            int val = obj.gold;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                // WriteInt32 on a negative value, such as -1, sign-extends to 64 bits and writes
                // ten bytes. These are the same bytes WriteInt64 writes for -1, so a negative gold
                // costs as much space as a negative long.
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.cash;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.action;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.actionMax;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.battle;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.dungeon;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.community;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.honor;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.spirit;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.representChar;
            if (val != default(int))
            {
                // Field 15 is the last whose tag fits in one byte: (15 << 3) | 0 = 120, below the
                // one-byte varint limit of 128.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.representAvatar;
            if (val != default(int))
            {
                // From field 16 onward the tag is at least 16 << 3 = 128, which needs two varint
                // bytes (0x80 0x01 for this field). Every field from here to 29 therefore costs
                // one extra byte when it is present.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.invenSlot;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.soulSlot;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.actionRemainSec;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.guildSeq;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.guildMark;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.formation1;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.formation2;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.formation3;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.formation4;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.formationOwner;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            string val = obj.fixedChargeLimit;
            // fixedChargeLimit, and fixedChargeGet after it, follow the same rule as nickname:
            // null and empty are both omitted and read back as "not sent".
            if (val != default(string) && val != "")
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(27, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(val, writer);
            }
        }
        {
            string val = obj.fixedChargeGet;
            if (val != default(string) && val != "")
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(28, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(val, writer);
            }
        }
        {
            int val = obj.vipPointAcc;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(29, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        // Called after all known fields, so any unrecognised fields that reading stored on obj are
        // written again after field 29. An object that is read and then written keeps fields this
        // class has no case for.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Reads fields until ReadFieldHeader returns 0, which it does at the end of the input or of
    /// the enclosing sub-item. obj is an instance to merge into, or null. Because each field only
    /// assigns, fields missing from the input leave earlier values alone, and a field sent twice
    /// keeps the later value.
    /// </summary>
    private static global::packet.ack_account Read(global::packet.ack_account obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        // Fields may arrive in any order and any may be missing. The switch dispatches on field
        // number alone, so input in a different order from Write's output still decodes.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    // The target is created only when the first field arrives. NoteObject
                    // registers the new instance with the reader, for its object-reference
                    // tracking, before any member is assigned. This same guard is repeated in
                    // every case, because it is not known which field will come first.
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        // ReadInt64 decodes according to the wire type in the header just read, so
                        // its result depends on the sender having used a 64-bit-compatible
                        // encoding for field 1.
                        long val = reader.ReadInt64();
                        obj.sequence = val;
                    }
                    continue;
                case 2:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.gamedb = val;
                    }
                    continue;
                case 3:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        string val = reader.ReadString();
                        // ReadString yields the field's text. Since Write never sends empty text,
                        // a value arriving here normally came from non-empty input. When the check
                        // fails, nickname keeps its prior value.
                        if(val != default(string)) obj.nickname = val;
                    }
                    continue;
                case 4:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        // level, like every int member below, is overwritten by the last
                        // occurrence of its field in the input; there is no accumulation across
                        // repeats.
                        obj.level = val;
                    }
                    continue;
                case 5:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        long val = reader.ReadInt64();
                        obj.exp = val;
                    }
                    continue;
                case 6:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.gold = val;
                    }
                    continue;
                case 7:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.cash = val;
                    }
                    continue;
                case 8:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.action = val;
                    }
                    continue;
                case 9:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.actionMax = val;
                    }
                    continue;
                case 10:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.battle = val;
                    }
                    continue;
                case 11:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.dungeon = val;
                    }
                    continue;
                case 12:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.community = val;
                    }
                    continue;
                case 13:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.honor = val;
                    }
                    continue;
                case 14:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.spirit = val;
                    }
                    continue;
                case 15:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.representChar = val;
                    }
                    continue;
                case 16:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.representAvatar = val;
                    }
                    continue;
                case 17:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.invenSlot = val;
                    }
                    continue;
                case 18:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.soulSlot = val;
                    }
                    continue;
                case 19:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.actionRemainSec = val;
                    }
                    continue;
                case 20:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.guildSeq = val;
                    }
                    continue;
                case 21:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.guildMark = val;
                    }
                    continue;
                case 22:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.formation1 = val;
                    }
                    continue;
                case 23:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.formation2 = val;
                    }
                    continue;
                case 24:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.formation3 = val;
                    }
                    continue;
                case 25:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.formation4 = val;
                    }
                    continue;
                case 26:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.formationOwner = val;
                    }
                    continue;
                case 27:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        string val = reader.ReadString();
                        if(val != default(string)) obj.fixedChargeLimit = val;
                    }
                    continue;
                case 28:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        string val = reader.ReadString();
                        // fixedChargeGet follows the same read rule as nickname at field 3: it is
                        // assigned only when the reader returns a value.
                        if(val != default(string)) obj.fixedChargeGet = val;
                    }
                    continue;
                case 29:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.vipPointAcc = val;
                    }
                    continue;
                // Any field number without a case, including numbers above 29, goes to
                // AppendExtensionData. It consumes the field's bytes so the loop can move on to
                // the next header, and it keeps them on obj so the final step of Write can emit
                // them again.
                default:
                    if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    // break leaves only the switch. The while loop then reads the next header,
                    // exactly as continue does in the numbered cases.
                    break;
            }
        }
        // If the input had no fields at all, a fresh default object is still created here, so this
        // Read never returns null even for zero bytes of input.
        if(obj == null) { obj = new global::packet.ack_account(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Encodes one ack_atkData as fields 1 to 9. Each entry of ack_attack.to is written through
    /// this method, nested inside its own length-prefixed sub-item.
    /// </summary>
    private static void Write(global::packet.ack_atkData obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.ack_atkData))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.ack_atkData), obj.GetType()); }
        {
            long val = obj.sequence;
            if (val != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
            }
        }
        {
            int val = obj.x;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.y;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            // damageType is the only unsigned member among these types.
            uint val = obj.damageType;
            if (val != default(uint))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                // WriteUInt32 does not sign-extend, so the largest value, 4294967295, takes five
                // bytes rather than the ten that a negative int32 needs.
                global::ProtoBuf.ProtoWriter.WriteUInt32(val, writer);
            }
        }
        {
            int val = obj.damageValue;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.damageIdx;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.attrDamageType;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.attrDamageValue;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.hp;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Read(ack_attack) calls this with null for each list entry, so every element becomes a new
    /// object. Inside a sub-item, ReadFieldHeader returns 0 at the element's last byte, which ends
    /// the loop without reading into the next element.
    /// </summary>
    private static global::packet.ack_atkData Read(global::packet.ack_atkData obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if(obj == null) { obj = new global::packet.ack_atkData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        long val = reader.ReadInt64();
                        obj.sequence = val;
                    }
                    continue;
                case 2:
                    if(obj == null) { obj = new global::packet.ack_atkData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.x = val;
                    }
                    continue;
                case 3:
                    if(obj == null) { obj = new global::packet.ack_atkData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.y = val;
                    }
                    continue;
                case 4:
                    if(obj == null) { obj = new global::packet.ack_atkData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        // ReadUInt32 pairs with WriteUInt32 above. Field 4 is read as unsigned,
                        // unlike every other numeric member of this type.
                        uint val = reader.ReadUInt32();
                        obj.damageType = val;
                    }
                    continue;
                case 5:
                    if(obj == null) { obj = new global::packet.ack_atkData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.damageValue = val;
                    }
                    continue;
                case 6:
                    if(obj == null) { obj = new global::packet.ack_atkData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.damageIdx = val;
                    }
                    continue;
                case 7:
                    if(obj == null) { obj = new global::packet.ack_atkData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.attrDamageType = val;
                    }
                    continue;
                case 8:
                    if(obj == null) { obj = new global::packet.ack_atkData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.attrDamageValue = val;
                    }
                    continue;
                case 9:
                    if(obj == null) { obj = new global::packet.ack_atkData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.hp = val;
                    }
                    continue;
                default:
                    if(obj == null) { obj = new global::packet.ack_atkData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        if(obj == null) { obj = new global::packet.ack_atkData(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes scalar members as fields 1 to 5, then each ack_atkData in to as a separate field 6
    /// entry. Each entry is a complete nested message written by Write(ack_atkData).
    /// </summary>
    private static void Write(global::packet.ack_attack obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.ack_attack))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.ack_attack), obj.GetType()); }
        {
            int val = obj.fromType;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            long val = obj.from;
            if (val != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
            }
        }
        {
            int val = obj.x;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.y;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.bumped;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        // A null list writes nothing, and so does an empty list, so the reader sees no field 6 in
        // either case.
        if (obj.to != null)
        {
            global::System.Collections.Generic.List<global::packet.ack_atkData> vals = obj.to;
            foreach (global::packet.ack_atkData val in vals)
            {
                // Each element gets its own header with the String wire type, tag (6 << 3) | 2 =
                // 0x32. Elements are never packed together, so a list of three produces three
                // headers.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                // StartSubItem and EndSubItem bracket the element so that its byte length can be
                // written as the field's length prefix. The token links the pair and must be
                // handed back unchanged, after the element's bytes and before the next header.
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                // Overload resolution picks Write(ack_atkData) from the element's static type.
                // This recursion is what nests the element's fields inside the sub-item.
                Write(val, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Decodes ack_attack. Its scalar cases follow the same create-then-assign pattern as the other
    /// Read methods, while field 6 collects nested ack_atkData messages.
    /// </summary>
    private static global::packet.ack_attack Read(global::packet.ack_attack obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if(obj == null) { obj = new global::packet.ack_attack(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.fromType = val;
                    }
                    continue;
                case 2:
                    if(obj == null) { obj = new global::packet.ack_attack(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        long val = reader.ReadInt64();
                        obj.from = val;
                    }
                    continue;
                case 3:
                    if(obj == null) { obj = new global::packet.ack_attack(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.x = val;
                    }
                    continue;
                case 4:
                    if(obj == null) { obj = new global::packet.ack_attack(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.y = val;
                    }
                    continue;
                case 5:
                    if(obj == null) { obj = new global::packet.ack_attack(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.bumped = val;
                    }
                    continue;
                case 6:
                    {
                        // For a list field the target is created inside the block, because the
                        // next line reads obj.to and needs a non-null obj.
                        if(obj == null) { obj = new global::packet.ack_attack(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        global::System.Collections.Generic.List<global::packet.ack_atkData> vals = obj.to;
                        // If obj.to is null, a new list is used to collect the elements read in
                        // this pass.
                        if (vals == null) vals = new global::System.Collections.Generic.List<global::packet.ack_atkData>();
                        // FieldNumber is the number of the header just consumed, here 6. It is
                        // saved so the loop can recognise further entries for the same field.
                        int arraysField = reader.FieldNumber;
                        // The first element belongs to the header already consumed, hence
                        // do-while. TryReadFieldHeader then checks the next header: if it is field
                        // 6 again it is consumed and the loop repeats; otherwise it is left for
                        // the outer ReadFieldHeader. Three adjacent field 6 entries are read in
                        // one pass. Entries separated by other fields enter this case again.
                        do {
                            // StartSubItem reads the length prefix and limits the reader to that
                            // many bytes, so the nested Read stops at the element's end.
                            // EndSubItem then restores the outer limit; the two must stay paired
                            // even for an empty element.
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Passing null forces a fresh ack_atkData for each element; the cast
                            // also selects the right Read overload.
                            vals.Add(Read((global::packet.ack_atkData)null, reader));
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        } while (reader.TryReadFieldHeader(arraysField));
                    }
                    continue;
                default:
                    if(obj == null) { obj = new global::packet.ack_attack(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        if(obj == null) { obj = new global::packet.ack_attack(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes code, level and exp as varints at fields 1 to 3, and jewel as a length-delimited byte
    /// string at field 4.
    /// </summary>
    private static void Write(global::packet.ack_character obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.ack_character))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.ack_character), obj.GetType()); }
        {
            int val = obj.code;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.level;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            // exp here is an int32, unlike the int64 exp of ack_account, so it goes through
            // WriteInt32.
            int val = obj.exp;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            byte[] val = obj.jewel;
            // Only null is skipped for byte arrays. An empty array is still written, as tag (4 <<
            // 3) | 2 = 0x22 followed by length 0, so the reader sees field 4 as present.
            if (val != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                // WriteBytes writes a varint length and then the array's contents unchanged.
                global::ProtoBuf.ProtoWriter.WriteBytes(val, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Decodes ack_character, with the scalar fields assigned as usual and the bytes at field 4
    /// added to whatever jewel already holds.
    /// </summary>
    private static global::packet.ack_character Read(global::packet.ack_character obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if(obj == null) { obj = new global::packet.ack_character(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.code = val;
                    }
                    continue;
                case 2:
                    if(obj == null) { obj = new global::packet.ack_character(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.level = val;
                    }
                    continue;
                case 3:
                    if(obj == null) { obj = new global::packet.ack_character(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.exp = val;
                    }
                    continue;
                case 4:
                    if(obj == null) { obj = new global::packet.ack_character(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        // AppendBytes places the incoming bytes after whatever obj.jewel already
                        // holds. With an existing 3-byte array and a 2-byte field, the result is 5
                        // bytes. A fresh object starts from null, so one field 4 entry yields just
                        // its own bytes, but several field 4 entries in one message are joined end
                        // to end.
                        byte[] val = global::ProtoBuf.ProtoReader.AppendBytes(obj.jewel, reader);
                        if(val != null) obj.jewel = val;
                    }
                    continue;
                default:
                    if(obj == null) { obj = new global::packet.ack_character(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        if(obj == null) { obj = new global::packet.ack_character(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes fields 1 to 6 as varints; attribute at field 7 follows the same byte-array rules as
    /// jewel, skipped only when null.
    /// </summary>
    private static void Write(global::packet.ack_item obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.ack_item))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.ack_item), obj.GetType()); }
        {
            long val = obj.sequence;
            if (val != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
            }
        }
        {
            int val = obj.code;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.type;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.count;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.characterCode;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.enchantExp;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            byte[] val = obj.attribute;
            if (val != null)
            {
                // Field 7 with the String wire type has tag (7 << 3) | 2 = 0x3A.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteBytes(val, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Decodes ack_item, with scalar fields overwritten and attribute bytes added after any
    /// existing ones.
    /// </summary>
    private static global::packet.ack_item Read(global::packet.ack_item obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if(obj == null) { obj = new global::packet.ack_item(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        long val = reader.ReadInt64();
                        obj.sequence = val;
                    }
                    continue;
                case 2:
                    if(obj == null) { obj = new global::packet.ack_item(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.code = val;
                    }
                    continue;
                case 3:
                    if(obj == null) { obj = new global::packet.ack_item(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.type = val;
                    }
                    continue;
                case 4:
                    if(obj == null) { obj = new global::packet.ack_item(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.count = val;
                    }
                    continue;
                case 5:
                    if(obj == null) { obj = new global::packet.ack_item(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.characterCode = val;
                    }
                    continue;
                case 6:
                    if(obj == null) { obj = new global::packet.ack_item(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.enchantExp = val;
                    }
                    continue;
                case 7:
                    if(obj == null) { obj = new global::packet.ack_item(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        // Reads attribute the same way as jewel: a pre-filled attribute or
                        // repeated field 7 entries produce a longer, joined array.
                        byte[] val = global::ProtoBuf.ProtoReader.AppendBytes(obj.attribute, reader);
                        if(val != null) obj.attribute = val;
                    }
                    continue;
                default:
                    if(obj == null) { obj = new global::packet.ack_item(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        if(obj == null) { obj = new global::packet.ack_item(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a two-member reply: result at field 1 and value at field 2, both int32. A reply with
    /// result 0 and value 0 encodes to no bytes.
    /// </summary>
    private static void Write(global::packet.ack_msgInt32 obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.ack_msgInt32))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.ack_msgInt32), obj.GetType()); }
        {
            int val = obj.result;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.value;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    private static global::packet.ack_msgInt32 Read(global::packet.ack_msgInt32 obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if(obj == null) { obj = new global::packet.ack_msgInt32(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.result = val;
                    }
                    continue;
                case 2:
                    if(obj == null) { obj = new global::packet.ack_msgInt32(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.value = val;
                    }
                    continue;
                default:
                    if(obj == null) { obj = new global::packet.ack_msgInt32(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        if(obj == null) { obj = new global::packet.ack_msgInt32(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the same layout as ack_msgInt32, except that value at field 2 is an int64 written
    /// with WriteInt64.
    /// </summary>
    private static void Write(global::packet.ack_msgInt64 obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.ack_msgInt64))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.ack_msgInt64), obj.GetType()); }
        {
            int val = obj.result;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            // A negative value here takes ten bytes, while a small positive one such as 5 takes
            // one byte after the tag 0x10.
            long val = obj.value;
            if (val != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    private static global::packet.ack_msgInt64 Read(global::packet.ack_msgInt64 obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if(obj == null) { obj = new global::packet.ack_msgInt64(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.result = val;
                    }
                    continue;
                case 2:
                    if(obj == null) { obj = new global::packet.ack_msgInt64(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        long val = reader.ReadInt64();
                        obj.value = val;
                    }
                    continue;
                default:
                    if(obj == null) { obj = new global::packet.ack_msgInt64(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        if(obj == null) { obj = new global::packet.ack_msgInt64(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes sequence as int64 field 1, then six int32 members as fields 2 to 7, each omitted when
    /// 0.
    /// </summary>
    private static void Write(global::packet.ack_point obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.ack_point))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.ack_point), obj.GetType()); }
        {
            long val = obj.sequence;
            if (val != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
            }
        }
        {
            int val = obj.x;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.y;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.dir;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.entityType;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            // The member is named statetype here but stateType in req_point; only the field
            // numbers travel on the wire, so names need not agree.
            int val = obj.statetype;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.stateValue;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Decodes ack_point. Field numbers 1 to 7 map to the same members that Write(ack_point) reads
    /// from.
    /// </summary>
    private static global::packet.ack_point Read(global::packet.ack_point obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if(obj == null) { obj = new global::packet.ack_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        long val = reader.ReadInt64();
                        obj.sequence = val;
                    }
                    continue;
                case 2:
                    if(obj == null) { obj = new global::packet.ack_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.x = val;
                    }
                    continue;
                case 3:
                    if(obj == null) { obj = new global::packet.ack_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.y = val;
                    }
                    continue;
                case 4:
                    if(obj == null) { obj = new global::packet.ack_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.dir = val;
                    }
                    continue;
                case 5:
                    if(obj == null) { obj = new global::packet.ack_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.entityType = val;
                    }
                    continue;
                case 6:
                    if(obj == null) { obj = new global::packet.ack_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.statetype = val;
                    }
                    continue;
                case 7:
                    if(obj == null) { obj = new global::packet.ack_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.stateValue = val;
                    }
                    continue;
                default:
                    if(obj == null) { obj = new global::packet.ack_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        if(obj == null) { obj = new global::packet.ack_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes uid and roomNo as int32 fields 1 and 2, and owner as an int64 field 3.
    /// </summary>
    private static void Write(global::packet.ack_room obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.ack_room))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.ack_room), obj.GetType()); }
        {
            int val = obj.uid;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.roomNo;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            // owner is a long while uid is an int. Sender and receiver must both use the int64
            // form for field 3 for large values to survive.
            long val = obj.owner;
            if (val != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Decodes ack_room; a room with all three members 0 arrives as zero bytes and comes back as a
    /// fresh default object.
    /// </summary>
    private static global::packet.ack_room Read(global::packet.ack_room obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if(obj == null) { obj = new global::packet.ack_room(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.uid = val;
                    }
                    continue;
                case 2:
                    if(obj == null) { obj = new global::packet.ack_room(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.roomNo = val;
                    }
                    continue;
                case 3:
                    if(obj == null) { obj = new global::packet.ack_room(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        long val = reader.ReadInt64();
                        obj.owner = val;
                    }
                    continue;
                default:
                    if(obj == null) { obj = new global::packet.ack_room(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        if(obj == null) { obj = new global::packet.ack_room(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes accInfo as a nested message at field 1, then every character as field 2 and every
    /// item as field 3. It recurses into the matching Write overloads, so the message is two levels
    /// deep.
    /// </summary>
    private static void Write(global::packet.ack_user obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.ack_user))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.ack_user), obj.GetType()); }
        // A null accInfo writes nothing. A non-null one is written even when all its members are
        // default, as tag 0x0A with length 0 if it also has no extension data, and the reader then
        // sees an account as present.
        if(obj.accInfo != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(obj.accInfo, writer);
            Write(obj.accInfo, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Characters are written in list order, one field 2 sub-item each. Read appends them in
        // the order received, so order is preserved.
        if (obj.chars != null)
        {
            global::System.Collections.Generic.List<global::packet.ack_character> vals = obj.chars;
            foreach (global::packet.ack_character val in vals)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                Write(val, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Items follow all characters, so field 3 entries never interleave with field 2 entries in
        // this output.
        if (obj.items != null)
        {
            global::System.Collections.Generic.List<global::packet.ack_item> vals = obj.items;
            foreach (global::packet.ack_item val in vals)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                Write(val, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Decodes ack_user: field 1 merges into one nested account, and fields 2 and 3 collect
    /// characters and items through the same repeated-field loop as ack_attack.
    /// </summary>
    private static global::packet.ack_user Read(global::packet.ack_user obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    {
                        if(obj == null) { obj = new global::packet.ack_user(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Passing the current accInfo makes a second field 1 entry merge into the
                        // same account rather than replace it. Members present in the later entry
                        // overwrite, and the others stay.
                        global::packet.ack_account val = Read(obj.accInfo, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        // Read(ack_account) always returns an object, either the merged instance
                        // or a new one, and it becomes accInfo.
                        if (val != null) obj.accInfo = val;
                    }
                    continue;
                case 2:
                    {
                        if(obj == null) { obj = new global::packet.ack_user(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        global::System.Collections.Generic.List<global::packet.ack_character> vals = obj.chars;
                        if (vals == null) vals = new global::System.Collections.Generic.List<global::packet.ack_character>();
                        int arraysField = reader.FieldNumber;
                        do {
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Each character is read into a new object bounded by its own
                            // sub-item, so one character's fields never spill into the next.
                            vals.Add(Read((global::packet.ack_character)null, reader));
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        } while (reader.TryReadFieldHeader(arraysField));
                    }
                    continue;
                case 3:
                    {
                        if(obj == null) { obj = new global::packet.ack_user(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        global::System.Collections.Generic.List<global::packet.ack_item> vals = obj.items;
                        if (vals == null) vals = new global::System.Collections.Generic.List<global::packet.ack_item>();
                        int arraysField = reader.FieldNumber;
                        do {
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            vals.Add(Read((global::packet.ack_item)null, reader));
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        } while (reader.TryReadFieldHeader(arraysField));
                    }
                    continue;
                default:
                    if(obj == null) { obj = new global::packet.ack_user(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        if(obj == null) { obj = new global::packet.ack_user(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes result at field 1 and each ack_user in users at field 2. Each user itself nests an
    /// account, characters and items, so the output reaches three levels of sub-items.
    /// </summary>
    private static void Write(global::packet.ack_user_list obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.ack_user_list))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.ack_user_list), obj.GetType()); }
        {
            int val = obj.result;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        // A null or empty users list adds nothing, so a list reply with result 0 and no users is
        // zero bytes long.
        if (obj.users != null)
        {
            global::System.Collections.Generic.List<global::packet.ack_user> vals = obj.users;
            foreach (global::packet.ack_user val in vals)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
                Write(val, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Decodes ack_user_list. The deepest messages are read first, and each nested Read returns
    /// before its EndSubItem restores the outer length limit.
    /// </summary>
    private static global::packet.ack_user_list Read(global::packet.ack_user_list obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if(obj == null) { obj = new global::packet.ack_user_list(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.result = val;
                    }
                    continue;
                case 2:
                    {
                        if(obj == null) { obj = new global::packet.ack_user_list(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        global::System.Collections.Generic.List<global::packet.ack_user> vals = obj.users;
                        if (vals == null) vals = new global::System.Collections.Generic.List<global::packet.ack_user>();
                        int arraysField = reader.FieldNumber;
                        do {
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Passing null gives each user its own new object. Its accInfo, chars
                            // and items are filled by the nested Read calls before Add stores it.
                            vals.Add(Read((global::packet.ack_user)null, reader));
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        } while (reader.TryReadFieldHeader(arraysField));
                    }
                    continue;
                default:
                    if(obj == null) { obj = new global::packet.ack_user_list(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        if(obj == null) { obj = new global::packet.ack_user_list(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes four varint fields: sequence as int64 at 1, and gamedb, uid and roomNo as int32 at 2
    /// to 4. Fields 1 and 2 use the same numbers and types as the matching members of ack_account.
    /// </summary>
    private static void Write(global::packet.req_join obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.req_join))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.req_join), obj.GetType()); }
        {
            long val = obj.sequence;
            if (val != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
            }
        }
        {
            int val = obj.gamedb;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.uid;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.roomNo;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Decodes req_join; if any of its four members is missing from the input, it keeps the value
    /// it had in the target object.
    /// </summary>
    private static global::packet.req_join Read(global::packet.req_join obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if(obj == null) { obj = new global::packet.req_join(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        long val = reader.ReadInt64();
                        obj.sequence = val;
                    }
                    continue;
                case 2:
                    if(obj == null) { obj = new global::packet.req_join(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.gamedb = val;
                    }
                    continue;
                case 3:
                    if(obj == null) { obj = new global::packet.req_join(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.uid = val;
                    }
                    continue;
                case 4:
                    if(obj == null) { obj = new global::packet.req_join(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.roomNo = val;
                    }
                    continue;
                default:
                    if(obj == null) { obj = new global::packet.req_join(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        if(obj == null) { obj = new global::packet.req_join(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes 28 int32 members as fields 1 to 28 in the order below. Because zeros are skipped, a
    /// member equal to 0 and a member absent from the message decode the same way.
    /// </summary>
    private static void Write(global::packet.req_load_finish obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.req_load_finish))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.req_load_finish), obj.GetType()); }
        {
            int val = obj.strength;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.dex;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.intelligence;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.constitution;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.healthpoint;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.defense;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.magicdefense;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.attackdistance;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.attackspeed;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.movespeed;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.projectilespeed;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.critical;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.criticaldamage;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.shieldrate;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.evade;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            // As in ack_account, field 16 and higher need two-byte tags, so the last 13 members
            // each cost one extra byte when non-zero.
            int val = obj.hpsteal;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.ignoredefense;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.reflectdamage;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.ignoremagicdefense;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.knockbackdecrease;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.knockbackincrease;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.cooltimedecrease;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.cooltimeincrease;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            // Each value of a min/max pair is written independently, so a pair with one side 0
            // arrives with only the other field present.
            int val = obj.power_min;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.power_max;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.magicpower_min;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.magicpower_max;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(27, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.attacktype;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(28, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Decodes req_load_finish. Every case is a plain int32 assignment, so the field number is the
    /// only link between a wire value and a member.
    /// </summary>
    private static global::packet.req_load_finish Read(global::packet.req_load_finish obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.strength = val;
                    }
                    continue;
                case 2:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.dex = val;
                    }
                    continue;
                case 3:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.intelligence = val;
                    }
                    continue;
                case 4:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.constitution = val;
                    }
                    continue;
                case 5:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.healthpoint = val;
                    }
                    continue;
                case 6:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.defense = val;
                    }
                    continue;
                case 7:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.magicdefense = val;
                    }
                    continue;
                case 8:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.attackdistance = val;
                    }
                    continue;
                case 9:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.attackspeed = val;
                    }
                    continue;
                case 10:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.movespeed = val;
                    }
                    continue;
                case 11:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.projectilespeed = val;
                    }
                    continue;
                case 12:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.critical = val;
                    }
                    continue;
                case 13:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.criticaldamage = val;
                    }
                    continue;
                case 14:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.shieldrate = val;
                    }
                    continue;
                case 15:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.evade = val;
                    }
                    continue;
                case 16:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.hpsteal = val;
                    }
                    continue;
                case 17:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.ignoredefense = val;
                    }
                    continue;
                case 18:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.reflectdamage = val;
                    }
                    continue;
                case 19:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.ignoremagicdefense = val;
                    }
                    continue;
                case 20:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.knockbackdecrease = val;
                    }
                    continue;
                case 21:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.knockbackincrease = val;
                    }
                    continue;
                case 22:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.cooltimedecrease = val;
                    }
                    continue;
                case 23:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.cooltimeincrease = val;
                    }
                    continue;
                case 24:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.power_min = val;
                    }
                    continue;
                case 25:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.power_max = val;
                    }
                    continue;
                case 26:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.magicpower_min = val;
                    }
                    continue;
                case 27:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.magicpower_max = val;
                    }
                    continue;
                case 28:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.attacktype = val;
                    }
                    continue;
                default:
                    if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        if(obj == null) { obj = new global::packet.req_load_finish(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes a single member, value, at field 1. A value of 0 gives an empty message, which Read
    /// turns into a new object with value 0.
    /// </summary>
    private static void Write(global::packet.req_msgInt32 obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.req_msgInt32))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.req_msgInt32), obj.GetType()); }
        {
            int val = obj.value;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Decodes req_msgInt32; any field other than 1 goes to the extension data instead of being
    /// dropped.
    /// </summary>
    private static global::packet.req_msgInt32 Read(global::packet.req_msgInt32 obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if(obj == null) { obj = new global::packet.req_msgInt32(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.value = val;
                    }
                    continue;
                default:
                    if(obj == null) { obj = new global::packet.req_msgInt32(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        if(obj == null) { obj = new global::packet.req_msgInt32(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes the 64-bit version of req_msgInt32: value at field 1 as an int64 varint, omitted when
    /// 0.
    /// </summary>
    private static void Write(global::packet.req_msgInt64 obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.req_msgInt64))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.req_msgInt64), obj.GetType()); }
        {
            long val = obj.value;
            if (val != default(long))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Decodes req_msgInt64; a ten-byte negative varint in field 1 comes back as the same negative
    /// long.
    /// </summary>
    private static global::packet.req_msgInt64 Read(global::packet.req_msgInt64 obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if(obj == null) { obj = new global::packet.req_msgInt64(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        long val = reader.ReadInt64();
                        obj.value = val;
                    }
                    continue;
                default:
                    if(obj == null) { obj = new global::packet.req_msgInt64(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        if(obj == null) { obj = new global::packet.req_msgInt64(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Writes scalar members as int32 fields 1 to 6, then every entry of to as its own int64 field
    /// 7.
    /// </summary>
    private static void Write(global::packet.req_point obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (!object.ReferenceEquals(obj.GetType(), typeof(global::packet.req_point))) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::packet.req_point), obj.GetType()); }
        {
            int val = obj.x;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.y;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.dir;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.stateType;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.stateValue;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        {
            int val = obj.bumped;
            if (val != default(int))
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
            }
        }
        // The longs in to are written unpacked: each value repeats the tag (7 << 3) | 0 = 0x38, so
        // [5, 7] becomes 0x38 0x05 0x38 0x07. A null or empty list writes nothing.
        if (obj.to != null)
        {
            global::System.Collections.Generic.List<long> vals = obj.to;
            foreach (long val in vals)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
            }
        }
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
    /// <summary>
    /// Decodes req_point. The list at field 7 is read in either the unpacked form Write produces or
    /// a packed form.
    /// </summary>
    private static global::packet.req_point Read(global::packet.req_point obj, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    if(obj == null) { obj = new global::packet.req_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.x = val;
                    }
                    continue;
                case 2:
                    if(obj == null) { obj = new global::packet.req_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.y = val;
                    }
                    continue;
                case 3:
                    if(obj == null) { obj = new global::packet.req_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.dir = val;
                    }
                    continue;
                case 4:
                    if(obj == null) { obj = new global::packet.req_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.stateType = val;
                    }
                    continue;
                case 5:
                    if(obj == null) { obj = new global::packet.req_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.stateValue = val;
                    }
                    continue;
                case 6:
                    if(obj == null) { obj = new global::packet.req_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    {
                        int val = reader.ReadInt32();
                        obj.bumped = val;
                    }
                    continue;
                case 7:
                    {
                        if(obj == null) { obj = new global::packet.req_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                        global::System.Collections.Generic.List<long> vals = obj.to;
                        if (vals == null) vals = new global::System.Collections.Generic.List<long>();
                        // A String wire type on field 7 means a packed run: tag 0x3A, a byte
                        // length, then the varints back to back. Any other wire type is the
                        // unpacked form that Write produces.
                        if(reader.WireType == global::ProtoBuf.WireType.String)
                        {
                            // StartSubItem limits the reader to the packed run's length, and
                            // HasSubValue stays true until those bytes are used up. For example,
                            // [5, 7] packed is 0x3A 0x02 0x05 0x07, giving two loop passes.
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
                            {
                                vals.Add(reader.ReadInt64());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        }
                        else {
                            // Unpacked values are read one per header, and consecutive field 7
                            // headers are gathered in one pass, just like the message lists above.
                            int arraysField = reader.FieldNumber;
                            do {
                                vals.Add(reader.ReadInt64());
                            } while (reader.TryReadFieldHeader(arraysField));
                        }
                    }
                    continue;
                default:
                    if(obj == null) { obj = new global::packet.req_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
                    reader.AppendExtensionData(obj);
                    break;
            }
        }
        if(obj == null) { obj = new global::packet.req_point(); global::ProtoBuf.ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
    /// <summary>
    /// Obtains the key for a specified type (or -1 if not recognised)
    /// </summary>
    protected override int GetKeyImpl(global::System.Type type)
    {
        // Returns -1 for a type not in knownTypes, including a derived type, because Array.IndexOf
        // matches Type objects exactly. Otherwise it returns the index that Serialize and
        // Deserialize switch on.
        return global::System.Array.IndexOf(knownTypes, type);
    }
    /// <summary>
    /// Applies a protocol-buffers serialization
    /// </summary>
    protected override void Serialize(int key, object value, global::ProtoBuf.ProtoWriter dest)
    {
        // key comes from GetKeyImpl. value must be an instance of the type at that index, or the
        // cast throws an InvalidCastException. A key outside 0 to 15 falls to the default case and
        // writes nothing.
        switch (key)
        {
            case 0: Write((global::packet.ack_account)value, dest); break;
            case 1: Write((global::packet.ack_atkData)value, dest); break;
            case 2: Write((global::packet.ack_attack)value, dest); break;
            case 3: Write((global::packet.ack_character)value, dest); break;
            case 4: Write((global::packet.ack_item)value, dest); break;
            case 5: Write((global::packet.ack_msgInt32)value, dest); break;
            case 6: Write((global::packet.ack_msgInt64)value, dest); break;
            case 7: Write((global::packet.ack_point)value, dest); break;
            case 8: Write((global::packet.ack_room)value, dest); break;
            case 9: Write((global::packet.ack_user)value, dest); break;
            case 10: Write((global::packet.ack_user_list)value, dest); break;
            case 11: Write((global::packet.req_join)value, dest); break;
            case 12: Write((global::packet.req_load_finish)value, dest); break;
            case 13: Write((global::packet.req_msgInt32)value, dest); break;
            case 14: Write((global::packet.req_msgInt64)value, dest); break;
            case 15: Write((global::packet.req_point)value, dest); break;
            default: break;
        }
    }
    /// <summary>
    /// Applies a protocol-buffers deserialization
    /// </summary>
    protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source)
    {
        // value is the existing object to merge into, or null for a new one. Every Read shown
        // returns an object, so null comes back only for a key outside 0 to 15.
        switch (key)
        {
            case 0: return Read((global::packet.ack_account)value, source);
            case 1: return Read((global::packet.ack_atkData)value, source);
            case 2: return Read((global::packet.ack_attack)value, source);
            case 3: return Read((global::packet.ack_character)value, source);
            case 4: return Read((global::packet.ack_item)value, source);
            case 5: return Read((global::packet.ack_msgInt32)value, source);
            case 6: return Read((global::packet.ack_msgInt64)value, source);
            case 7: return Read((global::packet.ack_point)value, source);
            case 8: return Read((global::packet.ack_room)value, source);
            case 9: return Read((global::packet.ack_user)value, source);
            case 10: return Read((global::packet.ack_user_list)value, source);
            case 11: return Read((global::packet.req_join)value, source);
            case 12: return Read((global::packet.req_load_finish)value, source);
            case 13: return Read((global::packet.req_msgInt32)value, source);
            case 14: return Read((global::packet.req_msgInt64)value, source);
            case 15: return Read((global::packet.req_point)value, source);
            default: break;
        }
        // Reached only through the default case, when the key has no matching type in knownTypes.
        return null;
    }
}
