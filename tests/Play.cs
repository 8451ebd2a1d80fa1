using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Starts the game's scene on a save folder, as the host does, and taps and reads it by path.
/// </summary>
public static class Play
{
    public static GameScene Start(string folder = null)
    {
        Simulation.Reset();
        CurrentState.currentFactoryTomatoId = default;
        CurrentState.currentSetId = default;
        CurrentState.currentEmojiHubId = default;
        CurrentState.adBoostSetId = default;
        Application.persistentDataPath = folder ?? NewFolder();
        GameScene scene = new GameScene();
        Simulation.Frame();
        return scene;
    }

    public static string NewFolder()
    {
        return Directory.CreateTempSubdirectory("tomato").FullName;
    }

    public static void Tap(this GameScene scene, string path)
    {
        Assert.Null(scene.Click(path));
    }

    public static string Text(this GameScene scene, string path)
    {
        return ((Text)scene.Resolve(path)).text;
    }

    public static bool Shown(this GameScene scene, string path)
    {
        object found = scene.Resolve(path);
        return (found as GameObject ?? ((Component)found).gameObject).activeInHierarchy;
    }

    public static string LastSound()
    {
        return DataService.DS.soundAudioSource.oneShots.Last().name;
    }

    /// <summary>
    /// The texts of the messages rising over the screen now.
    /// </summary>
    public static string[] Messages(this GameScene scene)
    {
        return scene.Get<DataService>().tapCashParentTransform.Cast<Transform>().Select(t => t.gameObject.GetComponent<TextMessage>()).Where(m => m != null).Select(m => m.messageText.text).ToArray();
    }
}
