/*
 * Shows the message passed to UpdateView in a popup that plays the open sound when shown and the
 * close sound when its close button hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPupup : MonoBehaviour
{
    public Button closeButton;
    public Text infoMessage;

    private void Awake()
    {
        closeButton.onClick.AddListener(OnCloseButtonClicked);
    }

    public void UpdateView(string message)
    {
        infoMessage.text = message;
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
