/// <summary>
/// Shared enums and delegates for the game. ItemQuality climbs from Normal to Artifact, and
/// ItemData gives each sword one of these qualities along with the next sword as its upper item.
/// AssetType lists every key in DataManager's asset table. Only six ConfirmPopupType values have
/// their own text; the rest get ConfirmPopup's jewel message. LayerType.UI is set to 5 explicitly.
/// The delegates type the events for item removal, closing, confirming and a found opponent.
/// </summary>
public enum ItemID
{
    None,
    Linen1,
    Gem,
    Substance1,
    Reagent1,
    Essence1,
    ShortSword,
    LongSword,
    KnightSword,
    DragonSword,
    HolySword,
}

public enum ItemQuality
{
    Normal,
    Rare,
    Epic,
    Legend,
    Artifact,
}

public enum ItemType
{
    Equipment,
    Rune,
    Consumeable,
    Material,
}

public enum EquipmentType
{
    Weapon,
    Shield,
    Helmet,
    Chest,
    Glove,
    Belt,
    Leg,
    Foot,
    Ring,
}

public enum WeaponType
{
    Sword,
    Bow,
    Staff,
}

public enum ItemClass
{
    Light,
    Heavy,
}

public enum StatType
{
    Attack,
    Defense,
    Gold,
    Jewel,
    Item,
}

public enum IncreaseType
{
    Value,
    Percentage,
}

public enum UnitType
{
    Tanker,
    Dealer,
    Healer,
}

public enum UnitClass
{
    Melee,
    Range,
    Magic,
}

public enum AssetType
{
    Gold,
    Jewel,
    Heart,
}

public enum AssetGainReason
{
    ChangeInStore,
    PvPWin,
}

public enum PvPType
{
    PVP3,
    PVP5,
    PVP8,
    NewSeasonLadder,
}

public enum ConfirmPopupType
{
    NotEnoughBattleDelay,
    NotEnoughBattlePower,
    NotEnoughUnitCount1,
    NotEnoughUnitCount2,
    NotEnoughHeart,
    NotFoundOpponent,
    NotEnoughRuby,
}

public enum GameTooltipType
{
    GetItem,
}

public enum PopupType
{
    Purchase2,
    Purchase3,
}

public enum LayerType
{
    UI = 5,
}

public enum PopupAnimationType
{
    Open,
    Close,
}

public enum GameMenu
{
    Battle,
    Store,
}

public enum RandomBoxItemType
{
    Epic,
    Legend,
}

public enum UnitTeam
{
    Player,
    Enemy,
}

public delegate void RemoveItemEventHandler();
public delegate void CloseEventHandler();
public delegate void ConfirmEventHandler(bool confirm);
public delegate void OpponentFoundEventHandler(UserData opponent);
