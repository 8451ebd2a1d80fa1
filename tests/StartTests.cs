/*
 * A first start on an empty folder shows the tutorial, shows lock prices in large-number form, and
 * writes the save file. After a boy purchase, ten frames, a quit and a restart on the same folder,
 * the tutorial is gone, the cash is kept and the boy lock stays open.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewPlayerGetsTutorialAndPricedLocksAndNextStartKeepsTheCash()
    {
        string folder = Play.NewFolder();
        GameScene scene = Play.Start(folder);

        Assert.True(scene.Shown("TutorialPopup.closeButton"));
        Assert.Equal("Buy for 1 Cash", scene.Text("MainViewScript.boyLockText"));
        Assert.Equal("Buy for 1.00 M Cash", scene.Text("MainViewScript.girlLockText"));
        Assert.Equal("Buy for 100.00 B Cash", scene.Text("MainViewScript.manLockText"));
        Assert.Equal("Buy for 10.00 Quad Cash", scene.Text("MainViewScript.ladyLockText"));
        Assert.True(File.Exists(Path.Combine(folder, "SaveFile.es3")));

        scene.Tap("MainViewScript.boyButton");
        Simulation.Run(10);
        Simulation.Broadcast("OnApplicationQuit");
        scene = Play.Start(folder);

        Assert.False(scene.Shown("TutorialPopup.closeButton"));
        Assert.True(DataService.DS.totalCash >= 100);
        Assert.False(scene.Shown("MainViewScript.boyLock"));
    }
}
