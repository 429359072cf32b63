/*
 * Holds shared state as static fields, one per sealed holder class in App.StaticHolders. It also
 * defines the common enums for tweening, game types, crafting and equipment. No holder has
 * instance members, constructors or initializers, so every field starts at its default (null for
 * references) until other code assigns it. Every reader then sees whatever was last written, so
 * code must assign a holder before reading it. The enums give names to fixed int values, several
 * with zero or negative members for unknown or none; code that stores or compares these enums
 * depends on those numbers.
 */
namespace App.StaticHolders {
internal sealed class StageInfoStore {
/// <summary>
/// One StageInfo reference. It is separate from StageTableStore.Stages, which keys many StageInfo
/// objects by int, so setting one does not update the other.
/// </summary>
internal static StageInfo Stage;
}
internal sealed class AchievementGuideStore {
/// <summary>
/// Keyed by int. A Dictionary throws on a duplicate Add and on indexing a missing key, so code that
/// looks up ids which may be absent should use TryGetValue or ContainsKey.
/// </summary>
internal static System.Collections.Generic.Dictionary<int, AchievementGuideInfo> AchievementGuides;
}
internal sealed class ObjectActorStore {
/// <summary>
/// A single ObjectActor reference. It is null until assigned, and writing it replaces the previous
/// actor for every reader.
/// </summary>
internal static ObjectActor Actor;
}
internal sealed class MainLobbyWorldStore {
internal static UIMainLobbyWorld MainLobbyWorld;
}
internal sealed class AbilityInfoStore {
internal static AbillityInfo Ability;
}
internal sealed class EventDelegateStore {
internal static System.Collections.Generic.List<EventDelegate> EventDelegates;
}
internal sealed class CurrentAccountStore {
/// <summary>
/// One Account at a time; each assignment replaces the account seen by all readers.
/// </summary>
internal static Account CurrentAccount;
}
internal sealed class StringTableStore {
/// <summary>
/// An int-to-string table. Indexing a missing id throws KeyNotFoundException rather than returning
/// null or an empty string.
/// </summary>
internal static System.Collections.Generic.Dictionary<int, string> StringTable;
}
internal sealed class TweenWidthStore {
internal static TweenWidth WidthTween;
}
internal sealed class UnityControllerStore {
/// <summary>
/// Holds one BribeZaController reference and nothing more.
/// </summary>
internal static BribeZaController UnityController;
}
internal sealed class InfinityTowerFloorStore {
internal static InfinityTowerFloorInfo TowerFloors;
}
internal sealed class UIWidgetStore {
internal static UIWidget Widget;
}
internal sealed class FormatProviderStore {
/// <summary>
/// When this is left null and passed to string.Format or ToString, the current culture is used, so
/// formatting then follows the device's locale.
/// </summary>
internal static System.IFormatProvider Format;
}
internal sealed class SkillInfoStore {
internal static System.Collections.Generic.Dictionary<int, SkillInfo> Skills;
}
internal sealed class CraftInfoStore {
internal static System.Collections.Generic.List<CraftInfo> Crafts;
}
internal sealed class GuildMemberStore {
/// <summary>
/// Keyed by long rather than int, so ids above int.MaxValue fit without truncation.
/// </summary>
internal static System.Collections.Generic.Dictionary<long, GuildMember> GuildMembers;
}
internal sealed class CostumeDataStore {
internal static CostumeDataInfo Costumes;
}
internal sealed class MessagePacketStore {
internal static packet.message Message;
}
internal sealed class WeekRaidStore {
internal static WeekRaidInfo WeekRaid;
}
internal sealed class UIRootStore {
internal static UIRoot Root;
}
internal sealed class TutorialEventStore {
internal static TutorialEventBox TutorialEvents;
}
internal sealed class UITopBarStore {
internal static UITopBar TopBar;
}
internal sealed class ShopGoldStore {
internal static System.Collections.Generic.Dictionary<int, ShopGoldData> ShopGold;
}
internal sealed class FlagTableStore {
/// <summary>
/// The default comparer makes string keys ordinal and case-sensitive, and a null key throws
/// ArgumentNullException. "A" and "a" are therefore two separate flags.
/// </summary>
internal static System.Collections.Generic.Dictionary<string, bool> Flags;
}
internal sealed class TouchKeyboardStore {
/// <summary>
/// Stores the open UnityEngine.TouchScreenKeyboard, so code can reach its text and state after the
/// call that opened it.
/// </summary>
internal static UnityEngine.TouchScreenKeyboard Keyboard;
}
internal sealed class AudioSourceStore {
internal static System.Collections.Generic.List<UnityEngine.AudioSource> AudioSources;
}
internal sealed class HandlerInfoStore {
internal static HandlerInfo Handler;
}
internal sealed class NetManagerStore {
/// <summary>
/// One NetManager reference shared by every reader of this field.
/// </summary>
internal static NetManager Network;
}
internal sealed class NpcMainButtonStore {
internal static System.Collections.Generic.List<UINpcMainBtn> NpcMainButtons;
}
internal sealed class AvatarSkillSlotStore {
internal static UIAvatarSkill_ItemSlot AvatarSkillSlot;
}
internal sealed class AppleProfileStore {
internal static System.Collections.Generic.List<NMAppleGameCenterProfile> AppleProfiles;
}
internal sealed class IapSkuStore {
internal static System.Collections.Generic.List<DraveLio.IAP.IAPSku> IapSkus;
}
internal sealed class ObnenixUserStore {
internal static NMObnenixProfile ObnenixUser;
}
internal sealed class PostSlotStore {
/// <summary>
/// Keyed by long. Keeps UIPostSlot views apart from the single view held in PostSlotViewStore.
/// </summary>
internal static System.Collections.Generic.Dictionary<long, UIPostSlot> PostSlots;
}
internal sealed class HeroHouseStore {
internal static HeroHouseData HeroHouse;
}
internal sealed class TweenerArrayStore {
/// <summary>
/// Null and an empty array are different states here: null means never assigned, and Length throws
/// on it.
/// </summary>
internal static UITweener[] Tweeners;
}
internal sealed class FileInfoArrayStore {
/// <summary>
/// An array of System.IO.FileInfo entries. Each FileInfo caches file attributes from when it was
/// created or last refreshed.
/// </summary>
internal static System.IO.FileInfo[] Files;
}
internal sealed class SkillGroupStore {
internal static System.Collections.Generic.Dictionary<int, SkillGroupInfo> SkillGroups;
}
internal sealed class AssetBundleStore {
/// <summary>
/// A single AssetBundleManager reference.
/// </summary>
internal static AssetBundleManager AssetBundles;
}
internal sealed class IntArrayStore {
/// <summary>
/// A fixed-length array. Its size is set by whoever assigns it, and indexing past that length
/// throws IndexOutOfRangeException.
/// </summary>
internal static int[] Ints;
}
internal sealed class RewardItemStore {
internal static System.Collections.Generic.Dictionary<int, RewardItemInfo> RewardItems;
}
internal sealed class UiFontStore {
internal static UIFont UiFont;
}
internal sealed class UIButtonStore {
internal static UIButton Button;
}
internal sealed class StringListTableStore {
internal static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> StringLists;
}
internal sealed class DataTableStore {
/// <summary>
/// A System.Data.DataTable shared through this field. Its rows and columns are whatever the last
/// writer left in it.
/// </summary>
internal static System.Data.DataTable Table;
}
internal sealed class InOrderDelegateStore {
internal static InOrderDelegateBase Ordering;
}
internal sealed class BMSymbolStore {
internal static BMSymbol Symbol;
}
internal sealed class ObjectAvatarStore {
internal static System.Collections.Generic.Dictionary<int, ObjectAvatar> Avatars;
}
internal sealed class ShopLimitListStore {
internal static System.Collections.Generic.List<ShopLimitTable> ShopLimits;
}
internal sealed class ElementTypeListStore {
internal static System.Collections.Generic.List<eELEMENTTYPE> ElementTypes;
}
internal sealed class ShopEventLimitStore {
internal static ShopEventLimitData EventLimits;
}
internal sealed class BMFontStore {
internal static BMFont BitmapFont;
}
internal sealed class HealthPointUpdateStore {
internal static UpdateHealthPoint HealthUpdate;
}
internal sealed class SpriteStore {
/// <summary>
/// Despite the plural name, this holds one UnityEngine.Sprite, not a collection.
/// </summary>
internal static UnityEngine.Sprite Sprites;
}
internal sealed class PostSlotViewStore {
internal static UIPostSlot PostSlotView;
}
internal sealed class CharacterMoveSelfStore {
internal static System.Collections.Generic.List<UICharacterMoveSelf> MoveSelfViews;
}
internal sealed class StatusInfoStore {
internal static System.Collections.Generic.Dictionary<int, StatusInfo> Statuses;
}
internal sealed class HeroInfoStore {
internal static System.Collections.Generic.Dictionary<int, HeroInfo> Heroes;
}
internal sealed class PatternBaseStore {
internal static PatternBase Pattern;
}
internal sealed class ItemScoreStore {
internal static ItemScoreData ItemScores;
}
internal sealed class ShopIapStore {
internal static ShopIAPData ShopIap;
}
internal sealed class GuideListTableStore {
internal static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<GuideInfo>> GuideGroups;
}
internal sealed class CenterOnChildStore {
internal static UICenterOnChild CenterController;
}
internal sealed class DefenceStageStore {
internal static DefenceStageInfo DefenceStages;
}
internal sealed class OrdealMapStore {
internal static System.Collections.Generic.Dictionary<int, OrdealMapInfo> OrdealMaps;
}
internal sealed class InfinityTowerStageStore {
internal static System.Collections.Generic.Dictionary<int, InfinityTowerStageInfo> TowerStages;
}
internal sealed class TutorialQueueStore {
/// <summary>
/// First in, first out: Dequeue returns tutorials in the order they were enqueued. Dequeue or Peek
/// on an empty queue throws InvalidOperationException.
/// </summary>
internal static System.Collections.Generic.Queue<TutorialInfo> Tutorials;
}
internal sealed class UnitSubtitleStore {
/// <summary>
/// Keyed by the nested InGameSubtitle.eUnitType enum, so each unit type maps to at most one string.
/// </summary>
internal static System.Collections.Generic.Dictionary<InGameSubtitle.eUnitType, string> UnitSubtitles;
}
internal sealed class AudioInfoStore {
internal static AudioInfo Audio;
}
internal sealed class GameObjectArrayStore {
internal static UnityEngine.GameObject[] GameObjects;
}
internal sealed class ShopActionPointStore {
internal static System.Collections.Generic.Dictionary<int, ShopActionPointData> ActionPoints;
}
internal sealed class TutorialIndexStore {
/// <summary>
/// Maps each TutorialInfo.eIndex value to an int; a value with no entry throws on indexing.
/// </summary>
internal static System.Collections.Generic.Dictionary<TutorialInfo.eIndex, int> TutorialIndices;
}
internal sealed class OptionSlotListStore {
internal static System.Collections.Generic.List<UIOptionSlot> OptionSlots;
}
internal sealed class SqliteStore {
internal static SQLiteManager Sqlite;
}
internal sealed class ChannelOptionStore {
internal static System.Collections.Generic.List<NMChannelConnectOption> ChannelOptions;
}
internal sealed class AiPatternStore {
internal static System.Collections.Generic.Dictionary<int, AIPatternData> AiPatterns;
}
internal sealed class WwwFormStore {
internal static UnityEngine.WWWForm Form;
}
internal sealed class ParticleEmitterArrayStore {
/// <summary>
/// Holds UnityEngine.ParticleEmitter components; null until an array is assigned.
/// </summary>
internal static UnityEngine.ParticleEmitter[] Emitters;
}
internal sealed class PurchaseStore {
internal static DraveLio.IAP.Purchase CurrentPurchase;
}
internal sealed class NmssShortStore {
internal static TORRALOR.TorraLorShort NmssShort;
}
internal sealed class MeshStore {
internal static UnityEngine.Mesh Meshes;
}
internal sealed class ShopLimitTableStore {
internal static System.Collections.Generic.Dictionary<int, ShopLimitTable> LimitTables;
}
internal sealed class EventTriggerStore {
internal static UIEventTrigger EventTriggers;
}
internal sealed class ObjectTableStore {
/// <summary>
/// Values are typed as object, so readers must cast them. Value types are boxed when stored, and a
/// cast to the wrong type throws InvalidCastException.
/// </summary>
internal static System.Collections.Generic.Dictionary<string, object> Values;
}
internal sealed class ItemBaseStore {
internal static ItemBase Items;
}
internal sealed class RequestInfoListStore {
internal static System.Collections.Generic.List<NetManager.RequestInfo> Requests;
}
internal sealed class StageTableStore {
internal static System.Collections.Generic.Dictionary<int, StageInfo> Stages;
}
internal sealed class ObjectStore {
internal static UnityEngine.Object Objects;
}
internal sealed class FontStore {
internal static UnityEngine.Font Fonts;
}
internal sealed class SpecialMovingStore {
internal static ActorSpecialMovingCotroller SpecialMoving;
}
internal sealed class GainAreaSlotStore {
internal static UIGainAreaInfo_Slot GainAreaSlots;
}
internal sealed class StringBuilderStore {
/// <summary>
/// A single shared StringBuilder keeps its contents between uses. Callers should call Clear (or set
/// Length to 0) before building, or new text is appended to old.
/// </summary>
internal static System.Text.StringBuilder Builder;
}
internal sealed class ListItemStore {
internal static ListItemBase ListItems;
}
internal sealed class InvenHeroStore {
internal static System.Collections.Generic.Dictionary<long, InvenHeroInfo> InvenHeroes;
}
internal sealed class PopupSettingsStore {
internal static StatusPopupSettingsInfo PopupSettings;
}
internal sealed class StringQueueStore {
/// <summary>
/// A FIFO queue of strings; Dequeue on an empty queue throws.
/// </summary>
internal static System.Collections.Generic.Queue<string> Strings;
}
internal sealed class CameraStore {
internal static UnityEngine.Camera Cameras;
}
internal sealed class NaverUserStore {
internal static NMNaverProfile NaverUser;
}
internal sealed class BetterListStore {
/// <summary>
/// A BetterList of UnityEngine.Vector4 values.
/// </summary>
internal static BetterList<UnityEngine.Vector4> Vectors;
}
internal sealed class TypewriterStore {
internal static TypewriterEffect TypeEffect;
}
internal sealed class CostumeTableStore {
internal static System.Collections.Generic.Dictionary<int, CostumeDataInfo> CostumeEntries;
}
internal sealed class RollingSlotListStore {
internal static System.Collections.Generic.List<UIRollingSlot> RollingSlots;
}
internal sealed class DefenceRespawnStore {
internal static System.Collections.Generic.Dictionary<int, DefenceRespawnInfo> Respawns;
}
internal sealed class PacketBaseStore {
internal static PacketBase Packets;
}
internal sealed class InfinityTowerStageInfoStore {
internal static InfinityTowerStageInfo TowerStage;
}
internal sealed class OnCreateIapStore {
internal static DraveLio.IAP.OnCreateIAPDelegate CreateIapDelegate;
}
internal sealed class ObjectListStore {
internal static System.Collections.Generic.List<object> ObjectEntries;
}
internal sealed class ShopSummonListStore {
internal static System.Collections.Generic.List<ShopSummon> Summons;
}
internal sealed class ExceptionFunctionsStore {
internal static ObjectExceptionFunctions ExceptionHandlers;
}
internal sealed class InGameSubtitleStore {
internal static InGameSubtitle Subtitle;
}
internal sealed class OptionGroupStore {
internal static System.Collections.Generic.Dictionary<int, OptionGroupInfo> OptionGroups;
}
internal sealed class MaterialArrayStore {
internal static UnityEngine.Material[] Materials;
}
internal sealed class ByteIntListTableStore {
/// <summary>
/// Byte keys limit this table to at most 256 entries (0 to 255), each mapping to a list of ints.
/// </summary>
internal static System.Collections.Generic.Dictionary<byte, System.Collections.Generic.List<int>> Indices;
}
internal sealed class AudioClipStore {
internal static UnityEngine.AudioClip Clips;
}
internal sealed class AchievementDataStore {
internal static AchievementData Achievements;
}
internal sealed class SingleMaterialStore {
internal static UnityEngine.Material SingleMaterial;
}
internal sealed class CharacterBaseStore {
internal static CharacterBase Characters;
}
internal sealed class RollingSlotStore {
internal static UIRollingSlot RollingSlotView;
}
internal sealed class RewardTypeSlotStore {
internal static UIRewardTypeSlot RewardTypeView;
}
internal sealed class ProductSlotBaseStore {
internal static UIProduct_SlotBase ProductSlots;
}
internal sealed class EveryFenretoProfileStore {
internal static NMEveryFenretoProfile EveryProfile;
}
internal sealed class HttpResponseStore {
internal static HTTPResponse Response;
}
internal sealed class AiPatternInfoArrayStore {
internal static AIPatternDataInfo[] PatternInfos;
}
internal sealed class NguiDebugStore {
internal static NGUIDebug Debug;
}
internal sealed class OptionFloatTableStore {
/// <summary>
/// Keyed by ITEMTYPE.eOPTION. Each option maps to one TorraLor.TorraLorFloat value.
/// </summary>
internal static System.Collections.Generic.Dictionary<ITEMTYPE.eOPTION, TORRALOR.TorraLorFloat> OptionFloats;
}
internal sealed class CharacterMoveStore {
internal static UICharacterMove MoveView;
}
internal sealed class CharacterStore {
internal static Character Player;
}
internal sealed class GuildMarkStore {
internal static System.Collections.Generic.Dictionary<int, GuildMarkInfo> GuildMarks;
}
internal sealed class PopupDefaultStore {
internal static UIPopup_Default DefaultPopup;
}
internal sealed class GuildInfoStore {
internal static GuildInfoAll AllGuildInfo;
}
internal sealed class IntTableStore {
internal static System.Collections.Generic.Dictionary<int, int> IntPairs;
}
internal sealed class StringStore {
/// <summary>
/// The two strings are independent fields. Both default to null, not the empty string, so length
/// checks need a null test first.
/// </summary>
internal static string Text;
internal static string Value;
}
}
namespace AnimationOrTween {public enum Direction : int {
/// <summary>
/// Reverse and Forward have opposite signs around Toggle at 0, so negating a direction swaps them:
/// -1 becomes 1, while 0 stays 0.
/// </summary>
Reverse = -1,
Toggle = 0,
Forward = 1,
}
public enum DisableCondition : int {
/// <summary>
/// Uses the same signs as Direction: -1 pairs with Reverse and 1 with Forward, so the two enums can
/// be compared by number.
/// </summary>
DisableAfterReverse = -1,
DoNotDisable = 0,
DisableAfterForward = 1,
}
public enum EnableCondition : int {
/// <summary>
/// Three distinct values, 0 to 2, with DoNothing as the default of an unassigned field.
/// </summary>
DoNothing = 0,
EnableThenPlay = 1,
IgnoreDisabledState = 2,
}
public enum Trigger : int {
/// <summary>
/// Each base trigger is followed later by its True/False pair. For example, OnHover is 1 while
/// OnHoverTrue and OnHoverFalse are 3 and 4, and OnSelect is 11 with its pair at 12 and 13.
/// </summary>
OnClick = 0,
OnHover = 1,
OnPress = 2,
OnHoverTrue = 3,
OnHoverFalse = 4,
OnPressTrue = 5,
OnPressFalse = 6,
OnActivate = 7,
OnActivateTrue = 8,
OnActivateFalse = 9,
OnDoubleClick = 10,
OnSelect = 11,
OnSelectTrue = 12,
OnSelectFalse = 13,
}
}
namespace COMMONTYPE {public enum eATTACK : int {
/// <summary>
/// UNKNOWN is 0, so an unassigned eATTACK field reads as UNKNOWN.
/// </summary>
UNKNOWN = 0,
MELEED = 1,
RANGED = 2,
}
public enum eBuildingState : int {
/// <summary>
/// DISABLE sits at -1, below the OPEN and CLOSE states, so a zero-initialised field reads as OPEN.
/// </summary>
DISABLE = -1,
OPEN = 0,
CLOSE = 1,
}
public enum eCLASS : int {
/// <summary>
/// Classes run from 1 to 13, with ALL at 14 after the last class.
/// </summary>
UNKNOWN = 0,
KNIGHT = 1,
ROGUE = 2,
ARCHER = 3,
WIZARD = 4,
PRIEST = 5,
HOLY_KNIGHT = 6,
NECROMENCER = 7,
SHAMAN = 8,
DRUID = 9,
DEATH_KNIGHT = 10,
DRAGON = 11,
GILGAMESH = 12,
WORLDBOSS = 13,
ALL = 14,
// Outside the class numbers: Invalid marks no class, Warrior is the world boss's melee type.
Invalid = -1,
Warrior = 15,
}
public enum eCOSTTYPE : int {
/// <summary>
/// Cost kinds run from 1 to 11, with 0 as UNKNOWN.
/// </summary>
UNKNOWN = 0,
IAP = 1,
ACTION = 2,
ITEM_STACK = 3,
CASH = 4,
GOLD = 5,
COMMUNITY = 6,
CONTRIBUTION = 7,
BATTLE = 8,
DUNGEON = 9,
ADMISSION = 10,
// Gem currency of the gacha result screen.
ZEM = 11,
}
public enum eDayOfWeek : int {
/// <summary>
/// SUNDAY is 1 here, whereas System.DayOfWeek.Sunday is 0. Converting from System.DayOfWeek
/// therefore needs +1: Monday (1) + 1 = 2, which is MONDAY.
/// </summary>
NONE = 0,
SUNDAY = 1,
MONDAY = 2,
TUESDAY = 3,
WEDNESDAY = 4,
THURSDAY = 5,
FRIDAY = 6,
SATURDAY = 7,
}
public enum eDifficultyOfDefenceMode : int {
/// <summary>
/// Levels rise from 1 to 5 in difficulty order, so &gt;= comparisons rank them.
/// </summary>
UNKNOWN = 0,
BEGINNER = 1,
INTERMEDIATE = 2,
CONQUEROR = 3,
DESTROYER = 4,
SLAYER = 5,
}
public enum eDifficultyOfRaid : int {
/// <summary>
/// MAX (5) is one past VERY_HARD. A loop from EASY while below MAX visits the four real levels, 1
/// to 4.
/// </summary>
UNKNOWN = 0,
EASY = 1,
NORMAL = 2,
HARD = 3,
VERY_HARD = 4,
MAX = 5,
}
public enum eDifficultyOfStage : int {
UNKNOWN = 0,
NORMAL = 1,
HARD = 2,
// Stage kinds above HARD: elite stages and boss stages (compared with >=).
ELITE = 3,
BOSS = 4,
}
public enum eGRADE : int {
/// <summary>
/// NONE (-1) and UNKNOWN (0) both sit below NORMAL, and grades rise from 1 to 5. A check such as
/// grade &gt;= RARE therefore matches RARE, UNIQUE and LEGEND only.
/// </summary>
NONE = -1,
UNKNOWN = 0,
NORMAL = 1,
MAGIC = 2,
RARE = 3,
UNIQUE = 4,
LEGEND = 5,
}
public enum eGUILD_REWARD_TYPE : int {
/// <summary>
/// Unlike most enums here, UNKNOWN is -1 and NONE is 0, so a zero-initialised field reads as NONE.
/// </summary>
UNKNOWN = -1,
NONE = 0,
GOLD = 1,
CASH = 2,
BUFF = 3,
GACHA = 4,
}
public enum eJEWELTYPE : int {
/// <summary>
/// EPIC_JEWEL jumps to 100. A table indexed directly by these values needs 101 slots, not 6.
/// </summary>
UNKNOWN = 0,
DIAMOND = 1,
RUBY = 2,
EMERALD = 3,
TOPAZ = 4,
SAPPHIRE = 5,
EPIC_JEWEL = 100,
}
public enum eLangCode : int {
/// <summary>
/// Each language carries a StringValue attribute holding its display name. Codes 0 to 15 are
/// contiguous and usable as array indices, and MAX (16) equals the number of languages while being
/// labelled All.
/// </summary>
[StringValue("English")]
en = 0,
[StringValue("한국어")]
ko = 1,
[StringValue("Indonesian")]
id = 2,
[StringValue("日本語")]
ja = 3,
[StringValue("中文简体")]
zh_hans = 4,
[StringValue("中文繁體")]
zh_hant = 5,
[StringValue("deutsch")]
de = 6,
[StringValue("François")]
fr = 7,
[StringValue("Español")]
es = 8,
[StringValue("Italiano")]
it = 9,
[StringValue("Melayu")]
ms = 10,
[StringValue("Português")]
pt = 11,
[StringValue("русский")]
ru = 12,
[StringValue("ไทย")]
th = 13,
[StringValue("Türkçe")]
tr = 14,
[StringValue("Tiếng Việt")]
vi = 15,
[StringValue("All")]
MAX = 16,
}
public enum eMATERIALTYPE : int {
/// <summary>
/// Five material tiers numbered 1 to 5 after UNKNOWN.
/// </summary>
UNKNOWN = 0,
MATERIAL_1 = 1,
MATERIAL_2 = 2,
MATERIAL_3 = 3,
MATERIAL_4 = 4,
MATERIAL_5 = 5,
}
public enum eQUALITYGRADE : int {
/// <summary>
/// Three grades in ascending order, 1 to 3.
/// </summary>
UNKNOWN = 0,
LOW_GRADE = 1,
MIDDLE_GRADE = 2,
HIGH_GRADE = 3,
}
public enum eREWARDTYPE : int {
/// <summary>
/// Values are sparse and not declared in numeric order: 1 to 8, then 21 to 24, 99, and 9 and 10
/// declared last. Casting any other int still yields an eREWARDTYPE, so switches over it need a
/// default branch.
/// </summary>
UNKNOWN = -1,
NONE = 0,
GOLD = 1,
CASH = 2,
ACTION = 3,
BATTLE = 4,
DUNGEON = 5,
COMMUNITY = 6,
SUMMON_TICKET = 7,
ADMISSION = 8,
BUFF = 21,
PROB_EXP = 22,
PROB_GOLD = 23,
PROB_ENCHANT = 24,
// Reward kinds named by the mail and monthly-chart screens; numbers not used by the others.
GACHAPON = 9,
TICKET = 10,
ALL = 99,
}
public enum eSTATE : int {
/// <summary>
/// States 0 to 7 are contiguous, and MAX (8) equals their count, which suits arrays indexed by
/// state.
/// </summary>
IDLE = 0,
MOVE = 1,
DODGE = 2,
ATTACK = 3,
ATTACK_SKILL = 4,
KNOCKBACK = 5,
DEADMOTION = 6,
DEAD = 7,
MAX = 8,
}
public enum eSellType : int {
/// <summary>
/// EVERYDAY is 0, so an unset eSellType reads as EVERYDAY rather than UNKNOWN.
/// </summary>
UNKNOWN = -1,
EVERYDAY = 0,
PERIOD = 1,
}
public enum eTICKETTYPE : int {
/// <summary>
/// Ticket kinds 1 to 3, with 0 as UNKNOWN.
/// </summary>
UNKNOWN = 0,
ACTION_POINT = 1,
BATTLE_POINT = 2,
RAID = 3,
}
}
namespace CRAFT {public enum eCATEGORY : int {
/// <summary>
/// Four craft categories numbered 1 to 4.
/// </summary>
UNKNOWN = 0,
WEAPON = 1,
ARMOR = 2,
CLASS = 3,
JEWEL = 4,
}
public enum eCRAFTTYPE : int {
/// <summary>
/// Numbering differs from EQUIPMENTTYPE.eBASE: EPICSWORD is 5 here but EPIC_SWORD is 4 there, and
/// ACCESSORY is 6 versus 5. Convert between them by name, not by casting the number.
/// </summary>
UNKNOWN = 0,
WEAPON = 1,
ARMOR = 2,
AVATAR = 3,
JEWEL = 4,
EPICSWORD = 5,
ACCESSORY = 6,
MAX = 7,
}
}
namespace EQUIPMENTTYPE {public enum eBASE : int {
/// <summary>
/// COSTUME (6) exists here but has no counterpart in CRAFT.eCRAFTTYPE.
/// </summary>
UNKNOWN = 0,
WEAPON = 1,
ARMOR = 2,
AVATAR = 3,
EPIC_SWORD = 4,
ACCESSORY = 5,
COSTUME = 6,
}
public enum eDETAIL : int {
// No detail type: the item takes no weapon/armour detail.
NOTUSE = -1,
/// <summary>
/// Values fall in runs: SWORD to BOW are 1 to 8, HEAD to ORB are 9 to 13, and RING to BADGE are 14
/// to 18.
/// </summary>
UNKNOWN = 0,
SWORD = 1,
AXE = 2,
MACE = 3,
DAGGER = 4,
LANCE = 5,
STAFF = 6,
CROSSBOW = 7,
BOW = 8,
HEAD = 9,
CHEST = 10,
FOOT = 11,
SHIELD = 12,
ORB = 13,
RING = 14,
EARRING = 15,
NECKLACE = 16,
AMULET = 17,
BADGE = 18,
}
public enum eEQUIP : int {
/// <summary>
/// Slots run from 1 to 9, and MAX (10) is one past the last. COSTUME is 9 here but 6 in eBASE, so
/// slot and base type cannot be cast into each other.
/// </summary>
UNKNOWN = 0,
RIGHT_HAND = 1,
LEFT_HAND = 2,
HEAD = 3,
CHEST = 4,
FOOT = 5,
ACCESSORY = 6,
AVATAR = 7,
EPIC_SWORD = 8,
COSTUME = 9,
MAX = 10,
}
public enum eWEAPONHAND : int {
/// <summary>
/// ONE_HANDED and TWO_HANDED are 1 and 2, and a zero-initialised field reads as UNKNOWN.
/// </summary>
UNKNOWN = 0,
ONE_HANDED = 1,
TWO_HANDED = 2,
}
}
