/*
 * Shows a popup with a description and play and close buttons. UpdateView sets the text and opens
 * it, play asks GameManagerScript for a power ad, and ad-complete callbacks or close hide it, each
 * with a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdBoostPopup : MonoBehaviour
{

	public GameManagerScript gameManager;
	public GameViewScript gameView;

	public Button closeButton;
	public Text descriptionText;
	public Button playButton;

	private void Awake()
	{
		closeButton.onClick.AddListener(OnCloseButtonClicked);
		playButton.onClick.AddListener(OnPlayButtonClicked);
	}

	public void UpdateView(string text)
	{
		descriptionText.text = text;
		Show();
	}

	public void OnCloseButtonClicked()
	{
		// Declining the doubling offer still pays the single idle amount that CalculateIdleEarning
		// held back.
		if(CurrentState.adBoostSetId == AdBoostSetId.DOUBLE)
		{
			gameManager.OnNotDoublingIdleCashByAd();
		}
		Hide();
	}

	public void OnPlayButtonClicked()
	{
		gameManager.PlayPowerAd();
	}

	public void OnCompletePowerAd()
	{
		gameView.OnCompletePowerAd();
		Hide();
	}

	public void OnCompleteDoubleAd()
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

	public void HideWitoutSound()
	{
		gameObject.SetActive(false);
	}
}
