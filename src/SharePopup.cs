/*
 * Shows a captured texture and lets the player share it through the VoxelBusters native share
 * sheet. UpdateView plays the camera click and keeps the texture, which the share button later
 * attaches along with fixed text. The close and new-photo buttons both just hide the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class SharePopup : MonoBehaviour
{
    public Button closeButton;
    public RawImage shareImage;
    public Button shareButton;
    public Button newPhoto;

    /// <summary>
    /// Holds the texture from the most recent UpdateView call, and is null until UpdateView has
    /// run.
    /// </summary>
    private Texture2D shareTexture2d;

    private void Awake()
    {
        closeButton.onClick.AddListener(OnCloseButtonClicked);
        shareButton.onClick.AddListener(OnShareButtonClicked);
        newPhoto.onClick.AddListener(OnNewPhotoButtonClicked);
    }

    public void UpdateView(Texture2D texture2d)
    {
        DataService.DS.PlayCameraClickSound();
        shareTexture2d = texture2d;
        shareImage.texture = texture2d;
        Show();
    }

    public void OnCloseButtonClicked()
    {
        Hide();
    }

    public void OnShareButtonClicked()
    {
        DataService.DS.TextMessageAlert("Loading");
        CustomShareScreenShotUsingShareSheet();
    }

    private void CustomShareScreenShotUsingShareSheet()
    {
        ShareSheet _shareSheet = new ShareSheet();
        _shareSheet.Text = "! Tomato My Friend ! \n I am Boss of my Tomato Friends ";
        _shareSheet.AttachImage(shareTexture2d);
        NPBinding.UI.SetPopoverPointAtLastTouchPosition();
        NPBinding.Sharing.ShowView(_shareSheet, FinishedSharing);
    }

    /// <summary>
    /// The result is not inspected, so any outcome shows the same alert.
    /// </summary>
    void FinishedSharing(eShareResult _result)
    {
        DataService.DS.TextMessageAlert("Like a BOSS");
    }

    public void OnNewPhotoButtonClicked()
    {
        Hide();
    }

    /// <summary>
    /// Plays no open sound, since UpdateView has already played the camera click.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        DataService.DS.PlayCloseSound();
        gameObject.SetActive(false);
    }
}
