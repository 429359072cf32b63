/*
 * Item categories and stat options as enums with fixed numbers. eBASE puts an item in one of 18
 * categories. eOPTION numbers each stat an item option or a battle unit can carry, and options 0
 * to 76 also have a StringValue label. eOPTION numbers are not contiguous, so an array indexed by
 * option must be sized by MAX and will have empty slots for the gaps.
 */
namespace ITEMTYPE
{
    /// <summary>
    /// Values are fixed numbers. MAX is one past the last category (18), so it works as a count or
    /// array size. It must move up when a category is added.
    /// </summary>
    public enum eBASE
    {
        /// <summary>
        /// UNKNOWN takes 0, so an eBASE field left at its default value reads as no category.
        /// </summary>
        UNKNOWN = 0,
        EQUIPMENT = 1,
        AVATAR = 2,
        MATERIAL = 3,
        MEDAL = 4,
        GOODS = 5,
        JEWELRY = 6,
        SOUL = 7,
        EPIC_SWORD = 8,
        TUTORIAL_SOUL_ARMOR = 9,
        GEMSTONE = 10,
        COSTUME = 11,
        // Item kinds the packets and the inventory name by their own numbers.
        WEAPON = 12,
        ARMOR = 13,
        NKM = 14,
        STUFF = 15,
        SKILLARMOR = 16,
        ACTIVE = 17,
        MAX = 18
    }
    
