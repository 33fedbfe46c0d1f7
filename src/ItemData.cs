/*
 * Fills one list at construction with five stackable materials, up to 99 per stack, and five heavy
 * swords. The swords' qualities climb from Normal to Artifact, and each names the next sword as
 * its upper item, so the chain ends at HolySword with ItemID.None. Lookups search that list by ID,
 * or filter it by type and quality.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The item table. GetItem and GetItemLink hand out the table's own instances: clone one before
/// it goes into an inventory.
/// </summary>
public class ItemData : Singleton<ItemData>
{
    List<ItemInfo> items = new List<ItemInfo>();

    public ItemData()
    {
        AddMaterial(ItemID.Linen1, "Linen");
        AddMaterial(ItemID.Gem, "Gem");
        AddMaterial(ItemID.Substance1, "Substance");
        AddMaterial(ItemID.Reagent1, "Reagent");
        AddMaterial(ItemID.Essence1, "Essence");

        AddSword(ItemID.ShortSword, "Short Sword", ItemQuality.Normal, ItemID.LongSword);
        AddSword(ItemID.LongSword, "Long Sword", ItemQuality.Rare, ItemID.KnightSword);
        AddSword(ItemID.KnightSword, "Knight Sword", ItemQuality.Epic, ItemID.DragonSword);
        AddSword(ItemID.DragonSword, "Dragon Sword", ItemQuality.Legend, ItemID.HolySword);
        AddSword(ItemID.HolySword, "Holy Sword", ItemQuality.Artifact, ItemID.None);
    }

    void AddMaterial(ItemID itemID, string name)
    {
        ItemInfo item = new ItemInfo();
        item.itemID = itemID;
        item.name = name;
        // The sprite name is the enum name, so ItemID.Gem gives "Gem".
        item.sprite = itemID.ToString();
        item.itemType = ItemType.Material;
        item.canStack = true;
        item.maxStackCount = 99;
        items.Add(item);
    }

    void AddSword(ItemID itemID, string name, ItemQuality itemQuality, ItemID upperItemID)
    {
        ItemInfo item = new ItemInfo();
        item.itemID = itemID;
        item.upperItemID = upperItemID;
        item.name = name;
        item.sprite = itemID.ToString();
        item.itemQuality = itemQuality;
        item.itemType = ItemType.Equipment;
        item.equipmentType = EquipmentType.Weapon;
        item.weaponType = WeaponType.Sword;
        item.itemClass = ItemClass.Heavy;
        // Every sword gets the same two stats, whatever its quality.
        item.AddStat(new StatAddInfo(StatType.Attack, 1.5f, 10, IncreaseType.Value));
        item.AddStat(new StatAddInfo(StatType.Defense, 0.5f, 1, IncreaseType.Percentage));
        items.Add(item);
    }

    public ItemInfo GetItem(ItemID itemID)
    {
        // List.Find returns null for an ID with no entry, ItemID.None included.
        return items.Find(item => item.itemID == itemID);
    }

    public ItemInfo GetItemLink(ItemID itemID)
    {
        return GetItem(itemID);
    }

    public List<ItemInfo> GetItemList(ItemType itemType, ItemQuality itemQuality)
    {
        // FindAll builds a new list on each call, so callers can extend it without changing the
        // table, as PopupLegendRandomBox does.
        return items.FindAll(item => item.itemType == itemType && item.itemQuality == itemQuality);
    }

    public ItemInfo GetRandomRareItem()
    {
        List<ItemInfo> list = GetItemList(ItemType.Equipment, ItemQuality.Rare);
        // The int overload of Range excludes the top, so the index runs from 0 to Count-1. With
        // LongSword the only Rare equipment, this returns LongSword every time.
        return list[Random.Range(0, list.Count)];
    }
}
