-- Game data tables read by the ManagerBase managers (003_DraveLio/src) through SQLiteManager.
-- Plain, self-made test data: a few rows per table, enough for the jobs and their tests.
-- Every column the managers read by name is here (they read SELECT * and index the row by column
-- name, so a missing column throws). Columns a row does not list take their DEFAULT: 0 for
-- numbers (the parsers treat 0 as "none") and '' for text (getString gives null for '').
-- SQLiteManager hands every value to the parsers as invariant-culture text.
-- Build the database file: see README.md in this folder.

--------------------------------------------------------------------------------------------------
-- ItemManager: item_equip, item_costume, item_material, item_stone, item_etc (key UID).
-- ItemManager.getTableIdx picks the table from the UID, so each row sits where the code looks:
--   1xxxxxxxx with second digit 1 (weapons) and 8xxxxxxxx (epic)     -> item_equip
--   1xxxxxxxx with another second digit (armour)                   -> item_costume
--   2xxxxxxxx, 9xxxxxxxx (soul armour)                              -> item_material
--   11xxxxxxxx (costume)                                            -> item_stone
--   every other type (material, goods, jewel, soul, gemstone ...)   -> item_etc
-- item_type: the last two digits are ITEMTYPE.eBASE, the hundreds give the inventory tab + 1.
-- name_id is a key of strings slot 11 (IDX_ITEM).
--------------------------------------------------------------------------------------------------
CREATE TABLE item_equip (
	UID INTEGER PRIMARY KEY, name_id TEXT DEFAULT '', area_id INTEGER DEFAULT 0, rare INTEGER DEFAULT 0,
	enchant_grade INTEGER DEFAULT 0, item_type INTEGER DEFAULT 0, equip_type INTEGER DEFAULT 0,
	equip_detail_type INTEGER DEFAULT 0, weapon_hand_type INTEGER DEFAULT 0, catalogue_type INTEGER DEFAULT 0,
	limit_class INTEGER DEFAULT 0, limit_level INTEGER DEFAULT 0, enable_enchant INTEGER DEFAULT 0,
	enable_sell INTEGER DEFAULT 0, sell_price INTEGER DEFAULT 0, item_power INTEGER DEFAULT 0,
	defense_physical REAL DEFAULT 0, defense_magical REAL DEFAULT 0, attr_type INTEGER DEFAULT 0,
	option_type_0 INTEGER DEFAULT 0, option_value_0 REAL DEFAULT 0, option_type_1 INTEGER DEFAULT 0, option_value_1 REAL DEFAULT 0,
	option_type_2 INTEGER DEFAULT 0, option_value_2 REAL DEFAULT 0, option_type_3 INTEGER DEFAULT 0, option_value_3 REAL DEFAULT 0,
	option_type_4 INTEGER DEFAULT 0, option_value_4 REAL DEFAULT 0, option_type_5 INTEGER DEFAULT 0, option_value_5 REAL DEFAULT 0,
	skill_0 INTEGER DEFAULT 0, skill_1 INTEGER DEFAULT 0, skill_2 INTEGER DEFAULT 0, skill_3 INTEGER DEFAULT 0,
	skill_4 INTEGER DEFAULT 0, skill_5 INTEGER DEFAULT 0, skill_special INTEGER DEFAULT 0, skill_level_max INTEGER DEFAULT 0,
	description TEXT DEFAULT '', resource_index_custom TEXT DEFAULT '', resource_index_main TEXT DEFAULT '',
	resource_index_detail_1 TEXT DEFAULT '', resource_index_detail_2 TEXT DEFAULT '', resource_index_detail_3 TEXT DEFAULT '',
	resource_index_detail_4 TEXT DEFAULT '', attack REAL DEFAULT 0, hp REAL DEFAULT 0, critical REAL DEFAULT 0, int REAL DEFAULT 0,
	enchant_cost INTEGER DEFAULT 0, upgrade_property INTEGER DEFAULT 0, upgrade_cash_enable INTEGER DEFAULT 0,
	upgrade_cash_amount INTEGER DEFAULT 0, upgrade_item_uid INTEGER DEFAULT 0, upgrade_item_amount INTEGER DEFAULT 0,
	need_exp INTEGER DEFAULT 0, gain_exp INTEGER DEFAULT 0, gain_info_uid INTEGER DEFAULT 0, gain_item_uid INTEGER DEFAULT 0,
	jewel_type INTEGER DEFAULT 0, max_share_amount INTEGER DEFAULT 0
);
CREATE TABLE item_costume (
	UID INTEGER PRIMARY KEY, name_id TEXT DEFAULT '', area_id INTEGER DEFAULT 0, rare INTEGER DEFAULT 0,
	enchant_grade INTEGER DEFAULT 0, item_type INTEGER DEFAULT 0, equip_type INTEGER DEFAULT 0,
	equip_detail_type INTEGER DEFAULT 0, weapon_hand_type INTEGER DEFAULT 0, catalogue_type INTEGER DEFAULT 0,
	limit_class INTEGER DEFAULT 0, limit_level INTEGER DEFAULT 0, enable_enchant INTEGER DEFAULT 0,
	enable_sell INTEGER DEFAULT 0, sell_price INTEGER DEFAULT 0, item_power INTEGER DEFAULT 0,
	defense_physical REAL DEFAULT 0, defense_magical REAL DEFAULT 0, attr_type INTEGER DEFAULT 0,
	option_type_0 INTEGER DEFAULT 0, option_value_0 REAL DEFAULT 0, option_type_1 INTEGER DEFAULT 0, option_value_1 REAL DEFAULT 0,
	option_type_2 INTEGER DEFAULT 0, option_value_2 REAL DEFAULT 0, option_type_3 INTEGER DEFAULT 0, option_value_3 REAL DEFAULT 0,
	option_type_4 INTEGER DEFAULT 0, option_value_4 REAL DEFAULT 0, option_type_5 INTEGER DEFAULT 0, option_value_5 REAL DEFAULT 0,
	skill_0 INTEGER DEFAULT 0, skill_1 INTEGER DEFAULT 0, skill_2 INTEGER DEFAULT 0, skill_3 INTEGER DEFAULT 0,
	skill_4 INTEGER DEFAULT 0, skill_5 INTEGER DEFAULT 0, skill_special INTEGER DEFAULT 0, skill_level_max INTEGER DEFAULT 0,
	description TEXT DEFAULT '', resource_index_custom TEXT DEFAULT '', resource_index_main TEXT DEFAULT '',
	resource_index_detail_1 TEXT DEFAULT '', resource_index_detail_2 TEXT DEFAULT '', resource_index_detail_3 TEXT DEFAULT '',
	resource_index_detail_4 TEXT DEFAULT '', attack REAL DEFAULT 0, hp REAL DEFAULT 0, critical REAL DEFAULT 0, int REAL DEFAULT 0,
	enchant_cost INTEGER DEFAULT 0, upgrade_property INTEGER DEFAULT 0, upgrade_cash_enable INTEGER DEFAULT 0,
	upgrade_cash_amount INTEGER DEFAULT 0, upgrade_item_uid INTEGER DEFAULT 0, upgrade_item_amount INTEGER DEFAULT 0,
	need_exp INTEGER DEFAULT 0, gain_exp INTEGER DEFAULT 0, gain_info_uid INTEGER DEFAULT 0, gain_item_uid INTEGER DEFAULT 0,
	jewel_type INTEGER DEFAULT 0, max_share_amount INTEGER DEFAULT 0
);
CREATE TABLE item_material (
	UID INTEGER PRIMARY KEY, name_id TEXT DEFAULT '', area_id INTEGER DEFAULT 0, rare INTEGER DEFAULT 0,
	enchant_grade INTEGER DEFAULT 0, item_type INTEGER DEFAULT 0, equip_type INTEGER DEFAULT 0,
	equip_detail_type INTEGER DEFAULT 0, weapon_hand_type INTEGER DEFAULT 0, catalogue_type INTEGER DEFAULT 0,
	limit_class INTEGER DEFAULT 0, limit_level INTEGER DEFAULT 0, enable_enchant INTEGER DEFAULT 0,
	enable_sell INTEGER DEFAULT 0, sell_price INTEGER DEFAULT 0, item_power INTEGER DEFAULT 0,
	defense_physical REAL DEFAULT 0, defense_magical REAL DEFAULT 0, attr_type INTEGER DEFAULT 0,
	option_type_0 INTEGER DEFAULT 0, option_value_0 REAL DEFAULT 0, option_type_1 INTEGER DEFAULT 0, option_value_1 REAL DEFAULT 0,
	option_type_2 INTEGER DEFAULT 0, option_value_2 REAL DEFAULT 0, option_type_3 INTEGER DEFAULT 0, option_value_3 REAL DEFAULT 0,
	option_type_4 INTEGER DEFAULT 0, option_value_4 REAL DEFAULT 0, option_type_5 INTEGER DEFAULT 0, option_value_5 REAL DEFAULT 0,
	skill_0 INTEGER DEFAULT 0, skill_1 INTEGER DEFAULT 0, skill_2 INTEGER DEFAULT 0, skill_3 INTEGER DEFAULT 0,
	skill_4 INTEGER DEFAULT 0, skill_5 INTEGER DEFAULT 0, skill_special INTEGER DEFAULT 0, skill_level_max INTEGER DEFAULT 0,
	description TEXT DEFAULT '', resource_index_custom TEXT DEFAULT '', resource_index_main TEXT DEFAULT '',
	resource_index_detail_1 TEXT DEFAULT '', resource_index_detail_2 TEXT DEFAULT '', resource_index_detail_3 TEXT DEFAULT '',
	resource_index_detail_4 TEXT DEFAULT '', attack REAL DEFAULT 0, hp REAL DEFAULT 0, critical REAL DEFAULT 0, int REAL DEFAULT 0,
	enchant_cost INTEGER DEFAULT 0, upgrade_property INTEGER DEFAULT 0, upgrade_cash_enable INTEGER DEFAULT 0,
	upgrade_cash_amount INTEGER DEFAULT 0, upgrade_item_uid INTEGER DEFAULT 0, upgrade_item_amount INTEGER DEFAULT 0,
	need_exp INTEGER DEFAULT 0, gain_exp INTEGER DEFAULT 0, gain_info_uid INTEGER DEFAULT 0, gain_item_uid INTEGER DEFAULT 0,
	jewel_type INTEGER DEFAULT 0, max_share_amount INTEGER DEFAULT 0
);
CREATE TABLE item_stone (
	UID INTEGER PRIMARY KEY, name_id TEXT DEFAULT '', area_id INTEGER DEFAULT 0, rare INTEGER DEFAULT 0,
	enchant_grade INTEGER DEFAULT 0, item_type INTEGER DEFAULT 0, equip_type INTEGER DEFAULT 0,
	equip_detail_type INTEGER DEFAULT 0, weapon_hand_type INTEGER DEFAULT 0, catalogue_type INTEGER DEFAULT 0,
	limit_class INTEGER DEFAULT 0, limit_level INTEGER DEFAULT 0, enable_enchant INTEGER DEFAULT 0,
	enable_sell INTEGER DEFAULT 0, sell_price INTEGER DEFAULT 0, item_power INTEGER DEFAULT 0,
	defense_physical REAL DEFAULT 0, defense_magical REAL DEFAULT 0, attr_type INTEGER DEFAULT 0,
	option_type_0 INTEGER DEFAULT 0, option_value_0 REAL DEFAULT 0, option_type_1 INTEGER DEFAULT 0, option_value_1 REAL DEFAULT 0,
	option_type_2 INTEGER DEFAULT 0, option_value_2 REAL DEFAULT 0, option_type_3 INTEGER DEFAULT 0, option_value_3 REAL DEFAULT 0,
	option_type_4 INTEGER DEFAULT 0, option_value_4 REAL DEFAULT 0, option_type_5 INTEGER DEFAULT 0, option_value_5 REAL DEFAULT 0,
	skill_0 INTEGER DEFAULT 0, skill_1 INTEGER DEFAULT 0, skill_2 INTEGER DEFAULT 0, skill_3 INTEGER DEFAULT 0,
	skill_4 INTEGER DEFAULT 0, skill_5 INTEGER DEFAULT 0, skill_special INTEGER DEFAULT 0, skill_level_max INTEGER DEFAULT 0,
	description TEXT DEFAULT '', resource_index_custom TEXT DEFAULT '', resource_index_main TEXT DEFAULT '',
	resource_index_detail_1 TEXT DEFAULT '', resource_index_detail_2 TEXT DEFAULT '', resource_index_detail_3 TEXT DEFAULT '',
	resource_index_detail_4 TEXT DEFAULT '', attack REAL DEFAULT 0, hp REAL DEFAULT 0, critical REAL DEFAULT 0, int REAL DEFAULT 0,
	enchant_cost INTEGER DEFAULT 0, upgrade_property INTEGER DEFAULT 0, upgrade_cash_enable INTEGER DEFAULT 0,
	upgrade_cash_amount INTEGER DEFAULT 0, upgrade_item_uid INTEGER DEFAULT 0, upgrade_item_amount INTEGER DEFAULT 0,
	need_exp INTEGER DEFAULT 0, gain_exp INTEGER DEFAULT 0, gain_info_uid INTEGER DEFAULT 0, gain_item_uid INTEGER DEFAULT 0,
	jewel_type INTEGER DEFAULT 0, max_share_amount INTEGER DEFAULT 0
);
CREATE TABLE item_etc (
	UID INTEGER PRIMARY KEY, name_id TEXT DEFAULT '', area_id INTEGER DEFAULT 0, rare INTEGER DEFAULT 0,
	enchant_grade INTEGER DEFAULT 0, item_type INTEGER DEFAULT 0, equip_type INTEGER DEFAULT 0,
	equip_detail_type INTEGER DEFAULT 0, weapon_hand_type INTEGER DEFAULT 0, catalogue_type INTEGER DEFAULT 0,
	limit_class INTEGER DEFAULT 0, limit_level INTEGER DEFAULT 0, enable_enchant INTEGER DEFAULT 0,
	enable_sell INTEGER DEFAULT 0, sell_price INTEGER DEFAULT 0, item_power INTEGER DEFAULT 0,
	defense_physical REAL DEFAULT 0, defense_magical REAL DEFAULT 0, attr_type INTEGER DEFAULT 0,
	option_type_0 INTEGER DEFAULT 0, option_value_0 REAL DEFAULT 0, option_type_1 INTEGER DEFAULT 0, option_value_1 REAL DEFAULT 0,
	option_type_2 INTEGER DEFAULT 0, option_value_2 REAL DEFAULT 0, option_type_3 INTEGER DEFAULT 0, option_value_3 REAL DEFAULT 0,
	option_type_4 INTEGER DEFAULT 0, option_value_4 REAL DEFAULT 0, option_type_5 INTEGER DEFAULT 0, option_value_5 REAL DEFAULT 0,
	skill_0 INTEGER DEFAULT 0, skill_1 INTEGER DEFAULT 0, skill_2 INTEGER DEFAULT 0, skill_3 INTEGER DEFAULT 0,
	skill_4 INTEGER DEFAULT 0, skill_5 INTEGER DEFAULT 0, skill_special INTEGER DEFAULT 0, skill_level_max INTEGER DEFAULT 0,
	description TEXT DEFAULT '', resource_index_custom TEXT DEFAULT '', resource_index_main TEXT DEFAULT '',
	resource_index_detail_1 TEXT DEFAULT '', resource_index_detail_2 TEXT DEFAULT '', resource_index_detail_3 TEXT DEFAULT '',
	resource_index_detail_4 TEXT DEFAULT '', attack REAL DEFAULT 0, hp REAL DEFAULT 0, critical REAL DEFAULT 0, int REAL DEFAULT 0,
	enchant_cost INTEGER DEFAULT 0, upgrade_property INTEGER DEFAULT 0, upgrade_cash_enable INTEGER DEFAULT 0,
	upgrade_cash_amount INTEGER DEFAULT 0, upgrade_item_uid INTEGER DEFAULT 0, upgrade_item_amount INTEGER DEFAULT 0,
	need_exp INTEGER DEFAULT 0, gain_exp INTEGER DEFAULT 0, gain_info_uid INTEGER DEFAULT 0, gain_item_uid INTEGER DEFAULT 0,
	jewel_type INTEGER DEFAULT 0, max_share_amount INTEGER DEFAULT 0
);

