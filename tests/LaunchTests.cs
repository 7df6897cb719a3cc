using System.Linq;
using Xunit;

public class LaunchTests : Play
{
    [Fact]
    public void FirstLaunchSavesOneStarterMidrangeAndListsItWithTheShopTile()
    {
        Start();
        var saved = ES2.LoadList<string>("rangekiekot");
        var record = Assert.Single(saved).Split(',');
        Assert.Equal("midrange", record[1]);
        Assert.Equal(new[] { "0", "5000", "true", "true" }, record.Skip(9));
        var grid = Host.Find("Range/UI/pelaajavalikko/kiekotvalikko/kiekot").transform;
        Assert.Equal(new[] { record[4], "kauppa" }, grid.Cast<UnityEngine.Transform>().Select(t => t.name));
    }
}
