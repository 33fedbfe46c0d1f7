/*
 * Exercises the PvP ladder buttons on the battle menu: searching, each refusal, a server failure,
 * the season countdowns, and the log and ranking rows that open a player's info popup.
 * AllButtonsEnabled checks every ladder item's button at once, because a search disables all of
 * them until it ends or is refused. Refusal clicks a ladder, requires the buttons to stay enabled
 * and the 5 starting hearts to be untouched, and returns the confirm text for the caller to
 * compare. Server replies arrive over later frames, so tests wait with FramesUntil rather than
 * asserting straight after a click.
 */
using UnityEngine;
using Xunit;

public class PvPTests : GameTest
{
    const string battle = "/UI Root/Menu/Battle/";

    static bool AllButtonsEnabled(bool enabled) => SingletonMono<UIManager>.Instance.pvpItems.TrueForAll(item => item.button.isEnabled == enabled);

    static string Refusal(string button)
    {
        Click(battle + button, "OnClickMatch");
        Assert.True(AllButtonsEnabled(true));
        Assert.Equal(5, Data.GetAsset(AssetType.Heart));
        return Text("/UI Root/Popup/PopupConfirm/content");
    }

    [Fact]
    public void ASearchFindsAnOpponentForItsHeart()
    {
        Assert.Equal(4, SingletonMono<UIManager>.Instance.pvpItems.Count);
        Assert.Equal("Search", Text(battle + "PvP3/buttonLabel"));
        Assert.Equal("10", Text(battle + "PvP8/Amount"));
        Assert.Equal("Newbie", Text(battle + "Newbie/Sprite/Icon/Label"));

        // The buttons are disabled on the click itself, before any reply arrives. By the time an
        // opponent arrives, one heart has been charged (5 → 4).
        Click(battle + "PvP3", "OnClickMatch");
        Assert.True(AllButtonsEnabled(false));
        FramesUntil(() => Data.opponentUserData != null);
        Assert.Equal(4, Data.GetAsset(AssetType.Heart));
        Assert.True(IsOpen("PopupPvP"));
        Assert.StartsWith(Data.opponentUserData.userName + " (Power ", Text("/UI Root/opponent"));
        Assert.False(Data.userData.CanPvP());

        // Ending the match through the managers object with a Player result re-enables the ladders
        // and closes PopupPvP.
        Click("/Managers", "PvPOver", "Player");
        Assert.True(AllButtonsEnabled(true));
        Assert.False(IsOpen("PopupPvP"));
    }

    [Fact]
    public void EachUnmetConditionRefusesTheSearch()
    {
        // With this join date, the Newbie ladder refuses through the tooltip instead of the
        // confirm popup used by the other refusals.
        Data.userData.joinDate = "2026-01-01 00:00:00";
        Click(battle + "Newbie", "OnClickMatch");
        Assert.Equal("You can not participation.", Text("/UI Root/GameTooltip/label"));
        Assert.True(AllButtonsEnabled(true));

        Assert.Equal("You need 5 units for PvP 5vs5.", Refusal("PvP5"));
        Assert.Equal("You have not enough units for this PvP.", Refusal("PvP8"));
        // PvP5 first refuses for its unit count, but once the last PvP time is set it refuses for
        // the cooldown, so the cooldown is checked before the unit count.
        Data.userData.SetLastPvPDateNow();
        Assert.Equal("You can battle again 10 minutes after your last PvP.", Refusal("PvP5"));
        Data.userData.units.ForEach(unit => unit.power = 6);
        Assert.Equal("Your battle power is not enough.", Refusal("PvP3"));
        // With 0 hearts, Refusal cannot be used because it asserts 5 hearts, so the click and the
        // check are done directly.
        Data.ConsumeAsset(AssetType.Heart, 5);
        Click(battle + "PvP3", "OnClickMatch");
        Assert.Equal("You have not enough hearts.", Text("/UI Root/Popup/PopupConfirm/content"));
        Assert.True(AllButtonsEnabled(true));
    }

    [Fact]
    public void AFailedSearchLeavesNoHandlerToChargeTheNextOneTwice()
    {
        WWWManager www = SingletonMono<WWWManager>.Instance;
        // Nothing listens on a free local port, so the request fails and the search must end with
        // the not-found confirm and enabled buttons.
        www.serverUrl = "http://127.0.0.1:" + FreePort();
        Click(battle + "PvP3", "OnClickMatch");
        FramesUntil(() => IsOpen("PopupConfirm"));
        Assert.Equal("No opponent was found.", Text("/UI Root/Popup/PopupConfirm/content"));
        Assert.True(AllButtonsEnabled(true));

        // After the real server is restored, hearts drop by exactly one (5 → 4); a handler left
        // over from the failed search would charge a second heart.
        www.serverUrl = serverUrl;
        Click(battle + "PvP3", "OnClickMatch");
        FramesUntil(() => Data.opponentUserData != null);
        Assert.Equal(4, Data.GetAsset(AssetType.Heart));
    }

