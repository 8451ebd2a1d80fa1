/*
 * Holds global selections shared across the program; each starts at its enum's first member (value
 * 0) until assigned.
 */
using UnityEngine;

public static class CurrentState
{
    public static FactoryTomatoId  currentFactoryTomatoId;
    public static SetId  currentSetId;
    public static EmojiHubId currentEmojiHubId;
    public static AdBoostSetId adBoostSetId;
}
