/*
 * Keeps the player's identity and assets in memory. The constructor reads the identity from
 * PlayerPrefs, creating it on the first start, and gives three starting units of power 10. Gold,
 * jewels and hearts live in a dictionary that the asset methods read, check, lower and raise.
 * Static helpers price other assets in jewels and give each PvP type's win reward and needed unit
 * count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataManager
{
    public const int goldPerJewel = 100;
    public const int epicRandomItemNeedJewel = 300;
    public const int jewelPerHeart = 10;
    /// <summary>
    /// Jewel price of one upgrade or synthesis material that the inventory lacks.
    /// </summary>
    public const int jewelPerMaterial = 5;

    public UserData userData;
    public UserData opponentUserData;

    public string ladderSeasonEndDate = string.Empty;
    public string newLadderSeasonEndDate = string.Empty;

    /// <summary>
    /// Starting amounts, set again each time a DataManager is constructed: 1000 gold, 500 jewels
    /// and 5 hearts.
    /// </summary>
    Dictionary<AssetType, int> assets = new Dictionary<AssetType, int>
    {
        { AssetType.Gold, 1000 },
        { AssetType.Jewel, 500 },
        { AssetType.Heart, 5 },
    };

    public DataManager()
    {
        // The player's account is made on the first start and kept from then on.
        if (PlayerPrefs.GetString("UserID") == string.Empty)
        {
            PlayerPrefs.SetString("UserID", Guid.NewGuid().ToString("N"));
            PlayerPrefs.SetString("UserName", "Player" + UnityEngine.Random.Range(1000, 10000));
            PlayerPrefs.SetString("JoinDate", Util.Now24());
        }

        userData = new UserData();
        userData.userID = PlayerPrefs.GetString("UserID");
        userData.userName = PlayerPrefs.GetString("UserName");
        userData.joinDate = PlayerPrefs.GetString("JoinDate");
        userData.units.Add(new CharacterData { unitType = UnitType.Tanker, unitClass = UnitClass.Melee, power = 10 });
        userData.units.Add(new CharacterData { unitType = UnitType.Dealer, unitClass = UnitClass.Range, power = 10 });
        userData.units.Add(new CharacterData { unitType = UnitType.Healer, unitClass = UnitClass.Magic, power = 10 });
    }

    public int GetAsset(AssetType assetType)
    {
        // Every AssetType value has a key here, so any declared value finds an entry.
        return assets[assetType];
    }

    public bool IsConsumeableAsset(AssetType assetType, int amount)
    {
        return assets[assetType] >= amount;
    }

    public void ConsumeAsset(AssetType assetType, int amount)
    {
        // There is no floor here: callers check IsConsumeableAsset first, or the amount can drop
        // below zero.
        assets[assetType] -= amount;
    }

    public void IncreaseAsset(AssetType assetType, int amount, AssetGainReason reason)
    {
        assets[assetType] += amount;
        Debug.Log($"{assetType} +{amount} ({reason})");
    }

    /// <summary>
    /// Jewel price of an amount of another asset; gold is rounded up to whole jewels.
    /// </summary>
    public static int GetJewelAmountByAsset(AssetType assetType, int amount)
    {
        switch (assetType)
        {
            case AssetType.Gold:
                // Rounds up: 250 gold gives (250 + 99) / 100 = 3 jewels, 200 gives exactly 2, and
                // 0 gives 0.
                return (amount + goldPerJewel - 1) / goldPerJewel;
            case AssetType.Heart:
                // 3 hearts cost 3 * 10 = 30 jewels.
                return amount * jewelPerHeart;
            default:
                // Jewels map one to one.
                return amount;
        }
    }

    public static int GetJewelForPvPWin(PvPType pvpType)
    {
        switch (pvpType)
        {
            case PvPType.PVP5:
                return 5;
            case PvPType.PVP8:
                return 10;
            default:
                // A win in PVP3 or NewSeasonLadder earns no jewels.
                return 0;
        }
    }

    public int GetSlotUnitCount()
    {
        return userData.units.Count;
    }

    public int GetNeedPvPUnitCount(PvPType pvpType)
    {
        switch (pvpType)
        {
            case PvPType.PVP5:
                return 5;
            case PvPType.PVP8:
                return 8;
            default:
                // PVP3 and NewSeasonLadder need 3 units.
                return 3;
        }
    }
}
