/*
 * Checks Range's transitions by clicking buttons or sending messages by name to the Range object.
 * Some tests force Peli.state first so that one branch is tried alone. It covers the options
 * popup, going back to the menu, the loading screen, hole and round results, the hand choice, the
 * tutorials and how-to replays, and the loading, leaderboard, restart and wind calls. Settings are
 * read back from JSON files in the test's save folder, and after a second Start from the loaded
 * state.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Rangevalikot's transitions: options, back to menu, tutorials, results and the calls it offers.</summary>
public class ValikotTests : Play
{
    /// <summary>
    /// From play the options popup shows its buttons; from the menu it opens without them.
    /// </summary>
    [Theory]
    [InlineData(true, "peli/optiot", true)]
    [InlineData(false, "valikko/optiotNappi", false)]
    public void OptionsPopupFadesInWithItsButtonsShownOnlyInPlay(bool play, string button, bool buttons)
    {
        Start();
        if (play) Open();
        Run("click " + button, "wait 0.3");
        Assert.Equal(1f, Alpha("optiot"));
        Assert.Equal(buttons, Active("optiot/napit"));
    }

    [Fact]
    public void BackToMenuFromPlayClearsTheRangeAndResetsThePlayer()
    {
        Start(Disc("Buzzz_z"), Disc("Buzzz_z", order: 1));
        Open();
        Throw("powerDown", 1);
        Run("click peli/optiot", "wait 0.3");
        var output = Run("click optiot/napit/valikkoon", "wait 1");
        // Going back stops all sounds, clears discs left on the range and plays the menu clip at
        // full volume. It also moves the audio listener from the player camera to the menu camera.
        Assert.Contains("MasterAudio: all sounds stopped", output);
        Assert.Equal(Range.State.Valikko, Peli.state);
        Assert.Empty(Left());
        Assert.Equal(1f, Alpha("valikko"));
        Assert.False(Active("UI/peli"));
        Assert.False(Active("optiot"));
        var musiikki = Get<PlaylistController>("musiikki");
        Assert.Equal((1f, "Main_Title_75s_Loop"), (musiikki.volume, musiikki.clip));
        Assert.True(Get<AudioListener>("menukamera").enabled);
        Assert.False(Get<AudioListener>("pelaaja/kamera").enabled);
        Assert.True(Hand().GetComponent<Rigidbody>().isKinematic);
    }

    [Theory]
    [InlineData(Range.State.Peli, "click peli/optiot", "optiot/napit/valikkoon", "0")]
    [InlineData(Range.State.Kierrostulos, "send Range ShowRoundScore", "tulokset/valikkoon", "1")]
    public void BackToMenuSavesTheWearOnlyAfterARoundResult(Range.State state, string open, string button, string wear)
    {
        Start(Disc("Buzzz_z"), Disc("Buzzz_z", order: 1));
        Open();
        Throw("powerDown", 1);
        Run(open, "wait 3.5");
        // The state is forced after the popups open, so the same kind of click is tried once from
        // play and once from a round result. Only the result saves the thrown disc's wear.
        Peli.state = state;
        Run("click " + button, "wait 1");
        Assert.Equal(Range.State.Valikko, Peli.state);
        Assert.Equal(wear, Saved()[0].Split(',')[9]);
    }

    [Fact]
    public void BackToMenuFromAnotherStateDoesNothing()
    {
        Start();
        Open();
        Run("click peli/ohjeet", "wait 0.5", "click ohjeet/napit/tahtaa", "wait 1", "click peli/optiot", "wait 0.3");
        Assert.DoesNotContain("all sounds stopped", Run("click optiot/napit/valikkoon", "wait 1"));
        // In the tutorial state the back button leaves the state unchanged and stops no sound.
        Assert.Equal(Range.State.Ohje, Peli.state);
    }

    [Theory]
    [InlineData(Range.State.Peli, true, 1f)]
    [InlineData(Range.State.Kierros, true, 1f)]
    [InlineData(Range.State.Tulos, true, 0.1f)]
    [InlineData(Range.State.Valikko, false, 0f)]
    public void LoadHoleShowsTheLoadingScreenByState(Range.State state, bool shown, float alpha)
    {
        Start();
        Peli.state = state;
        Run("send Range LoadHole");
        // Play and round states show the loading screen fully, a result shows it at 0.1, and the
        // menu state hides it.
        Assert.Equal(shown, Active("latausruutu"));
        Assert.Equal(alpha, Alpha("latausruutu"), 1);
    }

    [Theory]
    [InlineData(0, 25f, "tahdet_100_0")]
    [InlineData(1, 5f, "tahdet_100_1")]
    [InlineData(2, 5f, "tahdet_100_2")]
    [InlineData(3, -10f, "tahdet_100_3")]
    public void HoleResultShowsTheStarsAndPlacesTheCoinsByStars(int tahdet, float x, string sprite)
    {
        Start();
        Open();
        // The words after the method name are 3, 2, the text and the stars. With 0 stars the coins
        // sit at x 25, with 1 or 2 at 5, and with 3 at -10.
        Run("send Range OnHoleComplete 3 2 Hyva " + tahdet, "wait 0.1");
        // Outside a round the state returns to Valikko at once. ruutuCollider stays active until
        // the panel has faded, about 20 s later.
        Assert.Equal(Range.State.Valikko, Peli.state);
        Assert.True(Active("ruutuCollider"));
        Assert.Equal("Hyva", Get<UILabel>("tulos/teksti").text);
        Run("wait 10");
        Assert.Equal(sprite, Get<UISprite>("tulos/tahdet").spriteName);
        Assert.Equal(x, Host.Find("tulos/kolikot").transform.localPosition.x);
        Run("wait 10");
        Assert.Equal(0f, Alpha("UI/tulos"));
        Assert.False(Active("ruutuCollider"));
    }

    [Fact]
    public void HoleResultDuringARoundMovesToTheNextHole()
    {
        Start();
        Run("click drivingRange", "wait 1", "click startRound", "send Range OnHoleComplete 3 2 Hyva 2", "wait 4");
        // Inside a round the same result moves to Tulos and brings the loading screen over the
        // HUD.
        Assert.Equal(Range.State.Tulos, Peli.state);
        Assert.Equal(1f, Alpha("latausruutu"));
        Assert.Equal(0f, Alpha("UI/peli"));
    }

    [Fact]
    public void TapToSkipStopsTheResultAndParksItsPanel()
    {
        Start();
        Open();
        Run("send Range OnHoleComplete 3 2 Hyva 3", "wait 4", "send Range TulosTapToSkip", "wait 10");
        // Skipping at 4 s stops the reveal, so 3 stars never replace the first sprite.
        Assert.Equal("tahdet_100_0", Get<UISprite>("tulos/tahdet").spriteName);
        Assert.Equal(0f, Alpha("UI/tulos"));
        Assert.False(Active("ruutuCollider"));
    }

    [Fact]
    public void HandChoiceMirrorsTheThrowAndIsSavedAndLoaded()
    {
        Start();
        Run("send Range TutorialSelectHandButtonClick right", "wait 1", "send Range CloseHandTutorialButtonClick", "wait 2");
        // Choosing right sets Left handedness and mirrors both Range and the disc. The choice is
        // saved as 1 and the tutorial flag as true.
        Assert.Equal(RangeThrowControl.Handedness.Left, Thrower.handedness);
        Assert.True(Peli.mirror && Hand().GetComponent<Rangekiekko>().mirror);
        Assert.True(Peli.handTutorialDone);
        Assert.False(Active("katisyys"));
        Assert.Equal(("1", "true"), (File.ReadAllText(Path.Combine(Saves, "handedness.json")), File.ReadAllText(Path.Combine(Saves, "handtutorialdone.json"))));

        Start();
        Assert.True(Peli.mirror && Peli.handTutorialDone);
        Run("send Range TutorialSelectHandButtonClick left");
        // After reloading, choosing left clears the mirror on both.
        Assert.False(Peli.mirror || Hand().GetComponent<Rangekiekko>().mirror);
    }

    [Theory]
    [InlineData("drivingRange", "tutorialdone")]
    [InlineData("puttingRange", "putt_tutorialdone")]
    public void FirstTimeTutorialThrowsForRealAndIsNotShownOnceClosed(string range, string flag)
    {
        Start(Disc("Buzzz_z"), Disc("Buzzz_z", order: 1));
        Open(range);
        // Aiming for 1.4 s and clicking nayta starts the tutorial. The player's throw there uses
        // no disc, but within the 30 s wait slot 0 leaves the bag and the state returns to Peli.
        Run("press powerDown", "wait 1.4", "release powerDown", "click nayta", "wait 1");
        Assert.Equal(Range.State.Ohje, Peli.state);
        Throw();
        Assert.Equal(new[] { 0, 1 }, Kiekot.kiekotBagissa);
        Run("wait 30");
        Assert.Equal(Range.State.Peli, Peli.state);
        Assert.Equal(new[] { 1 }, Kiekot.kiekotBagissa);
        Run("click sulje", "wait 2");
        // Closing writes that range's flag, so after a relaunch the start help stays hidden.
        Assert.Equal("true", File.ReadAllText(Path.Combine(Saves, flag + ".json")));
        Assert.False(Active("UI/tutorial"));

        Start();
        Open(range);
        Assert.False(Active("tutorial/aloitusohje"));
    }

    [Theory]
    [InlineData("ohjeet/napit/tahtaa", 14, Range.State.Kierros, 0)]
    [InlineData("ohjeet/napit/heita", 20, Range.State.Kierros, 1)]
    [InlineData("ohjeet/napit/puttaa", 14, Range.State.Kierros, 1)]
    public void HowToReplaysIgnoreThePlayerAndEndInPlay(string button, float seconds, Range.State end, int thrown)
    {
        Start(Disc("Buzzz_z"), Disc("Buzzz_z", order: 1));
        // The session starts as a round, so each replay ends in Kierros. Only the replays throw:
        // none when aiming, one when throwing or putting.
        Run("click drivingRange", "wait 1", "click startRound", "click peli/ohjeet", "wait 0.5", "click " + button, "wait 1");
        Assert.Equal(Range.State.Ohje, Peli.state);
        Throw(wait: seconds);
        Assert.Equal(end, Peli.state);
        Assert.Equal(thrown, 2 - Kiekot.kiekotBagissa.Count);
        Assert.False(Active("UI/ohjeet"));
    }

    [Fact]
    public void HelpButtonOpensTheHelpPopupAgainAfterADemo()
    {
        Start(Disc("Buzzz_z"), Disc("Buzzz_z", order: 1));
        Open();
        Assert.False(Active("UI/ohjeet"));
        Run("click peli/ohjeet", "wait 0.5");
        Assert.Equal(1f, Alpha("UI/ohjeet"));
        Assert.True(Active("ohjeet/napit/puttaa"));
        Run("click ohjeet/napit/tahtaa", "wait 14");
        Assert.Equal(Range.State.Peli, Peli.state);
        // After the demo the popup is closed, and the host refuses a click on its hidden button.
        Assert.Throws<System.InvalidOperationException>(() => Run("click ohjeet/napit/heita"));
        Run("click peli/ohjeet", "wait 0.5", "click ohjeet/napit/heita", "wait 1");
        Assert.Equal(Range.State.Ohje, Peli.state);
    }

    [Fact]
    public void RoundScoreShowsTheTableAndCoinsAndSwapsTheMusic()
    {
        Start();
        Open();
        Run("send Range ShowRoundScore", "wait 3.5");
        // With no throws the coins label reads 0. The table sits at y -200, the player camera is
        // off and the result song plays.
        Assert.Equal("0", Get<UILabel>("tulokset/kolikot").text);
        Assert.Equal((1f, 1f), (Alpha("tulokset"), Alpha("tulokset/valikkoon")));
        Assert.Equal(-200f, Host.Find("tulokset").transform.localPosition.y, 1);
        Assert.False(Get<Camera>("pelaaja/kamera").enabled);
        Assert.Equal("Result_Song_1_40s", Get<PlaylistController>("musiikki").clip);
    }

    [Fact]
    public void MenuCallsOpenAndCloseTheLoadingScreenAndLeaderboard()
    {
        Start();
        // Set to Valikko so these calls act as they would from the menu.
        Peli.state = Range.State.Valikko;
        Run("send Range OpenLoadingscreen", "wait 0.3");
        Assert.Equal((1f, 0f), (Alpha("latausruutu"), Alpha("valikko")));
        Run("send Range OpenLeaderboardNoGameServices", "wait 1.1");
        Assert.Equal((1f, 1f), (Alpha("leaderboard"), Alpha("leaderboard/gameservices")));
        Run("click leaderboard/takaisin", "wait 0.4");
        Assert.False(Active("leaderboard"));
        Run("send Range CloseLoadingscreen", "wait 0.3");
        Assert.Equal(1f, Alpha("valikko"));
        Assert.False(Active("latausruutu"));
        Run("send Range OpenCourseMenu 1");
        Assert.False(Active("UI/peli"));
    }

    [Fact]
    public void PlayCallsBringTheHudAndTheRestartOverlay()
    {
        Start();
        Open();
        Run("send Range RangeUudestaan", "wait 0.2");
        Assert.Equal((1f, 0f), (Alpha("rangeuudestaan"), Alpha("UI/peli")));
        Run("send Range peliin", "wait 0.3");
        Assert.Equal(1f, Alpha("UI/peli"));
        Assert.False(Active("valikko"));
        // Wind 0 hides the arrow, and wind 3 shows it with the label 3 m/s.
        Run("send Range GetHoleWind 0");
        Assert.False(Get<MeshRenderer>("tuuliNuoli").enabled);
        Run("send Range GetHoleWind 3");
        Assert.Equal((true, "3 m/s"), (Get<MeshRenderer>("tuuliNuoli").enabled, Get<UILabel>("peli/tuuli").text));
    }
}
