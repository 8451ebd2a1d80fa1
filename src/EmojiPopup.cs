/*
 * Runs an emoji picker popup that lists one of four sprite categories from spriteCache (flag,
 * alphabet, common, premium) as Emoji prefab instances under contentTransform. Each item is marked
 * owned, visible but locked, or hidden and locked, depending on DataService owned counts and
 * unlockedGiftNo. UpdateView picks the collection or selection panel, resets the toggles to the
 * flag category and shows the popup. Clicking an owned emoji copies its sprite into
 * tomatoEmojiImage, and saving writes that sprite to the matching set in gameViewScript and to
 * DataService.DS.factoryEmoji, indexed by CurrentState's tomato and set ids. Update keeps a timer
 * label in step with CurrentState.currentEmojiHubId, which the toggle handlers set.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EmojiPopup : MonoBehaviour
{
    public SpriteCache spriteCache;
    public Emoji emojiPrefab;
    public GameViewScript gameViewScript;

    public Button closeButton;
    public Text titleText;
    public Text emojiTimerText;
    public Image emojiImage;
    public Image tomatoEmojiImage;
    public Button saveButton;
    public Toggle flagToggle;
    public Toggle alphabetToggle;
    public Toggle commonToggle;
    public Toggle premiumToggle;
    public Transform contentTransform;
    public GameObject collectionObject;
    public GameObject selectionObject;

    /// <summary>
    /// Working counter, reloaded from GiftTypeOwnedNumber at the start of each category build and
    /// counted down once per owned item.
    /// </summary>
    private int ownedGiftNo;
    /// <summary>
    /// How many non-owned items stay visible without the lock overlay after the owned ones; items
    /// past that count are hidden and locked. Being public and serialized, an Inspector value
    /// replaces this default of 10.
    /// </summary>
    public int unlockedGiftNo = 10;

    /// <summary>
    /// Toggle listeners receive the new state, so each category handler runs both when its toggle
    /// turns on and when it turns off.
    /// </summary>
    private void Awake()
    {
        closeButton.onClick.AddListener(OnCloseButtonClicked);
        saveButton.onClick.AddListener(OnSaveButtonClicked);
        flagToggle.onValueChanged.AddListener(value => OnFlagToggleClicked(value));
        alphabetToggle.onValueChanged.AddListener(value => OnAlphabetToggleClicked(value));
        commonToggle.onValueChanged.AddListener(value => OnCommonToggleClicked(value));
        premiumToggle.onValueChanged.AddListener(value => OnPremiumToggleClicked(value));
    }

    /// <summary>
    /// Rewrites the timer label every frame for the category last built by a toggle handler; a hub
    /// id matching none of the four leaves the text as it was.
    /// </summary>
    private void Update()
    {
        if (CurrentState.currentEmojiHubId == EmojiHubId.FLAG)
        {
            // While the running span still equals the standard span, the label shows
            // defaultTimeSpan instead. Only Hours and Minutes are printed, so 1 h 5 min 40 s reads
            // "1hr 5 min ", and whole days are dropped because TimeSpan.Hours stays within 0 to
            // 23.
            if(DataService.DS.flagRunningTimeSpan == DataService.DS.flagStandardTimeSpan)
            {
                emojiTimerText.text = DataService.DS.defaultTimeSpan.Hours.ToString() + "hr " + DataService.DS.defaultTimeSpan.Minutes.ToString() + " min ";
            }
            else
            {
                emojiTimerText.text = DataService.DS.flagRunningTimeSpan.Hours.ToString() + "hr " + DataService.DS.flagRunningTimeSpan.Minutes.ToString() + " min ";
            }            
        }
        else if (CurrentState.currentEmojiHubId == EmojiHubId.ALPHABET)
        {
            // Same rule as the flag branch, using the alphabet spans.
            if (DataService.DS.alphabetRunningTimeSpan == DataService.DS.alphabetStandardTimeSpan)
            {
                emojiTimerText.text = DataService.DS.defaultTimeSpan.Hours.ToString() + "hr " + DataService.DS.defaultTimeSpan.Minutes.ToString() + " min ";
            }
            else
            {
                emojiTimerText.text = DataService.DS.alphabetRunningTimeSpan.Hours.ToString() + "hr " + DataService.DS.alphabetRunningTimeSpan.Minutes.ToString() + " min ";
            }
        }
        else if (CurrentState.currentEmojiHubId == EmojiHubId.COMMON)
        {
            // Same rule as the flag branch, using the common spans.
            if (DataService.DS.commonRunningTimeSpan == DataService.DS.commonStandardTimeSpan)
            {
                emojiTimerText.text = DataService.DS.defaultTimeSpan.Hours.ToString() + "hr " + DataService.DS.defaultTimeSpan.Minutes.ToString() + " min ";
            }
            else
            {
                emojiTimerText.text = DataService.DS.commonRunningTimeSpan.Hours.ToString() + "hr " + DataService.DS.commonRunningTimeSpan.Minutes.ToString() + " min ";
            }
        }
        else if (CurrentState.currentEmojiHubId == EmojiHubId.PREMIUM)
        {
            // Same rule as the flag branch, using the premium spans.
            if (DataService.DS.premiumRunningTimeSpan == DataService.DS.premiumStandardTimeSpan)
            {
                emojiTimerText.text = DataService.DS.defaultTimeSpan.Hours.ToString() + "hr " + DataService.DS.defaultTimeSpan.Minutes.ToString() + " min ";
            }
            else
            {
                emojiTimerText.text = DataService.DS.premiumRunningTimeSpan.Hours.ToString() + "hr " + DataService.DS.premiumRunningTimeSpan.Minutes.ToString() + " min ";
            }
        }
    }

    /// <summary>
    /// The PopupId chooses which panel is active; any other id leaves both panels as they were but
    /// still rebuilds the list and shows the popup.
    /// </summary>
    public void UpdateView(PopupId id)
    {
        if (id == PopupId.COLLECTION)
        {
            collectionObject.SetActive(true);
            selectionObject.SetActive(false);
        }
        else if (id == PopupId.SELECTION)
        {
            collectionObject.SetActive(false);
            selectionObject.SetActive(true);
        }

        DestroyScrollerChildren();
        // Assigning isOn raises onValueChanged only when the value actually changes, so the flag
        // handler may build the list here, and the false handler of a toggle that was on may then
        // clear it again.
        flagToggle.isOn = true;
        alphabetToggle.isOn = false;
        commonToggle.isOn = false;
        premiumToggle.isOn = false;
        // Called explicitly after all the assignments so the flag list is built last, whatever the
        // toggles' previous states were.
        OnFlagToggleClicked(true);
        Show();
        
    }

    public void OnCloseButtonClicked()
    {
        Hide();
    }

    /// <summary>
    /// Maps the current tomato id to a row of factoryEmoji; a tomato id matching none of the five
    /// falls back to row 0 because dsIndex starts there.
    /// </summary>
    public void OnSaveButtonClicked()
    {
        int dsIndex = 0;

        if (CurrentState.currentFactoryTomatoId == FactoryTomatoId.BOY)
        {
            dsIndex = 0;
        }
        else if (CurrentState.currentFactoryTomatoId == FactoryTomatoId.GIRL)
        {
            dsIndex = 1;
        }
        else if (CurrentState.currentFactoryTomatoId == FactoryTomatoId.MAN)
        {
            dsIndex = 2;
        }
        else if (CurrentState.currentFactoryTomatoId == FactoryTomatoId.LADY)
        {
            dsIndex = 3;
        }
        else if (CurrentState.currentFactoryTomatoId == FactoryTomatoId.QUESTION)
        {
            dsIndex = 4;
        }

        // Columns 0..8 follow PLAYER, LEFT_LIFT, RIGHT_LIFT, SET1..SET6. An unmatched set id
        // stores nothing, but the popup still closes.
        if (CurrentState.currentSetId == SetId.PLAYER)
        {
            // Saving copies whatever tomatoEmojiImage currently shows: the last owned emoji
            // clicked, or the sprite it already held if none was clicked.
            gameViewScript.player.emojiImage.sprite = tomatoEmojiImage.sprite;
            DataService.DS.factoryEmoji[dsIndex, 0] = tomatoEmojiImage.sprite;
        }
        else if (CurrentState.currentSetId == SetId.LEFT_LIFT)
        {
            gameViewScript.leftLiftSet.emojiImage.sprite = tomatoEmojiImage.sprite;
            DataService.DS.factoryEmoji[dsIndex, 1] = tomatoEmojiImage.sprite;
        }
        else if (CurrentState.currentSetId == SetId.RIGHT_LIFT)
        {
            gameViewScript.rightLiftSet.emojiImage.sprite = tomatoEmojiImage.sprite;
            DataService.DS.factoryEmoji[dsIndex, 2] = tomatoEmojiImage.sprite;
        }
        else if (CurrentState.currentSetId == SetId.SET1)
        {
            gameViewScript.set1.emojiImage.sprite = tomatoEmojiImage.sprite;
            DataService.DS.factoryEmoji[dsIndex, 3] = tomatoEmojiImage.sprite;
        }
        else if (CurrentState.currentSetId == SetId.SET2)
        {
            gameViewScript.set2.emojiImage.sprite = tomatoEmojiImage.sprite;
            DataService.DS.factoryEmoji[dsIndex, 4] = tomatoEmojiImage.sprite;
        }
        else if (CurrentState.currentSetId == SetId.SET3)
        {
            gameViewScript.set3.emojiImage.sprite = tomatoEmojiImage.sprite;
            DataService.DS.factoryEmoji[dsIndex, 5] = tomatoEmojiImage.sprite;
        }
        else if (CurrentState.currentSetId == SetId.SET4)
        {
            gameViewScript.set4.emojiImage.sprite = tomatoEmojiImage.sprite;
            DataService.DS.factoryEmoji[dsIndex, 6] = tomatoEmojiImage.sprite;
        }
        else if (CurrentState.currentSetId == SetId.SET5)
        {
            gameViewScript.set5.emojiImage.sprite = tomatoEmojiImage.sprite;
            DataService.DS.factoryEmoji[dsIndex, 7] = tomatoEmojiImage.sprite;
        }
        else if (CurrentState.currentSetId == SetId.SET6)
        {
            gameViewScript.set6.emojiImage.sprite = tomatoEmojiImage.sprite;
            DataService.DS.factoryEmoji[dsIndex, 8] = tomatoEmojiImage.sprite;
        }
        Hide();
    }

    /// <summary>
    /// Only changes the preview; nothing is stored until OnSaveButtonClicked.
    /// </summary>
    public void OnOwnedEmojiButtonClicked(Sprite sprite)
    {
        tomatoEmojiImage.sprite = sprite;
    }

    /// <summary>
    /// Every non-owned item, visible or hidden, routes its click here.
    /// </summary>
    public void OnLockedEmojiButtonClicked()
    {
        DataService.DS.TextMessageAlert("Locked");
    }

    /// <summary>
    /// Clears the list in either state, so turning a toggle off leaves the scroller empty until
    /// another handler builds it.
    /// </summary>
    public void OnFlagToggleClicked(bool value)
    {
        DestroyScrollerChildren();
        if (value)
        {
            // Index 0 of GiftTypeOwnedNumber holds the flag count; the alphabet, common and
            // premium handlers use 1, 2 and 3.
            ownedGiftNo = DataService.DS.GiftTypeOwnedNumber[0];
            // Counts down the visible non-owned slots for this build only, starting from
            // unlockedGiftNo.
            int lockCap = unlockedGiftNo;
            CurrentState.currentEmojiHubId = EmojiHubId.FLAG;
            titleText.text = "Flags";
            // foreach gives each iteration its own sprite variable, so every listener lambda
            // captures the sprite of its own item.
            foreach (Sprite sprite in spriteCache.flag)
            {
                Emoji emoji = Instantiate(emojiPrefab);
                emoji.emojiImage.sprite = sprite;
                // The test is >= 0, so an owned count of N ticks N + 1 items: with N = 2 the
                // counter passes 2, 1 and 0 before reaching -1.
                if (ownedGiftNo >= 0)
                {
                    ownedGiftNo--;
                    emoji.tickObj.SetActive(true);
                    emoji.emojiButton.onClick.AddListener(() => OnOwnedEmojiButtonClicked(sprite));
                } 
                else
                {
                    // Only the first non-owned item meets this test, because lockCap is still
                    // untouched, and its sprite is copied into emojiImage. With unlockedGiftNo 10,
                    // that item takes lockCap to 9, the next nine take it to 0, and every later
                    // item gets the lock overlay. If unlockedGiftNo is 0 or less, the first item
                    // still lands here and every later one is locked.
                    if (lockCap == unlockedGiftNo)
                    {
                        emojiImage.sprite = sprite;
                        lockCap--;
                        emoji.emojiButton.onClick.AddListener(() => OnLockedEmojiButtonClicked());
                    }
                    else if (lockCap > 0)
                    {
                        lockCap--;
                        emoji.emojiButton.onClick.AddListener(() => OnLockedEmojiButtonClicked());
                    }
                    else
                    {
                        emoji.lockObj.SetActive(true);
                        // A zero-alpha colour makes the sprite fully transparent, leaving only the
                        // lock object visible.
                        emoji.emojiImage.color = new Color(0f, 0f, 0f, 0f);
                        emoji.emojiButton.onClick.AddListener(() => OnLockedEmojiButtonClicked());
                    }
                }

                // SetParent appends the item as the last child, so items appear in spriteCache
                // order.
                emoji.transform.SetParent(contentTransform);
            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Mirrors OnFlagToggleClicked, using spriteCache.alphabet, owned-count index 1 and the
    /// ALPHABET hub id.
    /// </summary>
    public void OnAlphabetToggleClicked(bool value)
    {
        DestroyScrollerChildren();
        if (value)
        {
            ownedGiftNo = DataService.DS.GiftTypeOwnedNumber[1];
            int lockCap = unlockedGiftNo;
            CurrentState.currentEmojiHubId = EmojiHubId.ALPHABET;
            titleText.text = "Alphabets";
            foreach (Sprite sprite in spriteCache.alphabet)
            {
                Emoji emoji = Instantiate(emojiPrefab);
                emoji.emojiImage.sprite = sprite;
                if (ownedGiftNo >= 0)
                {
                    ownedGiftNo--;
                    emoji.tickObj.SetActive(true);
                    emoji.emojiButton.onClick.AddListener(() => OnOwnedEmojiButtonClicked(sprite));
                }
                else
                {
                    if (lockCap == unlockedGiftNo)
                    {
                        emojiImage.sprite = sprite;
                        lockCap--;
                        emoji.emojiButton.onClick.AddListener(() => OnLockedEmojiButtonClicked());
                    }
                    else if (lockCap > 0)
                    {
                        lockCap--;
                        emoji.emojiButton.onClick.AddListener(() => OnLockedEmojiButtonClicked());
                    }
                    else
                    {
                        emoji.lockObj.SetActive(true);
                        emoji.emojiImage.color = new Color(0f, 0f, 0f, 0f);
                        emoji.emojiButton.onClick.AddListener(() => OnLockedEmojiButtonClicked());
                    }
                }
                    

                emoji.transform.SetParent(contentTransform);
            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Mirrors OnFlagToggleClicked, using spriteCache.common, owned-count index 2 and the COMMON
    /// hub id.
    /// </summary>
    public void OnCommonToggleClicked(bool value)
    {
        DestroyScrollerChildren();
        if (value)
        {
            ownedGiftNo = DataService.DS.GiftTypeOwnedNumber[2];
            int lockCap = unlockedGiftNo;
            CurrentState.currentEmojiHubId = EmojiHubId.COMMON;
            titleText.text = "Common";
            foreach (Sprite sprite in spriteCache.common)
            {
                Emoji emoji = Instantiate(emojiPrefab);
                emoji.emojiImage.sprite = sprite;
                if (ownedGiftNo >= 0)
                {
                    ownedGiftNo--;
                    emoji.tickObj.SetActive(true);
                    emoji.emojiButton.onClick.AddListener(() => OnOwnedEmojiButtonClicked(sprite));
                }
                else
                {
                    if (lockCap == unlockedGiftNo)
                    {
                        emojiImage.sprite = sprite;
                        lockCap--;
                        emoji.emojiButton.onClick.AddListener(() => OnLockedEmojiButtonClicked());
                    }
                    else if (lockCap > 0)
                    {
                        lockCap--;
                        emoji.emojiButton.onClick.AddListener(() => OnLockedEmojiButtonClicked());
                    }
                    else
                    {
                        emoji.lockObj.SetActive(true);
                        emoji.emojiImage.color = new Color(0f, 0f, 0f, 0f);
                        emoji.emojiButton.onClick.AddListener(() => OnLockedEmojiButtonClicked());
                    }
                }
                    

                emoji.transform.SetParent(contentTransform);
            }
        }
        else
        {

        }
    }
    /// <summary>
    /// Mirrors OnFlagToggleClicked, using spriteCache.premium, owned-count index 3 and the PREMIUM
    /// hub id.
    /// </summary>
    public void OnPremiumToggleClicked(bool value)
    {
        DestroyScrollerChildren();
        if (value)
        {
            ownedGiftNo = DataService.DS.GiftTypeOwnedNumber[3];
            int lockCap = unlockedGiftNo;
            CurrentState.currentEmojiHubId = EmojiHubId.PREMIUM;
            titleText.text = "Premium";
            foreach (Sprite sprite in spriteCache.premium)
            {
                Emoji emoji = Instantiate(emojiPrefab);
                emoji.emojiImage.sprite = sprite;
                if (ownedGiftNo >= 0)
                {
                    ownedGiftNo--;
                    emoji.tickObj.SetActive(true);
                    emoji.emojiButton.onClick.AddListener(() => OnOwnedEmojiButtonClicked(sprite));
                }
                else
                {
                    if(lockCap == unlockedGiftNo)
                    {
                        emojiImage.sprite = sprite;
                        lockCap--;
                        emoji.emojiButton.onClick.AddListener(() => OnLockedEmojiButtonClicked());
                    }
                    else if (lockCap > 0)
                    {
                        lockCap--;
                        emoji.emojiButton.onClick.AddListener(() => OnLockedEmojiButtonClicked());
                    }
                    else
                    {
                        emoji.lockObj.SetActive(true);
                        emoji.emojiImage.color = new Color(0f, 0f, 0f, 0f);
                        emoji.emojiButton.onClick.AddListener(() => OnLockedEmojiButtonClicked());
                    }
                }

                emoji.transform.SetParent(contentTransform);
            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Unity's Destroy takes effect only after the current frame's update, so the loop walks the
    /// full child list, and the old items are still present while a caller appends new ones in the
    /// same frame.
    /// </summary>
    public void DestroyScrollerChildren()
    {
        foreach (Transform child in contentTransform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Plays the open sound and then activates; Hide mirrors this with the close sound.
    /// </summary>
    public void Show()
    {
        DataService.DS.PlayOpenSound();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        DataService.DS.PlayCloseSound();
        gameObject.SetActive(false);
    }
}
