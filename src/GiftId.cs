/*
 * Integer gift kind ids, 0 to 3, matching the EmojiHubId member order.
 */
using UnityEngine;

public static class GiftId
{
    public const int FlAG = 0;

    public const int ALPHABET = 1;

    public const int COMMON = 2;

    public const int PREMIUM = 3;
}
