/*
 * Checks the range's menu end to end: the first launch's starter record and its reload, how a disc
 * tile draws a record, the advert fetched through the local reply, the store link, the skill bars,
 * the per-disc toggles, the info preview and a shop purchase. The saved record list is split on
 * commas, which puts the type at field 1, the prefab at 4, the order at 6, wear at 9 and the
 * driving and putting flags at 11 and 12.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The range's menu: launch, advert, store, skills, my discs, the shop.</summary>
public class MenuTests : Play
{
    /// <summary>
    /// Returns child names in hierarchy order, so assertions on it also fix the order of the tiles.
    /// </summary>
    static string[] Tiles(string grid) => Host.Find(grid).transform.Cast<Transform>().Select(t => t.name).ToArray();

    [Fact]
    public void FirstLaunchSavesOneStarterThatTheNextLaunchLoads()
    {
        Start();
        var record = Assert.Single(Saved()).Split(',');
        Assert.Equal("midrange", record[1]);
        // The starter writes its flags in lower case, while Disc gives True and False.
        Assert.Equal(new[] { "0", "5000", "true", "true" }, record.Skip(9));
        Assert.Equal(new[] { record[4], "kauppa" }, Tiles("kiekotvalikko/kiekot"));
        Assert.Equal("175 g", Get<UILabel>(record[4] + "/paino").text);
        var shop = Tiles("kauppa/putterit").Concat(Tiles("kauppa/midranget")).Concat(Tiles("kauppa/driverit"));
        // The three shop grids are joined and sorted, so this checks only which discs are on sale,
        // not their grid or position.
        Assert.Equal(new[] { "Aviar_dx", "Buzzz_z", "Claymore_opto", "Destroyer_star", "RocPlus_champion" }, shop.OrderBy(n => n));

        Start();
        // A second launch loads the same single record and adds no new starter.
        Assert.Equal(string.Join(",", record), Assert.Single(Saved()));
    }

    [Fact]
    public void DiscTileShowsTheRecordsColoursWearAndFlags()
    {
        Start(Disc("Buzzz_z", wear: 1250, driving: false));
        var kuva = Get<UISprite>("Buzzz_z/kiekko/kuva").color;
        // The first colour field ff9600 gives green 150/255, because 0x96 is 150.
        Assert.Equal((1f, 150 / 255f, 0f), (kuva.r, kuva.g, kuva.b));
        // 1250 wear out of the record's 5000 durability fills the slider to 0.25.
        Assert.Equal(0.25f, Get<UISlider>("Buzzz_z/wear").value);
        Assert.False(Get<RangeUIToggleDriving>("Buzzz_z/driving").value);
        Assert.True(Get<RangeUITogglePutting>("Buzzz_z/putting").value);
    }

    [Theory]
    [InlineData("30,Full version\\nall courses", "-30%", "Full version\nall courses")]
    [InlineData("", "", "")]
    [InlineData(null, "", "")]
    public void AdvertIsShownFromTheReplyAndFadesInOnEmptyReplyOrError(string reply, string prosentti, string teksti)
    {
        // A null reply makes the local server drop the connection, which is the error case. In the
        // first case the number before the comma becomes -30%, and the escaped newline in the text
        // becomes a real one.
        Reply = reply;
        Start();
        Run("wait 0.5");
        Assert.Equal(1f, Alpha("fullVersion"));
        Assert.Equal(prosentti, Get<UILabel>("fullVersion/prosentti").text);
        Assert.Equal(teksti, Get<UILabel>("fullVersion/teksti").text);
    }

    [Fact]
    public void AdvertIsNotFetchedWhenTheFullVersionIsInstalled()
    {
        // The package list is static, so the finally clears it before later tests run.
        AndroidNativeUtility.installedPackages.Add("fi.sylanex.discgolfgame");
        try
        {
            Start();
            Run("wait 0.5");
            Assert.False(Active("fullVersion"));
        }
        finally { AndroidNativeUtility.installedPackages.Clear(); }
    }

    [Fact]
    public void BuyFullVersionOpensTheStorePage()
    {
        Start();
        Assert.Contains("OpenURL: market://details?id=fi.sylanex.discgolfgame", Run("wait 0.5", "click fullVersion/osta"));
    }

    [Fact]
    public void SkillsMoveByATenthWithinZeroAndOneAndAreSavedAndLoaded()
    {
        Start();
        Run("click powerPlus", "click techniqueMinus");
        // One click moves a skill by 0.1 from 0.5. The precision of 3 absorbs float error.
        Assert.Equal(0.6f, Get<UIProgressBar>("valikko/power").value, 3);
        Assert.Equal(0.4f, Get<UIProgressBar>("valikko/technique").value, 3);
        // Seven clicks from 0.5 would reach 1.2, and six more from 0.4 would reach -0.2. The bars
        // stop at 1 and 0.
        Run(Enumerable.Repeat("click puttingPlus", 7).ToArray());
        Run(Enumerable.Repeat("click techniqueMinus", 6).ToArray());
        Assert.Equal(1f, Get<UIProgressBar>("valikko/putting").value);
        Assert.Equal(0f, Get<UIProgressBar>("valikko/technique").value);

        Start();
        Assert.Equal(0.6f, Get<UIProgressBar>("valikko/power").value, 3);
        Assert.Equal(1f, Get<UIProgressBar>("valikko/putting").value);
    }

    [Fact]
    public void ToggleOnADiscTileSavesThatDiscsFlag()
    {
        Start(Disc("Aviar_dx", "02", "putter"), Disc("Buzzz_z", order: 1));
        Run("click valikko/omatKiekot", "wait 0.5");
        Assert.Equal(1f, Alpha("pelaajavalikko"));
        Run("click Buzzz_z/driving", "click Aviar_dx/putting");
        // Records are sorted by speed, so Aviar at 02 is index 0 and Buzzz at 05 is index 1. The
        // flags are the last two fields.
        Assert.EndsWith(",False,True", Saved()[1]);
        Assert.EndsWith(",True,False", Saved()[0]);
        Assert.False(Get<RangeUIToggleDriving>("Buzzz_z/driving").value);
    }

    [Fact]
    public void InfoButtonOnADiscTileOpensThatDiscsPreview()
    {
        Start(Disc("Buzzz_z"));
        Run("click omatKiekot", "wait 0.5", "click Buzzz_z/info", "wait 0.3");
        Assert.Equal(1f, Alpha("kiekontiedot"));
        Assert.Equal("Buzzz_z", Assert.Single(Host.Find("kiekontiedot/kiekko").transform.Cast<Transform>()).name);
    }

    [Fact]
    public void ShopBuyAddsTheDiscAndReturnsToTheDiscList()
    {
        Start(Disc("Buzzz_z"));
        Run("click omatKiekot", "wait 0.5", "click kiekot/kauppa", "wait 0.5");
        Assert.Equal(1f, Alpha("UI/kauppa"));
        Assert.False(Active("pelaajavalikko"));
        Run("click driverit/Destroyer_star/nappi", "wait 0.5");
        Assert.Equal("171 g", Get<UILabel>("kiekontiedot/kiekko/Destroyer_star/paino").text);
        var output = Run("click Destroyer_star/osta", "wait 1");
        Assert.Contains("järjestysnumero:2", output);
        // The bought record takes its data from the shop prefab: 171 g, order field 1, second
        // colour 000000 and lower-case flags. It sorts after Buzzz by speed.
        Assert.Equal(new[] { Disc("Buzzz_z"), "12,driver,Star,Destroyer,Destroyer_star,171,1,ff9600,000000,0,5000,true,true" }, Saved());
        Assert.False(Active("UI/kauppa"));
        Assert.False(Active("kiekontiedot"));
        Assert.Equal(1f, Alpha("pelaajavalikko"));
        Assert.Equal(-250f, Get<SpringPanel>("kiekotvalikko").target.x);
        Assert.Equal(new[] { "Buzzz_z", "Destroyer_star", "kauppa" }, Tiles("kiekotvalikko/kiekot"));
    }

    [Fact]
    public void RecordsAreSortedBySpeedAndABoughtDiscTakesTheNextOrderNumber()
    {
        Start(Disc("Destroyer_star", "12", "driver"), Disc("Buzzz_z", order: 1));
        // The records were given as Destroyer then Buzzz, and loading sorts them by speed.
        Assert.Equal(new[] { "Buzzz_z", "Destroyer_star" }, Saved().Select(r => r.Split(',')[4]));
        Run("click omatKiekot", "wait 0.5", "click kiekot/kauppa", "click putterit/Aviar_dx/nappi", "wait 0.1", "click Aviar_dx/osta");
        var aviar = Saved()[0].Split(',');
        // Aviar sorts first, yet it takes order 2, the next number after the existing 0 and 1.
        Assert.Equal(("Aviar_dx", "2"), (aviar[4], aviar[6]));
        Assert.Equal(new[] { 0, 1, 2 }, Kiekot.kiekot.Select(k => k.numero));
    }

    [Fact]
    public void ShopButtonPressMakesTheListRedrawUntilJustAfterRelease()
    {
        Start();
        var list = Get<UIPanel>("kiekotvalikko");
        Run("click omatKiekot", "wait 0.5");
        // Set by hand so that the press's effect on the flag can be seen.
        list.widgetsAreStatic = true;
        Run("press kiekot/kauppa");
        Assert.False(list.widgetsAreStatic);
        Run("release kiekot/kauppa", "wait 0.2");
        Assert.True(list.widgetsAreStatic);
    }
}