-- Weapons (equip_type 1 right hand, detail 1 sword / 8 bow) and one epic sword.
INSERT INTO item_equip (UID, name_id, rare, item_type, equip_type, equip_detail_type, weapon_hand_type, limit_level,
	enable_enchant, enable_sell, sell_price, item_power, attack, critical, option_type_0, option_value_0, skill_0,
	resource_index_main, enchant_cost, upgrade_property, upgrade_item_uid, upgrade_item_amount, need_exp, gain_exp) VALUES
	(110000001, 'ITEM_SWORD_1', 1, 101, 1, 1, 1, 1, 1, 1, 100, 50, 20, 5, 1, 3, 0, 'Sword_1', 200, 80, 300000001, 2, 100, 10),
	(110000002, 'ITEM_SWORD_2', 2, 101, 1, 1, 1, 5, 1, 1, 250, 120, 45, 8, 9, 10, 1001, 'Sword_2', 500, 60, 300000001, 4, 300, 30),
	(110000003, 'ITEM_BOW_1',   1, 101, 1, 8, 2, 1, 1, 0, 0, 60, 25, 10, 0, 0, 0, 'Bow_1', 200, 80, 300000002, 2, 100, 10),
	(800000001, 'ITEM_EPIC_SWORD_1', 5, 108, 8, 1, 1, 20, 1, 0, 0, 900, 300, 20, 10, 15, 1002, 'Epic_Sword_1', 0, 50, 300000002, 5, 1000, 100);
-- Armour (equip_type 3 head / 4 chest, detail 9 head / 10 chest).
INSERT INTO item_costume (UID, name_id, rare, item_type, equip_type, equip_detail_type, limit_level, enable_enchant,
	enable_sell, sell_price, item_power, defense_physical, defense_magical, hp, option_type_0, option_value_0,
	resource_index_main, enchant_cost, upgrade_property, upgrade_item_uid, upgrade_item_amount, need_exp, gain_exp) VALUES
	(120000001, 'ITEM_HELM_1',  1, 101, 3, 9,  1, 1, 1, 80,  30, 10, 5, 50, 13, 20, 'Helm_1', 150, 80, 300000001, 1, 100, 10),
	(120000002, 'ITEM_ARMOR_1', 2, 101, 4, 10, 3, 1, 1, 150, 70, 25, 12, 120, 12, 5, 'Armor_1', 300, 70, 300000001, 2, 200, 20);
-- Soul armour (avatar, equip_type 7).
INSERT INTO item_material (UID, name_id, rare, item_type, equip_type, limit_class, limit_level, enable_enchant, enable_sell,
	sell_price, item_power, defense_physical, hp, resource_index_custom, enchant_cost, need_exp, gain_exp) VALUES
	(200000001, 'ITEM_SOUL_ARMOR_1', 3, 202, 7, 1, 1, 1, 1, 300, 150, 30, 200, 'SoulArmor_1', 400, 500, 50);
-- Costume (equip_type 9).
INSERT INTO item_stone (UID, name_id, rare, item_type, equip_type, limit_level, enable_sell, sell_price, item_power, hp) VALUES
	(1100000001, 'ITEM_COSTUME_1', 2, 111, 9, 1, 1, 50, 10, 30);
-- Materials, goods, soul stone, jewel and gemstone (stackable).
INSERT INTO item_etc (UID, name_id, rare, item_type, enable_sell, sell_price, resource_index_main, jewel_type, max_share_amount, gain_info_uid) VALUES
	(300000001, 'ITEM_IRON_ORE',    1, 303, 1, 10, 'Iron_Ore', 0, 999, 1),
	(300000002, 'ITEM_WOOD_PLANK',  1, 303, 1, 5,  'Wood_Plank', 0, 999, 2),
	(300000003, 'ITEM_CLOTH_ROLL',  2, 303, 1, 20, 'Cloth_Roll', 0, 999, 0),
	(500000001, 'ITEM_HP_POTION',   1, 305, 1, 15, 'Hp_Potion', 0, 99, 0),
	(600000001, 'ITEM_RED_JEWEL',   3, 306, 1, 100, 'Red_Jewel', 1, 99, 0),
	(700000001, 'ITEM_SOUL_STONE_1', 2, 307, 0, 0, 'Soul_Stone_1', 0, 999, 0),
	(1000000001, 'ITEM_GEMSTONE_1', 3, 510, 1, 200, 'Gemstone_1', 0, 1, 0);

--------------------------------------------------------------------------------------------------
-- SkillManager: SkillInfo, BuffInfo, SkillGroupInfo, SkillLevelUpInfo (key UID).
-- Column names are those of SkillTable, BuffTable, SkillGroupTable and SkillLevelUpTable.
-- Times are in ms, probabilities and damage values at ten times their value (as the parser scales).
-- Name is a key of the skill strings slot (15, IDX_SKILL).
--------------------------------------------------------------------------------------------------
CREATE TABLE SkillInfo (
	UID INTEGER PRIMARY KEY, "Group" INTEGER DEFAULT 0, Name TEXT DEFAULT '', Element INTEGER DEFAULT 0,
	MaxLevel INTEGER DEFAULT 0, Type INTEGER DEFAULT 0, DamageType INTEGER DEFAULT 0, ViewDuration REAL DEFAULT 0,
	DAType INTEGER DEFAULT 0, ApplySkillLayer INTEGER DEFAULT 0, ApplyTarget INTEGER DEFAULT 0, ApplyCondition INTEGER DEFAULT 0,
	ApplyTargetCount INTEGER DEFAULT 0, BuffUID INTEGER DEFAULT 0, BuffProb REAL DEFAULT 0, BuffPropertyFactor REAL DEFAULT 0,
	BuffClearProb REAL DEFAULT 0, BuffClearPropertyFactor REAL DEFAULT 0, DeBuffClearProb REAL DEFAULT 0,
	DebuffClearPropertyFactor REAL DEFAULT 0, CastTime REAL DEFAULT 0, CastTimeFactor REAL DEFAULT 0, CoolTime REAL DEFAULT 0,
	CoolTimeFactor REAL DEFAULT 0, GlobalCoolTime REAL DEFAULT 0, GlobalCoolTimeFactor REAL DEFAULT 0,
	DamageActionType INTEGER DEFAULT 0, DamageActionValue REAL DEFAULT 0, ActionValueFactor REAL DEFAULT 0,
	DamageTick REAL DEFAULT 0, DamageTickFactor REAL DEFAULT 0, DamageValue REAL DEFAULT 0, DamageValueFactor REAL DEFAULT 0,
	MDamageValue REAL DEFAULT 0, MDamageValueFactor REAL DEFAULT 0, DamageOutValue REAL DEFAULT 0, DamageOutValueFactor REAL DEFAULT 0,
	MDamageOutValue REAL DEFAULT 0, MDamageOutValueFactor REAL DEFAULT 0, ActiveDelay REAL DEFAULT 0, ProjMoveSpeed REAL DEFAULT 0,
	ProjMoveSpeedFactor REAL DEFAULT 0, ActiveEffDelay REAL DEFAULT 0, DActiveEffDelay REAL DEFAULT 0, SkillSoundKey TEXT DEFAULT '',
	ActiveEff TEXT DEFAULT '', DamageEff TEXT DEFAULT '', ImpactEff TEXT DEFAULT '', EffSfx TEXT DEFAULT '', BlockSfx TEXT DEFAULT '',
	AutoBot TEXT DEFAULT '', ViewCameraSfx TEXT DEFAULT '', DamageChar TEXT DEFAULT '', AbilityDesc TEXT DEFAULT '', "Desc" TEXT DEFAULT '',
	SkillLevelUpUID INTEGER DEFAULT 0, SPType INTEGER DEFAULT 0, IPGauge INTEGER DEFAULT 0, BarAni TEXT DEFAULT '',
	EliSkillRequirement INTEGER DEFAULT 0, ChargePoint INTEGER DEFAULT 0, ChargePointSkillLevel INTEGER DEFAULT 0
);
-- 1001 strike (damage), 1002 battle cry (buff on self), 1003 poison arrow (damage + DOT debuff),
-- 1004 combo slash ("Group" 1 = SkillTable.DEF_GROUP.SKILL_COMBO).
INSERT INTO SkillInfo (UID, "Group", Name, Element, MaxLevel, Type, DamageType, ApplyTarget, BuffUID, BuffProb, CastTime,
	CoolTime, GlobalCoolTime, DamageActionType, DamageValue, DamageValueFactor, MDamageValue, ProjMoveSpeed, AbilityDesc, "Desc", SkillLevelUpUID) VALUES
	(1001, 0, 'SKILL_STRIKE',      0, 10, 1, 2, 3, 0,    0,    500, 5000,  1000, 1, 1500, 100, 0, 0,  'SKILL_STRIKE_ABILITY', 'SKILL_STRIKE_DESC', 1),
	(1002, 0, 'SKILL_BATTLE_CRY',  0, 10, 1, 6, 1, 2001, 1000, 300, 12000, 1000, 1, 0,    0,   0, 0,  'SKILL_BATTLE_CRY_ABILITY', 'SKILL_BATTLE_CRY_DESC', 0),
	(1003, 0, 'SKILL_POISON_ARROW', 3, 10, 1, 1, 3, 2002, 800, 600, 8000,  1000, 4, 1200, 80,  0, 12, 'SKILL_POISON_ARROW_ABILITY', 'SKILL_POISON_ARROW_DESC', 0),
	(1004, 1, 'SKILL_COMBO_SLASH', 0, 5,  1, 5, 3, 0,    0,    0,   3000,  500,  2, 900,  50,  0, 0,  'SKILL_COMBO_SLASH_ABILITY', 'SKILL_COMBO_SLASH_DESC', 0);

