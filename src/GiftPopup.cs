/*
 * Shows a received gift sprite in a popup with a spinning glow behind it, playing the winner sound
 * on open and the close sound when the close button hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GiftPopup : MonoBehaviour
{
    public Image giftImage;
    public Button closeButton;
    public Transform glowTransform;

    private void Awake()
    {
        closeButton.onClick.AddListener(OnCloseButtonClicked);
    }

    private void Update()
    {
        // Scaling by deltaTime gives 100 degrees per second, whatever the frame rate.
        glowTransform.Rotate(Vector3.back * Time.deltaTime * 100f);
    }

    public void UpdateView(Sprite sprite)
    {
        giftImage.sprite = sprite;
        Show();
    }

    public void OnCloseButtonClicked()
    {
        Hide();
    }

    public void Show()
    {
        DataService.DS.PlayWinnerYesSound();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        DataService.DS.PlayCloseSound();
        gameObject.SetActive(false);
    }
}
