// Plays Unity's part: builds the objects that the scripts find and wire, as the game's scene does.
using System;
using System.Reflection;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Scripts reach these objects by name and path, as GameManager does with "/UI
    /// Root/Popup/PopupPvP/Popup", so a renamed object makes those lookups return null.
    /// </summary>
    public static void Build(string serverUrl)
    {
        GameObject root = new GameObject("UI Root");
        // A null name puts UIManager on the root itself rather than on a child.
        Add<UIManager>(root, null);

        GameObject popups = Add<Transform>(root, "Popup").gameObject;
        Popup<PurchasePopup2>(popups, "PopupPurchase2");
        Popup<PurchasePopup3>(popups, "PopupPurchase3");
        Popup<ConfirmPopup>(popups, "PopupConfirm");
        Popup<PopupUpgrade>(popups, "PopupUpgrade");
        Popup<PopupSynthesis>(popups, "PopupSynthesis");
        Popup<PopupUserInfo>(popups, "PopupUserInfo");
        Popup<PopupSeasonLadderReward>(popups, "PopupSeasonLadderReward");
        Popup<PopupNewSeasonLadderReward>(popups, "PopupNewSeasonLadderReward");
        Popup<GameOverPopup>(popups, "GameOverPopup");
        // PopupPvP has no script; GameManager.PvPOver closes its "Popup" child by path.
        Popup<Transform>(popups, "PopupPvP");
        RandomBoxPopup(Popup<PopupEpicRandomBox>(popups, "PopupEpicRandomBox"));
        RandomBoxPopup(Popup<PopupLegendRandomBox>(popups, "PopupLegendRandomBox"));

        Add<ItemTooltip>(root, "ItemTooltip");
        Add<GameTooltip>(root, "GameTooltip");
        Add<Inventory>(root, "Inventory");
        Add<RuneInventory>(root, "RuneInventory");

        GameObject menu = Add<Transform>(root, "Menu").gameObject;
        GameObject battle = Add<Transform>(menu, "Battle").gameObject;
        PvPButton(battle, "PvP3", PvPType.PVP3);
        PvPButton(battle, "PvP5", PvPType.PVP5);
        PvPButton(battle, "PvP8", PvPType.PVP8);
        PvPButton(battle, "Newbie", PvPType.NewSeasonLadder);
        Add<CharacterButton>(battle, "CharacterSlot");
        Add<UpgradeButton>(battle, "Upgrade");
        Add<SkillItemButton>(battle, "Skill");
        Add<UnitItem>(battle, "Knight").unit = new CharacterData { unitType = UnitType.Tanker, unitClass = UnitClass.Melee, power = 15 };
        Add<UnitItem>(battle, "Archer").unit = new CharacterData { unitType = UnitType.Dealer, unitClass = UnitClass.Range, power = 12 };

        GameObject store = Add<Transform>(menu, "Store").gameObject;
        Add<ProductItem>(store, "RareItem").itemID = ItemID.None;
        Add<ProductItem>(store, "Substance").itemID = ItemID.Substance1;
        Add<ProductItem>(store, "Linen").itemID = ItemID.Linen1;
        Add<RandomBoxItem>(store, "EpicBox").itemType = RandomBoxItemType.Epic;
        Add<RandomBoxItem>(store, "LegendBox").itemType = RandomBoxItemType.Legend;

        GameObject managers = new GameObject("Managers");
        Add<GameManager>(managers, null);
        Add<UnitManager>(managers, null);
        // The URL from the command line, or the local default when none is given.
        Add<WWWManager>(managers, null).serverUrl = serverUrl;
        Add<SoundManager>(managers, null);
        Add<UIAPManager>(managers, null);
    }

    /// <summary>
    /// A popup: its script, and the "Popup" child that opens and closes, closed.
    /// </summary>
    static GameObject Popup<T>(GameObject parent, string name) where T : Component
    {
        GameObject popup = Add<T>(parent, name).gameObject;
        // Every popup starts closed and is opened through UIManager.PopupAnimation.
        Add<Transform>(popup, "Popup").gameObject.SetActive(false);
        return popup;
    }

    static void RandomBoxPopup(GameObject popup)
    {
        // Three rows. PopupRandomBox hides the rows it has no item for: the epic box lists one
        // item, so two rows hide, and the legend box lists two, so one row hides.
        for (int i = 0; i < 3; i++)
        {
            Add<RandomItemInfo>(popup.transform.Find("Popup").gameObject, "Item" + i);
        }
    }

    static void PvPButton(GameObject parent, string name, PvPType pvpType)
    {
        PvPItemButton button = Add<PvPItemButton>(parent, name);
        button.pvpType = pvpType;
        Add<UILabel>(button.gameObject, "Amount");
        // The label sits at Sprite/Icon/Label under the button, next to the Amount label.
        Add<UILabel>(Add<Transform>(Add<Transform>(button.gameObject, "Sprite").gameObject, "Icon").gameObject, "Label");
    }

    /// <summary>
    /// Adds the component on a new child of parent (on parent itself when name is null), with a
    /// child widget for each of its public widget fields.
    /// </summary>
    public static T Add<T>(GameObject parent, string name) where T : Component
    {
        return (T)Add(typeof(T), parent, name);
    }

    static Component Add(Type type, GameObject parent, string name)
    {
        GameObject target = parent;
        if (name != null)
        {
            target = new GameObject(name);
            target.transform.SetParent(parent.transform);
        }

        // Every GameObject already has a Transform and cannot take a second one, so the existing
        // one is used.
        Component component = type == typeof(Transform) ? target.transform : target.AddComponent(type);
        // GetFields lists public fields only, inherited ones included, so a private widget field
        // gets no child.
        foreach (FieldInfo field in type.GetFields())
        {
            // A child named after the field is made only for a Component field that is still null;
            // a field the component set itself is kept.
            if (typeof(Component).IsAssignableFrom(field.FieldType) && field.GetValue(component) == null)
            {
                // The recursion gives the new widget its own widget children in turn.
                field.SetValue(component, Add(field.FieldType, target, field.Name));
            }
        }

        return component;
    }
}
