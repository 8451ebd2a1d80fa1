using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LargeNumberTests
{
    [Fact]
    public void ShowLargeNumberPrintsWholeNumbersThenSuffixesUpToDec()
    {
        DataService dataService = new GameObject("DataService").AddComponent<DataService>();

        Assert.Equal("999999", dataService.showLargeNumber(999999));
        Assert.Equal("2.50 M", dataService.showLargeNumber(2500000));
        Assert.Equal("100.00 B", dataService.showLargeNumber(1e11));
        Assert.Equal("10.00 Quad", dataService.showLargeNumber(1e16));
        Assert.Equal("1.00 Dec", dataService.showLargeNumber(1e33));
        Assert.Equal("1000.00 Dec", dataService.showLargeNumber(1e36));
    }
}
