/*
 * Holds one item's data and computes everything derived from it: display text and colours, enchant
 * and synthesis odds, material costs, sale value, stat values and whether a character can equip
 * it. Equipment and Rune items use level as their amount, while other types use count. Several
 * methods therefore branch on itemType, or on canStack, to pick one of the two fields. Stat values
 * scale with level and quality through GetFactorValue, and GetTooltip uses it to build text for
 * the current or the next level. Synthesis costs read the quality of the item named by
 * upperItemID, so they need that id to be set.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemInfo
{
    /// <summary>
    /// Raised by RemoveItem; holders of this item subscribe to react when it is removed.
    /// </summary>
    public event RemoveItemEventHandler removeItemEvent;

    public ItemID itemID;
    /// <summary>
    /// Target of synthesis; ItemID.None means the item cannot be synthesised (see CanSynthesis and
    /// GetUpperItem).
    /// </summary>
    public ItemID upperItemID;

    public bool isOpen;

    public string name;
    public string tooltip;
    public string sprite;

    public bool canStack;

    public ItemQuality itemQuality;

    public ItemType itemType;

    public EquipmentType equipmentType;
    public WeaponType weaponType;
    public ItemClass itemClass;

    /// <summary>
    /// Doubles as the displayed amount for Equipment and Rune items; capped by maxUpgradeLevel in
    /// CanUpgrade and DoUpgrade.
    /// </summary>
    public int level = 1;
    /// <summary>
    /// Stack size for items that are not Equipment or Rune; reduced by Consume and limited by
    /// maxStackCount.
    /// </summary>
    public int count = 1;
    public int dropLevel = 1;

    public int maxStackCount = 1;
    public int maxUpgradeLevel = 20;

    public List<StatAddInfo> statAddList = new List<StatAddInfo>();

    /// <summary>
    /// Material id returned by GetNeedMaterialItemID; the other upgrade ingredients are fixed ids.
    /// </summary>
    public ItemID upgradeNeedMaterial = ItemID.Linen1;

    /// <summary>
    /// Returns a shallow copy of the item; only the stat list gets its own instance.
    /// </summary>
    public ItemInfo Clone()
    {
        // Copy Attribute
        ItemInfo newItem = (ItemInfo)MemberwiseClone();
        // MemberwiseClone already copies the event delegate, so the clone starts with the same
        // subscribers; this line only subtracts the delegate from the clone's own field.
        newItem.removeItemEvent -= removeItemEvent;
        // A new list, so AddStat on the clone does not change the original's list.
        newItem.statAddList = new List<StatAddInfo>(statAddList);

        return newItem;
    }

    #region Get
    /// <summary>
    /// Writes level for Equipment and Rune and count for all other types, the same split that
    /// GetCount and GetCountText read back.
    /// </summary>
    public void SetCount(int count)
    {
        if (itemType == ItemType.Equipment || itemType == ItemType.Rune)
        {
            level = count;
        }
        else
        {
            this.count = count;
        }
    }

    public string GetItemName()
    {
        return Locale.Text(name);
    }

    /// <summary>
    /// Wraps the localized name in the quality colour tag from GetItemColorCode and closes it with
    /// "[-]".
    /// </summary>
    public string GetItemNameBBCode()
    {
        return $"{GetItemColorCode()}{Locale.Text(name)}[-]";
    }

    /// <summary>
    /// Uses the same RGB values as GetItemColorCode, scaled to 0–1; unknown qualities fall back to
    /// white.
    /// </summary>
    public Color GetItemColor()
    {
        switch(itemQuality)
        {
            case ItemQuality.Normal:
                return new Color(255f / 255, 255f / 255, 255f / 255);
            case ItemQuality.Rare:
                return new Color(0f / 255, 255f / 255, 0f / 255);
            case ItemQuality.Epic:
                return new Color(255f / 255, 0f / 255, 255f / 255);
            case ItemQuality.Legend:
                return new Color(255f / 255, 0f / 255, 0f / 255);
            case ItemQuality.Artifact:
                return new Color(230f / 255, 190f / 255, 138f / 255);
            default:
                return new Color(255f / 255, 255f / 255, 255f / 255);
        }
    }

    public string GetItemColorCode()
    {
        switch (itemQuality)
        {
            case ItemQuality.Normal:
                return "[FFFFFF]";
            case ItemQuality.Rare:
                return "[00FF00]";
            case ItemQuality.Epic:
                return "[FF00FF]";
            case ItemQuality.Legend:
                return "[FF0000]";
            case ItemQuality.Artifact:
                return "[E6BE8A]";
            default:
                return "[FFFFFF]";
        }
    }

    /// <summary>
    /// Invokes every subscriber of removeItemEvent; does nothing when none are attached.
    /// </summary>
    public void RemoveItem()
    {
        if(removeItemEvent != null)
        {
            removeItemEvent();
        }
    }

    /// <summary>
    /// Logs whether any handler is currently subscribed to removeItemEvent.
    /// </summary>
    public void CheckEvent()
    {
        if(removeItemEvent != null)
        {
            Debug.Log("Not Null");
        }
        else
        {
            Debug.Log("Null");
        }
    }

    /// <summary>
    /// Looks the upper item up through the ItemData singleton; returns null when upperItemID is
    /// None.
    /// </summary>
    public ItemInfo GetUpperItem()
    {
        if(upperItemID != ItemID.None)
        {
            return ItemData.Instance.GetItemLink(upperItemID);
        }

        return null;
    }

    /// <summary>
    /// Returns false when level equals maxUpgradeLevel (20 by default).
    /// </summary>
    public bool CanEnchant()
    {
        if (level == maxUpgradeLevel)
        {
            return false;
        }

        return true;
    }

    public bool CanSynthesis()
    {
        if (upperItemID != ItemID.None)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Equipment always gets false; other types fit while count + amount stays within
    /// maxStackCount, e.g. count 8, amount 2, max 10 gives true and amount 3 gives false.
    /// </summary>
    public bool CanIncreaseItem(int amount)
    {
        if (itemType != ItemType.Equipment)
        {
            if (count + amount <= maxStackCount)
            {
                return true;
            }

            return false;
        }

        return false;
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so index is 0–4 and Jewel is chosen one
    /// time in five, Gold otherwise.
    /// </summary>
    public AssetType GetGainAssetType()
    {
        int index = Random.Range(0, 5);

        if(index == 0)
        {
            return AssetType.Jewel;
        }
        else
        {
            return AssetType.Gold;
        }
    }

    /// <summary>
    /// Starts at 1 - (level + 1) * 0.1, scales by quality and clamps to 5%–100%; e.g. Rare level 3
    /// gives 0.6 * 0.8 = 0.48, returned as 48, and Normal level 9 gives 0, clamped to 5.
    /// </summary>
    public float GetBaseUpgradeSuccessPercentage()
    {
        float baseValue = (1 - (level + 1) * 0.1f);

        switch(itemQuality)
        {
            case ItemQuality.Rare:
                baseValue *= 0.8f;
                break;
            case ItemQuality.Epic:
                baseValue *= 0.5f;
                break;
            case ItemQuality.Legend:
                baseValue *= 0.2f;
                break;
            case ItemQuality.Artifact:
                baseValue *= 0.05f;
                break;
        }

        baseValue = Mathf.Clamp(baseValue, 0.05f, 1f);

        return baseValue * 100;
    }

    /// <summary>
    /// Fixed odds by quality: Normal 30, Rare 10, Epic 2, Legend 0.1; qualities with no case, such
    /// as Artifact, stay at 0.
    /// </summary>
    public float GetBaseSynthesisSuccessPercentage()
    {
        float baseValue = 0;

        switch(itemQuality)
        {
            case ItemQuality.Normal:
                baseValue = 0.3f;
                break;
            case ItemQuality.Rare:
                baseValue = 0.1f;
                break;
            case ItemQuality.Epic:
                baseValue = 0.02f;
                break;
            case ItemQuality.Legend:
                baseValue = 0.001f;
                break;
        }

        baseValue = Mathf.Clamp(baseValue, 0, 1f);

        return baseValue * 100;
    }

    /// <summary>
    /// Adds 4 points per level above 1, clamped to 0–100; level 1 gives 0, level 6 gives 20, and
    /// level 26 or more gives 100.
    /// </summary>
    public float GetSynthesisSuccessPercentageByLevel()
    {
        float resultValue = (level - 1) * 0.04f;
        resultValue = Mathf.Clamp(resultValue, 0, 1f);

        return resultValue * 100;
    }

    /// <summary>
    /// Two per level times a quality factor; e.g. Epic level 5 needs 5 * 2 * 4 = 40, and Normal
    /// keeps level * 2.
    /// </summary>
    public int GetNeedEssenceCount()
    {
        int needCount = level * 2;

        switch(itemQuality)
        {
            case ItemQuality.Rare:
                needCount *= 3;
                break;
            case ItemQuality.Epic:
                needCount *= 4;
                break;
            case ItemQuality.Legend:
                needCount *= 5;
                break;
            case ItemQuality.Artifact:
                needCount *= 6;
                break;
        }

        return needCount;
    }

    /// <summary>
    /// Same base of level * 2 as essence but with steeper factors; e.g. Legend level 5 needs 10 * 7
    /// = 70.
    /// </summary>
    public int GetNeedMaterialCount()
    {
        int needCount = level * 2;

        switch(itemQuality)
        {
            case ItemQuality.Rare:
                needCount *= 2;
                break;
            case ItemQuality.Epic:
                needCount *= 4;
                break;
            case ItemQuality.Legend:
                needCount *= 7;
                break;
            case ItemQuality.Artifact:
                needCount *= 10;
                break;
        }

        return needCount;
    }

    /// <summary>
    /// Cost depends on the quality of the synthesis result, not this item; callers should check
    /// CanSynthesis first because GetUpperItem returns null when upperItemID is None. A Normal
    /// result needs 2 and a Legend result needs 24.
    /// </summary>
    public int GetNeedReagentCount()
    {
        int needCount = 2;

        ItemQuality upperQuality = GetUpperItem().itemQuality;

        switch(upperQuality)
        {
            case ItemQuality.Rare:
                needCount *= 2;
                break;
            case ItemQuality.Epic:
                needCount *= 5;
                break;
            case ItemQuality.Legend:
                needCount *= 12;
                break;
            case ItemQuality.Artifact:
                needCount *= 10;
                break;
        }

        return needCount;
    }

    /// <summary>
    /// Uses the same quality factors as GetNeedReagentCount on a base of 4; e.g. an Epic result
    /// needs 20.
    /// </summary>
    public int GetNeedSubstanceCount()
    {
        int needCount = 4;

        ItemQuality upperQuality = GetUpperItem().itemQuality;

        switch (upperQuality)
        {
            case ItemQuality.Rare:
                needCount *= 2;
                break;
            case ItemQuality.Epic:
                needCount *= 5;
                break;
            case ItemQuality.Legend:
                needCount *= 12;
                break;
            case ItemQuality.Artifact:
                needCount *= 10;
                break;
        }

        return needCount;
    }

    /// <summary>
    /// Normal and Artifact keep the 10–50 range. Random.Range excludes the upper bound, so Rare
    /// jewels are 100–199, and gold scales both bounds by DataManager.goldPerJewel.
    /// </summary>
    public int GetGainAmount(AssetType assetType)
    {
        int minGainValue = 10;
        int maxGainValue = 50;

        switch (itemQuality)
        {
            case ItemQuality.Rare:
                minGainValue = 100;
                maxGainValue = 200;
                break;
            case ItemQuality.Epic:
                minGainValue = 200;
                maxGainValue = 500;
                break;
            case ItemQuality.Legend:
                minGainValue = 1000;
                maxGainValue = 2000;
                break;
        }

        if(assetType == AssetType.Jewel)
        {
            return Random.Range(minGainValue, maxGainValue);
        }
        else
        {
            return Random.Range(minGainValue * DataManager.goldPerJewel, maxGainValue * DataManager.goldPerJewel);
        }
    }

    /// <summary>
    /// One extracted unit for Normal, rising by one per quality step to 5 for Artifact.
    /// </summary>
    public int GetExtractCount()
    {
        int extractCount = 1;

        switch(itemQuality)
        {
            case ItemQuality.Rare:
                extractCount = 2;
                break;
            case ItemQuality.Epic:
                extractCount = 3;
                break;
            case ItemQuality.Legend:
                extractCount = 4;
                break;
            case ItemQuality.Artifact:
                extractCount = 5;
                break;
        }

        return extractCount;
    }

    /// <summary>
    /// Consumables show their localized tooltip, Equipment and Rune items list one stat per line,
    /// and every other type gets a fixed material text. With increaseLevel set, values are computed
    /// for level + 1 to preview the next upgrade.
    /// </summary>
    public string GetTooltip(bool increaseLevel = false)
    {
        if (itemType == ItemType.Consumeable)
        {
            return Locale.Text(tooltip);
        }
        else if (itemType == ItemType.Equipment || itemType == ItemType.Rune)
        {
            string statValueTooltip = string.Empty;

            for (int i = 0; i < statAddList.Count; i++)
            {
                if (itemType == ItemType.Rune)
                {
                    // Runes name Gold, Jewel and Item stats with their own labels and show every
                    // stat as a percentage with value 1, so statValue is not used here.
                    string resultText = string.Empty;

                    switch (statAddList[i].statType)
                    {
                        case StatType.Gold:
                            resultText = Locale.Text("Gold Increase");
                            break;
                        case StatType.Jewel:
                            resultText = Locale.Text("Jewel Increase");
                            break;
                        case StatType.Item:
                            resultText = Locale.Text("Magic Chance");
                            break;
                        default:
                            resultText = Locale.Text(statAddList[i].statType.ToString());
                            break;
                    }

                    if (increaseLevel)
                    {
                        // E.g. an Epic level 2 rune with factor 0.4 shows 3.6%, and the preview
                        // shows (2 + 1) * 4.5 * 0.4 = 5.4%.
                        statValueTooltip += $"{resultText}: +{GetFactorValue(statAddList[i].statFactor, increaseLevel, 1):F1}%";
                    }
                    else
                    {
                        statValueTooltip += $"{resultText}: +{GetFactorValue(statAddList[i].statFactor, 1):F1}%";
                    }
                }
                else
                {
                    // Percentage stats show the scaled factor to one decimal; flat stats multiply
                    // by statValue and are rounded to an int.
                    if (statAddList[i].increaseType == IncreaseType.Percentage)
                    {
                        if(increaseLevel)
                        {
                            statValueTooltip += $"{Locale.Text(statAddList[i].statType.ToString())}: +{GetFactorValue(statAddList[i].statFactor, increaseLevel, 1):F1}%";
                        }
                        else
                        {
                            statValueTooltip += $"{Locale.Text(statAddList[i].statType.ToString())}: +{GetFactorValue(statAddList[i].statFactor, 1):F1}%";
                        }
                    }
                    else
                    {
                        if(increaseLevel)
                        {
                            statValueTooltip += $"{Locale.Text(statAddList[i].statType.ToString())}: +{GetFactorIntValue(statAddList[i].statFactor, increaseLevel, statAddList[i].statValue)}";
                        }
                        else
                        {
                            statValueTooltip += $"{Locale.Text(statAddList[i].statType.ToString())}: +{GetFactorIntValue(statAddList[i].statFactor, statAddList[i].statValue)}";
                        }
                    }
                }

                // Separates entries with CRLF but adds none after the last one, so a single stat
                // has no line break.
                if (i < statAddList.Count - 1)
                {
                    statValueTooltip += "\r\n";
                }
            }

            return statValueTooltip;
        }

        return Locale.Text("Items upgrading material.");
    }

    /// <summary>
    /// Shows level with a localized "lv" suffix for Equipment and Rune items and count with "ea"
    /// for the rest.
    /// </summary>
    public string GetCountText()
    {
        if (itemType == ItemType.Equipment || itemType == ItemType.Rune)
        {
            return $"{level} {Locale.Text("lv")}";
        }
        else
        {
            return $"{count} {Locale.Text("ea")}";
        }
    }

    /// <summary>
    /// Fixed ingredient ids follow; only GetNeedMaterialItemID varies per item.
    /// </summary>
    public ItemID GetNeedStoneItemID()
    {
        return ItemID.Gem;
    }

    public ItemID GetNeedSubstanceItemID()
    {
        return ItemID.Substance1;
    }

    public ItemID GetNeedReagentItemID()
    {
        return ItemID.Reagent1;
    }

    public ItemID GetNeedEssenceItemID()
    {
        return ItemID.Essence1;
    }

    public ItemID GetNeedMaterialItemID()
    {
        return upgradeNeedMaterial;
    }

    public int GetCount()
    {
        if (itemType == ItemType.Equipment || itemType == ItemType.Rune)
        {
            return level;
        }
        else
        {
            return count;
        }
    }

    public int GetLevel()
    {
        if (itemType == ItemType.Equipment || itemType == ItemType.Rune)
        {
            return level;
        }
        else
        {
            return count;
        }
    }

    /// <summary>
    /// Takes up to amount from count and returns the shortfall; count 3 with amount 5 leaves 0 and
    /// returns 2, and count 5 with amount 3 leaves 2 and returns 0.
    /// </summary>
    public int Consume(int amount)
    {
        if (count < amount)
        {
            int tempCount = count;
            count = 0;

            return amount - tempCount;
        }
        else
        {
            count -= amount;

            return 0;
        }
    }

    /// <summary>
    /// level * qualityMultiply * factor * value, with multipliers Normal 2, Rare 3, Epic 4.5,
    /// Legend 6 and Artifact 9; e.g. Rare level 4 with factor 0.5 gives 6.
    /// </summary>
    public float GetFactorValue(float factor, int value = 1)
    {
        float qualityMultiply = 2;

        switch(itemQuality)
        {
            case ItemQuality.Rare:
                qualityMultiply = 3;
                break;
            case ItemQuality.Epic:
                qualityMultiply = 4.5f;
                break;
            case ItemQuality.Legend:
                qualityMultiply = 6;
                break;
            case ItemQuality.Artifact:
                qualityMultiply = 9;
                break;
        }

        return level * qualityMultiply * factor * value;
    }

    /// <summary>
    /// Same formula as the other overload but with level + 1, which is what GetTooltip uses for its
    /// next-level preview.
    /// </summary>
    public float GetFactorValue(float factor, bool increaseLevel, int value = 1)
    {
        float qualityMultiply = 2;

        switch (itemQuality)
        {
            case ItemQuality.Rare:
                qualityMultiply = 3;
                break;
            case ItemQuality.Epic:
                qualityMultiply = 4.5f;
                break;
            case ItemQuality.Legend:
                qualityMultiply = 6;
                break;
            case ItemQuality.Artifact:
                qualityMultiply = 9;
                break;
        }

        return (level + 1) * qualityMultiply * factor * value;
    }

    /// <summary>
    /// Rounds the float value with Mathf.RoundToInt for flat stats shown as whole numbers.
    /// </summary>
    public int GetFactorIntValue(float factor, int value)
    {
        return Mathf.RoundToInt(GetFactorValue(factor, value));
    }

    public int GetFactorIntValue(float factor, bool increaseLevel, int value)
    {
        return Mathf.RoundToInt(GetFactorValue(factor, increaseLevel, value));
    }
    #endregion

    #region Upgrade
    /// <summary>
    /// Raises level by one only while CanUpgrade holds, so repeated calls stop at maxUpgradeLevel.
    /// </summary>
    public void DoUpgrade()
    {
        if (CanUpgrade())
        {
            level++;
        }
    }

    public bool CanUpgrade()
    {
        if(level >= maxUpgradeLevel)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Unlike GetCount, this branches on canStack rather than itemType: stackable items report
    /// count and others report level.
    /// </summary>
    public int GetItemCount()
    {
        if (canStack)
        {
            return count;
        }
        else
        {
            return level;
        }
    }

    /// <summary>
    /// Increments count for stackable items and level otherwise, matching GetItemCount.
    /// </summary>
    public void IncreaseItemCount()
    {
        if (canStack)
        { 
            count++;
        }
        else
        {
            level++;
        }
    }

    /// <summary>
    /// Uses &gt;=, so an item already at its limit counts as full; e.g. count 8 with addCount 2 and
    /// maxStackCount 10 gives true.
    /// </summary>
    public bool IsMaxCount(int addCount = 0)
    {
        if (canStack)
        {
            if(count + addCount >= maxStackCount)
            {
                return true;
            }

            return false;
        }
        else
        {
            if(level + addCount >= maxUpgradeLevel)
            {
                return true;
            }

            return false;
        }
    }
    #endregion

    public void AddStat(StatAddInfo info)
    {
        statAddList.Add(info);
    }

    /// <summary>
    /// Only Equipment can be equipped. Shields need a Tanker, and weapons must match the unit
    /// class: Sword for Melee, Bow for Range and Staff for any other class. Armour pieces suit
    /// Melee units, or any unit when the item is Light, and other equipment types are allowed for
    /// everyone.
    /// </summary>
    public bool CanEquip(CharacterData data)
    {
        if(itemType == ItemType.Equipment)
        {
            if(equipmentType == EquipmentType.Shield)
            {
                if(data.unitType == UnitType.Tanker)
                {
                    return true;
                }

                return false;
            }
            else if(equipmentType == EquipmentType.Weapon)
            {
                if(data.unitClass == UnitClass.Melee)
                {
                    if(weaponType == WeaponType.Sword)
                    {
                        return true;
                    }

                    return false;
                }
                else if(data.unitClass == UnitClass.Range)
                {
                    if(weaponType == WeaponType.Bow)
                    {
                        return true;
                    }

                    return false;
                }
                else
                {
                    if(weaponType == WeaponType.Staff)
                    {
                        return true;
                    }

                    return false;
                }
            }
            else if(equipmentType == EquipmentType.Belt || equipmentType == EquipmentType.Chest || equipmentType == EquipmentType.Foot ||
                equipmentType == EquipmentType.Glove || equipmentType == EquipmentType.Helmet || equipmentType == EquipmentType.Leg)
            {
                if(data.unitClass == UnitClass.Melee)
                {
                    return true;
                }
                else if(itemClass == ItemClass.Light)
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        return false;
    }
}
