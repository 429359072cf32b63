namespace ITEMTYPE
{
    /// <summary>
    /// Values are fixed numbers. MAX is one past the last category (12), so it works as a count or
    /// array size. It must move up when a category is added.
    /// </summary>
    public enum eBASE
    {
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
        MAX = 12
    }
    
    /// <summary>
    /// Flat and percent variants share one display key: STRENGTH and STRENGTH_PER both map to
    /// "STRENGTH". So MOVE_SPEED_PER (44) uses the same key as MOVE_SPEED (15), and a key cannot be
    /// mapped back to a single option.
    /// </summary>
    public enum eOPTION
    {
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
        [StringValue("MOVE_SPEED")]
        MOVE_SPEED_PER = 44,
        [StringValue("ATTACK_SPEED")]
        ATTACK_SPEED_PER = 45,
        /// <summary>
        /// Numbering jumps here: 46–49 and 51–52 are unused. An array sized by MAX (87) has slots
        /// that no option ever fills.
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
        /// These keys are mixed case, unlike the rest, so case-sensitive lookups must match them
        /// exactly as written.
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
        /// From here to MAX no member has a StringValue, unlike every option above.
        /// </summary>
        ATTACK_DISTANCE = 77,
        PHYSICAL_POWER_MIN = 78,
        PHYSICAL_POWER_MAX = 79,
        MAGIC_POWER_MIN = 80,
        MAGIC_POWER_MAX = 81,
        PROJECTILE_MOVE_SPEED = 82,
        WEAPON_PHYSICAL_POWER_MIN = 83,
        WEAPON_PHYSICAL_POWER_MAX = 84,
        WEAPON_MAGIC_POWER_MIN = 85,
        WEAPON_MAGIC_POWER_MAX = 86,
        /// <summary>
        /// One past the highest option (86). It is not the number of options, because of the gaps
        /// above.
        /// </summary>
        MAX = 87
    }
}
