/*
 * Drives the main screen: wires each button to a handler, shows a lock overlay with a price on
 * each unbought character factory, and runs a timed pointing-hand hint. Ownership lives in
 * DataService.DS.factoryLock[row, 0]. Rows 0 to 3 match boy, girl, man and lady, and row 4 is the
 * question factory. A true entry means bought. Character buttons either open the game view for an
 * owned factory or try gameManager.BuyTable and store its result. The emoji button hands out one
 * pending gift per click before falling back to the collection popup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MainViewScript : MonoBehaviour
{
    public SpriteCache spriteCache;

    public GameManagerScript gameManager;
    public GameViewScript gameViewScript;

    public SettingPopup settingPopup;
    public TvPopup tvPopup;
    public EmojiPopup emojiPopup;
    public ShopPopup shopPopup;
    public GiftPopup giftPopup;
    public InfoPupup infoPopup;
    public TutorialPopup tutorialPopup;

    //Main View Button
    public Button idleCashInfoButton;
    public Button cashInfoButton;
    public Button settingButton;
    public Button earningPlusButton;
    public Button tvButton;
    public Button shopButton;
    public Button emojiButton;
    public Button tutorialButton;
    public Button questionButton;
    public Button boyButton;
    public Button girlButton;
    public Button manButton;
    public Button ladyButton;


    public GameObject boyLock;
    public GameObject girlLock;
    public GameObject manLock;
    public GameObject ladyLock;

    public Text boyLockText;
    public Text girlLockText;
    public Text manLockText;
    public Text ladyLockText;

    public Text mainBoostTimer;
    public Text popupBoostTimer;

    /// <summary>
    /// Holds the pending 30-second DOTween delayed call of the current hint stage, so
    /// FinishHandAnimation can cancel it when a stage ends early. For example, tapping the question
    /// button before its timer runs out ends that stage.
    /// </summary>
    Tween handAnimation;
    public GameObject questionHandObj;
    public GameObject boyHandObj;
    public GameObject girlHandObj;
    public GameObject manHandObj;
    public GameObject ladyHandObj;



    void Awake()
    {
        idleCashInfoButton.onClick.AddListener(OnIdleCashInfoButtonClicked);
        cashInfoButton.onClick.AddListener(OnCashInfoButtonClicked);
        settingButton.onClick.AddListener(OnSettingButtonClicked);
        earningPlusButton.onClick.AddListener(OnEarningPlusButtonClicked);
        tvButton.onClick.AddListener(OnTvButtonClicked);
        shopButton.onClick.AddListener(OnShopButtonClicked);
        emojiButton.onClick.AddListener(OnEmojiButtonClicked);
        tutorialButton.onClick.AddListener(OnTutorialButtonClicked);
        questionButton.onClick.AddListener(OnQuestionButtonClicked);

        boyButton.onClick.AddListener(OnBoyButtonClicked);
        girlButton.onClick.AddListener(OnGirlButtonClicked);
        manButton.onClick.AddListener(OnManButtonClicked);
        ladyButton.onClick.AddListener(OnLadyButtonClicked);
    }
    /// <summary>
    /// Reads ownership once at start. An overlay shown here is hidden again only by a successful
    /// purchase in the matching click handler, and nothing in this class shows it later. The hand
    /// hint starts only while the question factory (row 4) is unbought.
    /// </summary>
    void Start()
    {
        if (!DataService.DS.factoryLock[0, 0])
        {
            boyLock.SetActive(true);
            // The price comes from factoryCost at the same [row, 0] as the lock flag, so row 0
            // pairs the boy overlay with the boy cost.
            boyLockText.text = "Buy for " + DataService.DS.showLargeNumber(DataService.DS.factoryCost[0, 0]) + " Cash";
        }
        if (!DataService.DS.factoryLock[1, 0])
        {
            girlLock.SetActive(true);
            girlLockText.text = "Buy for " + DataService.DS.showLargeNumber(DataService.DS.factoryCost[1, 0]) + " Cash";
        }
        if (!DataService.DS.factoryLock[2, 0])
        {
            manLock.SetActive(true);
            manLockText.text = "Buy for " + DataService.DS.showLargeNumber(DataService.DS.factoryCost[2, 0]) + " Cash";
        }
        if (!DataService.DS.factoryLock[3, 0])
        {
            ladyLock.SetActive(true);
            ladyLockText.text = "Buy for " + DataService.DS.showLargeNumber(DataService.DS.factoryCost[3, 0]) + " Cash";
        }
        if (!DataService.DS.factoryLock[4, 0])
        {
            questionHandObj.SetActive(true);
            // After 30 seconds the hint moves on from the question factory to the first unbought
            // character.
            handAnimation = DOVirtual.DelayedCall(30.0f, OnQuestionHandAnimationComplete);
        }
    }
    /// <summary>
    /// Runs the second hint stage. It first clears every hand and kills the running timer, then
    /// points at the first unbought factory in the order boy, girl, man, lady for another 30
    /// seconds. With flags {true, false, false, true} for rows 0 to 3, the girl hand shows. If all
    /// four are bought, no hand appears and the hint ends.
    /// </summary>
    public void OnQuestionHandAnimationComplete()
    {
        FinishHandAnimation();

        if (!DataService.DS.factoryLock[0, 0])
        {
            boyHandObj.SetActive(true);
            handAnimation = DOVirtual.DelayedCall(30.0f, FinishHandAnimation);
        }
        else if (!DataService.DS.factoryLock[1, 0])
        {
            girlHandObj.SetActive(true);
            handAnimation = DOVirtual.DelayedCall(30.0f, FinishHandAnimation);
        }
        else if (!DataService.DS.factoryLock[2, 0])
        {
            manHandObj.SetActive(true);
            handAnimation = DOVirtual.DelayedCall(30.0f, FinishHandAnimation);
        }
        else if (!DataService.DS.factoryLock[3, 0])
        {
            ladyHandObj.SetActive(true);
            handAnimation = DOVirtual.DelayedCall(30.0f, FinishHandAnimation);
        }
    }
    /// <summary>
    /// Ends any hint stage: it kills the stored tween and hides all five hand objects, whichever
    /// one was showing.
    /// </summary>
    public void FinishHandAnimation()
    {
        handAnimation.Kill();
        questionHandObj.SetActive(false);
        boyHandObj.SetActive(false);
        girlHandObj.SetActive(false);
        manHandObj.SetActive(false);
        ladyHandObj.SetActive(false);
    }
    public void OnIdleCashInfoButtonClicked()
    {
        infoPopup.UpdateView("Little cash I am earning per sec while I am not playing.\nWhile I am away my tomato friends keep working for me.");
    }
    public void OnCashInfoButtonClicked()
    {
        infoPopup.UpdateView("Cash I am earning per sec. \n I can increase my earnings by opening more tomato tables and factories");
    }

    public void OnSettingButtonClicked()
    {
        settingPopup.UpdateView();
    }

    /// <summary>
    /// The earning-plus and TV buttons open the same TV popup.
    /// </summary>
    public void OnEarningPlusButtonClicked()
    {
        tvPopup.UpdateView();
    }

    public void OnTvButtonClicked()
    {
        tvPopup.UpdateView();
    }

    public void OnShopButtonClicked()
    {
        shopPopup.UpdateView();
    }

    /// <summary>
    /// Hands out at most one pending gift per click, checking giftStatus in index order 0 to 3. The
    /// first true flag is cleared and totalGiftCount drops by one, never below zero. The gift popup
    /// then gets a sprite from that slot's cache array (flag, alphabet, common, premium), indexed
    /// by GiftTypeOwnedNumber. Example: flags {false, true, true, false} with count 2 give the
    /// alphabet sprite and leave count 1; the next click gives the common sprite and leaves count
    /// 0.
    /// </summary>
    public void OnEmojiButtonClicked()
    {
        if (DataService.DS.giftStatus[0])
        {
            DataService.DS.totalGiftCount--;
            if (DataService.DS.totalGiftCount <= 0)
            {
                DataService.DS.totalGiftCount = 0;

            }
            DataService.DS.giftStatus[0] = false;
            giftPopup.UpdateView(spriteCache.flag[DataService.DS.GiftTypeOwnedNumber[0]]);
        }
        else if (DataService.DS.giftStatus[1])
        {
            DataService.DS.totalGiftCount--;
            if (DataService.DS.totalGiftCount <= 0)
            {
                DataService.DS.totalGiftCount = 0;

            }
            DataService.DS.giftStatus[1] = false;
            giftPopup.UpdateView(spriteCache.alphabet[DataService.DS.GiftTypeOwnedNumber[1]]);
        }
        else if (DataService.DS.giftStatus[2])
        {
            DataService.DS.totalGiftCount--;
            if (DataService.DS.totalGiftCount <= 0)
            {
                DataService.DS.totalGiftCount = 0;

            }
            DataService.DS.giftStatus[2] = false;
            giftPopup.UpdateView(spriteCache.common[DataService.DS.GiftTypeOwnedNumber[2]]);
        }
        else if (DataService.DS.giftStatus[3])
        {
            DataService.DS.totalGiftCount--;
            if (DataService.DS.totalGiftCount <= 0)
            {
                DataService.DS.totalGiftCount = 0;

            }
            DataService.DS.giftStatus[3] = false;
            giftPopup.UpdateView(spriteCache.premium[DataService.DS.GiftTypeOwnedNumber[3]]);
        }
        else
        {
            // No gift is pending, so the counter is forced to zero to match and the collection
            // popup opens instead.
            DataService.DS.totalGiftCount = 0;
            emojiPopup.UpdateView(PopupId.COLLECTION);
        }
    }

    public void OnTutorialButtonClicked()
    {
        tutorialPopup.UpdateView();
    }

    /// <summary>
    /// An owned factory opens straight into the game view. Otherwise BuyTable is tried and its
    /// result overwrites the flag, so a failed purchase leaves the flag false and the overlay
    /// stays. The girl, man and lady handlers repeat this with rows 1 to 3.
    /// </summary>
    public void OnBoyButtonClicked()
    {
        if (DataService.DS.factoryLock[0, 0])
        {
            gameViewScript.UpdateView(FactoryTomatoId.BOY);
        }
        else
        {
            bool value = gameManager.BuyTable(0, 0);
            DataService.DS.factoryLock[0, 0] = value;
            if (value)
            {
                boyLock.SetActive(false);
                gameViewScript.UpdateView(FactoryTomatoId.BOY);
            }
            else
            {
                // Not enough cash
            }
        }
    }

    public void OnGirlButtonClicked()
    {
        if (DataService.DS.factoryLock[1, 0])
        {
            gameViewScript.UpdateView(FactoryTomatoId.GIRL);
        }
        else
        {
            bool value = gameManager.BuyTable(1, 0);
            DataService.DS.factoryLock[1, 0] = value;
            if (value)
            {
                girlLock.SetActive(false);
                gameViewScript.UpdateView(FactoryTomatoId.GIRL);
            }
            else
            {
                // Not enough cash
            }
        }
    }

    public void OnManButtonClicked()
    {
        if (DataService.DS.factoryLock[2, 0])
        {
            gameViewScript.UpdateView(FactoryTomatoId.MAN);
        }
        else
        {
            bool value = gameManager.BuyTable(2, 0);
            DataService.DS.factoryLock[2, 0] = value;
            if (value)
            {
                manLock.SetActive(false);
                gameViewScript.UpdateView(FactoryTomatoId.MAN);
            }
            else
            {
                //Not enough cash
            }
        }
    }

    public void OnLadyButtonClicked()
    {
        if (DataService.DS.factoryLock[3, 0])
        {
            gameViewScript.UpdateView(FactoryTomatoId.LADY);
        }
        else
        {
            bool value = gameManager.BuyTable(3, 0);
            DataService.DS.factoryLock[3, 0] = value;
            if (value)
            {
                ladyLock.SetActive(false);
                gameViewScript.UpdateView(FactoryTomatoId.LADY);
            }
            else
            {
                // not enougn cash
            }
        }
    }


    /// <summary>
    /// While the question factory is unbought, a tap first advances the hint as if its timer had
    /// run out, then attempts the purchase. Unlike the character buttons, there is no overlay to
    /// hide on success.
    /// </summary>
    public void OnQuestionButtonClicked()
    {
        if (!DataService.DS.factoryLock[4, 0])
        {
            OnQuestionHandAnimationComplete();
        }
        if (DataService.DS.factoryLock[4, 0])
        {
            gameViewScript.UpdateView(FactoryTomatoId.QUESTION);
        }
        else
        {
            bool value = gameManager.BuyTable(4, 0);
            DataService.DS.factoryLock[4, 0] = value;
            if (value)
            {
                gameViewScript.UpdateView(FactoryTomatoId.QUESTION);
            }
            else
            {
                // not enugh cash
            }
        }
    }
}
