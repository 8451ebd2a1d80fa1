/*
 * A tutorial popup that opens when UpdateView is called and closes from its own close button,
 * playing DataService's open or close sound and toggling its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialPopup : MonoBehaviour
{

    public Button closeButton;
    void Awake()
    {
        closeButton.onClick.AddListener(OnCloseButtonClicked);
    }
    public void UpdateView()
    {
        Show();
    }
    public void OnCloseButtonClicked()
    {
        Hide();
    }
    public void Show()
    {
        DataService.DS.PlayOpenSound();
        this.gameObject.SetActive(true);

    }
    public void Hide()
    {
        DataService.DS.PlayCloseSound();
        this.gameObject.SetActive(false);
    }
}
