/*
 * Drives the purchase popups by clicking scene paths, then checks the jewel, heart and gold
 * balances. Buy is the shared path: it clicks a caller and expects PopupPurchase2 to open with
 * time paused and the given text and price. It then confirms and expects the popup closed and time
 * running again. The asserted balances imply each test starts with 500 jewels and 5 hearts. A
 * shortage opens PopupPurchase3 instead of completing the buy, and that popup's static close and
 * confirm events are checked separately.
 */
using UnityEngine;
using Xunit;

public class PurchaseTests : GameTest
{
    const string popup = "/UI Root/Popup/PopupPurchase2";
    const string battle = "/UI Root/Menu/Battle/";

    /// <summary>
    /// Buy passes even when the caller cannot afford the item, because the popup closes and time
    /// resumes either way, so each test checks the outcome itself.
    /// </summary>
    static void Buy(string path, string method, string content, string amount)
    {
        Click(path, method);
        Assert.True(IsOpen("PopupPurchase2"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(content, Text(popup + "/content"));
        Assert.Equal(amount, Text(popup + "/amount"));
        Click(popup, "OnClickPurchase");
        Assert.False(IsOpen("PopupPurchase2"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EachCallerIsSoldForJewels()
    {
        Buy(battle + "CharacterSlot", "OnClick", "Do you want to buy the slot?", "100");
        Assert.True(Find<CharacterButton>(battle + "CharacterSlot").isOpen);
        Buy(battle + "Skill", "OnClick", "Do you want to upgrade the skill?", "10");
        Assert.Equal(2, Find<SkillItemButton>(battle + "Skill").level);
        Buy("/UI Root/Inventory", "OnClickExpand", "Do you want to expand your inventory?", "50");
        Assert.Equal(25, SingletonMono<Inventory>.Instance.slotCount);
        Buy("/UI Root/RuneInventory", "OnClickExpand", "Do you want to expand your rune slot?", "100");
        Assert.Equal(5, SingletonMono<RuneInventory>.Instance.slotCount);
        // The four purchases cost 100 + 10 + 50 + 100 = 260 jewels, so 500 − 260 leaves 240.
        Assert.Equal(240, Data.GetAsset(AssetType.Jewel));

        // With no caller, the popup sells a heart for 10 jewels: hearts go 5 → 6 and jewels 240 →
        // 230.
        SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase2, null);
        Assert.Equal("10", Text(popup + "/amount"));
        Click(popup, "OnClickPurchase");
        Assert.Equal(6, Data.GetAsset(AssetType.Heart));
        Assert.Equal(230, Data.GetAsset(AssetType.Jewel));
    }

    [Fact]
    public void TheUpgradeBuysTheGoldItLacks()
    {
        Click(battle + "Upgrade", "OnClickUpgrade", false);
        Assert.Equal(500, Data.GetAsset(AssetType.Gold));
        // Level 2 costs 1000 gold: the 500 short are 5 jewels, and all gold is spent.
        Buy(battle + "Upgrade", "OnClickUpgrade", "Do you want to buy the 500 gold?", "5");
        Assert.Equal(0, Data.GetAsset(AssetType.Gold));
        Assert.Equal(495, Data.GetAsset(AssetType.Jewel));
        Assert.Equal("lv 3", Text(battle + "Upgrade/label"));
    }

    [Fact]
    public void AUnitTakesItsOwnJewelsOrOpensTheJewelShortPopup()
    {
        // Two knights at 200 each take the jewels from 500 to 100, and the unit count is asserted
        // only after both.
        Buy(battle + "Knight", "OnClick", "Do you want to buy the character?", "200");
        Buy(battle + "Knight", "OnClick", "Do you want to buy the character?", "200");
        Assert.Equal(5, Data.GetSlotUnitCount());
        Assert.Equal(100, Data.GetAsset(AssetType.Jewel));

        // With 100 jewels the 200 archer is refused: the confirm still closes, the unit count
        // stays at 5, and PopupPurchase3 opens.
        Buy(battle + "Archer", "OnClick", "Do you want to buy the character?", "200");
        Assert.Equal(5, Data.GetSlotUnitCount());
        Assert.True(IsOpen("PopupPurchase3"));
    }

    [Fact]
    public void ShortJewelsOpenTheJewelShortPopupAndUnfocusTheGameOver()
    {
        // This leaves 50 jewels, below the slot's 100, so the slot stays closed and nothing is
        // charged.
        Data.ConsumeAsset(AssetType.Jewel, 450);
        Buy(battle + "CharacterSlot", "OnClick", "Do you want to buy the slot?", "100");
        Assert.False(Find<CharacterButton>(battle + "CharacterSlot").isOpen);
        Assert.Equal(50, Data.GetAsset(AssetType.Jewel));
        Assert.True(IsOpen("PopupPurchase3"));

        // The game over popup buys a heart at its own price, not the slot's.
        GameOverPopup gameOver = Find<GameOverPopup>("/UI Root/Popup/GameOverPopup");
        // With the game over popup as caller, jewels go 50 → 40 and hearts 5 → 6.
        SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase2, gameOver);
        Assert.Equal("10", Text(popup + "/amount"));
        Click(popup, "OnClickPurchase");
        Assert.Equal(6, Data.GetAsset(AssetType.Heart));
        Assert.Equal(40, Data.GetAsset(AssetType.Jewel));
        // Draining the last 40 jewels makes the second heart purchase fail, and that failure is
        // expected to leave the retry button disabled.
        Data.ConsumeAsset(AssetType.Jewel, 40);
        SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase2, gameOver);
        Click(popup, "OnClickPurchase");
        Assert.False(gameOver.retryButton.isEnabled);
    }

    [Fact]
    public void TheJewelShortPopupClosesOrGoesToTheStore()
    {
        string events = "";
        CloseEventHandler closed = () => events += "close ";
        ConfirmEventHandler confirmed = confirm => events += confirm + " ";
        // The events are static, so these handlers are removed before any assertion can fail and
        // leave them attached for later tests.
        PurchasePopup3.closePopupEvent += closed;
        PurchasePopup3.confirmPopupEvent += confirmed;

        SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase3, null);
        Assert.Equal("Enter Shop", Text("/UI Root/Popup/PopupPurchase3/storeButton"));
        Click("/UI Root/Popup/PopupPurchase3", "OnClickClose");
        Assert.False(IsOpen("PopupPurchase3"));

        SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase3, null);
        // The store click is expected to close this NotEnoughHeart confirm as well as
        // PopupPurchase3, and to switch from the battle menu to the store.
        SingletonMono<UIManager>.Instance.ShowConfirmPopup(ConfirmPopupType.NotEnoughHeart);
        Click("/UI Root/Popup/PopupPurchase3", "OnClickStore");
        PurchasePopup3.closePopupEvent -= closed;
        PurchasePopup3.confirmPopupEvent -= confirmed;

        // OnClickClose raises one close. The store click then raises the confirm event with False
        // and then True, and no second close.
        Assert.Equal("close False True ", events);
        Assert.False(IsOpen("PopupPurchase3") || IsOpen("PopupConfirm"));
        Assert.False(GameObject.Find("/UI Root/Menu/Battle").activeSelf);
        Assert.Equal("Get", Text("/UI Root/Menu/Store/Linen/get"));
    }
}