-- BuffTypeN / BuffValueN / BuffValueFactorN, N = 1..5 (BuffInfo holds five slots).
CREATE TABLE BuffInfo (
	UID INTEGER PRIMARY KEY, Type INTEGER DEFAULT 0, Token INTEGER DEFAULT 0, DurationTime REAL DEFAULT 0,
	DurationTimeFactor REAL DEFAULT 0, BuffTick REAL DEFAULT 0, BuffTickFactor REAL DEFAULT 0, TickValue INTEGER DEFAULT 0,
	TickValueFactor REAL DEFAULT 0,
	BuffType1 INTEGER DEFAULT 0, BuffValue1 REAL DEFAULT 0, BuffValueFactor1 REAL DEFAULT 0,
	BuffType2 INTEGER DEFAULT 0, BuffValue2 REAL DEFAULT 0, BuffValueFactor2 REAL DEFAULT 0,
	BuffType3 INTEGER DEFAULT 0, BuffValue3 REAL DEFAULT 0, BuffValueFactor3 REAL DEFAULT 0,
	BuffType4 INTEGER DEFAULT 0, BuffValue4 REAL DEFAULT 0, BuffValueFactor4 REAL DEFAULT 0,
	BuffType5 INTEGER DEFAULT 0, BuffValue5 REAL DEFAULT 0, BuffValueFactor5 REAL DEFAULT 0,
	BodyEff TEXT DEFAULT '', Icon TEXT DEFAULT ''
);
-- 2001: buff (Type 2), +20 physical power (option 9) for 10 s.
-- 2002: debuff (Type 3) with the DOT token (3): 15 damage every 1 s for 5 s.
INSERT INTO BuffInfo (UID, Type, Token, DurationTime, BuffTick, TickValue, BuffType1, BuffValue1, BuffValueFactor1, Icon) VALUES
	(2001, 2, 0, 10000, 0,    0,  9, 20, 2, 'Icon_Buff_Power'),
	(2002, 3, 3, 5000,  1000, 15, 0, 0,  0, 'Icon_Debuff_Poison');

-- SkillGroupN, N = 1..5: the skill UIDs of the group.
CREATE TABLE SkillGroupInfo (
	UID INTEGER PRIMARY KEY, GroupID INTEGER DEFAULT 0, SkillGroup1 INTEGER DEFAULT 0, SkillGroup2 INTEGER DEFAULT 0,
	SkillGroup3 INTEGER DEFAULT 0, SkillGroup4 INTEGER DEFAULT 0, SkillGroup5 INTEGER DEFAULT 0
);
INSERT INTO SkillGroupInfo (UID, GroupID, SkillGroup1, SkillGroup2, SkillGroup3) VALUES
	(1001, 1, 1001, 1002, 0),
	(1002, 1, 1003, 1004, 0);

-- MTypeN / MAmountN, N = 1..5: level-up materials.
CREATE TABLE SkillLevelUpInfo (
	UID INTEGER PRIMARY KEY, TargetUID INTEGER DEFAULT 0, Level INTEGER DEFAULT 0, Cost INTEGER DEFAULT 0, CostType INTEGER DEFAULT 0,
	MType1 INTEGER DEFAULT 0, MAmount1 INTEGER DEFAULT 0, MType2 INTEGER DEFAULT 0, MAmount2 INTEGER DEFAULT 0,
	MType3 INTEGER DEFAULT 0, MAmount3 INTEGER DEFAULT 0, MType4 INTEGER DEFAULT 0, MAmount4 INTEGER DEFAULT 0,
	MType5 INTEGER DEFAULT 0, MAmount5 INTEGER DEFAULT 0
);
INSERT INTO SkillLevelUpInfo (UID, TargetUID, Level, Cost, CostType, MType1, MAmount1, MType2, MAmount2) VALUES
	(1, 1001, 1, 100, 5, 300000001, 1, 0, 0),
	(2, 1001, 2, 200, 5, 300000001, 2, 300000002, 1),
	(3, 1001, 3, 400, 5, 300000001, 3, 300000002, 2);

--------------------------------------------------------------------------------------------------
-- StageManager: StageDetail, Stage, StageReward, Chapter (key UID).
-- Chapter NAME is a key of the stage strings slot (6, IDX_CHAPTERDATA); WORLDMAP_TYPE is the world map it is on (from 1).
--------------------------------------------------------------------------------------------------
CREATE TABLE StageDetail (
	UID INTEGER PRIMARY KEY, STAGE_ATTR INTEGER DEFAULT 0, BG_PATH TEXT DEFAULT '', BGM TEXT DEFAULT '', LOADING_IMG TEXT DEFAULT ''
);
INSERT INTO StageDetail (UID, STAGE_ATTR, BG_PATH, BGM, LOADING_IMG) VALUES
	(10101, 0, 'Bg_Field_1', 'bgm_field', '1'),
	(10102, 4, 'Bg_Field_2', 'bgm_field', '1'),
	(10201, 2, 'Bg_Cave_1',  'bgm_cave',  '2');

CREATE TABLE Stage (
	UID INTEGER PRIMARY KEY, Stage INTEGER DEFAULT 0, LIST_COUNT INTEGER DEFAULT 0, CHAPTER INTEGER DEFAULT 0,
	LVOFDIFFICULTY INTEGER DEFAULT 0, EXP INTEGER DEFAULT 0, CEXP INTEGER DEFAULT 0, GOLD INTEGER DEFAULT 0, LIMIT_STAGE INTEGER DEFAULT 0,
	BOSS INTEGER DEFAULT 0, BOSS_ICON TEXT DEFAULT '',
	MON1_UID INTEGER DEFAULT 0, MON1_PROPERTY INTEGER DEFAULT 0, ITEM1_UID INTEGER DEFAULT 0, ITEM1_PROPERTY INTEGER DEFAULT 0,
	MON2_UID INTEGER DEFAULT 0, MON2_PROPERTY INTEGER DEFAULT 0, ITEM2_UID INTEGER DEFAULT 0, ITEM2_PROPERTY INTEGER DEFAULT 0,
	MON3_UID INTEGER DEFAULT 0, MON3_PROPERTY INTEGER DEFAULT 0, ITEM3_UID INTEGER DEFAULT 0, ITEM3_PROPERTY INTEGER DEFAULT 0,
	MON4_UID INTEGER DEFAULT 0, MON4_PROPERTY INTEGER DEFAULT 0, ITEM4_UID INTEGER DEFAULT 0, ITEM4_PROPERTY INTEGER DEFAULT 0,
	MON5_UID INTEGER DEFAULT 0, MON5_PROPERTY INTEGER DEFAULT 0,
	DAILY_JOIN_LIMIT_COUNT INTEGER DEFAULT 0, TICKET_TYPE INTEGER DEFAULT 0, LIMIT_TIME_RANK_01 INTEGER DEFAULT 0,
	LIMIT_TIME_RANK_02 INTEGER DEFAULT 0, FIRST_REWARD_TYPE INTEGER DEFAULT 0, FIRST_REWARD_VALUE INTEGER DEFAULT 0,
	FIRST_REWARD_COUNT INTEGER DEFAULT 0
);
-- Chapter 1 has stages 10101 -> 10102 (LIMIT_STAGE links the previous stage), chapter 2 starts at 10201.
-- MONn_UID / ITEMn_UID (the first five slots) are StageDetail UIDs the stage picks from, by their per-mille PROPERTY;
-- BOSS is the boss monster's id. A stage's monsters are the monster rows whose id names its chapter, difficulty and Stage.
INSERT INTO Stage (UID, Stage, LIST_COUNT, CHAPTER, LVOFDIFFICULTY, EXP, CEXP, GOLD, LIMIT_STAGE, BOSS, BOSS_ICON,
	MON1_UID, MON1_PROPERTY, ITEM1_UID, ITEM1_PROPERTY, MON2_UID, MON2_PROPERTY, ITEM2_UID, ITEM2_PROPERTY,
	DAILY_JOIN_LIMIT_COUNT, TICKET_TYPE, LIMIT_TIME_RANK_01, LIMIT_TIME_RANK_02, FIRST_REWARD_TYPE, FIRST_REWARD_VALUE, FIRST_REWARD_COUNT) VALUES
	(10101, 1, 1, 1, 1, 10, 20, 6, 0,     0,        '',            10101, 1000, 0, 0, 0, 0, 0, 0, 0, 1, 60, 90,  1, 0, 500),
	(10102, 2, 2, 1, 1, 12, 25, 6, 10101, 10110221, 'Boss_Icon_1', 10102, 700, 0, 0, 10101, 300, 0, 0, 0, 1, 90, 120, 2, 0, 10),
	(10201, 1, 1, 2, 1, 15, 30, 8, 10102, 0,        '',            10201, 1000, 0, 0, 0, 0, 0, 0, 5, 1, 60, 90, 1, 0, 800);

CREATE TABLE StageReward (
	UID INTEGER PRIMARY KEY, RECOMMAND_SCORE INTEGER DEFAULT 0, SCENARIO_KEY TEXT DEFAULT '', SCENARIO_TITLE TEXT DEFAULT '',
	MON1_PREFAB_ID INTEGER DEFAULT 0, ITEM1_PREFAB_ID INTEGER DEFAULT 0, MON2_PREFAB_ID INTEGER DEFAULT 0, ITEM2_PREFAB_ID INTEGER DEFAULT 0,
	MON3_PREFAB_ID INTEGER DEFAULT 0, ITEM3_PREFAB_ID INTEGER DEFAULT 0, MON4_PREFAB_ID INTEGER DEFAULT 0, ITEM4_PREFAB_ID INTEGER DEFAULT 0,
	MON5_PREFAB_ID INTEGER DEFAULT 0, ITEM5_PREFAB_ID INTEGER DEFAULT 0
);
INSERT INTO StageReward (UID, RECOMMAND_SCORE, SCENARIO_KEY, SCENARIO_TITLE, MON1_PREFAB_ID, ITEM1_PREFAB_ID, MON2_PREFAB_ID, ITEM2_PREFAB_ID) VALUES
	(10101, 100, 'SCENARIO_1_1', 'SCENARIO_TITLE_1_1', 10110112, 110000001, 10110111, 300000001),
	(10102, 200, 'SCENARIO_1_2', 'SCENARIO_TITLE_1_2', 10110221, 120000001, 10110211, 300000002),
	(10201, 300, 'SCENARIO_2_1', 'SCENARIO_TITLE_2_1', 10110112, 300000001, 0, 0);

CREATE TABLE Chapter (
	UID INTEGER PRIMARY KEY, NAME TEXT DEFAULT '', ATTR INTEGER DEFAULT 0, LEVEL INTEGER DEFAULT 0, LVOFDIFFICULTY INTEGER DEFAULT 0,
	WORLDMAP_TYPE INTEGER DEFAULT 0, BGM TEXT DEFAULT '',
	LIST_1 INTEGER DEFAULT 0, LIST_2 INTEGER DEFAULT 0, LIST_3 INTEGER DEFAULT 0, LIST_4 INTEGER DEFAULT 0, LIST_5 INTEGER DEFAULT 0,
	LIST_6 INTEGER DEFAULT 0, LIST_7 INTEGER DEFAULT 0, LIST_8 INTEGER DEFAULT 0, LIST_9 INTEGER DEFAULT 0, LIST_10 INTEGER DEFAULT 0,
	LIST_11 INTEGER DEFAULT 0, LIST_12 INTEGER DEFAULT 0, LIST_13 INTEGER DEFAULT 0, LIST_14 INTEGER DEFAULT 0, LIST_15 INTEGER DEFAULT 0,
	LIST_16 INTEGER DEFAULT 0, LIST_17 INTEGER DEFAULT 0, LIST_18 INTEGER DEFAULT 0
);
INSERT INTO Chapter (UID, NAME, ATTR, LEVEL, LVOFDIFFICULTY, WORLDMAP_TYPE, BGM, LIST_1, LIST_2) VALUES
	(1, 'CHAPTER_1', 0, 1, 1, 1, 'bgm_field', 10101, 10102),
	(2, 'CHAPTER_2', 2, 5, 1, 1, 'bgm_cave',  10201, 0);

--------------------------------------------------------------------------------------------------
-- MonsterManager: monster (key monster_id). name is a key of the monster strings slot (12). resource_char is the
-- monster's model below Global_data/; maxhp, atk and def are its health, physical power and defence; movespeed is
-- its move speed (100: a unit a second).
--------------------------------------------------------------------------------------------------
CREATE TABLE monster (
	monster_id INTEGER PRIMARY KEY, name TEXT DEFAULT '', bIsBoss INTEGER DEFAULT 0, characType INTEGER DEFAULT 0,
	lv INTEGER DEFAULT 0, basemoney INTEGER DEFAULT 0, score INTEGER DEFAULT 0, maxhp REAL DEFAULT 0, atk REAL DEFAULT 0,
	def REAL DEFAULT 0, meleeatk REAL DEFAULT 0, rangeatk REAL DEFAULT 0, critical REAL DEFAULT 0, castreduce REAL DEFAULT 0,
	castdown REAL DEFAULT 0, block REAL DEFAULT 0, blockPower REAL DEFAULT 0, blockMeleePower REAL DEFAULT 0, heal REAL DEFAULT 0,
	healPower REAL DEFAULT 0, castperfect REAL DEFAULT 0, castcantslow REAL DEFAULT 0, dodge REAL DEFAULT 0,
	buffAutoEquip INTEGER DEFAULT 0, movespeed REAL DEFAULT 0, rewardtable INTEGER DEFAULT 0, renameWeaponPattern_id INTEGER DEFAULT 0,
	renameArmourPattern_id INTEGER DEFAULT 0, renameJewelPattern_id INTEGER DEFAULT 0, AIPattern INTEGER DEFAULT 0,
	nativeanimkey TEXT DEFAULT '', attackSE TEXT DEFAULT '', cast_texture_key TEXT DEFAULT '', line_texture_key TEXT DEFAULT '',
	etc_texture_key TEXT DEFAULT '', frame_etc_key TEXT DEFAULT '', frame_body_key TEXT DEFAULT '', frame_common_key TEXT DEFAULT '',
	frame_customA_key TEXT DEFAULT '', frame_customB_key TEXT DEFAULT '', frame_customC_key TEXT DEFAULT '', description TEXT DEFAULT '',
	resource_char TEXT DEFAULT 'CHARACTER/Monster'
);
INSERT INTO monster (monster_id, name, bIsBoss, characType, lv, basemoney, score, maxhp, atk, def, meleeatk, rangeatk,
	critical, block, blockPower, dodge, movespeed, rewardtable, AIPattern, description) VALUES
	(10110112, 'MONSTER_SLIME',      0, 1, 1, 5,  10,  120,  12, 3,  12, 0,  5,  0,  1, 2,  120, 1, 0, 'MONSTER_SLIME_DESC'),
	(10110211, 'MONSTER_GOBLIN',     0, 3, 3, 8,  20,  200,  18, 5,  0,  18, 8,  5,  1, 5,  130, 1, 1, 'MONSTER_GOBLIN_DESC'),
	(10110221, 'MONSTER_STONE_GIANT', 1, 1, 5, 50, 100, 1500, 40, 20, 40, 0,  10, 20, 2, 0,  80, 2, 1, 'MONSTER_STONE_GIANT_DESC');

