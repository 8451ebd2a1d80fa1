/*
 * Runs the factory game screen. UpdateView records the chosen factory and shows the screen. It
 * fills nine slots (player, two lifts, six sets) with a friend picture or a tomato, plus an emoji,
 * using DataService's per-factory arrays, and opens unlocked tables or offers locked ones for
 * sale. Touches spawn coins that fly to the cash counter and add earnings when they land, while a
 * timed gift button leads to a one-minute boost. A selfie toggle swaps tapping for per-slot
 * controls whose cross buttons write back into DataService, and OnDisable clears the visible state
 * so the next UpdateView starts clean.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PanelControl;
using UnityEngine.Advertisements;

/// <summary>
/// Factory rows are indexed 0 to 4 for BOY, GIRL, MAN, LADY and QUESTION. Slot columns are 0 for
/// the player, 1 and 2 for the left and right lifts, and 3 to 8 for set1 to set6, in every
/// DataService array read here.
/// </summary>
public class GameViewScript : MonoBehaviour
{
    #region Public Var
    public SharePopup sharePopup;
    public EmojiPopup emojiPopup;
    public GameManagerScript gameManager;
    public AdBoostPopup adBoostPopup;

    /// <summary>
    /// Motions that the power boost and the selfie toggle stop and start as a group.
    /// </summary>
    public ToAndFroMotionScript[] gameToAndFroMotionScripts;

    /// <summary>
    /// The text and button arrays hold the buy controls for tables 1 and 2 only, at index table -
    /// 1, while tableGroup is indexed by the table number 0 to 2 itself.
    /// </summary>
    public Text[] tableGroupText = new Text[2];
    public Button[] tableGroupButton = new Button[2];

    public GameObject[] tableGroupTextObject = new GameObject[2];
    public GameObject[] tableGroupButtonObject = new GameObject[2];
    public GameObject[] tableGroup = new GameObject[3];
    public Transform TapCashParentTransform;
    public GameObject tapperObj;
    public Button tapperButton;
    public TapCash tapCashPrefab;
    public Transform totalCashTransform;
    public GameObject adGiftObj;
    public Button adGiftButton;
    public Transform adGiftTransform;
    public GameObject powerAdTextObj;
    public Text powerAdTimerText;
    public Button closeButton;
    public GameObject closeObj;
    public Button cameraButton;
    public Toggle factoryToggle;
    public Toggle selfieToggle;
    public GameObject playerBoy;
    public GameObject playerGirl;
    public GameObject playerMan;
    public GameObject playerLady;
    public GameObject playerQuestion;
    public GameObject frienParentObj;
    public GameObject friendBoy;
    public GameObject friendGirl;
    public GameObject friendMan;
    public GameObject friendLady;

    public SelfieSet player;
    public SelfieSet leftLiftSet;
    public SelfieSet rightLiftSet;
    public SelfieSet set1;
    public SelfieSet set2;
    public SelfieSet set3;
    public SelfieSet set4;
    public SelfieSet set5;
    public SelfieSet set6;

    #endregion
    #region Private Var
    /// <summary>
    /// Kept so a gift click or OnDisable can kill the running spiral before its OnComplete fires.
    /// </summary>
    private Tween adGiftTween;
    /// <summary>
    /// Remaining boost time, one minute at rest; StartPowerAdCountdown counts it down and sets it
    /// back to one minute when the boost ends.
    /// </summary>
    private System.TimeSpan powerAdTimeSpan = new System.TimeSpan(0, 1, 0);
    #endregion
    /// <summary>
    /// Resets everything UpdateView and the fill methods may have turned on.
    /// FillFriendOrTomatoObject only switches figures for the current factory, so without this a
    /// figure from the previously opened factory would stay visible.
    /// </summary>
    private void OnDisable()
    {
        DataService.DS.PlayMainMusic();
        DataService.DS.PlayQuestionTransformAnimation();

        foreach (GameObject allGameObj in tableGroup)
        {
            allGameObj.SetActive(false);
        }
        foreach (GameObject tableGroupButtonObj in tableGroupButtonObject)
        {
            tableGroupButtonObj.SetActive(false);
        }
        foreach (GameObject tableGroupTextObj in tableGroupTextObject)
        {
            tableGroupTextObj.SetActive(false);
        }
        playerBoy.SetActive(false);
        playerGirl.SetActive(false);
        playerMan.SetActive(false);
        playerLady.SetActive(false);
        playerQuestion.SetActive(false);
        frienParentObj.SetActive(false);
        friendBoy.SetActive(false);
        friendGirl.SetActive(false);
        friendMan.SetActive(false);
        friendLady.SetActive(false);

        leftLiftSet.friendImageObj.SetActive(false);
        rightLiftSet.friendImageObj.SetActive(false);
        set1.friendImageObj.SetActive(false);
        set2.friendImageObj.SetActive(false);
        set3.friendImageObj.SetActive(false);
        set4.friendImageObj.SetActive(false);
        set5.friendImageObj.SetActive(false);
        set6.friendImageObj.SetActive(false);

        leftLiftSet.tomatoSetObj.SetActive(false);
        rightLiftSet.tomatoSetObj.SetActive(false);
        set1.tomatoSetObj.SetActive(false);
        set2.tomatoSetObj.SetActive(false);
        set3.tomatoSetObj.SetActive(false);
        set4.tomatoSetObj.SetActive(false);
        set5.tomatoSetObj.SetActive(false);
        set6.tomatoSetObj.SetActive(false);

        // OpenFactoryTable adds a new buy listener on every open, so they must be cleared here;
        // otherwise one click would also run the handlers from earlier opens, including ones bound
        // to another factory.
        tableGroupButton[0].onClick.RemoveAllListeners();
        tableGroupButton[1].onClick.RemoveAllListeners();

        // The gift's timers stop with the screen, so a gift still showing goes too; the next
        // UpdateView starts the gift cycle again.
        adGiftTween.Kill();
        adGiftObj.SetActive(false);
    }
    /// <summary>
    /// Wires each button once. Each slot's lambda passes that slot's own objects and SetId, so one
    /// handler serves all nine slots.
    /// </summary>
    private void Awake()
    {
        tapperButton.onClick.AddListener(OnTapperButtonClicked);
        adGiftButton.onClick.AddListener(OnAdGiftButtonClicked);
        closeButton.onClick.AddListener(OnCloseButtonClicked);
        cameraButton.onClick.AddListener(OnCameraScreenShotButtonClicked);
        player.cameraButton.onClick.AddListener(() => { OnCameraButtonClicked(player.tomatoSetObj, player.friendImageObj, player.friendImage, SetId.PLAYER); });
        leftLiftSet.cameraButton.onClick.AddListener(() => { OnCameraButtonClicked(leftLiftSet.tomatoSetObj, leftLiftSet.friendImageObj, leftLiftSet.friendImage, SetId.LEFT_LIFT); });
        rightLiftSet.cameraButton.onClick.AddListener(() => { OnCameraButtonClicked(rightLiftSet.tomatoSetObj, rightLiftSet.friendImageObj, rightLiftSet.friendImage, SetId.RIGHT_LIFT); });
        set1.cameraButton.onClick.AddListener(() => { OnCameraButtonClicked(set1.tomatoSetObj, set1.friendImageObj, set1.friendImage, SetId.SET1); });
        set2.cameraButton.onClick.AddListener(() => { OnCameraButtonClicked(set2.tomatoSetObj, set2.friendImageObj, set2.friendImage, SetId.SET2); });
        set3.cameraButton.onClick.AddListener(() => { OnCameraButtonClicked(set3.tomatoSetObj, set3.friendImageObj, set3.friendImage, SetId.SET3); });
        set4.cameraButton.onClick.AddListener(() => { OnCameraButtonClicked(set4.tomatoSetObj, set4.friendImageObj, set4.friendImage, SetId.SET4); });
        set5.cameraButton.onClick.AddListener(() => { OnCameraButtonClicked(set5.tomatoSetObj, set5.friendImageObj, set5.friendImage, SetId.SET5); });
        set6.cameraButton.onClick.AddListener(() => { OnCameraButtonClicked(set6.tomatoSetObj, set6.friendImageObj, set6.friendImage, SetId.SET6); });
        player.crossButton.onClick.AddListener(() => { OnCrossButtonClicked(player.tomatoSetObj, player.friendImageObj, SetId.PLAYER); });
        leftLiftSet.crossButton.onClick.AddListener(() => { OnCrossButtonClicked(leftLiftSet.tomatoSetObj, leftLiftSet.friendImageObj, SetId.LEFT_LIFT); });
        rightLiftSet.crossButton.onClick.AddListener(() => { OnCrossButtonClicked(rightLiftSet.tomatoSetObj, rightLiftSet.friendImageObj, SetId.RIGHT_LIFT); });
        set1.crossButton.onClick.AddListener(() => { OnCrossButtonClicked(set1.tomatoSetObj, set1.friendImageObj, SetId.SET1); });
        set2.crossButton.onClick.AddListener(() => { OnCrossButtonClicked(set2.tomatoSetObj, set2.friendImageObj, SetId.SET2); });
        set3.crossButton.onClick.AddListener(() => { OnCrossButtonClicked(set3.tomatoSetObj, set3.friendImageObj, SetId.SET3); });
        set4.crossButton.onClick.AddListener(() => { OnCrossButtonClicked(set4.tomatoSetObj, set4.friendImageObj, SetId.SET4); });
        set5.crossButton.onClick.AddListener(() => { OnCrossButtonClicked(set5.tomatoSetObj, set5.friendImageObj, SetId.SET5); });
        set6.crossButton.onClick.AddListener(() => { OnCrossButtonClicked(set6.tomatoSetObj, set6.friendImageObj, SetId.SET6); });
        player.emojiHubButton.onClick.AddListener(() => { OnEmojiHubButtonClicked(player.emojiImage, SetId.PLAYER); });
        leftLiftSet.emojiHubButton.onClick.AddListener(() => { OnEmojiHubButtonClicked(leftLiftSet.emojiImage, SetId.LEFT_LIFT); });
        rightLiftSet.emojiHubButton.onClick.AddListener(() => { OnEmojiHubButtonClicked(rightLiftSet.emojiImage, SetId.RIGHT_LIFT); });
        set1.emojiHubButton.onClick.AddListener(() => { OnEmojiHubButtonClicked(set1.emojiImage, SetId.SET1); });
        set2.emojiHubButton.onClick.AddListener(() => { OnEmojiHubButtonClicked(set2.emojiImage, SetId.SET2); });
        set3.emojiHubButton.onClick.AddListener(() => { OnEmojiHubButtonClicked(set3.emojiImage, SetId.SET3); });
        set4.emojiHubButton.onClick.AddListener(() => { OnEmojiHubButtonClicked(set4.emojiImage, SetId.SET4); });
        set5.emojiHubButton.onClick.AddListener(() => { OnEmojiHubButtonClicked(set5.emojiImage, SetId.SET5); });
        set6.emojiHubButton.onClick.AddListener(() => { OnEmojiHubButtonClicked(set6.emojiImage, SetId.SET6); });
        factoryToggle.onValueChanged.AddListener((bool value) => { OnFactoryButtonClicked(value); });
        selfieToggle.onValueChanged.AddListener((bool value) => { OnSelfieButtonClicked(value); });
    }

    #region Public Functions
    #region MainView
    /// <summary>
    /// Sets the factory in CurrentState first, because the cross button and
    /// SetTomatoOrFriendObjectBoolArray read it later. It then maps the id to row 0 to 4 for
    /// filling. An id that matches no branch still changes music, tapper and toggles and starts the
    /// gift timer, but does not show or fill the screen.
    /// </summary>
    public void UpdateView(FactoryTomatoId id)
    {
        CurrentState.currentFactoryTomatoId = id;
        DataService.DS.PlayGameMusic();
        tapperObj.SetActive(true);
        // Forces factory mode on each open. When a toggle's value actually changes, its listener
        // from Awake runs, so selfie mode is switched off here.
        factoryToggle.isOn = true;
        selfieToggle.isOn = false;
        if (id == FactoryTomatoId.BOY)
        {
            Show();
            FillFriendOrTomatoObject(0);
            FillEmojiAndTexture(0);
            OpenFactoryTable(0);
        }
        else if (id == FactoryTomatoId.GIRL)
        {
            Show();
            FillFriendOrTomatoObject(1);
            FillEmojiAndTexture(1);
            OpenFactoryTable(1);
        }
        else if (id == FactoryTomatoId.MAN)
        {
            Show();
            FillFriendOrTomatoObject(2);
            FillEmojiAndTexture(2);
            OpenFactoryTable(2);
        }
        else if (id == FactoryTomatoId.LADY)
        {
            Show();
            FillFriendOrTomatoObject(3);
            FillEmojiAndTexture(3);
            OpenFactoryTable(3);
        }
        else if (id == FactoryTomatoId.QUESTION)
        {
            Show();
            FillFriendOrTomatoObject(4);
            FillEmojiAndTexture(4);
            OpenFactoryTable(4);
        }
        // Each open starts a new 30-second wait before the first gift appears.
        StartCoroutine(StartThirtySecondAdGiftTimer());
    }

    /// <summary>
    /// Column 0 decides between the player figure and the friend group for this factory, and
    /// columns 1 to 8 decide friend picture versus tomato for the lift and set slots. For example,
    /// [2, 0] true shows friendMan and hides playerMan.
    /// </summary>
    public void FillFriendOrTomatoObject(int factoryId)
    {
        if (DataService.DS.factoryFriendOrTomato[factoryId, 0])
        {
            if (factoryId == 0)
            {
                frienParentObj.SetActive(true);
                friendBoy.SetActive(true);
                playerBoy.SetActive(false);
            }
            else if (factoryId == 1)
            {
                frienParentObj.SetActive(true);
                friendGirl.SetActive(true);
                playerGirl.SetActive(false);
            }
            else if (factoryId == 2)
            {
                frienParentObj.SetActive(true);
                friendMan.SetActive(true);
                playerMan.SetActive(false);
            }
            else if (factoryId == 3)
            {
                frienParentObj.SetActive(true);
                friendLady.SetActive(true);
                playerLady.SetActive(false);
            }
            else if (factoryId == 4)
            {
                frienParentObj.SetActive(true);
            }
        }
        else
        {
            if (factoryId == 0)
            {
                frienParentObj.SetActive(false);
                playerBoy.SetActive(true);
                friendBoy.SetActive(false);
            }
            else if (factoryId == 1)
            {
                frienParentObj.SetActive(false);
                playerGirl.SetActive(true);
                friendGirl.SetActive(false);
            }
            else if (factoryId == 2)
            {
                frienParentObj.SetActive(false);
                playerMan.SetActive(true);
                friendMan.SetActive(false);
            }
            else if (factoryId == 3)
            {
                frienParentObj.SetActive(false);
                playerLady.SetActive(true);
                friendLady.SetActive(false);
            }
            else if (factoryId == 4)
            {
                frienParentObj.SetActive(false);
                playerQuestion.SetActive(true);
            }
        }
        // Each slot shows exactly one of its two objects, friend picture when the flag is true and
        // tomato when it is false.
        if (DataService.DS.factoryFriendOrTomato[factoryId, 1])
        {
            leftLiftSet.friendImageObj.SetActive(true);
            leftLiftSet.tomatoSetObj.SetActive(false);
        }
        else
        {
            leftLiftSet.tomatoSetObj.SetActive(true);
            leftLiftSet.friendImageObj.SetActive(false);
        }
        if (DataService.DS.factoryFriendOrTomato[factoryId, 2])
        {
            rightLiftSet.friendImageObj.SetActive(true);
            rightLiftSet.tomatoSetObj.SetActive(false);
        }
        else
        {
            rightLiftSet.tomatoSetObj.SetActive(true);
            rightLiftSet.friendImageObj.SetActive(false);
        }
        if (DataService.DS.factoryFriendOrTomato[factoryId, 3])
        {
            set1.friendImageObj.SetActive(true);
            set1.tomatoSetObj.SetActive(false);
        }
        else
        {
            set1.tomatoSetObj.SetActive(true);
            set1.friendImageObj.SetActive(false);
        }
        if (DataService.DS.factoryFriendOrTomato[factoryId, 4])
        {
            set2.friendImageObj.SetActive(true);
            set2.tomatoSetObj.SetActive(false);
        }
        else
        {
            set2.tomatoSetObj.SetActive(true);
            set2.friendImageObj.SetActive(false);
        }
        if (DataService.DS.factoryFriendOrTomato[factoryId, 5])
        {
            set3.friendImageObj.SetActive(true);
            set3.tomatoSetObj.SetActive(false);
        }
        else
        {
            set3.tomatoSetObj.SetActive(true);
            set3.friendImageObj.SetActive(false);
        }
        if (DataService.DS.factoryFriendOrTomato[factoryId, 6])
        {
            set4.friendImageObj.SetActive(true);
            set4.tomatoSetObj.SetActive(false);
        }
        else
        {
            set4.tomatoSetObj.SetActive(true);
            set4.friendImageObj.SetActive(false);
        }
        if (DataService.DS.factoryFriendOrTomato[factoryId, 7])
        {
            set5.friendImageObj.SetActive(true);
            set5.tomatoSetObj.SetActive(false);
        }
        else
        {
            set5.tomatoSetObj.SetActive(true);
            set5.friendImageObj.SetActive(false);
        }
        if (DataService.DS.factoryFriendOrTomato[factoryId, 8])
        {
            set6.friendImageObj.SetActive(true);
            set6.tomatoSetObj.SetActive(false);
        }
        else
        {
            set6.tomatoSetObj.SetActive(true);
            set6.friendImageObj.SetActive(false);
        }
    }

    /// <summary>
    /// Reads the live touches rather than the click itself. Up to four touches (indexes 0 to 3)
    /// each spawn a TapCash at the touch position, and with no touches the loop does nothing.
    /// </summary>
    public void OnTapperButtonClicked()
    {
        Touch[] touch = Input.touches;
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (i <= 3)
            {
                // Random.Range with int bounds excludes the upper bound, so rand_obj is 0 to 3 and
                // the inner loop lights 1 to 4 coins. tapCashObj therefore needs at least four
                // entries.
                int rand_obj = Random.Range(0, 4);
                TapCash tapCash = (TapCash)Instantiate(tapCashPrefab);
                tapCash.gameObject.transform.position = touch[i].position;
                for (int j = 0; j <= rand_obj; j++)
                {
                    tapCash.tapCashObj[j].SetActive(true);
                    // Each coin adds once on arrival, so a touch that shows three coins adds
                    // idleEarning three times.
                    tapCash.tapCashObj[j].transform.DOMove(totalCashTransform.position, 1f).OnComplete(AddTapCashToTotalCash);
                }
                // SetParent keeps the world position by default, so the coin keeps the touch
                // position it was just given.
                tapCash.transform.SetParent(TapCashParentTransform);
                // Destroyed a little after the 1-second coin flight. Destroying it at the same
                // moment could kill a coin's tween before its OnComplete adds the cash.
                Destroy(tapCash.gameObject, 1.1f);
            }
        }
    }
    /// <summary>
    /// Called once per landed coin and adds idleEarning to the total.
    /// </summary>
    public void AddTapCashToTotalCash()
    {
        DataService.DS.totalCash += DataService.DS.idleEarning;
    }
    /// <summary>
    /// The tween is killed so its own OnComplete does not run. OnAdGiftAnimationComplete is then
    /// called directly to hide the gift and schedule the next one two minutes later, whatever the
    /// ad outcome.
    /// </summary>
    public void OnAdGiftButtonClicked()
    {
        adGiftTween.Kill();
        OnAdGiftAnimationComplete();
        // Sets the boost kind before the popup opens, so the popup reflects the power reward.
        CurrentState.adBoostSetId = AdBoostSetId.POWER;
        adBoostPopup.UpdateView("Hurrayyy!\n5x My Earnings for 1 Minute\n!Tap Tap!");
    }
    /// <summary>
    /// Starts the one-minute boost. The banner shake lasts 60 seconds to match the countdown, and
    /// the close control stays hidden until the countdown ends.
    /// </summary>
    public void OnCompletePowerAd()
    {
        powerAdTextObj.SetActive(true);
        powerAdTextObj.transform.DOShakeScale(60f, 1f, 2, 0f);
        closeObj.SetActive(false);
        // Minutes and Seconds are joined without padding, so a full minute shows "1:0" and five
        // seconds left shows "0:5".
        powerAdTimerText.text = powerAdTimeSpan.Minutes + ":" + powerAdTimeSpan.Seconds;
        StartCoroutine(StartPowerAdCountdown());
    }
    /// <summary>
    /// Raises the earning multiplier and speeds up the hand and lift animations. It stops every
    /// motion and then starts them again so they run with the new durations, counts down, then
    /// restores the normal values and restarts the motions the same way.
    /// </summary>
    IEnumerator StartPowerAdCountdown()
    {
        DataService.DS.PlayPowerMusic();
        DataService.DS.instantAdDoubleEarning = 5;
        DataService.DS.handAnimationDuration = 0.07f;
        DataService.DS.liftAnimationDuration = 1f;
        for (int i = 0; i < gameToAndFroMotionScripts.Length; i++)
        {
            gameToAndFroMotionScripts[i].StopToAndFromMotion();
        }
        for (int i = 0; i < gameToAndFroMotionScripts.Length; i++)
        {
            gameToAndFroMotionScripts[i].StartToAndFroMotion();
        }
        while (true)
        {
            yield return new WaitForSeconds(1);
            powerAdTimeSpan = powerAdTimeSpan.Subtract(new System.TimeSpan(0, 0, 1));
            powerAdTimerText.text = powerAdTimeSpan.Minutes + ":" + powerAdTimeSpan.Seconds;
            // The check runs only after a decrement, so the one-minute start, whose Seconds is
            // already 0, does not end the loop. Tracing it gives 0:59 after the first tick and
            // 0:00 after the sixtieth, which exits.
            if (powerAdTimeSpan.Seconds <= 0)
            {
                powerAdTextObj.SetActive(false);
                closeObj.SetActive(true);
                // Set back to one minute so the next boost again lasts 60 seconds.
                powerAdTimeSpan = new System.TimeSpan(0, 1, 0);
                break;
            }
        }
        // Normal values restored here: hand 0.2, lift 3, multiplier 0.
        DataService.DS.handAnimationDuration = 0.2f;
        DataService.DS.liftAnimationDuration = 3f;
        DataService.DS.instantAdDoubleEarning = 0;
        for (int i = 0; i < gameToAndFroMotionScripts.Length; i++)
        {
            gameToAndFroMotionScripts[i].StopToAndFromMotion();
        }
        for (int i = 0; i < gameToAndFroMotionScripts.Length; i++)
        {
            gameToAndFroMotionScripts[i].StartToAndFroMotion();
        }
        DataService.DS.PlayGameMusic();
    }
    /// <summary>
    /// The first DOSpiral argument is the duration, so the gift spins for 30 seconds and then hides
    /// itself through OnAdGiftAnimationComplete. The cycle after opening is a 30 s wait, 30 s
    /// shown, 120 s hidden, 30 s shown, and so on.
    /// </summary>
    public void ShowAdGift()
    {
        adGiftObj.SetActive(true);
        adGiftTween = adGiftTransform.DOSpiral(30f, Vector3.forward, SpiralMode.ExpandThenContract, 0.3f, 0.1f, 0)
            .OnComplete(OnAdGiftAnimationComplete);
    }
    /// <summary>
    /// Used both when the spiral ends and when the gift is tapped, and each path schedules one new
    /// gift two minutes later.
    /// </summary>
    public void OnAdGiftAnimationComplete()
    {
        adGiftObj.SetActive(false);
        StartCoroutine(StartTwoMinAdGiftTimer());
    }
    IEnumerator StartThirtySecondAdGiftTimer()
    {
        yield return new WaitForSeconds(30f); //Adjust Gift Ad time
        ShowAdGift();
    }

    IEnumerator StartTwoMinAdGiftTimer()
    {
        yield return new WaitForSeconds(120f);
        ShowAdGift();
    }
    /// <summary>
    /// Copies every slot's emoji sprite and friend texture from the factory's row. A texture may be
    /// null after a cross button clears it, but that slot's flag is then false, so its friend
    /// picture stays hidden.
    /// </summary>
    public void FillEmojiAndTexture(int factoryId)
    {
        player.emojiImage.sprite = DataService.DS.factoryEmoji[factoryId, 0];
        leftLiftSet.emojiImage.sprite = DataService.DS.factoryEmoji[factoryId, 1];
        rightLiftSet.emojiImage.sprite = DataService.DS.factoryEmoji[factoryId, 2];
        set1.emojiImage.sprite = DataService.DS.factoryEmoji[factoryId, 3];
        set2.emojiImage.sprite = DataService.DS.factoryEmoji[factoryId, 4];
        set3.emojiImage.sprite = DataService.DS.factoryEmoji[factoryId, 5];
        set4.emojiImage.sprite = DataService.DS.factoryEmoji[factoryId, 6];
        set5.emojiImage.sprite = DataService.DS.factoryEmoji[factoryId, 7];
        set6.emojiImage.sprite = DataService.DS.factoryEmoji[factoryId, 8];

        player.friendImage.texture = DataService.DS.factoryTexture[factoryId, 0];
        leftLiftSet.friendImage.texture = DataService.DS.factoryTexture[factoryId, 1];
        rightLiftSet.friendImage.texture = DataService.DS.factoryTexture[factoryId, 2];
        set1.friendImage.texture = DataService.DS.factoryTexture[factoryId, 3];
        set2.friendImage.texture = DataService.DS.factoryTexture[factoryId, 4];
        set3.friendImage.texture = DataService.DS.factoryTexture[factoryId, 5];
        set4.friendImage.texture = DataService.DS.factoryTexture[factoryId, 6];
        set5.friendImage.texture = DataService.DS.factoryTexture[factoryId, 7];
        set6.friendImage.texture = DataService.DS.factoryTexture[factoryId, 8];
    }
    /// <summary>
    /// Table i is shown when factoryLock[factoryId, i] is true. For a locked table 1 or 2, the buy
    /// listener is added to button i - 1, and either the buy button or a "Need X Cash" label
    /// appears depending on the current cash.
    /// </summary>
    public void OpenFactoryTable(int factoryId)
    {
        for (int i = 0; i <= 2; i++)
        {
            bool factoryBool = DataService.DS.factoryLock[factoryId, i];
            if (factoryBool)
            {
                tableGroup[i].SetActive(true);
            }
            else
            {
                if (i == 1)
                {
                    // The lambda captures this call's factoryId, so the click buys for the factory
                    // that was open when the listener was added.
                    tableGroupButton[0].onClick.AddListener(() => { OnBuyTableButtonClicked(factoryId, 1); });

                }
                else if (i == 2)
                {
                    tableGroupButton[1].onClick.AddListener(() => { OnBuyTableButtonClicked(factoryId, 2); });
                }
                if (DataService.DS.totalCash >= DataService.DS.factoryCost[factoryId, i])
                {
                    tableGroupButtonObject[i - 1].SetActive(true);
                }
                else
                {
                    tableGroupTextObject[i - 1].SetActive(true);
                    tableGroupText[i - 1].text = "Need " + DataService.DS.showLargeNumber(DataService.DS.factoryCost[factoryId, i]) + " Cash";
                    // When cash is short, the label waits for StartTimer to swap it for the buy
                    // button once the total reaches the cost.
                    StartCoroutine(StartTimer(tableGroupTextObject[i - 1], tableGroupButtonObject[i - 1], DataService.DS.factoryCost[factoryId, i]));
                }
            }
        }
    }
    /// <summary>
    /// BuyTable decides whether the purchase happens. Only on success are the buy button (index
    /// tableId - 1) and the table group (index tableId) swapped, and on failure nothing changes on
    /// screen.
    /// </summary>
    public void OnBuyTableButtonClicked(int factoryId, int tableId)
    {
        bool tableBool = gameManager.BuyTable(factoryId, tableId);
        if (tableBool)
        {
            tableGroupButtonObject[tableId - 1].SetActive(false);
            tableGroup[tableId].SetActive(true);
        }
    }
    /// <summary>
    /// Checks the cash before the first wait, so enough cash swaps the controls at once. Otherwise
    /// it checks again once a second until the cost is reached.
    /// </summary>
    IEnumerator StartTimer(GameObject tableGroupCostObject, GameObject tableGroupBuyObject, double requiredCash)
    {
        int testCount = 0;
        while (true)
        {
            testCount++;
            if (DataService.DS.totalCash >= requiredCash)
            {
                tableGroupCostObject.SetActive(false);
                tableGroupBuyObject.SetActive(true);
                break;
            }
            yield return new WaitForSeconds(1);
        }
    }
    /// <summary>
    /// Hide deactivates the object, which runs OnDisable.
    /// </summary>
    public void OnCloseButtonClicked()
    {
        Hide();
    }
    /// <summary>
    /// Sets the slot back to its tomato or player figure and stores that in DataService. For the
    /// player slot, the figure for the current factory is restored and the passed objects are not
    /// used. The else-if chain passes (int)setId for each of the nine slot ids.
    /// </summary>
    public void OnCrossButtonClicked(GameObject localTomatoObj, GameObject localFriendObj, SetId setId)
    {
        CurrentState.currentSetId = setId;
        if (CurrentState.currentSetId == SetId.PLAYER)
        {
            frienParentObj.SetActive(false);
            if (CurrentState.currentFactoryTomatoId == FactoryTomatoId.BOY)
                playerBoy.SetActive(true);
            else if (CurrentState.currentFactoryTomatoId == FactoryTomatoId.GIRL)
                playerGirl.SetActive(true);
            else if (CurrentState.currentFactoryTomatoId == FactoryTomatoId.MAN)
                playerMan.SetActive(true);
            else if (CurrentState.currentFactoryTomatoId == FactoryTomatoId.LADY)
                playerLady.SetActive(true);
            else if (CurrentState.currentFactoryTomatoId == FactoryTomatoId.QUESTION)
                playerQuestion.SetActive(true);
        }
        else
        {
            localTomatoObj.SetActive(true);
            localFriendObj.SetActive(false);
        }

        if (CurrentState.currentSetId == SetId.PLAYER)
            SetTomatoOrFriendObjectBoolArray(( int ) SetId.PLAYER, false, null);
        else if (CurrentState.currentSetId == SetId.LEFT_LIFT)
            SetTomatoOrFriendObjectBoolArray(( int ) SetId.LEFT_LIFT, false, null);
        else if (CurrentState.currentSetId == SetId.RIGHT_LIFT)
            SetTomatoOrFriendObjectBoolArray(( int ) SetId.RIGHT_LIFT, false, null);
        else if (CurrentState.currentSetId == SetId.SET1)
            SetTomatoOrFriendObjectBoolArray(( int ) SetId.SET1, false, null);
        else if (CurrentState.currentSetId == SetId.SET2)
            SetTomatoOrFriendObjectBoolArray(( int ) SetId.SET2, false, null);
        else if (CurrentState.currentSetId == SetId.SET3)
            SetTomatoOrFriendObjectBoolArray(( int ) SetId.SET3, false, null);
        else if (CurrentState.currentSetId == SetId.SET4)
            SetTomatoOrFriendObjectBoolArray(( int ) SetId.SET4, false, null);
        else if (CurrentState.currentSetId == SetId.SET5)
            SetTomatoOrFriendObjectBoolArray(( int ) SetId.SET5, false, null);
        else if (CurrentState.currentSetId == SetId.SET6)
            SetTomatoOrFriendObjectBoolArray(( int ) SetId.SET6, false, null);
    }
    public void OnCameraButtonClicked(GameObject localTomatoObj, GameObject localFriendObj, RawImage localFriendImage, SetId setId)
    {
        DataService.DS.TextMessageAlert("Coming Soon...");
    }
    /// <summary>
    /// Picks the row from the current factory and the column from factorySetId, then writes the
    /// flag and texture. For example, MAN with SET2 writes row 2 at column (int)SetId.SET2. If the
    /// current factory matches none of the five ids, nothing is written.
    /// </summary>
    public void SetTomatoOrFriendObjectBoolArray(int factorySetId, bool status, Texture texture)
    {
        if (CurrentState.currentFactoryTomatoId == FactoryTomatoId.BOY)
        {
            DataService.DS.factoryFriendOrTomato[0, factorySetId] = status;
            DataService.DS.factoryTexture[0, factorySetId] = texture;
        }
        else if (CurrentState.currentFactoryTomatoId == FactoryTomatoId.GIRL)
        {
            DataService.DS.factoryFriendOrTomato[1, factorySetId] = status;
            DataService.DS.factoryTexture[1, factorySetId] = texture;
        }
        else if (CurrentState.currentFactoryTomatoId == FactoryTomatoId.MAN)
        {
            DataService.DS.factoryFriendOrTomato[2, factorySetId] = status;
            DataService.DS.factoryTexture[2, factorySetId] = texture;
        }
        else if (CurrentState.currentFactoryTomatoId == FactoryTomatoId.LADY)
        {
            DataService.DS.factoryFriendOrTomato[3, factorySetId] = status;
            DataService.DS.factoryTexture[3, factorySetId] = texture;
        }
        else if (CurrentState.currentFactoryTomatoId == FactoryTomatoId.QUESTION)
        {
            DataService.DS.factoryFriendOrTomato[4, factorySetId] = status;
            DataService.DS.factoryTexture[4, factorySetId] = texture;
        }
    }
    /// <summary>
    /// Shows the slot's current emoji in the popup and stores the slot in CurrentState before the
    /// popup opens.
    /// </summary>
    public void OnEmojiHubButtonClicked(Image image, SetId setId)
    {
        Debug.Log("Emoji Button Clicked");
        emojiPopup.tomatoEmojiImage.sprite = image.sprite;
        CurrentState.currentSetId = setId;
        emojiPopup.UpdateView(PopupId.SELECTION);
    }
    /// <summary>
    /// The capture runs as a coroutine on this component and passes the finished texture to the
    /// share popup.
    /// </summary>
    public void OnCameraScreenShotButtonClicked()
    {
        Debug.Log("Camera Screen shot Button Clicked");
        StartCoroutine(VoxelBusters.Utility.TextureExtensions.TakeScreenshot((Texture2D _texture) =>
        {
            Debug.Log("Screen Shot captured");
            sharePopup.UpdateView(_texture);
        }));
    }

    #region toggle
    public void OnFactoryButtonClicked(bool value)
    {
    }
    /// <summary>
    /// Selfie mode hides the tapper, shows all nine slot controls and stops the motions. Leaving it
    /// does the reverse and restarts the motions.
    /// </summary>
    public void OnSelfieButtonClicked(bool value)
    {
        if (value == true)
        {
            tapperObj.SetActive(false);
            ActivateSelfieGroup();
            for (int i = 0; i < gameToAndFroMotionScripts.Length; i++)
            {
                gameToAndFroMotionScripts[i].StopToAndFromMotion();
            }
        }
        else
        {
            tapperObj.SetActive(true);
            DeactivateSelfieGroup();
            for (int i = 0; i < gameToAndFroMotionScripts.Length; i++)
            {
                gameToAndFroMotionScripts[i].StartToAndFroMotion();
            }
        }
    }
    /// <summary>
    /// Turns on the controls of all nine slots.
    /// </summary>
    public void ActivateSelfieGroup()
    {
        player.mainObject.SetActive(true);
        leftLiftSet.mainObject.SetActive(true);
        rightLiftSet.mainObject.SetActive(true);
        set1.mainObject.SetActive(true);
        set2.mainObject.SetActive(true);
        set3.mainObject.SetActive(true);
        set4.mainObject.SetActive(true);
        set5.mainObject.SetActive(true);
        set6.mainObject.SetActive(true);
    }
    /// <summary>
    /// Turns off the controls of all nine slots.
    /// </summary>
    public void DeactivateSelfieGroup()
    {
        player.mainObject.SetActive(false);
        leftLiftSet.mainObject.SetActive(false);
        rightLiftSet.mainObject.SetActive(false);
        set1.mainObject.SetActive(false);
        set2.mainObject.SetActive(false);
        set3.mainObject.SetActive(false);
        set4.mainObject.SetActive(false);
        set5.mainObject.SetActive(false);
        set6.mainObject.SetActive(false);
    }
    #endregion
    /// <summary>
    /// Plays the sound first, then activates the screen.
    /// </summary>
    public void Show()
    {
        DataService.DS.PlayOpenSound();
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Deactivating the screen runs OnDisable, which resets its state.
    /// </summary>
    public void Hide()
    {
        DataService.DS.PlayCloseSound();
        gameObject.SetActive(false);
    }
    #endregion

    #endregion

    #region Serializable Class

    /// <summary>
    /// Holds one slot's scene references. Being serializable lets each field be assigned in the
    /// Inspector for the nine slot fields above.
    /// </summary>
    [System.Serializable]
    public class SelfieSet
    {
        public GameObject mainObject;
        public Image emojiImage;
        public Button cameraButton;
        public Button crossButton;
        public Button emojiHubButton;
        public RawImage friendImage;
        public GameObject friendImageObj;
        public GameObject tomatoSetObj;
    }
    #endregion
}
