/*
 * Runs one PvP mode button: it checks the player's state, animates a search label while waiting,
 * and requests an opponent. Start adds the button to UIManager.pvpItems and labels it.
 * OnClickMatch disables the PvP buttons, runs its checks and, if they pass, starts
 * coWaitForBattle. That coroutine animates the label until UnitManager allows PvP, then asks
 * WWWManager for an opponent. OnOpponentFoundEvent handles the answer: a found opponent costs
 * hearts and opens the PvP container, while no opponent re-enables the buttons. For PVP3 and
 * NewSeasonLadder, Update also shows the season's remaining time.
 */
using UnityEngine;
using System.Collections;

public class PvPItemButton : MonoBehaviour
{
    public UIButton button;
    public UILabel buttonLabel;
    public UILabel rewardLabel;
    public UIButton rewardButton;
    public UILabel info;

    public PvPType pvpType = PvPType.PVP3;
    /// <summary>
    /// Checked at click time but spent only once an opponent is found, so a search that finds no
    /// one costs no hearts.
    /// </summary>
    public int needHeart = 1;
    
    // Use this for initialization
    void Start()
    {
        SingletonMono<UIManager>.Instance.pvpItems.Add(this);
        rewardLabel.text = Locale.Text("Reward") + ":";
        buttonLabel.text = Locale.Text("Search");

        // The Amount label is written only for a positive jewel reward. Otherwise it keeps the
        // value set in the scene.
        if (DataManager.GetJewelForPvPWin(pvpType) > 0)
            gameObject.transform.Find("Amount").GetComponent<UILabel>().text = DataManager.GetJewelForPvPWin(pvpType).ToString();


        if (pvpType == PvPType.NewSeasonLadder)
        {
            gameObject.transform.Find("Sprite/Icon/Label").GetComponent<UILabel>().text = Locale.Text("Newbie");

        }
    }
    
    // Update is called once per frame
    void Update()
    {
        if (pvpType != PvPType.PVP3 && pvpType != PvPType.NewSeasonLadder)
            return;

        // Refreshes once every 60 frames rather than every frame. Nothing changes while the season
        // end date is empty.
        if ((Time.frameCount % 60) != 0)
            return;

        if (pvpType == PvPType.PVP3)
        {
            if (Singleton<DataManager>.Instance.ladderSeasonEndDate != string.Empty)
                rewardLabel.text = string.Format("{0}: {1}", Locale.Text("Remain"), Util.GetRemainServerDate(Singleton<DataManager>.Instance.ladderSeasonEndDate));
        }
        else if (pvpType == PvPType.NewSeasonLadder)
        {
            if (Singleton<DataManager>.Instance.newLadderSeasonEndDate != string.Empty)
                rewardLabel.text = string.Format("{0}: {1}", Locale.Text("Remain"), Util.GetRemainServerDate(Singleton<DataManager>.Instance.newLadderSeasonEndDate));
        }
    }

    public void OnClickMatch()
    {
        // The buttons are disabled before any check, and every refusal path re-enables them. The
        // heart path does this through ResetButton, which also restores the label.
        SingletonMono<UIManager>.Instance.SetPvPButtonsDisable();
        // The checks run in this order: hearts, CanPvP, battle power of at least 20, enough
        // slotted units for the mode, then join age for NewSeasonLadder. The first failure decides
        // which popup or tooltip appears.
        if (Singleton<DataManager>.Instance.IsConsumeableAsset(AssetType.Heart, needHeart) == true)
        {
            bool isEnough = Singleton<DataManager>.Instance.userData.CanPvP();
            // PVP3 ignores the CanPvP result. Other modes must pass it.
            if (pvpType == PvPType.PVP3)
                isEnough = true;

            if (!isEnough)
            {
                SingletonMono<UIManager>.Instance.ShowConfirmPopup(ConfirmPopupType.NotEnoughBattleDelay);
                SingletonMono<UIManager>.Instance.SetPvPButtonsEnable();
            }
            else if (Singleton<DataManager>.Instance.userData.GetTotalBattlePower() < 20)
            {
                SingletonMono<UIManager>.Instance.ShowConfirmPopup(ConfirmPopupType.NotEnoughBattlePower);
                SingletonMono<UIManager>.Instance.SetPvPButtonsEnable();
            }
            else if (Singleton<DataManager>.Instance.GetSlotUnitCount() < Singleton<DataManager>.Instance.GetNeedPvPUnitCount(pvpType))
            {
                if (pvpType == PvPType.PVP5)
                {
                    SingletonMono<UIManager>.Instance.ShowConfirmPopup(ConfirmPopupType.NotEnoughUnitCount1);
                }
                else
                {
                    SingletonMono<UIManager>.Instance.ShowConfirmPopup(ConfirmPopupType.NotEnoughUnitCount2);
                }

                SingletonMono<UIManager>.Instance.SetPvPButtonsEnable();
            }
            else if(pvpType == PvPType.NewSeasonLadder)
            {
                int joinDays = Util.GetDiffDay(Singleton<DataManager>.Instance.userData.joinDate);
                // Accounts that joined 14 days ago or less may enter. At 14 days the search
                // starts; at 15 the tooltip shows.
                if (joinDays <= 14)
                {
                    StartCoroutine(coWaitForBattle());
                }
                else
                {
                    SingletonMono<GameTooltip>.Instance.Show(GameTooltipType.GetItem, Locale.Text("You can not participation."),0);
                    SingletonMono<UIManager>.Instance.SetPvPButtonsEnable();
                }
            }
            else
            {
                StartCoroutine(coWaitForBattle());
            }
        }
        else
        {
            SingletonMono<UIManager>.Instance.ShowConfirmPopup(ConfirmPopupType.NotEnoughHeart);
            ResetButton();
        }
    }