--------------------------------------------------------------------------------------------------
-- RewardManager: table_reward, table_reward_pattern (key uid).
--------------------------------------------------------------------------------------------------
CREATE TABLE table_reward (
	uid INTEGER PRIMARY KEY,
	itemTypeUID1 INTEGER DEFAULT 0, itemTypeCount1 INTEGER DEFAULT 0, itemProbability1 REAL DEFAULT 0,
	itemTypeUID2 INTEGER DEFAULT 0, itemTypeCount2 INTEGER DEFAULT 0, itemProbability2 REAL DEFAULT 0,
	itemTypeUID3 INTEGER DEFAULT 0, itemTypeCount3 INTEGER DEFAULT 0, itemProbability3 REAL DEFAULT 0,
	itemTypeUID4 INTEGER DEFAULT 0, itemTypeCount4 INTEGER DEFAULT 0, itemProbability4 REAL DEFAULT 0,
	itemTypeUID5 INTEGER DEFAULT 0, itemTypeCount5 INTEGER DEFAULT 0, itemProbability5 REAL DEFAULT 0,
	itemTypeUID6 INTEGER DEFAULT 0, itemTypeCount6 INTEGER DEFAULT 0, itemProbability6 REAL DEFAULT 0,
	itemTypeUID7 INTEGER DEFAULT 0, itemTypeCount7 INTEGER DEFAULT 0, itemProbability7 REAL DEFAULT 0,
	itemTypeUID8 INTEGER DEFAULT 0, itemTypeCount8 INTEGER DEFAULT 0, itemProbability8 REAL DEFAULT 0,
	itemTypeUID9 INTEGER DEFAULT 0, itemTypeCount9 INTEGER DEFAULT 0, itemProbability9 REAL DEFAULT 0,
	itemTypeUID10 INTEGER DEFAULT 0, itemTypeCount10 INTEGER DEFAULT 0, itemProbability10 REAL DEFAULT 0
);
INSERT INTO table_reward (uid, itemTypeUID1, itemTypeCount1, itemProbability1, itemTypeUID2, itemTypeCount2, itemProbability2,
	itemTypeUID3, itemTypeCount3, itemProbability3) VALUES
	(1, 300000001, 1, 50, 300000002, 1, 30, 110000001, 1, 20),
	(2, 300000003, 2, 60, 600000001, 1, 30, 120000002, 1, 10);

CREATE TABLE table_reward_pattern (
	uid INTEGER PRIMARY KEY, pattern INTEGER DEFAULT 0,
	itemTypeUID1 INTEGER DEFAULT 0, itemTypeUID2 INTEGER DEFAULT 0, itemTypeUID3 INTEGER DEFAULT 0, itemTypeUID4 INTEGER DEFAULT 0,
	itemTypeUID5 INTEGER DEFAULT 0, itemTypeUID6 INTEGER DEFAULT 0, itemTypeUID7 INTEGER DEFAULT 0, itemTypeUID8 INTEGER DEFAULT 0,
	itemTypeUID9 INTEGER DEFAULT 0, itemTypeUID10 INTEGER DEFAULT 0,
	itemProbability1 REAL DEFAULT 0, itemProbability2 REAL DEFAULT 0, itemProbability3 REAL DEFAULT 0, itemProbability4 REAL DEFAULT 0,
	itemProbability5 REAL DEFAULT 0, itemProbability6 REAL DEFAULT 0, itemProbability7 REAL DEFAULT 0, itemProbability8 REAL DEFAULT 0,
	itemProbability9 REAL DEFAULT 0, itemProbability10 REAL DEFAULT 0
);
-- pattern / itemTypeUIDn are reward uids of table_reward, each with its probability.
INSERT INTO table_reward_pattern (uid, pattern, itemProbability1, itemTypeUID1, itemProbability2) VALUES
	(1, 1, 70, 2, 30);

--------------------------------------------------------------------------------------------------
-- Heroes. StatusManager: tbl_character_knight .. tbl_character_priest (key status_type, the
-- StatusManager.STR_KEY names; ratios per thousand). ExpManager: NeedCharExpForLevel,
-- AccountExpInfo, NeedGuildExpForLevel (key Level).
--------------------------------------------------------------------------------------------------
CREATE TABLE tbl_character_knight (status_type TEXT PRIMARY KEY, extend_constitution REAL DEFAULT 0, extend_intelligence REAL DEFAULT 0, extend_strength REAL DEFAULT 0, extend_dexterity REAL DEFAULT 0, input_opt REAL DEFAULT 0);
CREATE TABLE tbl_character_rogue  (status_type TEXT PRIMARY KEY, extend_constitution REAL DEFAULT 0, extend_intelligence REAL DEFAULT 0, extend_strength REAL DEFAULT 0, extend_dexterity REAL DEFAULT 0, input_opt REAL DEFAULT 0);
CREATE TABLE tbl_character_archer (status_type TEXT PRIMARY KEY, extend_constitution REAL DEFAULT 0, extend_intelligence REAL DEFAULT 0, extend_strength REAL DEFAULT 0, extend_dexterity REAL DEFAULT 0, input_opt REAL DEFAULT 0);
CREATE TABLE tbl_character_wize   (status_type TEXT PRIMARY KEY, extend_constitution REAL DEFAULT 0, extend_intelligence REAL DEFAULT 0, extend_strength REAL DEFAULT 0, extend_dexterity REAL DEFAULT 0, input_opt REAL DEFAULT 0);
CREATE TABLE tbl_character_priest (status_type TEXT PRIMARY KEY, extend_constitution REAL DEFAULT 0, extend_intelligence REAL DEFAULT 0, extend_strength REAL DEFAULT 0, extend_dexterity REAL DEFAULT 0, input_opt REAL DEFAULT 0);
INSERT INTO tbl_character_knight (status_type, extend_constitution, extend_intelligence, extend_strength, extend_dexterity, input_opt) VALUES
	('status_info_idx_power', 0, 0, 2000, 500, 0), ('status_info_idx_defense', 1000, 0, 500, 0, 0), ('status_info_idx_health_point', 10000, 0, 0, 0, 0),
	('status_info_idx_magic_power', 0, 1000, 0, 0, 0), ('status_info_idx_magic_defense', 500, 500, 0, 0, 0);
INSERT INTO tbl_character_rogue (status_type, extend_constitution, extend_intelligence, extend_strength, extend_dexterity, input_opt) VALUES
	('status_info_idx_power', 0, 0, 500, 2000, 0), ('status_info_idx_defense', 700, 0, 0, 300, 0), ('status_info_idx_health_point', 8000, 0, 0, 0, 0),
	('status_info_idx_critical_per', 0, 0, 0, 100, 50);
INSERT INTO tbl_character_archer (status_type, extend_constitution, extend_intelligence, extend_strength, extend_dexterity, input_opt) VALUES
	('status_info_idx_power', 0, 0, 300, 2200, 0), ('status_info_idx_defense', 600, 0, 0, 200, 0), ('status_info_idx_health_point', 7000, 0, 0, 0, 0);
INSERT INTO tbl_character_wize (status_type, extend_constitution, extend_intelligence, extend_strength, extend_dexterity, input_opt) VALUES
	('status_info_idx_magic_power', 0, 2500, 0, 0, 0), ('status_info_idx_defense', 500, 0, 0, 0, 0), ('status_info_idx_health_point', 6000, 0, 0, 0, 0);
INSERT INTO tbl_character_priest (status_type, extend_constitution, extend_intelligence, extend_strength, extend_dexterity, input_opt) VALUES
	('status_info_idx_magic_power', 0, 2000, 0, 0, 0), ('status_info_idx_defense', 600, 300, 0, 0, 0), ('status_info_idx_health_point', 7000, 0, 0, 0, 0);

CREATE TABLE NeedCharExpForLevel (Level INTEGER PRIMARY KEY, NeedExp INTEGER DEFAULT 0);
INSERT INTO NeedCharExpForLevel (Level, NeedExp) VALUES (1, 100), (2, 250), (3, 500), (4, 900), (5, 0);
CREATE TABLE AccountExpInfo (Level INTEGER PRIMARY KEY, NeedExp INTEGER DEFAULT 0, ActionLimit INTEGER DEFAULT 0);
INSERT INTO AccountExpInfo (Level, NeedExp, ActionLimit) VALUES (1, 50, 30), (2, 120, 32), (3, 250, 34), (4, 400, 36), (5, 0, 38);
CREATE TABLE NeedGuildExpForLevel (Level INTEGER PRIMARY KEY, NeedExp INTEGER DEFAULT 0, MaxPerson INTEGER DEFAULT 0);
INSERT INTO NeedGuildExpForLevel (Level, NeedExp, MaxPerson) VALUES (1, 1000, 10), (2, 3000, 15), (3, 0, 20);

--------------------------------------------------------------------------------------------------
-- ShopDataManager: ShopIap, ShopGold, ShopActionPoint, ShopSummon, ShopGuildItem, ShopDungeon,
-- ShopArena (key ProductIndex). ProductName is a key of the shop strings slot (14).
-- ShopKey of ShopIap is the store product id IAPInstance buys.
--------------------------------------------------------------------------------------------------
CREATE TABLE ShopIap (
	ProductIndex INTEGER PRIMARY KEY, ProductName TEXT DEFAULT '', ShopKey TEXT DEFAULT '', ProvideType INTEGER DEFAULT 0,
	ShowOnOff INTEGER DEFAULT 0, ProductEffList INTEGER DEFAULT 0, ItemIconResName TEXT DEFAULT ''
);
INSERT INTO ShopIap (ProductIndex, ProductName, ShopKey, ProvideType, ShowOnOff, ProductEffList, ItemIconResName) VALUES
	(1, 'SHOP_GEM_SMALL',  'test.gems.100',  0, 1, 0, 'Icon_Gem_Small'),
	(2, 'SHOP_GEM_LARGE',  'test.gems.500',  0, 1, 1, 'Icon_Gem_Large'),
	(3, 'SHOP_GEM_HIDDEN', 'test.gems.1000', 0, 0, 0, 'Icon_Gem_Large');
-- SkuDummyListManager: content_item_sku, the store prices IAPInstance falls back to when the store answers no list.
CREATE TABLE content_item_sku (item_id TEXT PRIMARY KEY, amount TEXT DEFAULT '', currency_symbol TEXT DEFAULT '', currency_cd TEXT DEFAULT '');
INSERT INTO content_item_sku (item_id, amount, currency_symbol, currency_cd) VALUES
	('test.gems.100', '0.99', '$', 'USD'), ('test.gems.500', '4.99', '$', 'USD'), ('test.gems.1000', '9.99', '$', 'USD');

CREATE TABLE ShopGold (
	ProductIndex INTEGER PRIMARY KEY, ProductName TEXT DEFAULT '', Count INTEGER DEFAULT 0, NeedCash REAL DEFAULT 0,
	ProductEffList INTEGER DEFAULT 0, ItemIconResName TEXT DEFAULT ''
);
INSERT INTO ShopGold (ProductIndex, ProductName, Count, NeedCash, ProductEffList, ItemIconResName) VALUES
	(1, 'SHOP_GOLD_SMALL', 1000, 10, 0, 'Icon_Gold'),
	(2, 'SHOP_GOLD_LARGE', 6000, 50, 1, 'Icon_Gold');

CREATE TABLE ShopActionPoint (
	ProductIndex INTEGER PRIMARY KEY, ProductName TEXT DEFAULT '', PremiumMember INTEGER DEFAULT 0, Count INTEGER DEFAULT 0,
	NeedCash REAL DEFAULT 0, ProductEffList INTEGER DEFAULT 0, ItemIconResName TEXT DEFAULT ''
);
INSERT INTO ShopActionPoint (ProductIndex, ProductName, PremiumMember, Count, NeedCash, ProductEffList, ItemIconResName) VALUES
	(1, 'SHOP_ACTION_30', 0, 30, 5, 0, 'Icon_Action'),
	(2, 'SHOP_ACTION_60', 1, 60, 8, 0, 'Icon_Action');

CREATE TABLE ShopSummon (
	ProductIndex INTEGER PRIMARY KEY, ProductName TEXT DEFAULT '', SummonCategoryCode INTEGER DEFAULT 0, TargetUID INTEGER DEFAULT 0,
	Count INTEGER DEFAULT 0, NeedCostType INTEGER DEFAULT 0, Cost REAL DEFAULT 0, FreeDuration INTEGER DEFAULT 0,
	ShowOnOff INTEGER DEFAULT 0, ProductEffList INTEGER DEFAULT 0, ItemIconResName TEXT DEFAULT ''
);
INSERT INTO ShopSummon (ProductIndex, ProductName, SummonCategoryCode, TargetUID, Count, NeedCostType, Cost, FreeDuration, ShowOnOff, ProductEffList, ItemIconResName) VALUES
	(1, 'SHOP_SUMMON_ONE', 1, 0, 1,  4, 30,  86400, 1, 0, 'Icon_Summon'),
	(2, 'SHOP_SUMMON_TEN', 1, 0, 10, 4, 270, 0,     1, 1, 'Icon_Summon'),
	(3, 'SHOP_SUMMON_SOUL_ARMOR', 2, 200000001, 1, 4, 100, 0, 2, 0, 'Icon_Summon'),
	(4, 'SHOP_SUMMON_GOLD', 1, 0, 1, 5, 600, 0, 1, 0, 'Icon_Summon');

