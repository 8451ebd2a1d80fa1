/*
 * Opens and closes a settings panel with the matching sounds; UpdateView only shows it, and the
 * close button hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPopup : MonoBehaviour
{
    public Button closeButton;

    private void Awake()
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
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        DataService.DS.PlayCloseSound();
        gameObject.SetActive(false);
    }
}
