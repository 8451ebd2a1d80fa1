using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows rewarded video ads. Only an ad watched to the end is reported to the game manager; a
/// skipped or failed one grants nothing.
/// </summary>
public class AdService : MonoBehaviour
{
    public GameManagerScript gameManager;

    [SerializeField]
    private string gameId;
    [SerializeField]
    private string rewardedVideoPlacementId;

    private bool isRewardedVideoReady;

    private void Start()
    {
        Advertisement.Initialize(gameId, false);
    }

    /// <summary>
    /// Called once a second by the earnings loop.
    /// </summary>
    public void CheckRewardedVideoAdLoadStatus()
    {
        isRewardedVideoReady = Advertisement.IsReady(rewardedVideoPlacementId);
    }

    public void PlayAd()
    {
        ShowRewardedVideo(gameManager.OnAdComplete);
    }

    public void PlayPowerAd()
    {
        ShowRewardedVideo(gameManager.OnCompletePowerAd);
    }

    private void ShowRewardedVideo(System.Action onFinished)
    {
        if (!isRewardedVideoReady)
        {
            return;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = result =>
        {
            if (result == ShowResult.Finished)
            {
                onFinished();
            }
        };
        Advertisement.Show(rewardedVideoPlacementId, options);
    }
}