CREATE TABLE ShopGuildItem (
	ProductIndex INTEGER PRIMARY KEY, ProductName TEXT DEFAULT '', EventGoodsType INTEGER DEFAULT 0, TargetUID INTEGER DEFAULT 0,
	LimitGuildLevel INTEGER DEFAULT 0, NeedContribute REAL DEFAULT 0, ItemIconResName TEXT DEFAULT ''
);
INSERT INTO ShopGuildItem (ProductIndex, ProductName, EventGoodsType, TargetUID, LimitGuildLevel, NeedContribute, ItemIconResName) VALUES
	(1, 'SHOP_GUILD_ORE', 1, 300000001, 1, 50, 'Icon_Iron_Ore');

CREATE TABLE ShopDungeon (
	ProductIndex INTEGER PRIMARY KEY, ProductName TEXT DEFAULT '', TargetItemType INTEGER DEFAULT 0, TargetUID INTEGER DEFAULT 0,
	Count INTEGER DEFAULT 0, NeedDungeonScore REAL DEFAULT 0, EventGoodsType INTEGER DEFAULT 0, LimitTargetGrade INTEGER DEFAULT 0,
	LimitChapter INTEGER DEFAULT 0, ProductEffList INTEGER DEFAULT 0, ItemIconResName TEXT DEFAULT ''
);
INSERT INTO ShopDungeon (ProductIndex, ProductName, TargetItemType, TargetUID, Count, NeedDungeonScore, EventGoodsType, LimitTargetGrade, LimitChapter, ItemIconResName) VALUES
	(1, 'SHOP_RAID_SWORD', 1, 110000002, 1, 300, 1, 2, 1, 'Icon_Sword'),
	(2, 'SHOP_RAID_ORE',   3, 300000003, 5, 100, 1, 1, 1, 'Icon_Cloth_Roll');

CREATE TABLE ShopArena (
	ProductIndex INTEGER PRIMARY KEY, ProductName TEXT DEFAULT '', EventGoodsType INTEGER DEFAULT 0, TargetItemType INTEGER DEFAULT 0,
	TargetUID INTEGER DEFAULT 0, Count INTEGER DEFAULT 0, NeedArenaPoint REAL DEFAULT 0, ItemIconResName TEXT DEFAULT '',
	ProductEffList INTEGER DEFAULT 0, LimitTargetGrade INTEGER DEFAULT 0, LimitChapter INTEGER DEFAULT 0
);
INSERT INTO ShopArena (ProductIndex, ProductName, EventGoodsType, TargetItemType, TargetUID, Count, NeedArenaPoint, ItemIconResName, LimitTargetGrade, LimitChapter) VALUES
	(1, 'SHOP_ARENA_ARMOR', 1, 1, 120000002, 1, 500, 'Icon_Armor', 2, 1),
	(2, 'SHOP_ARENA_JEWEL', 1, 6, 600000001, 1, 200, 'Icon_Red_Jewel', 3, 1);

--------------------------------------------------------------------------------------------------
-- AchievementManager: Achievement (key Achieve_ID, DBDATA names). Title and desc are keys of the
-- achievement strings slot (4). The row key is "{category}_{Achieve_Condition_Detail}_{sub id}",
-- the form AddAchieveUpdateList's updates are matched by (detail = an eAchieveKeyType name).
--------------------------------------------------------------------------------------------------
CREATE TABLE Achievement (
	Achieve_ID INTEGER PRIMARY KEY, Achieve_Category INTEGER DEFAULT 0, Limit_Account_Level INTEGER DEFAULT 0,
	Pre_Achieve_ID INTEGER DEFAULT 0, Next_Achieve_ID INTEGER DEFAULT 0, Achieve_Title TEXT DEFAULT '', Achieve_Desc TEXT DEFAULT '',
	Achieve_Condition_Detail TEXT DEFAULT '', Achieve_Condition_Sub_ID INTEGER DEFAULT 0, Achieve_Condition_Value INTEGER DEFAULT 0,
	Complete_Reward_Type INTEGER DEFAULT 0, Complete_Reward_ID INTEGER DEFAULT 0, Complete_Reward_Value INTEGER DEFAULT 0,
	IsEnable INTEGER DEFAULT 0, Achieve_Link_Type INTEGER DEFAULT 0, Market_Achieve_ID TEXT DEFAULT 'null', Achieve_Atlas TEXT DEFAULT ''
);
INSERT INTO Achievement (Achieve_ID, Achieve_Category, Limit_Account_Level, Pre_Achieve_ID, Next_Achieve_ID, Achieve_Title, Achieve_Desc,
	Achieve_Condition_Detail, Achieve_Condition_Sub_ID, Achieve_Condition_Value, Complete_Reward_Type, Complete_Reward_ID,
	Complete_Reward_Value, IsEnable, Achieve_Atlas) VALUES
	(1, 1, 1, 0, 0, 'ACHIEVE_DAILY_LOGIN', 'ACHIEVE_DAILY_LOGIN_DESC', 'COUNT_ACCOUNT', 1, 1, 1, 0, 100, 1, 'Icon_Achieve'),
	(2, 1, 1, 0, 0, 'ACHIEVE_DAILY_CLEAR', 'ACHIEVE_DAILY_CLEAR_DESC', 'COUNT_CLEAR_NORM_CHAPTER', 1, 3, 2, 0, 10, 1, 'Icon_Achieve'),
	(3, 1, 1, 0, 0, 'ACHIEVE_DAILY_ALL', 'ACHIEVE_DAILY_ALL_DESC', 'ACHIEVEMENT_COUNT', 1, 2, 7, 0, 1, 1, 'Icon_Achieve'),
	(4, 2, 1, 0, 0, 'ACHIEVE_CHALLENGE_LEVEL', 'ACHIEVE_CHALLENGE_LEVEL_DESC', 'ACCOUNT', 1, 5, 2, 0, 50, 1, 'Icon_Achieve'),
	(5, 3, 1, 0, 6, 'ACHIEVE_CHAPTER_1', 'ACHIEVE_CHAPTER_1_DESC', 'CLEAR_NORM_CHAPTER', 1, 1, 1, 0, 1000, 1, 'Icon_Achieve'),
	(6, 3, 5, 5, 0, 'ACHIEVE_CHAPTER_2', 'ACHIEVE_CHAPTER_2_DESC', 'CLEAR_NORM_CHAPTER', 1, 2, 2, 0, 100, 1, 'Icon_Achieve'),
	(7, 1, 1, 0, 0, 'ACHIEVE_DAILY_GACHA', 'ACHIEVE_DAILY_GACHA_DESC', 'COUNT_GACHABOX', 0, 1, 1, 0, 100, 1, 'Icon_Achieve');

--------------------------------------------------------------------------------------------------
-- ArenaRewardDataManager: ranking_reward (key UID). Slot n is TYPEn (eREWARDTYPE), CODEn, COUNTn.
--------------------------------------------------------------------------------------------------
CREATE TABLE ranking_reward (
	UID INTEGER PRIMARY KEY,
	TYPE1 INTEGER DEFAULT 0, CODE1 INTEGER DEFAULT 0, COUNT1 INTEGER DEFAULT 0, TYPE2 INTEGER DEFAULT 0, CODE2 INTEGER DEFAULT 0, COUNT2 INTEGER DEFAULT 0,
	TYPE3 INTEGER DEFAULT 0, CODE3 INTEGER DEFAULT 0, COUNT3 INTEGER DEFAULT 0, TYPE4 INTEGER DEFAULT 0, CODE4 INTEGER DEFAULT 0, COUNT4 INTEGER DEFAULT 0,
	TYPE5 INTEGER DEFAULT 0, CODE5 INTEGER DEFAULT 0, COUNT5 INTEGER DEFAULT 0, ICON_NAME TEXT DEFAULT '', TOOLTIP_YO TEXT DEFAULT ''
);
INSERT INTO ranking_reward (UID, TYPE1, CODE1, COUNT1, TYPE2, CODE2, COUNT2, ICON_NAME, TOOLTIP_YO) VALUES
	(1, 2, 0, 500, 1, 0, 50000, 'Icon_Rank_1', 'ARENA_REWARD_RANK_1'),
	(2, 2, 0, 300, 1, 0, 30000, 'Icon_Rank_2', 'ARENA_REWARD_RANK_2'),
	(3, 2, 0, 100, 0, 0, 0,     'Icon_Rank_3', 'ARENA_REWARD_RANK_3');

--------------------------------------------------------------------------------------------------
-- WorldBossManager: DT_WorldBossInfo, DT_WorldBossRewardInfo, DT_WorldBossRewardPatternGroupInfo
-- (key UID). StageName is a key of the monster strings slot (12).
--------------------------------------------------------------------------------------------------
CREATE TABLE DT_WorldBossInfo (
	UID INTEGER PRIMARY KEY, StageName TEXT DEFAULT '', NotCheckBoss INTEGER DEFAULT 0, MeeleRemoteType INTEGER DEFAULT 0,
	DifficultyLevel INTEGER DEFAULT 0, Level INTEGER DEFAULT 0, ClearRewardGamemoney INTEGER DEFAULT 0, ClearRewardScore INTEGER DEFAULT 0,
	LimitPlayTime INTEGER DEFAULT 0, Maxpeople INTEGER DEFAULT 0, MIN_HP REAL DEFAULT 0, MiNBOD REAL DEFAULT 0, MIN_DEF REAL DEFAULT 0,
	MIN_MDEF REAL DEFAULT 0, MIN_SIGHT REAL DEFAULT 0, MIN_FIND REAL DEFAULT 0, MIN_SPEED REAL DEFAULT 0, MIN_CRITICAL REAL DEFAULT 0,
	MIN_CRITICAL_DAMAGE REAL DEFAULT 0, MINATT_Distance REAL DEFAULT 0, MIN_ACC REAL DEFAULT 0, MINACC_D REAL DEFAULT 0,
	MINACC_M REAL DEFAULT 0, MINACC_O REAL DEFAULT 0, MIN_AVE REAL DEFAULT 0, MINATT_P REAL DEFAULT 0, ElementType INTEGER DEFAULT 0,
	MIN_ELEMENTALDAMAGE REAL DEFAULT 0, REWARD_PATTERN_UID INTEGER DEFAULT 0, REWARD_GROUP_UID1 INTEGER DEFAULT 0,
	REWARD_GROUP_UID2 INTEGER DEFAULT 0, REWARD_GROUP_UID3 INTEGER DEFAULT 0, AIPatternInfo INTEGER DEFAULT 0,
	RESPATH_MONSTER TEXT DEFAULT '', ModelName TEXT DEFAULT '', BOSS_IMG TEXT DEFAULT '', BOSS_NAME_IMG TEXT DEFAULT '',
	BATTLE_BACK_IMG TEXT DEFAULT '', ENCOUNT_SOUND TEXT DEFAULT '', ENCOUNT_BACK_IMG TEXT DEFAULT '', INFORMEL_BACK_IMG TEXT DEFAULT '',
	INFORMEL_SOUND TEXT DEFAULT '', EXTRA_BACK_IMG TEXT DEFAULT '', BossATLAS TEXT DEFAULT '', AssetPath TEXT DEFAULT '',
	BGM TEXT DEFAULT '', LoadingImageID INTEGER DEFAULT 0, StageDescriptionText TEXT DEFAULT ''
);
INSERT INTO DT_WorldBossInfo (UID, StageName, NotCheckBoss, MeeleRemoteType, DifficultyLevel, Level, ClearRewardGamemoney,
	ClearRewardScore, LimitPlayTime, Maxpeople, MIN_HP, MIN_DEF, MIN_MDEF, MIN_CRITICAL, MINATT_Distance, MIN_ACC, MIN_AVE, MINATT_P,
	ElementType, REWARD_PATTERN_UID, REWARD_GROUP_UID1, REWARD_GROUP_UID2, BGM, LoadingImageID, StageDescriptionText) VALUES
	(1, 'WORLDBOSS_FIRE_DRAKE', 1, 13, 1, 10, 5000, 1000, 300, 10, 500000, 50, 40, 5, 3, 90, 2, 150, 4, 1, 1, 2, 'bgm_boss', 1, 'WORLDBOSS_FIRE_DRAKE_DESC'),
	(2, 'WORLDBOSS_SHADOW_WOLF', 1, 13, 2, 20, 9000, 2000, 300, 10, 900000, 80, 60, 8, 2, 95, 5, 250, 6, 1, 1, 0, 'bgm_boss', 1, 'WORLDBOSS_SHADOW_WOLF_DESC');

