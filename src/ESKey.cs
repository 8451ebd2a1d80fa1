/// <summary>
/// Groups string key constants by topic: player session start and stop times, gift status and
/// counts, per-gift-kind timers, earnings and cash, per-factory data, and a shop factor; each value
/// is the constant's name written in camel case.
/// </summary>
public static class ESKey
{
    #region EventSystem

    public const string NEW_PLAYER = "newPlayer";
    public const string GAME_START_TIME = "gameStartTime";
    public const string GAME_STOP_TIME = "gameStopTime";

    public const string GIFT_STATUS = "giftStatus";
    public const string TOTAL_GIFT_COUNT = "totalGiftCount";
    public const string GIFT_TYPE_OWNED_NUMBER = "giftTypeOwnedNumber";

    /// <summary>
    /// One timer key per gift kind, in the same order as EmojiHubId and GiftId.
    /// </summary>
    public const string FLAG_GIFT_TIME = "flagGiftTime";
    public const string ALPHABET_GIFT_TIME = "alphabetGiftTime";
    public const string COMMON_GIFT_TIME = "commonGiftTime";
    public const string PREMIUM_GIFT_TIME = "premiumGiftTime";
    public const string Ad_RUNNING_TIME = "adRunningTime";

    public const string IDLE_EARNING = "idleEarning";
    public const string EARNING = "earning";
    public const string TOTAL_CASH = "totalCash";

    /// <summary>
    /// Factory keys cover earning, cost, lock state and the emoji and texture lists.
    /// </summary>
    public const string FACTORY_EARNING = "factoryEarning";
    public const string FACTORY_COST = "factoryCost";
    public const string FACTORY_LOCK = "factoryLock";
    public const string FACTORY_EMOJI_LIST = "factoryEmojiList";
    public const string FACTORY_TEXTURE_LIST = "factoryTextureList";
    public const string FACTORY_FRIEND_OR_TOMATO = "factoryFriendOrTomato";

    public const string SHOP_EARNING_FACTOR = "shopEarningFactor";

    #endregion
}
