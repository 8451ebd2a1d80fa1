/*
 * Holds the game's shared state and services behind one static instance: cash and factory grids,
 * gift and ad timers, audio playback, number formatting and short on-screen effects. Awake
 * registers the first instance in DS and keeps it across scene loads. LoadData must be called by
 * other code; it checks the "newPlayer" key in ES3 storage to choose between restoring saved
 * values and writing first-run defaults. SaveData writes the same keys back on quit and whenever
 * the app is paused, storing each timer span as a DateTime.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class DataService : MonoBehaviour
{
    public TutorialPopup tutorialPopup;

    public Transform questionFacotryTransform;
    /// <summary>
    /// Kept so the next shake can kill the running one before starting another on the same
    /// transform.
    /// </summary>
    private Tween questionTransformTween;
    
    public AudioSource musicAudioSource;
    public AudioSource soundAudioSource;
    
    public AudioClip mainMusic;
    public AudioClip gameMusic;
    public AudioClip powerMusic;
    
    public AudioClip openSound;
    public AudioClip closeSound;
    public AudioClip errorSound;
    public AudioClip addMoneySound;
    public AudioClip cameraClickSound;
    public AudioClip winnerYesSound;

    /// <summary>
    /// Set by Awake to the first instance; a later duplicate destroys its own GameObject and leaves
    /// this unchanged.
    /// </summary>
    public static DataService DS;
    public SpriteCache spriteCache;

    public TapCash tapCashPrefab;
    public Transform tapCashParentTransform;
    public Transform totalCashTransform;
    
    public TextMessage textMessagePrefab;
    /// <summary>
    /// NonSerialized fields are not saved or shown by Unity's inspector, so their initializers are
    /// the starting values on every run until LoadData replaces them.
    /// </summary>
    [NonSerialized]
    public float defaultAnimationDuration = 1f;
    [NonSerialized]
    public float handAnimationDuration = .2f;
    [NonSerialized]
    public float liftAnimationDuration = 3f;
    [NonSerialized]
    public int adDoubleEarning  = 1;
    [NonSerialized]
    public int instantAdDoubleEarning = 0;
    [NonSerialized]
    public int tapDoubleEarning = 0;
    [NonSerialized]
    public int shopEarningFactor = 0;

    public Sprite defaultSprite;
    [NonSerialized]
    public int totalGiftCount = 0;
    [NonSerialized]
    public DateTime gameStartTime;
    [NonSerialized]
    public DateTime gameStopTime;
    [NonSerialized]
    public TimeSpan defaultTimeSpan = new TimeSpan();
    /// <summary>
    /// Year-one zero point for converting timer spans to and from DateTime values in LoadData and
    /// SaveData.
    /// </summary>
    [NonSerialized]
    public DateTime defaultDateTime = new DateTime();

    [NonSerialized]
    public DateTime flagGiftTime;
    [NonSerialized]
    public DateTime alphabetGiftTime;
    [NonSerialized]
    public DateTime commonGiftTime;
    [NonSerialized]
    public DateTime premiumGiftTime;
    [NonSerialized]
    public DateTime adRunningTime;


    [NonSerialized]
    public int giftFlagTotalNo = 258;
    /// <summary>
    /// These three have no NonSerialized attribute, so an inspector value replaces the initializer.
    /// </summary>
    public int giftAlphabetTotalNo = 26;
    public int giftCommonTotalNo = 134;
    public int giftPremiumTotalNo = 123;

    [NonSerialized]
    public bool[] giftStatus = new bool[4];
    [NonSerialized]
    public int[] GiftTypeOwnedNumber = new int[] {-1,-1,-1,-1};

    /// <summary>
    /// Each standard span is a fixed duration; its running partner is the value that LoadData
    /// restores and SaveData stores.
    /// </summary>
    [NonSerialized]
    public TimeSpan flagStandardTimeSpan = new TimeSpan(4, 0, 0);
    [NonSerialized]
    public TimeSpan flagRunningTimeSpan = new TimeSpan();
    [NonSerialized]
    public TimeSpan alphabetStandardTimeSpan = new TimeSpan(24, 0, 0);
    [NonSerialized]
    public TimeSpan alphabetRunningTimeSpan = new TimeSpan();
    [NonSerialized]
    public TimeSpan commonStandardTimeSpan = new TimeSpan(6, 0, 0);
    [NonSerialized]
    public TimeSpan commonRunningTimeSpan = new TimeSpan();
    [NonSerialized]
    public TimeSpan premiumStandardTimeSpan = new TimeSpan(12, 0, 0);
    [NonSerialized]
    public TimeSpan premiumRunningTimeSpan = new TimeSpan();
    
    [NonSerialized]
    public TimeSpan AdStandardTimeSpan = new TimeSpan(4, 0, 0);
    [NonSerialized]
    public TimeSpan adRunningTimeSpan = new TimeSpan();

    [NonSerialized]
    public double idleEarning;
    [NonSerialized]
    public double earning;
    /// <summary>
    /// Applies to totalCash despite the blank line; a start of 1 equals factoryCost[0,0], the first
    /// factory's cost.
    /// </summary>
    [NonSerialized]

    public double totalCash = 1;
    
    [NonSerialized]
    public bool[,] factoryLock = new bool[5, 3];
    /// <summary>
    /// Indexed [row, column], 5 rows of 3 like factoryLock; each earning is ten times the previous
    /// one in reading order, from 10 at [0,0] to 1e15 at [4,2].
    /// </summary>
    [NonSerialized]
    public double[,] factoryEarning = {
	    {10, 100, 1000},
	    {10000, 100000, 1000000},
	    {10000000, 100000000, 1000000000},
	    {10000000000, 100000000000, 1000000000000},
	    {10000000000000, 100000000000000, 1000000000000000}
    };
    /// <summary>
    /// Costs grow less evenly than earnings: [0,0] is 1, [1,0] is 1e6, [4,2] is 1e24.
    /// </summary>
    [NonSerialized]
    public double[,] factoryCost = {
	    {1, 100, 10000},
	    {1000000,10000000,1000000000},
	    {100000000000, 1000000000000, 100000000000000},
	    {10000000000000000, 100000000000000000, 10000000000000000000},
	    {1e21, 1e22, 1e24}
    };
    
    [NonSerialized]
    public Sprite[,] factoryEmoji = new Sprite[5, 9];
    [NonSerialized]
    public Texture[,] factoryTexture = new Texture[5, 9];
    [NonSerialized]
    public bool[,] factoryFriendOrTomato = new bool[5, 9];

    /// <summary>
    /// One suffix per three-digit group from millions up: index 0 for 10^6, index 9 for 10^33 and
    /// above.
    /// </summary>
    [NonSerialized]
    public string[] shortNames = {"M", "B", "Tri", "Quad", "Quint", "Sext", "Sept", "Oct", "Non", "Dec"};

    public string showLargeNumber(double value)
    {
	    // Digits minus one. Example: 2,500,000 gives index 6 and shortIndex 0, so it is divided by
	    // 10^6 and shows "2.50 M"; 1.5e10 gives index 10, shortIndex 1 and "15.00 B".
	    int index = (int) Math.Log10(value);
	    int shortIndex = (index / 3) - 2;

	    // Below one million the value is shown rounded to a whole number with no suffix.
	    if (index < 6)
	    {
		    return value.ToString("0");
	    }
	    
	    // From 10^36 up the suffix stays "Dec" and the scaled part grows, so 1e40 shows
	    // "10000000.00 Dec".
	    if (shortIndex > 9)
		    shortIndex = 9;
	    
	    string suffix = shortNames[shortIndex];
		    
	    double devidedByThousand = value / Math.Pow(10, (shortIndex + 2) * 3);
	    string withDecimal = devidedByThousand.ToString("0.00");
	    withDecimal += " ";
	    withDecimal += suffix;
	    
	    return  withDecimal;
    }
    
    public void InstantiateCashPrefab()
    {
	    // Integer Random.Range excludes 4, so 1 to 4 tapCashObj children are shown, each flying to
	    // the total-cash position over one second.
	    int randomIndex = Random.Range(0, 4);
	    TapCash newTapCash = Instantiate(tapCashPrefab);
	    newTapCash.gameObject.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
	    
	    for (int i = 0; i <= randomIndex; i++)
	    {
		    newTapCash.tapCashObj[i].SetActive(true);
		    newTapCash.tapCashObj[i].transform.DOMove(totalCashTransform.position, 1, false);
	    }
	    
	    newTapCash.transform.SetParent(tapCashParentTransform);
	    // Destroyed one second after the flight ends.
	    Destroy(newTapCash.gameObject, 2f);
    }
    public void TextMessageAlert(string message)
    {
	    PlayErrorSound();
	    
	    TextMessage newTextMessage = Instantiate(textMessagePrefab);
	    newTextMessage.messageText.text = message;
	    newTextMessage.gameObject.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);

	    // The message rises 200 units over one second and is destroyed as that move ends.
	    newTextMessage.gameObject.transform.DOMove(
		    new Vector3(Screen.width / 2, Screen.height / 2 + 200, 0),
		    1,false);
	    
	    newTextMessage.gameObject.transform.SetParent(tapCashParentTransform);
	    Destroy(newTextMessage.gameObject.gameObject, 1f);
    }

    public void PlayMainMusic()
    {
	    // Stopping first makes the new clip start from its beginning; the same holds for the other
	    // two music methods.
	    musicAudioSource.Stop();
	    musicAudioSource.clip = mainMusic;
	    musicAudioSource.Play();
    }
    public void PlayGameMusic()
    {
	    musicAudioSource.Stop();
	    musicAudioSource.clip = gameMusic;
	    musicAudioSource.Play();
    }
    public void PlayPowerMusic()
    {
	    musicAudioSource.Stop();
	    musicAudioSource.clip = powerMusic;
	    musicAudioSource.Play();
    }
    
    public void PlayErrorSound()
    {
	    // PlayOneShot at 0.7 volume lets effects overlap on one source without cutting each other
	    // off.
	    soundAudioSource.PlayOneShot(errorSound, .7f);
    }
    
    public void PlayOpenSound()
    {
	    soundAudioSource.PlayOneShot(openSound, .7f);
    }
    public void PlayCloseSound()
    {
	    soundAudioSource.PlayOneShot(closeSound, .7f);
    }
    public void PlayAddMoneySound()
    {
	    soundAudioSource.PlayOneShot(addMoneySound, .7f);
    }
    public void PlayCameraClickSound()
    {
	    soundAudioSource.PlayOneShot(cameraClickSound, .7f);
    }
    public void PlayWinnerYesSound()
    {
	    soundAudioSource.PlayOneShot(winnerYesSound, .7f);
    }
    public void PlayQuestionTransformAnimation()
    {
	    questionTransformTween.Kill();
	    // Shakes scale for 30 seconds with strength 1, vibrato 2, no randomness, fading out.
	    questionTransformTween = questionFacotryTransform.DOShakeScale(30, 1, 2, 0, true);
    }
    private void Awake()
    {
	    if (DS != null)
	    {
		    Destroy(gameObject);
	    }
	    else
	    {
		    DS = this;
	    }

	    // Keeps the object alive across scene changes.
	    DontDestroyOnLoad(this);
    }

    public void LoadData()
    {
	    musicAudioSource.clip = mainMusic;
	    musicAudioSource.Play();
	    PlayQuestionTransformAnimation();
	    if (ES3.KeyExists("newPlayer"))
	    {
		    // Session start in UTC, matching the UTC gameStopTime loaded next.
		    gameStartTime = DateTime.UtcNow;
		    
		    // Each load passes the current field as default, so a missing key leaves that field
		    // unchanged.
		    gameStopTime = ES3.Load("gameStopTime", gameStopTime);
		    idleEarning = ES3.Load("idleEarning", idleEarning);
		    earning = ES3.Load("earning", earning);
		    totalCash = ES3.Load("totalCash", totalCash);
		    factoryLock = ES3.Load("factoryLock", factoryLock);
		    factoryEarning = ES3.Load("factoryEarning", factoryEarning);
		    factoryCost = ES3.Load("factoryCost", factoryCost);
		    factoryEmoji = ES3.Load("factoryEmojiList", factoryEmoji);
		    factoryTexture = ES3.Load("factoryTextureList", factoryTexture);
		    factoryFriendOrTomato = ES3.Load("factoryFriendOrTomato", factoryFriendOrTomato);
		    
		    flagGiftTime = ES3.Load("flagGiftTime", flagGiftTime);
		    alphabetGiftTime = ES3.Load("alphabetGiftTime", alphabetGiftTime);
		    commonGiftTime = ES3.Load("commonGiftTime", commonGiftTime);
		    premiumGiftTime = ES3.Load("premiumGiftTime", premiumGiftTime);
		    adRunningTime = ES3.Load("adRunningTime", adRunningTime);
		    
		    // Saved timers are year one plus the span; subtracting defaultDateTime gives the span
		    // back, so year one plus 1:30:00 loads as 1:30:00.
		    flagRunningTimeSpan = flagGiftTime.Subtract(defaultDateTime);
		    alphabetRunningTimeSpan = alphabetGiftTime.Subtract(defaultDateTime);
		    commonRunningTimeSpan = commonGiftTime.Subtract(defaultDateTime);
		    premiumRunningTimeSpan = premiumGiftTime.Subtract(defaultDateTime);
		    adRunningTimeSpan = adRunningTime.Subtract(defaultDateTime);
		    
		    // Cleared because the running spans now hold the timer state; SaveData rebuilds these
		    // fields from them.
		    flagGiftTime = new DateTime();
		    alphabetGiftTime = new DateTime();
		    commonGiftTime = new DateTime();
		    premiumGiftTime = new DateTime();
		    adRunningTime = new DateTime();

		    giftStatus = ES3.Load("giftStatus", giftStatus);
		    GiftTypeOwnedNumber = ES3.Load("giftTypeOwnedNumber", GiftTypeOwnedNumber);
		    
		    totalGiftCount = ES3.Load("totalGiftCount", totalGiftCount);
		    
		    shopEarningFactor = ES3.Load("shopEarningFactor", shopEarningFactor);
	    }
	    else if (!ES3.KeyExists("newPlayer"))
	    {
		    // First run: show the tutorial and write the marker and starting values so the next
		    // LoadData restores instead.
		    tutorialPopup.UpdateView();
		    
		    ES3.Save("newPlayer", true);
		    
		    ES3.Save("idleEarning", idleEarning);
		    ES3.Save("earning", earning);
		    ES3.Save("totalCash", totalCash);
		    ES3.Save("factoryLock", factoryLock);
		    ES3.Save("factoryEarning", factoryEarning);
		    ES3.Save("factoryCost", factoryCost);
		    
		    // Fills all 5 by 9 emoji slots with defaultSprite before the grid is stored.
		    for (int i = 0; i <= 4; i++)
		    {
			    for (int j = 0; j <= 8; j++)
			    {
				    factoryEmoji[i, j] = defaultSprite;
			    }
		    }
		    
		    ES3.Save("factoryEmojiList", factoryEmoji);
		    ES3.Save("giftStatus", giftStatus);
		    ES3.Save("giftTypeOwnedNumber", GiftTypeOwnedNumber);
		    ES3.Save("totalGiftCount", totalGiftCount);
	    }
    }

    private void OnApplicationQuit()
    {
	    SaveData();
    }

    void OnApplicationPause(bool status)
    {
	    // True when the app is paused or sent to the background, so data is saved then as well as
	    // on quit.
	    if (status)
	    {
		    SaveData();
	    }
    }
    
    public void SaveData()
    {
	    // Read back into gameStopTime by the next LoadData.
	    gameStopTime = DateTime.UtcNow;
	    
	    ES3.Save("gameStopTime", gameStopTime);
	    
	    // Writing the marker here too means any saved game is treated as a returning player.
	    ES3.Save("newPlayer", true);
	    
	    ES3.Save("idleEarning", idleEarning);
	    ES3.Save("earning", earning);
	    ES3.Save("totalCash", totalCash);
	    ES3.Save("factoryLock", factoryLock);
	    ES3.Save("factoryEarning", factoryEarning);
	    ES3.Save("factoryCost", factoryCost);
	    
	    ES3.Save("factoryEmojiList", factoryEmoji);
	    ES3.Save("factoryTextureList", factoryTexture);
	    ES3.Save("factoryFriendOrTomato", factoryFriendOrTomato);
	    
	    // Reset then add, so each stored DateTime is year one plus its running span; a 4-hour flag
	    // span is stored as year one plus 4 hours.
	    flagGiftTime = new DateTime();
	    alphabetGiftTime = new DateTime();
	    commonGiftTime = new DateTime();
	    premiumGiftTime = new DateTime();
	    adRunningTime = new DateTime();

	    flagGiftTime += flagRunningTimeSpan;
	    alphabetGiftTime += alphabetRunningTimeSpan;
	    commonGiftTime += commonRunningTimeSpan;
	    premiumGiftTime += premiumRunningTimeSpan;
	    adRunningTime += adRunningTimeSpan;
	    
	    ES3.Save("flagGiftTime", flagGiftTime);
	    ES3.Save("alphabetGiftTime", alphabetGiftTime);
	    ES3.Save("commonGiftTime", commonGiftTime);
	    ES3.Save("premiumGiftTime", premiumGiftTime);
	    ES3.Save("adRunningTime", adRunningTime);

	    ES3.Save("giftStatus", giftStatus);
	    ES3.Save("giftTypeOwnedNumber", GiftTypeOwnedNumber);
	    
	    ES3.Save("totalGiftCount", totalGiftCount);
	    
	    ES3.Save("shopEarningFactor", shopEarningFactor);
	    
	    Debug.Log("Save Data Complete");
    }

}