CREATE TABLE DT_WorldBossRewardInfo (
	UID INTEGER PRIMARY KEY,
	REWARD_TYPE_1 INTEGER DEFAULT 0, REWARD_ITEM_1 INTEGER DEFAULT 0, REWARD_COUNT_1 INTEGER DEFAULT 0, REWARD_PROPERTY_1 INTEGER DEFAULT 0,
	REWARD_TYPE_2 INTEGER DEFAULT 0, REWARD_ITEM_2 INTEGER DEFAULT 0, REWARD_COUNT_2 INTEGER DEFAULT 0, REWARD_PROPERTY_2 INTEGER DEFAULT 0,
	REWARD_TYPE_3 INTEGER DEFAULT 0, REWARD_ITEM_3 INTEGER DEFAULT 0, REWARD_COUNT_3 INTEGER DEFAULT 0, REWARD_PROPERTY_3 INTEGER DEFAULT 0,
	REWARD_TYPE_4 INTEGER DEFAULT 0, REWARD_ITEM_4 INTEGER DEFAULT 0, REWARD_COUNT_4 INTEGER DEFAULT 0, REWARD_PROPERTY_4 INTEGER DEFAULT 0,
	REWARD_TYPE_5 INTEGER DEFAULT 0, REWARD_ITEM_5 INTEGER DEFAULT 0, REWARD_COUNT_5 INTEGER DEFAULT 0, REWARD_PROPERTY_5 INTEGER DEFAULT 0,
	REWARD_TYPE_6 INTEGER DEFAULT 0, REWARD_ITEM_6 INTEGER DEFAULT 0, REWARD_COUNT_6 INTEGER DEFAULT 0, REWARD_PROPERTY_6 INTEGER DEFAULT 0,
	REWARD_TYPE_7 INTEGER DEFAULT 0, REWARD_ITEM_7 INTEGER DEFAULT 0, REWARD_COUNT_7 INTEGER DEFAULT 0, REWARD_PROPERTY_7 INTEGER DEFAULT 0,
	REWARD_TYPE_8 INTEGER DEFAULT 0, REWARD_ITEM_8 INTEGER DEFAULT 0, REWARD_COUNT_8 INTEGER DEFAULT 0, REWARD_PROPERTY_8 INTEGER DEFAULT 0,
	REWARD_TYPE_9 INTEGER DEFAULT 0, REWARD_ITEM_9 INTEGER DEFAULT 0, REWARD_COUNT_9 INTEGER DEFAULT 0, REWARD_PROPERTY_9 INTEGER DEFAULT 0,
	REWARD_TYPE_10 INTEGER DEFAULT 0, REWARD_ITEM_10 INTEGER DEFAULT 0, REWARD_COUNT_10 INTEGER DEFAULT 0, REWARD_PROPERTY_10 INTEGER DEFAULT 0
);
INSERT INTO DT_WorldBossRewardInfo (UID, REWARD_TYPE_1, REWARD_ITEM_1, REWARD_COUNT_1, REWARD_PROPERTY_1,
	REWARD_TYPE_2, REWARD_ITEM_2, REWARD_COUNT_2, REWARD_PROPERTY_2) VALUES
	(1, 1, 0, 3000, 100, 2, 0, 50, 100),
	(2, 0, 300000003, 3, 60, 0, 600000001, 1, 40);

CREATE TABLE DT_WorldBossRewardPatternGroupInfo (
	UID INTEGER PRIMARY KEY, PATTERN_UID1 INTEGER DEFAULT 0, PATTERN_UID2 INTEGER DEFAULT 0, PATTERN_UID3 INTEGER DEFAULT 0, PATTERN_UID4 INTEGER DEFAULT 0
);
INSERT INTO DT_WorldBossRewardPatternGroupInfo (UID, PATTERN_UID1, PATTERN_UID2) VALUES (1, 1, 2);

--------------------------------------------------------------------------------------------------
-- OrdealSeaTableManager: ORDEALASEA_EVENT_ELEMENT, ORDEALASEA_MAP_ELEMENT, ORDEALASEA_SHIP_ELEMENT,
-- ORDEALASEA_STAGE_ELEMENT, ORDEALASEA_REWARD_ELEMENT (keys Ordealasea_*_ID).
-- Stage types in the table count from 1. Reward rows are keyed by their lowest stage.
-- Ordealasea_Monster_Level is per mille of the monsters' stats (AbillityInfo.EnchantMonster: 1000 keeps them).
--------------------------------------------------------------------------------------------------
CREATE TABLE ORDEALASEA_EVENT_ELEMENT (
	Ordealasea_Event_ID INTEGER PRIMARY KEY, Event_Type INTEGER DEFAULT 0, Event_RewardType INTEGER DEFAULT 0,
	Event_BuffOptionType INTEGER DEFAULT 0, Event_RewardValue INTEGER DEFAULT 0, Ordealasea_Event_Scene TEXT DEFAULT '',
	Ordealasea_Event_Title TEXT DEFAULT '', Ordealasea_Event_Desc TEXT DEFAULT ''
);
INSERT INTO ORDEALASEA_EVENT_ELEMENT (Ordealasea_Event_ID, Event_Type, Event_RewardType, Event_BuffOptionType, Event_RewardValue,
	Ordealasea_Event_Scene, Ordealasea_Event_Title, Ordealasea_Event_Desc) VALUES
	(1, 1, 1, 0, 500, 'Event_Treasure', 'ORDEAL_EVENT_TREASURE', 'ORDEAL_EVENT_TREASURE_DESC'),
	(2, 2, 2, 9, 10, 'Event_Shrine', 'ORDEAL_EVENT_SHRINE', 'ORDEAL_EVENT_SHRINE_DESC');

CREATE TABLE ORDEALASEA_MAP_ELEMENT (Ordealasea_Map_ID INTEGER PRIMARY KEY, Ordealasea_Map_Res TEXT DEFAULT '', Ordealasea_Map_StagePattern INTEGER DEFAULT 0);
INSERT INTO ORDEALASEA_MAP_ELEMENT (Ordealasea_Map_ID, Ordealasea_Map_Res, Ordealasea_Map_StagePattern) VALUES (1, 'Sea_Map_1', 3), (2, 'Sea_Map_2', 4);

CREATE TABLE ORDEALASEA_SHIP_ELEMENT (
	Ordealasea_Ship_ID INTEGER PRIMARY KEY, Ordealasea_Ship_Name TEXT DEFAULT '', Ordealasea_Ship_Desc TEXT DEFAULT '',
	Ordealasea_Ship_CostType INTEGER DEFAULT 0, Ordealasea_Ship_CostValue INTEGER DEFAULT 0, Ordealasea_Ship_MaxPoint INTEGER DEFAULT 0,
	Ordealasea_Ship_RecoverValue INTEGER DEFAULT 0, Ordealasea_Ship_Res TEXT DEFAULT '', Ordealasea_Ship_NextShipID INTEGER DEFAULT 0
);
INSERT INTO ORDEALASEA_SHIP_ELEMENT (Ordealasea_Ship_ID, Ordealasea_Ship_Name, Ordealasea_Ship_Desc, Ordealasea_Ship_CostType,
	Ordealasea_Ship_CostValue, Ordealasea_Ship_MaxPoint, Ordealasea_Ship_RecoverValue, Ordealasea_Ship_Res, Ordealasea_Ship_NextShipID) VALUES
	(1, 'ORDEAL_SHIP_RAFT', 'ORDEAL_SHIP_RAFT_DESC', 5, 0, 5, 1, 'Ship_Raft', 2),
	(2, 'ORDEAL_SHIP_SLOOP', 'ORDEAL_SHIP_SLOOP_DESC', 4, 100, 8, 2, 'Ship_Sloop', 0);

CREATE TABLE ORDEALASEA_STAGE_ELEMENT (
	Ordealasea_Stage_ID INTEGER PRIMARY KEY, Ordealasea_Stage_Type INTEGER DEFAULT 0, Ordealasea_Stage_Point INTEGER DEFAULT 0,
	Ordealasea_Stage_Element INTEGER DEFAULT 0, Ordealasea_Monster_ID1 INTEGER DEFAULT 0, Ordealasea_Monster_ID2 INTEGER DEFAULT 0,
	Ordealasea_Monster_ID3 INTEGER DEFAULT 0, Ordealasea_Monster_ID4 INTEGER DEFAULT 0, Ordealasea_Monster_ID5 INTEGER DEFAULT 0,
	Ordealasea_Monster_Level INTEGER DEFAULT 0, Ordealasea_NextStageID1 INTEGER DEFAULT 0, Ordealasea_NextStageID2 INTEGER DEFAULT 0,
	Ordealasea_Reward_ID INTEGER DEFAULT 0, Ordealasea_BgImageRes TEXT DEFAULT '', Ordealasea_BGMRes TEXT DEFAULT '',
	Ordealasea_Monster_UserArenaRank INTEGER DEFAULT 0
);
INSERT INTO ORDEALASEA_STAGE_ELEMENT (Ordealasea_Stage_ID, Ordealasea_Stage_Type, Ordealasea_Stage_Point, Ordealasea_Stage_Element,
	Ordealasea_Monster_ID1, Ordealasea_Monster_ID2, Ordealasea_Monster_Level, Ordealasea_NextStageID1, Ordealasea_NextStageID2,
	Ordealasea_Reward_ID, Ordealasea_BgImageRes, Ordealasea_BGMRes) VALUES
	(1, 1, 1, 2, 10110112, 10110211, 1000, 2, 3, 1, 'Bg_Sea_1', 'bgm_sea'),
	(2, 2, 2, 4, 10110211, 0,        1600, 4, 0, 1, 'Bg_Sea_1', 'bgm_sea'),
	(3, 1, 2, 3, 10110112, 10110112, 1600, 4, 0, 1, 'Bg_Sea_2', 'bgm_sea'),
	(4, 3, 3, 6, 10110221, 0,        2400, 0, 0, 4, 'Bg_Sea_2', 'bgm_boss');

CREATE TABLE ORDEALASEA_REWARD_ELEMENT (
	Ordealasea_Reward_ID INTEGER PRIMARY KEY, Max_Stage INTEGER DEFAULT 0, Reward_Type_1 INTEGER DEFAULT 0, Reward_Code_1 INTEGER DEFAULT 0,
	Reward_Count_1 INTEGER DEFAULT 0, Reward_Type_2 INTEGER DEFAULT 0, Reward_Code_2 INTEGER DEFAULT 0, Reward_Count_2 INTEGER DEFAULT 0,
	AAA TEXT DEFAULT ''
);
INSERT INTO ORDEALASEA_REWARD_ELEMENT (Ordealasea_Reward_ID, Max_Stage, Reward_Type_1, Reward_Code_1, Reward_Count_1, Reward_Type_2, Reward_Code_2, Reward_Count_2) VALUES
	(1, 3, 1, 0, 1000, 0, 300000001, 2),
	(4, 10, 2, 0, 30, 0, 600000001, 1);

--------------------------------------------------------------------------------------------------
-- WeekRaidManager: RaidInfo (key UID). RaidName is a key of the raid strings slot (13).
--------------------------------------------------------------------------------------------------
CREATE TABLE RaidInfo (
	UID INTEGER PRIMARY KEY, RaidName TEXT DEFAULT '', Difficulty TEXT DEFAULT '', Img TEXT DEFAULT '', BossPatternDesc TEXT DEFAULT '',
	StageUID INTEGER DEFAULT 0, RecommendHeroLv INTEGER DEFAULT 0,
	"0Hero_UID" INTEGER DEFAULT 0, "0Hero_SkillUID1" INTEGER DEFAULT 0, "0Hero_SkillUpValue1" INTEGER DEFAULT 0, "0Hero_SkillUID2" INTEGER DEFAULT 0,
	"0Hero_SkillUpValue2" INTEGER DEFAULT 0, "0Hero_SkillUID3" INTEGER DEFAULT 0, "0Hero_SkillUpValue3" INTEGER DEFAULT 0, "0Hero_Desc" TEXT DEFAULT '',
	"0Hero_RecommendSetUID" INTEGER DEFAULT 0, "0Hero_RecommendSetItemGrade" INTEGER DEFAULT 0,
	"1Hero_UID" INTEGER DEFAULT 0, "1Hero_SkillUID1" INTEGER DEFAULT 0, "1Hero_SkillUpValue1" INTEGER DEFAULT 0, "1Hero_SkillUID2" INTEGER DEFAULT 0,
	"1Hero_SkillUpValue2" INTEGER DEFAULT 0, "1Hero_SkillUID3" INTEGER DEFAULT 0, "1Hero_SkillUpValue3" INTEGER DEFAULT 0, "1Hero_Desc" TEXT DEFAULT '',
	"1Hero_RecommendSetUID" INTEGER DEFAULT 0, "1Hero_RecommendSetItemGrade" INTEGER DEFAULT 0,
	"2Hero_UID" INTEGER DEFAULT 0, "2Hero_SkillUID1" INTEGER DEFAULT 0, "2Hero_SkillUpValue1" INTEGER DEFAULT 0, "2Hero_SkillUID2" INTEGER DEFAULT 0,
	"2Hero_SkillUpValue2" INTEGER DEFAULT 0, "2Hero_SkillUID3" INTEGER DEFAULT 0, "2Hero_SkillUpValue3" INTEGER DEFAULT 0, "2Hero_Desc" TEXT DEFAULT '',
	"2Hero_RecommendSetUID" INTEGER DEFAULT 0, "2Hero_RecommendSetItemGrade" INTEGER DEFAULT 0,
	"3Hero_UID" INTEGER DEFAULT 0, "3Hero_SkillUID1" INTEGER DEFAULT 0, "3Hero_SkillUpValue1" INTEGER DEFAULT 0, "3Hero_SkillUID2" INTEGER DEFAULT 0,
	"3Hero_SkillUpValue2" INTEGER DEFAULT 0, "3Hero_SkillUID3" INTEGER DEFAULT 0, "3Hero_SkillUpValue3" INTEGER DEFAULT 0, "3Hero_Desc" TEXT DEFAULT '',
	"3Hero_RecommendSetUID" INTEGER DEFAULT 0, "3Hero_RecommendSetItemGrade" INTEGER DEFAULT 0
);
-- Week 1 recommends two heroes (the second repeats nothing), week 2 one.
INSERT INTO RaidInfo (UID, RaidName, Difficulty, Img, BossPatternDesc, StageUID, RecommendHeroLv,
	"0Hero_UID", "0Hero_SkillUID1", "0Hero_SkillUpValue1", "0Hero_Desc", "0Hero_RecommendSetUID", "0Hero_RecommendSetItemGrade",
	"1Hero_UID", "1Hero_SkillUID1", "1Hero_SkillUpValue1", "1Hero_Desc", "1Hero_RecommendSetUID", "1Hero_RecommendSetItemGrade") VALUES
	(1, 'RAID_GOLEM_KEEP', 'RAID_DIFFICULTY_NORMAL', 'Raid_Golem', 'RAID_GOLEM_PATTERN', 10201, 10, 1, 1001, 3, 'RAID_HERO_KNIGHT_TIP', 110000002, 2, 3, 1003, 2, 'RAID_HERO_ARCHER_TIP', 0, 0),
	(2, 'RAID_FROST_CAVE', 'RAID_DIFFICULTY_HARD', 'Raid_Frost', 'RAID_FROST_PATTERN', 10201, 20, 4, 1002, 5, 'RAID_HERO_WIZARD_TIP', 0, 0, 0, 0, 0, '', 0, 0);

