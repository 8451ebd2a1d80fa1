/*
 * Presents an ad screen that shows how many ads remain, from gameManager.totalAdAvailable, and
 * starts an ad on request. The play button records an hour boost in CurrentState and hands
 * playback to gameManager. OnAdComplete spawns a tomato on the TV screen and refreshes the
 * counter, while NoAdAvailable shows an alert instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;



public class TvPopup : MonoBehaviour
{
    public Transform tvScreenTransform;
    public Transform BoostFactorTransform;
    public ColorCache colorCache;
    public GameManagerScript gameManager;
    public TomatoPrefab tomatoPrefab;

    public Button closeButton;
    public Text currentBoostText;
    public Text adAvailableText;
    public GameObject adAvailableObj;
    public Button playButton;

    private void Awake()
    {
        closeButton.onClick.AddListener(OnCloseButtonClicked);
        playButton.onClick.AddListener(OnPlayButtonClicked);
    }

    public void UpdateView()
    {
        AdNotificationViewer();
        Show();
    }

    public void OnCloseButtonClicked()
    {
        Hide();
    }
    public void OnPlayButtonClicked()
    {
        CurrentState.adBoostSetId = AdBoostSetId.HOUR_BOOST;
        gameManager.PlayAd();
    }

    public void AdNotificationViewer()
    {
        // The count is written in both branches; only the badge's visibility depends on it being
        // above zero, so a count of 0 is written but hidden.
        if(gameManager.totalAdAvailable > 0)
        {
            adAvailableText.text = gameManager.totalAdAvailable.ToString();
            adAvailableObj.SetActive(true);
        }            
        else
        {
            adAvailableText.text = gameManager.totalAdAvailable.ToString();
            adAvailableObj.SetActive(false);
        }
    }

    public void OnAdComplete()
    {
        TomatoPrefab _tomatoPrefab = Instantiate(tomatoPrefab);
        // The position is set before SetParent, whose default keeps world position, so the tomato
        // starts exactly on the TV screen.
        _tomatoPrefab.transform.position = tvScreenTransform.position;
        _tomatoPrefab.transform.SetParent(tvScreenTransform);
        AdNotificationViewer();
    }

    public void NoAdAvailable()
    {
        DataService.DS.TextMessageAlert("Max Boost");
    }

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