    void ResumeBattle()
    {
        SingletonMono<GameManager>.Instance.SetPausePlayBattle(false);
    }

    IEnumerator coWaitForBattle()
    {
        float sumTime = 0;
        string label = Locale.Text("Searching");
        int count = 0;
        while (!SingletonMono<UnitManager>.Instance.CanPvPNow())
        {
            // sumTime adds up frame time until it reaches 0.3 s, then count steps and sumTime
            // restarts, so the dots advance about every 0.3 s. count % 3 picks no dot, one or two:
            // count 4 gives 4 % 3 = 1, one dot.
            if (sumTime < 0.3f)
            {
                sumTime += Time.deltaTime;
            }
            else
            {
                count++;
                sumTime = 0;
            }
            if (count % 3 == 0)
            {
                buttonLabel.text = label;
            }
            else if (count % 3 == 1)
            {
                buttonLabel.text = label + ".";
            }
            else
            {
                buttonLabel.text = label + "..";
            }
            yield return null;
        }
        
        // The mode is stored on GameManager before the opponent request goes out.
        SingletonMono<GameManager>.Instance.pvpType = pvpType;
        
        SoundManager.instance.playSound("button", 1);
        SingletonMono<GameManager>.Instance.SearchingOpponent();
        // Subscribe before the request so a quick reply is not missed. The handler unsubscribes
        // on both paths.
        WWWManager.opponentFoundEvent += new OpponentFoundEventHandler(OnOpponentFoundEvent);
        SingletonMono<WWWManager>.Instance.GetOpponent(pvpType);
    }

    void OnConfirmPopupEvent(bool confirm)
    {
        if (confirm)
        {
            SingletonMono<GameManager>.Instance.PvPOver(UnitTeam.Enemy);
            ResetButton();
        }
    }

    void OnOpponentFoundEvent(UserData opponent)
    {
        // Unsubscribing first means each search handles only the first reply it receives.
        WWWManager.opponentFoundEvent -= new OpponentFoundEventHandler(OnOpponentFoundEvent);
        if (opponent != null)
        {
            Singleton<DataManager>.Instance.ConsumeAsset(AssetType.Heart, needHeart);
            Singleton<DataManager>.Instance.userData.SetLastPvPDateNow();

            Singleton<DataManager>.Instance.opponentUserData = opponent;
            SingletonMono<UIManager>.Instance.ShowPvPContainer(this);

            Debug.Log("My power3:" + Singleton<DataManager>.Instance.userData.PvP3Power
                + ",power5:" + Singleton<DataManager>.Instance.userData.PvP5Power
                + ",power8:" + Singleton<DataManager>.Instance.userData.PvP8Power);
            Debug.Log("Opponent:" + opponent.userName);
            Debug.Log("Opponent power3:" + opponent.PvP3Power
                + ",power5:" + opponent.PvP5Power
                + ",power8:" + opponent.PvP8Power);
        }
        else
        {
            SingletonMono<UIManager>.Instance.ShowConfirmPopup(ConfirmPopupType.NotFoundOpponent);
            ResetButton();
            // Clears GameManager's searchingOpponent flag when no opponent came back.
            SingletonMono<GameManager>.Instance.searchingOpponent = false;
        }
    }

    public void SetBattleButton()
    {
    }

    public void ResetButton()
    {
        SingletonMono<UIManager>.Instance.SetPvPButtonsEnable();
        buttonLabel.text = Locale.Text("Search");
    }

    public void SetEnable()
    {
        button.isEnabled = true;
        // Only PVP3 and NewSeasonLadder toggle the reward button. Other modes leave it as it is.
        if (pvpType == PvPType.PVP3 || pvpType == PvPType.NewSeasonLadder)
        {
            rewardButton.isEnabled = true;
        }
    }

    public void SetDisable()
    {
        button.isEnabled = false;
        if (pvpType == PvPType.PVP3 || pvpType == PvPType.NewSeasonLadder)
        {
            rewardButton.isEnabled = false;
        }
    }

    public void OnClickReward()
    {
        // Every mode other than PVP3 opens the new-season reward popup.
        if (pvpType == PvPType.PVP3)
        {
            SingletonMono<PopupSeasonLadderReward>.Instance.Show();
        }
        else
        {
            SingletonMono<PopupNewSeasonLadderReward>.Instance.Show();
        }
    }
}