--------------------------------------------------------------------------------------------------
-- CraftManager: CRAFT_INFO (key CRAFT_UID). MATERIALn / MATERIALn_NUM, n = 1..5; VALUE_NUMn are
-- the result chances.
--------------------------------------------------------------------------------------------------
CREATE TABLE CRAFT_INFO (
	CRAFT_UID INTEGER PRIMARY KEY, NAME_ID TEXT DEFAULT '', CRAFT_TYPE INTEGER DEFAULT 0, CATEGORY INTEGER DEFAULT 0,
	MIN_GRADE INTEGER DEFAULT 0, LIMIT_CLASS INTEGER DEFAULT 0, CHAPTER INTEGER DEFAULT 0, STAGE INTEGER DEFAULT 0,
	COST INTEGER DEFAULT 0, MAX_UID INTEGER DEFAULT 0,
	MATERIAL1 TEXT DEFAULT '', MATERIAL1_NUM INTEGER DEFAULT 0, MATERIAL2 TEXT DEFAULT '', MATERIAL2_NUM INTEGER DEFAULT 0,
	MATERIAL3 TEXT DEFAULT '', MATERIAL3_NUM INTEGER DEFAULT 0, MATERIAL4 TEXT DEFAULT '', MATERIAL4_NUM INTEGER DEFAULT 0,
	MATERIAL5 TEXT DEFAULT '', MATERIAL5_NUM INTEGER DEFAULT 0,
	VALUE_NUM1 INTEGER DEFAULT 0, VALUE_NUM2 INTEGER DEFAULT 0, VALUE_NUM3 INTEGER DEFAULT 0, VALUE_NUM4 INTEGER DEFAULT 0, VALUE_NUM5 INTEGER DEFAULT 0
);
-- CRAFT_TYPE is CRAFT.eCRAFTTYPE (1 weapon, 2 armour, 3 avatar); CATEGORY the EQUIPMENTTYPE.eDETAIL / class;
-- CHAPTER / STAGE the stage whose clear opens the recipe (0: open from the start).
INSERT INTO CRAFT_INFO (CRAFT_UID, NAME_ID, CRAFT_TYPE, CATEGORY, MIN_GRADE, LIMIT_CLASS, CHAPTER, STAGE, COST, MAX_UID,
	MATERIAL1, MATERIAL1_NUM, MATERIAL2, MATERIAL2_NUM, VALUE_NUM1, VALUE_NUM2, VALUE_NUM3) VALUES
	(110000001, 'ITEM_SWORD_1', 1, 1, 1, 0, 1, 1, 500, 110000002, '300000001', 3, '300000002', 2, 70, 25, 5),
	(110000003, 'ITEM_BOW_1', 1, 8, 1, 0, 1, 2, 500, 110000003, '300000002', 4, '', 0, 80, 20, 0),
	(120000002, 'ITEM_ARMOR_1', 2, 10, 2, 0, 0, 0, 900, 120000002, '300000001', 2, '300000003', 3, 60, 30, 10),
	(200000001, 'ITEM_SOUL_ARMOR_1', 3, 1, 3, 1, 2, 1, 2000, 200000001, '700000001', 10, '300000003', 5, 100, 0, 0);

--------------------------------------------------------------------------------------------------
-- Smaller tables of other managers.
-- CostumeDataManager: HEAD_GEAR (key "Index"); MainRobbyUnlockManager: table_unlock_info (key
-- "index"). Both key names are SQL keywords: getItemsAll reads them, the generated
-- "WHERE Index=n" lookups do not parse (see README.md).
--------------------------------------------------------------------------------------------------
CREATE TABLE HEAD_GEAR (
	"Index" INTEGER PRIMARY KEY, ITEM_UID INTEGER DEFAULT 0, LIMIT_CLASS INTEGER DEFAULT 0, ENABEL INTEGER DEFAULT 0,
	COST_TYPE INTEGER DEFAULT 0, COST INTEGER DEFAULT 0, SELL_TYPE INTEGER DEFAULT 0, SELL_BEGIN INTEGER DEFAULT 0,
	SELL_END INTEGER DEFAULT 0, RESOURCE2_ICON TEXT DEFAULT ''
);
INSERT INTO HEAD_GEAR ("Index", ITEM_UID, LIMIT_CLASS, ENABEL, COST_TYPE, COST, SELL_TYPE, SELL_BEGIN, SELL_END, RESOURCE2_ICON) VALUES
	(1, 1100000001, 1, 1, 4, 300, 1, 20260101, 20261231, 'Icon_Costume_1');

CREATE TABLE table_unlock_info ("index" INTEGER PRIMARY KEY, need_level INTEGER DEFAULT 0, need_clear_chapter INTEGER DEFAULT 0, need_clear_stage INTEGER DEFAULT 0);
-- The lobby's menus by UIMainLobby.eLobbyMenuType (Util.LobbyBuildingState): adventure, soul craft and shop, guild,
-- arena, ranked arena, week raid by difficulty, ordeal sea, world boss, infinity tower, defence; a new account is level 1.
INSERT INTO table_unlock_info ("index", need_level, need_clear_chapter, need_clear_stage) VALUES (1, 1, 0, 0), (2, 1, 0, 0), (3, 1, 0, 0),
	(4, 1, 0, 0), (5, 1, 0, 0), (6, 1, 0, 0), (9, 1, 0, 0), (10, 10, 0, 0), (11, 20, 0, 0), (12, 30, 0, 0), (17, 1, 0, 0), (18, 1, 0, 0), (21, 1, 0, 0), (22, 1, 0, 0);

-- CostManager: cost_etc (general costs by UID: 1 a new guild; Cost_Type is COMMONTYPE.eCOSTTYPE, 5 gold).
CREATE TABLE cost_etc (UID INTEGER PRIMARY KEY, Cost_Type INTEGER DEFAULT 0, Cost INTEGER DEFAULT 0);
INSERT INTO cost_etc (UID, Cost_Type, Cost) VALUES (1, 5, 100);

-- GuildManager: Guild_Mark (key UID; CHAR_MARK names the resource of the mark).
CREATE TABLE Guild_Mark (UID INTEGER PRIMARY KEY, CHAR_MARK TEXT DEFAULT '');
INSERT INTO Guild_Mark (UID, CHAR_MARK) VALUES (1, 'GUILD_MARK_1'), (2, 'GUILD_MARK_2');

-- JewelSlotManager: Jewel_Slot (key UID).
CREATE TABLE Jewel_Slot (UID INTEGER PRIMARY KEY, Jewel_Contract_Item INTEGER DEFAULT 0, Need_UserLev INTEGER DEFAULT 0);
INSERT INTO Jewel_Slot (UID, Jewel_Contract_Item, Need_UserLev) VALUES (1, 0, 1), (2, 600000001, 10);

-- HeroGetManager: Hero_Get (key GET_HERO, the hero class met on the stage).
CREATE TABLE Hero_Get (
	GET_HERO INTEGER PRIMARY KEY, GROUP_ID INTEGER DEFAULT 0, CHAPTER INTEGER DEFAULT 0, STAGE_COUNT INTEGER DEFAULT 0, WAVE INTEGER DEFAULT 0,
	DIALOG_TYPE INTEGER DEFAULT 0, DIALOG_GROUP_ID INTEGER DEFAULT 0, MONSTER1 INTEGER DEFAULT 0, MONSTER2 INTEGER DEFAULT 0, MONSTER3 INTEGER DEFAULT 0
);
INSERT INTO Hero_Get (GET_HERO, GROUP_ID, CHAPTER, STAGE_COUNT, WAVE, DIALOG_TYPE, DIALOG_GROUP_ID, MONSTER1, MONSTER2) VALUES
	(3, 1, 1, 2, 1, 1, 1, 10110112, 10110211);

-- LocalPushManager: Local_PUSH (key UID). PushString is a strings key.
CREATE TABLE Local_PUSH (UID INTEGER PRIMARY KEY, Non_Push_Time INTEGER DEFAULT 0, PushString TEXT DEFAULT '');
INSERT INTO Local_PUSH (UID, Non_Push_Time, PushString) VALUES (1, 0, 'PUSH_ACTION_FULL'), (2, 22, 'PUSH_COME_BACK');

-- InviteRewardDataManager: InviteRewardInfo (key grade).
CREATE TABLE InviteRewardInfo (grade INTEGER PRIMARY KEY, rewardType INTEGER DEFAULT 0, code INTEGER DEFAULT 0, count INTEGER DEFAULT 0);
INSERT INTO InviteRewardInfo (grade, rewardType, code, count) VALUES (1, 2, 0, 50), (2, 0, 300000003, 5);

-- AdviceManager: advice (queried by ADVICE_CONTENTS_TYPE and ADVICE_SUB_TYPE).
CREATE TABLE advice (ADVICE_CONTENTS_TYPE INTEGER DEFAULT 0, ADVICE_SUB_TYPE INTEGER DEFAULT 0, LOCALIZING_KEY TEXT DEFAULT '', GUIDE_LINK_ID INTEGER DEFAULT 0);
INSERT INTO advice (ADVICE_CONTENTS_TYPE, ADVICE_SUB_TYPE, LOCALIZING_KEY, GUIDE_LINK_ID) VALUES (0, 0, 'ADVICE_1', 0), (1, 0, 'ADVICE_1', 1);

-- StageDialogManager: stage_dialog (key group_id; rows of a group form one dialog).
CREATE TABLE stage_dialog (
	group_id INTEGER DEFAULT 0, condition INTEGER DEFAULT 0, event_type INTEGER DEFAULT 0, monster_id INTEGER DEFAULT 0,
	emotion_type INTEGER DEFAULT 0, scale REAL DEFAULT 0, location_x REAL DEFAULT 0, location_y REAL DEFAULT 0, name_key TEXT DEFAULT '',
	desc_key TEXT DEFAULT '', smartphone_desc_key TEXT DEFAULT '', extra1_desc_key TEXT DEFAULT '', extra2_desc_key TEXT DEFAULT '',
	extra3_desc_key TEXT DEFAULT '', extra4_desc_key TEXT DEFAULT '', voice_key TEXT DEFAULT '', resource_key TEXT DEFAULT ''
);
INSERT INTO stage_dialog (group_id, condition, event_type, monster_id, scale, location_x, location_y, name_key, desc_key) VALUES
	(1, 1, 1, 10110221, 1.0, 0.5, 0.2, 'MONSTER_STONE_GIANT', 'DIALOG_GIANT_1'),
	(1, 1, 1, 0,    1.0, 0.5, 0.2, 'HERO_KNIGHT', 'DIALOG_KNIGHT_1');