    /// <summary>
    /// A flat stat and its _PER counterpart share one label: STRENGTH (1) and STRENGTH_PER (2) both
    /// read "STRENGTH", so the label alone cannot tell which member it came from.
    /// </summary>
    public enum eOPTION
    {
        /// <summary>
        /// UNKNOWN is 0, the default of an eOPTION field, and its label matches its name.
        /// </summary>
        [StringValue("UNKNOWN")]
        UNKNOWN = 0,
        [StringValue("STRENGTH")]
        STRENGTH = 1,
        [StringValue("STRENGTH")]
        STRENGTH_PER = 2,
        [StringValue("DEXTERITY")]
        DEXTERITY = 3,
        [StringValue("DEXTERITY")]
        DEXTERITY_PER = 4,
        [StringValue("INTELLIGENCE")]
        INTELLIGENCE = 5,
        [StringValue("INTELLIGENCE")]
        INTELLIGENCE_PER = 6,
        [StringValue("CONSTITUTION")]
        CONSTITUTION = 7,
        [StringValue("CONSTITUTION")]
        CONSTITUTION_PER = 8,
        [StringValue("P_ATTACK")]
        PHYSICAL_POWER = 9,
        [StringValue("P_ATTACK")]
        PHYSICAL_POWER_PER = 10,
        [StringValue("P_ARMOR")]
        PHYSICAL_DEFENSE = 11,
        [StringValue("P_ARMOR")]
        PHYSICAL_DEFENSE_PER = 12,
        [StringValue("HEALTHPOINT")]
        HEALTH_POINT = 13,
        [StringValue("HEALTHPOINT")]
        HEALTH_POINT_PER = 14,
        [StringValue("MOVE_SPEED")]
        MOVE_SPEED = 15,
        [StringValue("ATTACK_SPEED")]
        ATTACK_SPEED = 16,
        /// <summary>
        /// From CRITICAL_PER (17) to REFLECT_DAMAGE_PER (27), each label belongs to one member
        /// only, whether or not the name ends in _PER.
        /// </summary>
        [StringValue("CRITICAL")]
        CRITICAL_PER = 17,
        [StringValue("CRITICAL_DAMAGE")]
        CRITICAL_DAMAGE_PER = 18,
        [StringValue("ACCURACY")]
        ACCURACY = 19,
        [StringValue("EVADE")]
        EVADE_PER = 20,
        [StringValue("SHIELD_RATE")]
        SHIELD_RATE_PER = 21,
        [StringValue("IGNORE_DEFENSE")]
        IGNORE_DEFENSE_PER = 22,
        [StringValue("EXP_BONUS")]
        EXP_BONUS_PER = 23,
        [StringValue("GOLD_BONUS")]
        GOLD_BONUS_PER = 24,
        [StringValue("ITEM_BONUS")]
        ITEM_BONUS_PER = 25,
        [StringValue("ENCHANT_BONUS")]
        ENCHANT_BONUS_PER = 26,
        [StringValue("REFLECT_DAMAGE")]
        REFLECT_DAMAGE_PER = 27,
        /// <summary>
        /// Resistances (28 to 33) and powers (34 to 39) list the six elements in the same order, so
        /// an element's power is its resistance plus 6: WIND_RESIST 28 gives WIND_POWER 34.
        /// </summary>
        [StringValue("ATTR_RESIST_WIND")]
        WIND_RESIST = 28,
        [StringValue("ATTR_RESIST_WATER")]
        WATER_RESIST = 29,
        [StringValue("ATTR_RESIST_EARTH")]
        EARTH_RESIST = 30,
        [StringValue("ATTR_RESIST_FIRE")]
        FIRE_RESIST = 31,
        [StringValue("ATTR_RESIST_LIGHT")]
        LIGHT_RESIST = 32,
        [StringValue("ATTR_RESIST_DARK")]
        DARK_RESIST = 33,
        [StringValue("ATTR_POWER_WIND")]
        WIND_POWER = 34,
        [StringValue("ATTR_POWER_WATER")]
        WATER_POWER = 35,
        [StringValue("ATTR_POWER_EARTH")]
        EARTH_POWER = 36,
        [StringValue("ATTR_POWER_FIRE")]
        FIRE_POWER = 37,
        [StringValue("ATTR_POWER_LIGHT")]
        LIGHT_POWER = 38,
        [StringValue("ATTR_POWER_DARK")]
        DARK_POWER = 39,
        [StringValue("PVP_DAMAGE_UP")]
        PVP_DAMAGE_UP = 40,
        [StringValue("PVP_DAMAGE_DOWN")]
        PVP_DAMAGE_DOWN = 41,
        [StringValue("DAMAGE_BLOCK")]
        DAMAGE_BLOCK = 42,
        [StringValue("HEALTH_POINT_STEAL")]
        HEALTH_POINT_STEAL_PER = 43,
        /// <summary>
        /// MOVE_SPEED_PER (44) and ATTACK_SPEED_PER (45) reuse the labels of MOVE_SPEED (15) and
        /// ATTACK_SPEED (16), so each speed label stands for two numbers 29 apart.
        /// </summary>
        [StringValue("MOVE_SPEED")]
        MOVE_SPEED_PER = 44,
        [StringValue("ATTACK_SPEED")]
        ATTACK_SPEED_PER = 45,
        /// <summary>
        /// Numbers 46 to 49 and 51 to 52 have no member; SKILL_LV_UP takes 50 and MAGIC_POWER
        /// resumes at 53.
        /// </summary>
        [StringValue("SKILL_LEVEL_UP")]
        SKILL_LV_UP = 50,
        [StringValue("MAGIC_ATTACK")]
        MAGIC_POWER = 53,
        [StringValue("MAGIC_ATTACK")]
        MAGIC_POWER_PER = 54,
        [StringValue("MAGIC_ARMOR")]
        MAGIC_DEFENSE = 55,
        [StringValue("MAGIC_ARMOR")]
        MAGIC_DEFENSE_PER = 56,
        [StringValue("SKILL_TOTAL_LEVEL_UP")]
        SKILL_TOTAL_LV_UP = 57,
        [StringValue("ATTRIBUTE_CHANGE")]
        ATTRIBUTE_CHANGE = 58,
        [StringValue("ATTRIBUTE_IMMUNE")]
        ATTRIBUTE_IMMUNE = 59,
        [StringValue("CONDITION_IMMUNE")]
        CONDITION_IMMUNE = 60,
        [StringValue("ARENA_DAMAGE")]
        ARENA_DAMAGE_PER = 61,
        [StringValue("RAID_DAMAGE")]
        RAID_DAMAGE_PER = 62,
        /// <summary>
        /// Options 63 to 70 are four flat/_PER pairs, weapon then armor, each pair sharing one
        /// label and starting on an odd number.
        /// </summary>
        [StringValue("WEAPON_P_DAMAGE")]
        WEAPON_PHYSICAL_POWER = 63,
        [StringValue("WEAPON_P_DAMAGE")]
        WEAPON_PHYSICAL_POWER_PER = 64,
        [StringValue("WEAPON_M_DAMAGE")]
        WEAPON_MAGIC_POWER = 65,
        [StringValue("WEAPON_M_DAMAGE")]
        WEAPON_MAGIC_POWER_PER = 66,
        [StringValue("ARMOR_P_DEFENSE")]
        ARMOR_PHYSICAL_DEFENSE = 67,
        [StringValue("ARMOR_P_DEFENSE")]
        ARMOR_PHYSICAL_DEFENSE_PER = 68,
        [StringValue("ARMOR_M_DEFENSE")]
        ARMOR_MAGIC_DEFENSE = 69,
        [StringValue("ARMOR_M_DEFENSE")]
        ARMOR_MAGIC_DEFENSE_PER = 70,
        [StringValue("KNOCKBACK_DECREASE")]
        KNOCKBACK_DECREASE_PER = 71,
        /// <summary>
        /// These three labels, at 72, 73 and 76, use mixed case, unlike the upper-case labels
        /// around them.
        /// </summary>
        [StringValue("SetOption_Increase")]
        SETOPTION_INCREASE = 72,
        [StringValue("Skill_Cooltime_Decrease")]
        SKILLCOOLTIME_DECREASE_PER = 73,
        [StringValue("IGNORE_MAGIC_DEFENSE")]
        IGNORE_MAGIC_DEFENSE_PER = 74,
        [StringValue("KNOCKBACK_INCREASE")]
        KNOCKBACK_INCREASE_PER = 75,
        [StringValue("Skill_Cooltime_Increase")]
        SKILLCOOLTIME_INCREASE_PER = 76,
        /// <summary>
        /// From 77 on, no member has a StringValue. ATTACK_DISTANCE (77) and PROJECTILE_MOVE_SPEED
        /// (82) stand alone, and the other numbers up to 86 are MIN/MAX pairs with MIN on the lower
        /// number.
        /// </summary>
        ATTACK_DISTANCE = 77,
        PHYSICAL_POWER_MIN = 78,
        PHYSICAL_POWER_MAX = 79,
        MAGIC_POWER_MIN = 80,
        MAGIC_POWER_MAX = 81,
        PROJECTILE_MOVE_SPEED = 82,
        /// <summary>
        /// The weapon MIN/MAX pairs repeat the physical-then-magic order of 78 to 81, five numbers
        /// higher: PHYSICAL_POWER_MIN 78 becomes WEAPON_PHYSICAL_POWER_MIN 83.
        /// </summary>
        WEAPON_PHYSICAL_POWER_MIN = 83,
        WEAPON_PHYSICAL_POWER_MAX = 84,
        WEAPON_MAGIC_POWER_MIN = 85,
        WEAPON_MAGIC_POWER_MAX = 86,
        /// <summary>
        /// Battle stats of monsters, world bosses and test dummies (no StringValue). Each has its
        /// own slot; none shares a number with an item option above.
        /// </summary>
        MAX_HP = 87,
        /// <summary>
        /// MAX_HP (87) and HP_MAX (89) are two separate slots despite their similar names, with HP
        /// (88) between them.
        /// </summary>
        HP = 88,
        HP_MAX = 89,
        ATTACK_POWER = 90,
        MELEE_ATTACK_POWER = 91,
        RANGE_ATTACK_POWER = 92,
        MELEE_DEFENCE = 93,
        RANGE_DEFENCE = 94,
        /// <summary>
        /// This CRITICAL (95) is a battle stat distinct from CRITICAL_PER (17), whose label is also
        /// "CRITICAL".
        /// </summary>
        CRITICAL = 95,
        INT = 96,
        DODGE = 97,
        CASTTIME_REDUCE = 98,
        CASTTIME_AMPUTATION = 99,
        BLOCK_RATE = 100,
        GET_NORMAL_ATTACK = 101,
        GET_NORMAL_ATTACK_MELEED = 102,
        HEAL_RATE = 103,
        HEAL = 104,
        CAST_PERFECT = 105,
        CAST_CONTINUE = 106,
        BOD = 107,
        DEF_P = 108,
        DEF_M = 109,
        DEF_O = 110,
        SIGHT = 111,
        INFORM = 112,
        SPEED = 113,
        COI = 114,
        COID = 115,
        ATTACK = 116,
        ACCY_D = 117,
        ACCY_M = 118,
        ACCY_O = 119,
        ATTACK_P = 120,
        ELEATTACK = 121,
        LEVEL = 122,
        /// <summary>
        /// Bounds of the per-element damage slots (one per eELEMENTTYPE, Normal to Tutorial):
        /// ELEMENT_END - ELEMENT_START + 1 is 9.
        /// </summary>
        ELEMENT_START = 123,
        /// <summary>
        /// Both bounds are inclusive, so a loop over the element slots runs from 123 while the
        /// value is at most ELEMENT_END (131).
        /// </summary>
        ELEMENT_END = 131,
        /// <summary>
        /// One past the highest option (131). It is not the number of options, because of the gaps
        /// above.
        /// </summary>
        MAX = 132
    }
}