    [Fact]
    public void TheLaddersCountDownToTheSeasonEndAndOpenTheirRewards()
    {
        // The countdown text appears only after frames pass, so the first label is awaited before
        // the others are read.
        FramesUntil(() => Text(battle + "Newbie/rewardLabel").StartsWith("Remain: "));
        Assert.Matches(@"^Remain: \d+d \d\d:\d\d:\d\d$", Text(battle + "PvP3/rewardLabel"));
        Assert.Equal("Reward:", Text(battle + "PvP5/rewardLabel"));

        Click(battle + "PvP3", "OnClickReward");
        Assert.True(IsOpen("PopupSeasonLadderReward") && !IsOpen("PopupNewSeasonLadderReward"));
        Click(battle + "Newbie", "OnClickReward");
        Assert.True(IsOpen("PopupNewSeasonLadderReward"));
    }

    [Fact]
    public void ALogRowShowsTheMatchAndOpensThePlayerOnce()
    {
        PvPLogItem row = Scene.Add<PvPLogItem>(GameObject.Find("/UI Root/Menu/Battle"), "Log");
        // A lost PvP5 match shows L, a score of -3, and the ladder name followed by the date in
        // parentheses.
        row.SetData(new PvPLogData { userID = "u2", userName = "Brynna Ashfell", userPortrait = "u2.png", result = false, pvpType = "PVP5", date = "2026-12-01" });
        Assert.Equal("L -3 PvP 5vs5(2026-12-01)", $"{row.winLose.text} {row.score.text} {row.date.text}");
        // The portrait texture loads over later frames, so the test waits for it before checking
        // its width.
        FramesUntil(() => row.portrait.mainTexture != null);
        Assert.Equal(1, row.portrait.mainTexture.width);

        Click(battle + "Log", "OnClick");
        FramesUntil(() => IsOpen("PopupUserInfo"));
        Assert.Equal("Brynna Ashfell", Text("/UI Root/Popup/PopupUserInfo/userName"));
        Assert.Equal("Power 3vs3 122, 5vs5 158, 8vs8 158", Text("/UI Root/Popup/PopupUserInfo/power"));

        // Hiding the popup, clicking again and running ten frames checks that the same row does
        // not open the user info a second time.
        GameObject.Find("/UI Root/Popup/PopupUserInfo/Popup").SetActive(false);
        Click(battle + "Log", "OnClick");
        for (int i = 0; i < 10; i++)
        {
            Host.Frame();
        }
        Assert.False(IsOpen("PopupUserInfo"));
    }

    [Fact]
    public void RankingRowsHighlightThePlayerAndTheGlobalTopThree()
    {
        GameObject menu = GameObject.Find("/UI Root/Menu/Battle");
        RankingItem own = Scene.Add<RankingItem>(menu, "Own");
        // A row carrying the player's own userID gets its own frame colour, checked on the red
        // channel.
        own.SetData(new UserRankingData { ranking = 1, userID = Data.userData.userID, userName = "Me", rating = 1500 }, PvPType.PVP3, true);
        Assert.Equal("1 Me 1500", $"{own.ranking.text} {own.userName.text} {own.rating.text}");
        Assert.Equal(98f / 255, own.frame.color.r);

        RankingItem top = Scene.Add<RankingItem>(menu, "Top");
        // At the same rank, the third SetData argument changes the frame colour: green is 246/255
        // with it and full without it.
        top.SetData(new UserRankingData { ranking = 2, userID = "nobody" }, PvPType.PVP3, true);
        Assert.Equal(246f / 255, top.frame.color.g);
        RankingItem local = Scene.Add<RankingItem>(menu, "Local");
        local.SetData(new UserRankingData { ranking = 2, userID = "u1" }, PvPType.PVP3);
        Assert.Equal(1f, local.frame.color.g);

        Click(battle + "Local", "OnClick");
        FramesUntil(() => IsOpen("PopupUserInfo"));
        Assert.Equal("Aldric Thornvale", Text("/UI Root/Popup/PopupUserInfo/userName"));
    }
}