--------------------------------------------------------------------------------------------------
-- AIPatternManager: AIPatternInfo, AIPatternData (key UID). PATTERN_UIDn / PATTERN_RATIOn, n = 1..10;
-- CONDITION_*nn, nn = 01..10. monster.AIPattern names an AIPatternInfo row.
--------------------------------------------------------------------------------------------------
CREATE TABLE AIPatternInfo (
	UID INTEGER PRIMARY KEY,
	PATTERN_UID1 INTEGER DEFAULT 0, PATTERN_RATIO1 INTEGER DEFAULT 0, PATTERN_UID2 INTEGER DEFAULT 0, PATTERN_RATIO2 INTEGER DEFAULT 0,
	PATTERN_UID3 INTEGER DEFAULT 0, PATTERN_RATIO3 INTEGER DEFAULT 0, PATTERN_UID4 INTEGER DEFAULT 0, PATTERN_RATIO4 INTEGER DEFAULT 0,
	PATTERN_UID5 INTEGER DEFAULT 0, PATTERN_RATIO5 INTEGER DEFAULT 0, PATTERN_UID6 INTEGER DEFAULT 0, PATTERN_RATIO6 INTEGER DEFAULT 0,
	PATTERN_UID7 INTEGER DEFAULT 0, PATTERN_RATIO7 INTEGER DEFAULT 0, PATTERN_UID8 INTEGER DEFAULT 0, PATTERN_RATIO8 INTEGER DEFAULT 0,
	PATTERN_UID9 INTEGER DEFAULT 0, PATTERN_RATIO9 INTEGER DEFAULT 0, PATTERN_UID10 INTEGER DEFAULT 0, PATTERN_RATIO10 INTEGER DEFAULT 0
);
INSERT INTO AIPatternInfo (UID, PATTERN_UID1, PATTERN_RATIO1, PATTERN_UID2, PATTERN_RATIO2) VALUES (1, 1, 70, 2, 30);
CREATE TABLE AIPatternData (
	UID INTEGER PRIMARY KEY,
	CONDITION_TYPE01 INTEGER DEFAULT 0, CONDITION_VALUE01 INTEGER DEFAULT 0, CONDITION_COUNT01 INTEGER DEFAULT 0, CONDITION_SKILLID01 INTEGER DEFAULT 0, CONDITION_SKILL_LV01 INTEGER DEFAULT 0, CONDITION_PRIORITY01 INTEGER DEFAULT 0,
	CONDITION_TYPE02 INTEGER DEFAULT 0, CONDITION_VALUE02 INTEGER DEFAULT 0, CONDITION_COUNT02 INTEGER DEFAULT 0, CONDITION_SKILLID02 INTEGER DEFAULT 0, CONDITION_SKILL_LV02 INTEGER DEFAULT 0, CONDITION_PRIORITY02 INTEGER DEFAULT 0,
	CONDITION_TYPE03 INTEGER DEFAULT 0, CONDITION_VALUE03 INTEGER DEFAULT 0, CONDITION_COUNT03 INTEGER DEFAULT 0, CONDITION_SKILLID03 INTEGER DEFAULT 0, CONDITION_SKILL_LV03 INTEGER DEFAULT 0, CONDITION_PRIORITY03 INTEGER DEFAULT 0,
	CONDITION_TYPE04 INTEGER DEFAULT 0, CONDITION_VALUE04 INTEGER DEFAULT 0, CONDITION_COUNT04 INTEGER DEFAULT 0, CONDITION_SKILLID04 INTEGER DEFAULT 0, CONDITION_SKILL_LV04 INTEGER DEFAULT 0, CONDITION_PRIORITY04 INTEGER DEFAULT 0,
	CONDITION_TYPE05 INTEGER DEFAULT 0, CONDITION_VALUE05 INTEGER DEFAULT 0, CONDITION_COUNT05 INTEGER DEFAULT 0, CONDITION_SKILLID05 INTEGER DEFAULT 0, CONDITION_SKILL_LV05 INTEGER DEFAULT 0, CONDITION_PRIORITY05 INTEGER DEFAULT 0,
	CONDITION_TYPE06 INTEGER DEFAULT 0, CONDITION_VALUE06 INTEGER DEFAULT 0, CONDITION_COUNT06 INTEGER DEFAULT 0, CONDITION_SKILLID06 INTEGER DEFAULT 0, CONDITION_SKILL_LV06 INTEGER DEFAULT 0, CONDITION_PRIORITY06 INTEGER DEFAULT 0,
	CONDITION_TYPE07 INTEGER DEFAULT 0, CONDITION_VALUE07 INTEGER DEFAULT 0, CONDITION_COUNT07 INTEGER DEFAULT 0, CONDITION_SKILLID07 INTEGER DEFAULT 0, CONDITION_SKILL_LV07 INTEGER DEFAULT 0, CONDITION_PRIORITY07 INTEGER DEFAULT 0,
	CONDITION_TYPE08 INTEGER DEFAULT 0, CONDITION_VALUE08 INTEGER DEFAULT 0, CONDITION_COUNT08 INTEGER DEFAULT 0, CONDITION_SKILLID08 INTEGER DEFAULT 0, CONDITION_SKILL_LV08 INTEGER DEFAULT 0, CONDITION_PRIORITY08 INTEGER DEFAULT 0,
	CONDITION_TYPE09 INTEGER DEFAULT 0, CONDITION_VALUE09 INTEGER DEFAULT 0, CONDITION_COUNT09 INTEGER DEFAULT 0, CONDITION_SKILLID09 INTEGER DEFAULT 0, CONDITION_SKILL_LV09 INTEGER DEFAULT 0, CONDITION_PRIORITY09 INTEGER DEFAULT 0,
	CONDITION_TYPE10 INTEGER DEFAULT 0, CONDITION_VALUE10 INTEGER DEFAULT 0, CONDITION_COUNT10 INTEGER DEFAULT 0, CONDITION_SKILLID10 INTEGER DEFAULT 0, CONDITION_SKILL_LV10 INTEGER DEFAULT 0, CONDITION_PRIORITY10 INTEGER DEFAULT 0
);
-- Pattern 1 uses skill 1001, pattern 2 uses skill 1002 once.
INSERT INTO AIPatternData (UID, CONDITION_TYPE01, CONDITION_VALUE01, CONDITION_COUNT01, CONDITION_SKILLID01, CONDITION_SKILL_LV01, CONDITION_PRIORITY01) VALUES
	(1, 1, 0, 0, 1001, 1, 1),
	(2, 1, 0, 1, 1002, 1, 2);

--------------------------------------------------------------------------------------------------
-- Mode tests (tests/Game.Tests/ModeTests.cs): week raids of one weekday and a third world boss.
-- A week raid UID is difficulty * 100 + weekday (eDayOfWeek, SUNDAY = 1): Monday (2) has EASY 102,
-- NORMAL 202 and VERY_HARD 402, no HARD. Raid 102 names hero 1 twice and leaves slot 3 empty.
-- World boss 3 attacks from below the minimum distance (0.5) and names reward group 2 twice.
--------------------------------------------------------------------------------------------------
INSERT INTO RaidInfo (UID, RaidName, Difficulty, Img, BossPatternDesc, StageUID, RecommendHeroLv,
	"0Hero_UID", "0Hero_SkillUID1", "0Hero_SkillUpValue1", "0Hero_Desc",
	"1Hero_UID", "1Hero_SkillUID1", "1Hero_SkillUpValue1", "1Hero_Desc",
	"2Hero_UID", "2Hero_SkillUID1", "2Hero_SkillUpValue1", "2Hero_Desc") VALUES
	(102, 'RAID_GOLEM_KEEP', 'RAID_DIFFICULTY_EASY', 'Raid_Golem', 'RAID_GOLEM_PATTERN', 10201, 10, 1, 1001, 3, 'RAID_HERO_KNIGHT_TIP', 1, 1002, 1, 'RAID_HERO_KNIGHT_TIP_2', 3, 1003, 2, 'RAID_HERO_ARCHER_TIP'),
	(202, 'RAID_GOLEM_KEEP', 'RAID_DIFFICULTY_NORMAL', 'Raid_Golem', 'RAID_GOLEM_PATTERN', 10201, 20, 4, 1002, 5, 'RAID_HERO_WIZARD_TIP', 0, 0, 0, '', 0, 0, 0, ''),
	(402, 'RAID_GOLEM_KEEP', 'RAID_DIFFICULTY_VERY_HARD', 'Raid_Golem', 'RAID_GOLEM_PATTERN', 10201, 40, 3, 1003, 5, 'RAID_HERO_ARCHER_TIP', 0, 0, 0, '', 0, 0, 0, '');
INSERT INTO DT_WorldBossInfo (UID, StageName, MeeleRemoteType, Level, MIN_HP, MINATT_Distance, REWARD_PATTERN_UID, REWARD_GROUP_UID1, REWARD_GROUP_UID2) VALUES
	(3, 'WORLDBOSS_SHADOW_WOLF', 1, 30, 1200000, 0.5, 2, 2, 2);

--------------------------------------------------------------------------------------------------
-- Battle tests (tests/Game.Tests/BattleTests.cs): a monster MonsterManager can read. It reads the
-- monster_id as eight digit fields (appear mode, chapter (2), difficulty, stage (2), wave, formation),
-- so the id is 1 01 1 01 1 1: a level 5 stone giant (knight class, melee) with 1500 hp and def 20.
--------------------------------------------------------------------------------------------------
INSERT INTO monster (monster_id, name, bIsBoss, characType, lv, basemoney, score, maxhp, atk, def, meleeatk, rangeatk,
	critical, block, blockPower, dodge, movespeed, rewardtable, AIPattern, description) VALUES
	(10110111, 'MONSTER_STONE_GIANT', 0, 1, 5, 50, 100, 1500, 40, 20, 40, 0, 10, 20, 2, 0, 80, 2, 0, 'MONSTER_STONE_GIANT_DESC');

--------------------------------------------------------------------------------------------------
-- Battle (host tour "battle"): the first sword and helm a new account's knight wears give it its physical power
-- (options 78, 79: PHYSICAL_POWER_MIN/MAX), its attack speed (16: a swing each 100/speed s), its move speed (15: 100 is
-- a unit a second), more health (13: HEALTH_POINT) and the helm's magic defense (55: MAGIC_DEFENSE, its defense_magical;
-- the knight's class health row adds 10 health a point of it).
--------------------------------------------------------------------------------------------------
UPDATE item_equip SET option_type_1 = 78, option_value_1 = 150, option_type_2 = 79, option_value_2 = 150, option_type_3 = 16, option_value_3 = 100,
	option_type_4 = 15, option_value_4 = 150 WHERE UID = 110000001;
UPDATE item_costume SET option_type_1 = 13, option_value_1 = 980, option_type_2 = 55, option_value_2 = 5 WHERE UID = 120000001;
-- The week raid's and the story battle's monsters (the id's first digit is the appear mode: 2 raid, 4 story): Monday's
-- easy raid (102) plays stage 10201, chapter 2 stage 1 (a raid's monster is a boss); the story battle takes every story monster.
INSERT INTO monster (monster_id, name, bIsBoss, characType, lv, basemoney, score, maxhp, atk, def, meleeatk, critical, movespeed, rewardtable, description) VALUES
	(20210111, 'MONSTER_STONE_GIANT', 1, 1, 5, 50, 100, 1500, 40, 20, 40, 10, 80, 2, 'MONSTER_STONE_GIANT_DESC'),
	(40110111, 'MONSTER_SLIME', 0, 1, 1, 5, 10, 120, 12, 3, 12, 5, 120, 1, 'MONSTER_SLIME_DESC');
-- The raid's stage names that boss (BOSS): the week raid's day panel shows its skills and rewards.
UPDATE Stage SET BOSS = 20210111 WHERE UID = 10201;

--------------------------------------------------------------------------------------------------
-- Data tests (tests/Game.Tests/DataTests.cs): a slime under an id MonsterManager can read (eight digit
-- fields: appear mode 1, chapter 02, difficulty 1, stage 03, wave 2, formation 1).
--------------------------------------------------------------------------------------------------
INSERT INTO monster (monster_id, name, bIsBoss, characType, lv, basemoney, score, maxhp, atk, def, meleeatk, description) VALUES
	(10210321, 'MONSTER_SLIME', 0, 1, 2, 6, 12, 150, 14, 4, 14, 'MONSTER_SLIME_DESC');

--------------------------------------------------------------------------------------------------
-- Shop tests (tests/Game.Tests/ShopTests.cs): a monthly (period, ProvideType 1) cash product.
--------------------------------------------------------------------------------------------------
INSERT INTO ShopIap (ProductIndex, ProductName, ShopKey, ProvideType, ShowOnOff, ProductEffList, ItemIconResName) VALUES
	(11, 'SHOP_GEM_MONTHLY', 'test.monthly', 1, 1, 0, 'Icon_Gem_Small');

--------------------------------------------------------------------------------------------------
-- Start (host/, tests/Game.Tests/StartTests.cs): the hero table HeroManager reads (key hero_id, the
-- class number; resource_char is the hero's model below Global_data/; the other columns fill HeroInfo's
-- fields of the same name). One hero per class the start account can hold; each takes its weapon look
-- from the first sword (default_equip_item_uid).
--------------------------------------------------------------------------------------------------
CREATE TABLE hero (hero_id INTEGER PRIMARY KEY, name TEXT DEFAULT '', max_level INTEGER DEFAULT 0,
	default_equip_item_uid INTEGER DEFAULT 0, resource_char TEXT DEFAULT '', "desc" TEXT DEFAULT '');
INSERT INTO hero (hero_id, name, max_level, default_equip_item_uid, resource_char, "desc") VALUES
	(1, 'DFH_KNIGHT', 60, 110000001, 'CHARACTER/Hero_Knight', 'DFH_KNIGHT_DESC'),
	(2, 'DFH_ROGUE', 60, 110000001, 'CHARACTER/Hero_Rogue', 'DFH_ROGUE_DESC'),
	(3, 'DFH_ARCHER', 60, 110000001, 'CHARACTER/Hero_Archer', 'DFH_ARCHER_DESC'),
	(4, 'DFH_WIZARD', 60, 110000001, 'CHARACTER/Hero_Wizard', 'DFH_WIZARD_DESC'),
	(5, 'DFH_PRIEST', 60, 110000001, 'CHARACTER/Hero_Priest', 'DFH_PRIEST_DESC');

--------------------------------------------------------------------------------------------------
-- World boss (host tour "modes"): each hero's attack type (attack_type fills HeroInfo's m_eAttackType,
-- 1 melee, 2 ranged, as MonsterManager gives the classes), by which the world boss makes a player's actor.
--------------------------------------------------------------------------------------------------
ALTER TABLE hero ADD COLUMN attack_type INTEGER DEFAULT 0;
UPDATE hero SET attack_type = CASE WHEN hero_id IN (1, 2) THEN 1 ELSE 2 END;
