/*
 * Exercises Inventory, ItemInfo and the tooltip, upgrade and synthesis popups on GameTest's scene.
 * It checks stacking and slot limits, material costs, jewel purchase of missing materials, sale
 * and extraction gains, and equip rules. Items are fetched from ItemData by ID, cloned and given a
 * count. Clicks go through SendMessage plus one frame.
 */
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
    /// <summary>
    /// For equipment the count acts as the level: a sword shows "1 lv" where linen shows "7 ea",
    /// and a sword of count 26 is level 26.
    /// </summary>
    static ItemInfo NewItem(ItemID itemID, int count = 1)
    {
        ItemInfo item = Singleton<ItemData>.Instance.GetItem(itemID).Clone();
        item.SetCount(count);
        return item;
    }

    static Inventory Inventory => SingletonMono<Inventory>.Instance;

    [Fact]
    public void RandomItemRowShowsTheItemInTheTooltip()
    {
        RandomItemInfo row = Find<RandomItemInfo>("/UI Root/Popup/PopupEpicRandomBox/Popup/Item0");
        row.SetData(NewItem(ItemID.HolySword));
        Click("/UI Root/Popup/PopupEpicRandomBox/Popup/Item0", "OnClick");
        Assert.Equal("[E6BE8A]Holy Sword[-]", Text("/UI Root/ItemTooltip/itemName"));
        Assert.Equal("1 lv", Text("/UI Root/ItemTooltip/count"));
        Assert.Equal("Attack: +135\r\nDefense: +4.5%", Text("/UI Root/ItemTooltip/tooltip"));
        // nextTooltip previews level 2, where attack and defense are both doubled.
        Assert.Equal("Attack: +270\r\nDefense: +9.0%", Text("/UI Root/ItemTooltip/nextTooltip"));

        row.SetData(NewItem(ItemID.Linen1, 7));
        Click("/UI Root/Popup/PopupEpicRandomBox/Popup/Item0", "OnClick");
        Assert.Equal("[FFFFFF]Linen[-]", Text("/UI Root/ItemTooltip/itemName"));
        Assert.Equal("7 ea", Text("/UI Root/ItemTooltip/count"));
        Assert.Equal("Items upgrading material.", Text("/UI Root/ItemTooltip/tooltip"));
    }

    [Fact]
    public void StacksFillUpToTheirMaxThenTakeASlotAndConsumingFreesIt()
    {
        // 98 + 1 stays one stack; 2 more need a second slot, 101 in all.
        Inventory.AddItem(NewItem(ItemID.Linen1, 98));
        Inventory.AddItem(NewItem(ItemID.Linen1, 1));
        Assert.Single(Inventory.items);
        Inventory.AddItem(NewItem(ItemID.Linen1, 2));
        Assert.Equal(2, Inventory.items.Count);
        Assert.Equal(101, Inventory.GetItemCount(ItemID.Linen1));

        // Asking for 105 of 101 takes everything and returns the 4 not found; emptied stacks free
        // their slots.
        Assert.Equal(4, Inventory.ConsumeItem(ItemID.Linen1, 105));
        Assert.Empty(Inventory.items);
    }

    [Fact]
    public void AFullInventoryTakesOnlyWhatStacks()
    {
        // 5 gems plus 94 make 99 in the gem stack and fit. 95 would pass that, and with every slot
        // full there is nowhere else to put them.
        Inventory.AddItem(NewItem(ItemID.Gem, 5));
        while (Inventory.items.Count < Inventory.slotCount)
        {
            Inventory.AddItem(NewItem(ItemID.ShortSword));
        }
        Assert.False(Inventory.CheckCanAdd(NewItem(ItemID.ShortSword)));
        Assert.True(Inventory.CheckCanAdd(NewItem(ItemID.Gem, 94)));
        Assert.False(Inventory.CheckCanAdd(NewItem(ItemID.Gem, 95)));
    }

    [Fact]
    public void UpgradeUsesTheMaterialsAndBuysWhatIsShort()
    {
        ItemInfo sword = NewItem(ItemID.ShortSword);
        Inventory.AddItem(sword);
        Inventory.AddItem(NewItem(ItemID.Linen1, 2));
        Inventory.AddItem(NewItem(ItemID.Essence1, 2));
        SingletonMono<PopupUpgrade>.Instance.Show(sword);
        // Level 1 needs 2 Linen and 2 Essence, exactly what was added, so one try uses all of
        // them.
        Assert.Equal("80%", Text("/UI Root/Popup/PopupUpgrade/chance"));
        Assert.Equal("Linen x2, Essence x2", Text("/UI Root/Popup/PopupUpgrade/need"));

        Click("/UI Root/Popup/PopupUpgrade", "OnClickUpgrade");
        Assert.Single(Inventory.items);
        // The roll is random, so the message is checked against the level that resulted.
        Assert.Equal(sword.level == 2 ? "Upgrade succeeded." : "Upgrade failed.", Text("/UI Root/GameTooltip/label"));

        // Level 2 needs 4 of each, none is held: 8 are bought at 5 jewels.
        sword.level = 2;
        Click("/UI Root/Popup/PopupUpgrade", "OnClickUpgrade");
        Assert.True(IsOpen("PopupPurchase2"));
        Assert.Equal("40", Text("/UI Root/Popup/PopupPurchase2/amount"));
        Click("/UI Root/Popup/PopupPurchase2", "OnClickPurchase");
        Assert.Equal(460, Data.GetAsset(AssetType.Jewel));
        // The purchase leaves timeScale at 0; Host.Clear in the next test's Restart sets it back
        // to 1.
        Assert.Equal(0f, Time.timeScale);

        sword.level = sword.maxUpgradeLevel;
        Click("/UI Root/Popup/PopupUpgrade", "OnClickUpgrade");
        Assert.Equal("The item is at its max level.", Text("/UI Root/GameTooltip/label"));
    }

    [Fact]
    public void SynthesisMakesTheUpperItem()
    {
        // From level 26 the level alone gives a certain synthesis.
        ItemInfo sword = NewItem(ItemID.ShortSword, 26);
        Inventory.AddItem(sword);
        Inventory.AddItem(NewItem(ItemID.Reagent1, 4));
        SingletonMono<PopupSynthesis>.Instance.Show(sword);
        Assert.Equal("Reagent x4, Substance x8", Text("/UI Root/Popup/PopupSynthesis/need"));

        Click("/UI Root/Popup/PopupSynthesis", "OnClickSynthesis");
        // Only Reagent is held, so the 8 Substance are bought: 40 jewels, 5 each as in the upgrade
        // test.
        Assert.Equal("40", Text("/UI Root/Popup/PopupPurchase2/amount"));
        Click("/UI Root/Popup/PopupPurchase2", "OnClickPurchase");
        Assert.Equal(ItemID.LongSword, Assert.Single(Inventory.items).itemID);
        Assert.Equal("Synthesis succeeded.", Text("/UI Root/GameTooltip/label"));

        SingletonMono<PopupSynthesis>.Instance.Show(NewItem(ItemID.HolySword));
        Click("/UI Root/Popup/PopupSynthesis", "OnClickSynthesis");
        Assert.Equal("This item has no upper item.", Text("/UI Root/GameTooltip/label"));
    }

    [Fact]
    public void ExtractionAndSaleGainsFollowTheQuality()
    {
        ItemInfo legend = NewItem(ItemID.DragonSword);
        // Sale gains are random within a band: 1000–1999 jewels for this item, gold a hundred
        // times that, and 10–49 jewels for a HolySword.
        Assert.Equal(4, legend.GetExtractCount());
        Assert.InRange(legend.GetGainAmount(AssetType.Jewel), 1000, 1999);
        Assert.InRange(legend.GetGainAmount(AssetType.Gold), 100000, 199999);
        Assert.InRange(NewItem(ItemID.HolySword).GetGainAmount(AssetType.Jewel), 10, 49);
    }

    [Fact]
    public void EquipRules()
    {
        // Weapons follow range: the sword fits the melee tanker and the bow fits the ranged
        // dealer. The archer takes no shield, and takes chest armour only once it is Light. A gem
        // fits no one.
        CharacterData tanker = new CharacterData { unitType = UnitType.Tanker, unitClass = UnitClass.Melee };
        CharacterData archer = new CharacterData { unitType = UnitType.Dealer, unitClass = UnitClass.Range };
        ItemInfo sword = NewItem(ItemID.ShortSword);
        Assert.True(sword.CanEquip(tanker));
        Assert.False(sword.CanEquip(archer));
        sword.weaponType = WeaponType.Bow;
        Assert.True(sword.CanEquip(archer));

        sword.equipmentType = EquipmentType.Shield;
        Assert.False(sword.CanEquip(archer));
        sword.equipmentType = EquipmentType.Chest;
        Assert.True(sword.CanEquip(tanker));
        Assert.False(sword.CanEquip(archer));
        sword.itemClass = ItemClass.Light;
        Assert.True(sword.CanEquip(archer));
        Assert.False(NewItem(ItemID.Gem).CanEquip(tanker));
    }

    [Fact]
    public void ACloneHasItsOwnStatsAndIsNotRemovedWithItsSource()
    {
        ItemInfo sword = NewItem(ItemID.ShortSword);
        Inventory.AddItem(sword);
        ItemInfo clone = sword.Clone();
        // Removing the clone leaves the source held, and a stat added to the clone leaves the
        // source with its two entries.
        clone.RemoveItem();
        Assert.Single(Inventory.items);
        clone.AddStat(new StatAddInfo(StatType.Attack, 1f, 1, IncreaseType.Value));
        Assert.Equal(2, sword.statAddList.Count);
        sword.RemoveItem();
        Assert.Empty(Inventory.items);
    }
}
