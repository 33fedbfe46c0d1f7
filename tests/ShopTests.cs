/*
 * Checks the store menu: timed free items, the jewel-priced epic box and the legend box bought
 * through AppStore, all by clicking scene paths and reading the shared Inventory. Free item
 * cooldowns are kept in PlayerPrefs. That is why a Restart leaves a cooldown running, while
 * writing an old time to its key ends it.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    const string rare = "/UI Root/Menu/Store/RareItem";

    static Inventory Inventory => SingletonMono<Inventory>.Instance;

    [Fact]
    public void AFreeItemIsGotOnceAWhileEvenOverARestart()
    {
        Click("/UI Root", "ShowMenu", "Store");
        Assert.Equal("Substance Produce(lv 1)", Text("/UI Root/Menu/Store/Substance/title"));
        Assert.Equal("It will be produced every 120 minutes.", Text("/UI Root/Menu/Store/Substance/descript"));

        // One frame lets the get finish before the test reads the single rare item, the tooltip,
        // the disabled button and the countdown starting at 23:59.
        Click(rare, "OnClickGet");
        Host.Frame();
        Assert.Equal(ItemQuality.Rare, Assert.Single(Inventory.items).itemQuality);
        Assert.Equal("You got the item.", Text("/UI Root/GameTooltip/label"));
        Assert.False(Find<UIButton>(rare + "/getButton").isEnabled);
        Assert.StartsWith("23:59:", Text(rare + "/get"));

        Restart();
        Click("/UI Root", "ShowMenu", "Store");
        Assert.False(Find<UIButton>(rare + "/getButton").isEnabled);

        // An old timestamp under the RareItem key ends the cooldown on the next frame.
        PlayerPrefs.SetString("RareItem", "2026-01-01 00:00:00");
        Host.Frame();
        Assert.True(Find<UIButton>(rare + "/getButton").isEnabled);
        Assert.Equal("Get", Text(rare + "/get"));
    }

    [Fact]
    public void AFullInventoryGetsNoFreeItemAndStartsNoCooldown()
    {
        // With no slots left, the get must fail before any cooldown is written, so the button
        // stays enabled and the Linen1 key stays unset.
        Inventory.slotCount = 0;
        Click("/UI Root", "ShowMenu", "Store");
        Click("/UI Root/Menu/Store/Linen", "OnClickGet");
        Assert.StartsWith("Inventory is full.", Text("/UI Root/GameTooltip/label"));
        Assert.True(Find<UIButton>("/UI Root/Menu/Store/Linen/getButton").isEnabled);
        Assert.Equal("", PlayerPrefs.GetString("Linen1"));
    }

    [Fact]
    public void TheEpicBoxShowsItsItemsAndSellsOneForJewels()
    {
        Click("/UI Root", "ShowMenu", "Store");
        Assert.Equal("300", Text("/UI Root/Menu/Store/EpicBox/amount"));
        Click("/UI Root/Menu/Store/EpicBox", "OnViewInfo");
        Assert.True(IsOpen("PopupEpicRandomBox"));
        Assert.Equal("Knight Sword", Text("/UI Root/Popup/PopupEpicRandomBox/Popup/Item0/title"));
        Assert.False(GameObject.Find("/UI Root/Popup/PopupEpicRandomBox/Popup/Item1").activeSelf);

        // The 300-jewel box takes the balance from 500 to 200. The second try is 100 short, adds
        // nothing and shows the jewel confirm.
        Click("/UI Root/Menu/Store/EpicBox", "OnPurchase");
        Assert.Equal(ItemQuality.Epic, Assert.Single(Inventory.items).itemQuality);
        Assert.Equal(200, Data.GetAsset(AssetType.Jewel));

        Click("/UI Root/Menu/Store/EpicBox", "OnPurchase");
        Assert.Single(Inventory.items);
        Assert.Equal("You have not enough jewel.", Text("/UI Root/Popup/PopupConfirm/content"));
    }

    [Fact]
    public void TheLegendBoxGoesThroughTheStore()
    {
        Click("/UI Root/Menu/Store/LegendBox", "OnViewInfo");
        Assert.Equal("Holy Sword", Text("/UI Root/Popup/PopupLegendRandomBox/Popup/Item1/title"));

        // Without a paid answer from AppStore, the purchase fails with a tooltip and adds no item.
        Click("/UI Root/Menu/Store/LegendBox", "OnPurchase");
        Assert.Empty(Inventory.items);
        Assert.Equal("The purchase failed.", Text("/UI Root/GameTooltip/label"));

        // The paid answer is switched off again right after the click so it does not carry into
        // later purchases.
        AppStore.AnswerPaidForTest(true);
        Click("/UI Root/Menu/Store/LegendBox", "OnPurchase");
        AppStore.AnswerPaidForTest(false);
        Assert.True(Assert.Single(Inventory.items).itemQuality >= ItemQuality.Legend);
    }
}
