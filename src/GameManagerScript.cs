/*
 * Runs the game's cash and timer loop on top of the DataService.DS singleton. Start loads saved
 * data, measures the offline gap between the stop and start times, and applies it to the ad boost
 * timer, idle cash and the four gift timers before launching a once-per-second coroutine. Each
 * tick credits boosted earning to total cash, refreshes two matching sets of labels, counts down
 * the ad boost and gift timers, and updates the ad and gift notification badges. Ad playback goes
 * through AdService, and completion callbacks are routed by CurrentState.adBoostSetId to either
 * the power boost or idle-cash doubling.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameManagerScript : MonoBehaviour
{
    public SpriteCache spriteCache;
    public MainViewScript mainView;
    public GameViewScript gameView;
    public TvPopup tvPopup;
    public AdBoostPopup adboostPopup;

    public AdService adService;

    public Text idleEarning, earning, totalCash, boostFactor;
    public Text gameIdleEarning, gameEarning, gameTotalCash, gameBoostFactor;

    /// <summary>
    /// Set by StartTimer when it begins and never cleared in this class, so Start cannot launch a
    /// second earning coroutine.
    /// </summary>
    private bool isCRRunning;
    private Coroutine earningCR;

    public int totalAdToShow = 6;
    /// <summary>
    /// Hour thresholds compared with the remaining ad boost: each threshold the remaining hours
    /// exceed counts as one ad already used. Example: 9 hours left exceeds 0, 4 and 8, so 3 are
    /// used and 6 - 3 = 3 stay available.
    /// </summary>
    private float[] adHourLevel = { 00, 04, 08, 12, 16, 20 };
    public int totalAdAvailable = 6;

    private TimeSpan idleGameTimeSpan;

    // Boost Factor
    public Text mainBoostTimer, popupBoostTimer, gameBoostTimer;

    // emoji notification
    public GameObject emojiHubNotiObject;
    public Text emojiHubNotiText;

    // Ad notification
    public GameObject adNotiObject;
    public Text adNotiText;

    // Start is called before the first frame update
    void Start(){
            DataService dataService = DataService.DS;
            dataService.LoadData();
            // Offline time is start minus stop; a negative gap is clamped to zero so the timers
            // below never gain time.
            idleGameTimeSpan = DataService.DS.gameStartTime.Subtract(DataService.DS.gameStopTime);
            if (idleGameTimeSpan.TotalSeconds < 0)
            {
                idleGameTimeSpan = new TimeSpan();
            }
            // All three calls read idleGameTimeSpan, so they must follow its computation above.
            CalculateIdleAdTimeSpan();
            CalculateIdleEarning();
            CalculateAllGiftTimeSpan();

            if (isCRRunning == false)
            {
                earningCR = StartCoroutine(StartTimer());
            }
      
    }

    public void CalculateIdleEarning()
    {
        // Per-second idle rate times whole offline seconds, with the fractional second dropped by
        // the int cast. Example: rate 2 over 90.7 s gives 180. Above 10 nothing is credited here;
        // the popup offers doubling, and the payout happens in OnDoublingIdleCashByAd or
        // OnNotDoublingIdleCashByAd.
        double tempAccumulateIdleEarning = DataService.DS.idleEarning * (int)idleGameTimeSpan.TotalSeconds;
        if (tempAccumulateIdleEarning > 10)
        {
            CurrentState.adBoostSetId = AdBoostSetId.DOUBLE;
            adboostPopup.UpdateView("Hurrayyy!\n My Friends Have Made " + tempAccumulateIdleEarning + " Idle Cash For Me\n I wanna double them All");
        }
        else
        {
            DataService.DS.totalCash += DataService.DS.idleEarning * (int)idleGameTimeSpan.TotalSeconds;
        }
        
    }
    public void OnDoublingIdleCashByAd()
    {
        DataService.DS.InstantiateCashPrefab();
        // Recomputes the offline amount from the current idleEarning and the stored gap, then
        // credits it twice.
        DataService.DS.totalCash += DataService.DS.idleEarning * (int)idleGameTimeSpan.TotalSeconds*2;
    }
    public void OnNotDoublingIdleCashByAd()
    {
        DataService.DS.totalCash += DataService.DS.idleEarning * (int)idleGameTimeSpan.TotalSeconds;
    }

    public void CalculateAllGiftTimeSpan()
    {
        // Offline time is deducted from each gift countdown and clamped at zero; a zero timer lets
        // RewardGift grant that gift on the next tick.
        DataService.DS.flagRunningTimeSpan = DataService.DS.flagRunningTimeSpan.Subtract(idleGameTimeSpan);
        if (DataService.DS.flagRunningTimeSpan.TotalSeconds < 0)
        {
            DataService.DS.flagRunningTimeSpan = new TimeSpan();
        }
        DataService.DS.alphabetRunningTimeSpan = DataService.DS.alphabetRunningTimeSpan.Subtract(idleGameTimeSpan);
        if (DataService.DS.alphabetRunningTimeSpan.TotalSeconds < 0)
        {
            DataService.DS.alphabetRunningTimeSpan = new TimeSpan();
        }
        DataService.DS.commonRunningTimeSpan = DataService.DS.commonRunningTimeSpan.Subtract(idleGameTimeSpan);
        if (DataService.DS.commonRunningTimeSpan.TotalSeconds < 0)
        {
            DataService.DS.commonRunningTimeSpan = new TimeSpan();
        }
        DataService.DS.premiumRunningTimeSpan = DataService.DS.premiumRunningTimeSpan.Subtract(idleGameTimeSpan);
        if (DataService.DS.premiumRunningTimeSpan.TotalSeconds < 0)
        {
            DataService.DS.premiumRunningTimeSpan = new TimeSpan();
        }
    }

    public void CalculateIdleAdTimeSpan()
    {
        // Remaining ad boost shrinks by the offline time; once used up it stays at zero, and
        // AdTimerSystem then drops the ad factor to 1.
        DataService.DS.adRunningTimeSpan = DataService.DS.adRunningTimeSpan.Subtract(idleGameTimeSpan);
        if (DataService.DS.adRunningTimeSpan.TotalSeconds <= 0)
        {
            DataService.DS.adRunningTimeSpan = new TimeSpan();
        }
    }

    public bool BuyTable(int factoryId, int tableId)
    {
        bool buyStatus = false;

        // Cost and earning are looked up by factory and table index. On success the per-second
        // earning is replaced by the table's value rather than added to, and the table is marked
        // in factoryLock; otherwise the needed cost is shown and false is returned.
        if (DataService.DS.totalCash >= DataService.DS.factoryCost[factoryId, tableId])
        {
            DataService.DS.totalCash -= DataService.DS.factoryCost[factoryId, tableId];
            DataService.DS.earning = DataService.DS.factoryEarning[factoryId, tableId];
            DataService.DS.factoryLock[factoryId, tableId] = true;
            buyStatus = true;
        }
        else
        {
            if (DataService.DS.totalCash < DataService.DS.factoryCost[factoryId, tableId])
            {
                DataService.DS.TextMessageAlert("Need " + DataService.DS.showLargeNumber(DataService.DS.factoryCost[factoryId, tableId]) + " cash");
            }
        }
        return buyStatus;
    }


    IEnumerator StartTimer()
    {
        isCRRunning = true;
        double tempIdleEarning = 0;
        double tempEarning = 0;
        int tempBoostFactor = 0;

        while (true)
        {
            adService.CheckRewardedVideoAdLoadStatus();
            // Idle rate is a tenth of active earning; while earning is 0 the previous idleEarning
            // is kept.
            if (DataService.DS.earning != 0)
            {
                DataService.DS.idleEarning = DataService.DS.earning / 10;
            }

            // The boost is the sum of four factors, not their product. Example: ad 2, instant 1,
            // tap 1, shop 1 gives 5x, so an earning of 10 shows 50 per second.
            tempIdleEarning = DataService.DS.idleEarning
                             * (DataService.DS.adDoubleEarning + DataService.DS.instantAdDoubleEarning
                             + DataService.DS.tapDoubleEarning + DataService.DS.shopEarningFactor);

            tempEarning = DataService.DS.earning
                        * (DataService.DS.adDoubleEarning + DataService.DS.instantAdDoubleEarning
                        + DataService.DS.tapDoubleEarning + DataService.DS.shopEarningFactor);

            tempBoostFactor = (DataService.DS.adDoubleEarning + DataService.DS.instantAdDoubleEarning
                             + DataService.DS.tapDoubleEarning + DataService.DS.shopEarningFactor);


            // Only boosted active earning is credited each tick; the idle figure is just
            // displayed.
            DataService.DS.totalCash += tempEarning;


            idleEarning.text = "IDLE CASH\n" + DataService.DS.showLargeNumber(tempIdleEarning) + "/Sec";
            earning.text = "CASH\n" + DataService.DS.showLargeNumber(tempEarning) + "/Sec";
            totalCash.text = "TOTAL CASH\n" + DataService.DS.showLargeNumber(DataService.DS.totalCash);
            boostFactor.text = tempBoostFactor.ToString() + "x";


            //gameview text
            gameIdleEarning.text = "IDLE CASH\n" + DataService.DS.showLargeNumber(tempIdleEarning) + "/Sec";
            gameEarning.text = "CASH\n" + DataService.DS.showLargeNumber(tempEarning) + "/Sec";
            gameTotalCash.text = "TOTAL CASH\n" + DataService.DS.showLargeNumber(DataService.DS.totalCash);
            gameBoostFactor.text = tempBoostFactor.ToString() + "x";

            // AdTimerSystem sets adDoubleEarning, so the factor used above comes from the previous
            // tick.
            AdTimerSystem();
            RewardGift();

            // WaitForSeconds follows Time.timeScale, and each pass counts as one second on every
            // timer.
            yield return new WaitForSeconds(1f);
        }
    }

    public void AdTimerSystem()
    {

        // While boost time remains the ad factor is 2 and one second is removed; otherwise the
        // factor is 1 and the labels show defaultTimeSpan.
        if (DataService.DS.adRunningTimeSpan.TotalSeconds > 0)
        {
            DataService.DS.adDoubleEarning = 2;
            DataService.DS.adRunningTimeSpan = DataService.DS.adRunningTimeSpan.Subtract(new TimeSpan(0, 0, 1));
            mainBoostTimer.text = DataService.DS.adRunningTimeSpan.Hours.ToString() + " hr " + DataService.DS.adRunningTimeSpan.Minutes.ToString() + " min";
            gameBoostTimer.text = DataService.DS.adRunningTimeSpan.Hours.ToString() + " hr " + DataService.DS.adRunningTimeSpan.Minutes.ToString() + " min";
            popupBoostTimer.text = "Current Boost: " + DataService.DS.adRunningTimeSpan.Hours.ToString() + " hr " + DataService.DS.adRunningTimeSpan.Minutes.ToString() + " min";

        }
        else
        {
            DataService.DS.adDoubleEarning = 1;
            mainBoostTimer.text = DataService.DS.defaultTimeSpan.Hours.ToString() + " hr " + DataService.DS.defaultTimeSpan.Minutes.ToString() + " min";
            gameBoostTimer.text = DataService.DS.defaultTimeSpan.Hours.ToString() + " hr " + DataService.DS.defaultTimeSpan.Minutes.ToString() + " min";
            popupBoostTimer.text = "Current Boost: " + DataService.DS.defaultTimeSpan.Hours.ToString() + " hr " + DataService.DS.defaultTimeSpan.Minutes.ToString() + " min";
        }

        int totalAdAviableCount = 0;
        foreach (float temp in adHourLevel)
        {
            if (DataService.DS.adRunningTimeSpan.TotalHours > temp)
            {
                totalAdAviableCount++;
            }
        }

        // When no ads remain, this method leaves the badge as it is; OnAdComplete hides it.
        totalAdAvailable = totalAdToShow - totalAdAviableCount;

        if (totalAdAvailable > 0 && adNotiObject.activeSelf == false)
        {
            adNotiText.text = totalAdAvailable.ToString();
            adNotiObject.SetActive(true);
        }
        else if (totalAdAvailable > 0 && adNotiObject.activeSelf == true)
        {
            adNotiText.text = totalAdAvailable.ToString();
            tvPopup.AdNotificationViewer();
        }
    }

    public void RewardGift()
    {

        
        // Gift slots 0 to 3 (flag, alphabet, common, premium) share one pattern. If a slot is
        // unclaimed and its timer has run out, the timer restarts from its standard span, the slot
        // is marked held, totalGiftCount rises, and the owned number advances but is capped at
        // that type's total minus one. If it is unclaimed with time left, one second is removed. A
        // held slot's timer does not move.
        if (DataService.DS.giftStatus[0] == false && DataService.DS.flagRunningTimeSpan.TotalSeconds <= 0)
        {
            DataService.DS.flagRunningTimeSpan = DataService.DS.flagStandardTimeSpan;
            DataService.DS.giftStatus[0] = true;
            DataService.DS.totalGiftCount += 1;
            DataService.DS.GiftTypeOwnedNumber[0] += 1;
            if (DataService.DS.GiftTypeOwnedNumber[0] >= DataService.DS.giftFlagTotalNo)
            {
                DataService.DS.GiftTypeOwnedNumber[0] = DataService.DS.giftFlagTotalNo - 1;
            }
        }
        else if (DataService.DS.giftStatus[0] == false)
        {

            DataService.DS.flagRunningTimeSpan = DataService.DS.flagRunningTimeSpan.Subtract(new TimeSpan(0, 0, 1));
        }

        if (DataService.DS.giftStatus[1] == false && DataService.DS.alphabetRunningTimeSpan.TotalSeconds <= 0)
        {

            DataService.DS.alphabetRunningTimeSpan = DataService.DS.alphabetStandardTimeSpan;
            DataService.DS.giftStatus[1] = true;
            DataService.DS.totalGiftCount += 1;
            DataService.DS.GiftTypeOwnedNumber[1] += 1;
            if (DataService.DS.GiftTypeOwnedNumber[1] >= DataService.DS.giftAlphabetTotalNo)
            {
                DataService.DS.GiftTypeOwnedNumber[1] = DataService.DS.giftAlphabetTotalNo - 1;
            }

        }
        else if (DataService.DS.giftStatus[1] == false)
        {
            DataService.DS.alphabetRunningTimeSpan = DataService.DS.alphabetRunningTimeSpan.Subtract(new TimeSpan(0, 0, 1));

        }

        if (DataService.DS.giftStatus[2] == false && DataService.DS.commonRunningTimeSpan.TotalSeconds <= 0)
        {
            DataService.DS.commonRunningTimeSpan = DataService.DS.commonStandardTimeSpan;
            DataService.DS.giftStatus[2] = true;
            DataService.DS.totalGiftCount += 1;
            DataService.DS.GiftTypeOwnedNumber[2] += 1;
            if (DataService.DS.GiftTypeOwnedNumber[2] >= DataService.DS.giftCommonTotalNo)
            {

                DataService.DS.GiftTypeOwnedNumber[2] = DataService.DS.giftCommonTotalNo - 1;
            }

        }
        else if (DataService.DS.giftStatus[2] == false)
        {

            DataService.DS.commonRunningTimeSpan = DataService.DS.commonRunningTimeSpan.Subtract(new TimeSpan(0, 0, 1));

        }

        if (DataService.DS.giftStatus[3] == false && DataService.DS.premiumRunningTimeSpan.TotalSeconds <= 0)
        {
            DataService.DS.premiumRunningTimeSpan = DataService.DS.premiumStandardTimeSpan;
            DataService.DS.giftStatus[3] = true;
            DataService.DS.totalGiftCount += 1;
            DataService.DS.GiftTypeOwnedNumber[3] += 1;
            if (DataService.DS.GiftTypeOwnedNumber[3] >= DataService.DS.giftPremiumTotalNo)
            {
                DataService.DS.GiftTypeOwnedNumber[3] = DataService.DS.giftPremiumTotalNo - 1;
            }


        }
        else if (DataService.DS.giftStatus[3] == false)
        {
            DataService.DS.premiumRunningTimeSpan = DataService.DS.premiumRunningTimeSpan.Subtract(new TimeSpan(0, 0, 1));

        }

        // The badge appears once any gift is pending, hides at zero or below, and otherwise only
        // has its count refreshed while visible.
        if (DataService.DS.totalGiftCount > 0 && emojiHubNotiObject.activeSelf == false)
        {
            emojiHubNotiText.text = DataService.DS.totalGiftCount.ToString();
            emojiHubNotiObject.SetActive(true);
        }
        else if (DataService.DS.totalGiftCount <= 0 && emojiHubNotiObject.activeSelf == true)
        {
            emojiHubNotiObject.SetActive(false);


        }
        else if (emojiHubNotiObject.activeSelf == true)
        {
            emojiHubNotiText.text = DataService.DS.totalGiftCount.ToString();
        }
    }


    public void PlayPowerAd()
    {
        adService.PlayPowerAd();
    }

    public void OnCompletePowerAd()
    {
        // Called after a power ad finishes. POWER applies the popup's power boost, while DOUBLE
        // pays double idle cash and closes the popup; any other value does nothing.
        if (CurrentState.adBoostSetId == AdBoostSetId.POWER)
        {
            adboostPopup.OnCompletePowerAd();
        }
        else if (CurrentState.adBoostSetId == AdBoostSetId.DOUBLE)
        {
            OnDoublingIdleCashByAd();
            adboostPopup.OnCompleteDoubleAd();
        }

        
    }

    public void PlayAd()
    {
        // totalAdAvailable comes from the last AdTimerSystem tick, so it reflects the boost time
        // left at that moment.
        if(totalAdAvailable> 0)
        {
        adService.PlayAd();
        }
        else
        {
            tvPopup.NoAdAvailable(); 
        }
    }

    public void OnAdComplete()
    {

        // Each watched ad consumes one slot and adds AdStandardTimeSpan to the boost; the next
        // tick recomputes the slot count from the new remaining hours.
        if (totalAdAvailable > 0) 
        {
            totalAdAvailable--;
            DataService.DS.adRunningTimeSpan += DataService.DS.AdStandardTimeSpan;
        }

        if (totalAdAvailable > 0)
        {
            adNotiText.text = totalAdAvailable.ToString();
            adNotiObject.SetActive(true);
        }
        else
        {
            adNotiText.text = totalAdAvailable.ToString();
            adNotiObject.SetActive(false);
        }
        // The TV popup is notified whether or not a slot was consumed.
        tvPopup.OnAdComplete();
    }

}
