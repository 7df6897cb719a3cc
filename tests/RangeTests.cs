/*
 * Plays the driving and putting range through the shared helpers and checks the game's state after
 * each step. It covers which discs enter the bag, how the power buttons move the aim, how a disc
 * is picked by speed, and what wear does to a throw. It also covers landing, water, out of bounds,
 * a tree, the basket and its rim, and a fall below the range. Several tests read the printed log,
 * such as the landing distance or the search messages. A few read private fields or the engine's
 * coroutine list by reflection.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Play on the range: opening it, aiming, the bag, throws, hazards, putting, restart.</summary>
public class RangeTests : Play
{
    static Transform Target => Host.Find("pelaaja/tahtain").transform;

    [Theory]
    [InlineData("drivingRange", false, new[] { 0, 2 })]
    [InlineData("puttingRange", true, new[] { 0, 1 })]
    public void OpenRangeDrawsTheModesBagPutsTheFirstDiscInHandAndShowsTheIntro(string button, bool putt, int[] bag)
    {
        // Bag slots are record indexes. The driving bag skips Buzzz, whose driving flag is off,
        // and the putting bag skips Destroyer, whose putting flag is off.
        Start(Disc("Aviar_dx", "02", "putter"), Disc("Buzzz_z", driving: false, order: 1), Disc("Destroyer_star", "12", "driver", 2, putting: false));
        Run("click " + button);
        Assert.Equal((Range.State.Peli, putt), (Peli.state, Peli.putt));
        Assert.True(Active("latausruutu"));
        Assert.Equal(bag, Kiekot.kiekotBagissa);
        Assert.Equal(bag.Length, Host.Find("kiekotvalikko/kiekot").transform.childCount);
        // The label shows the plastic and the part of the prefab name before the underscore, on
        // two lines. It is already set while the loading screen is up.
        Assert.Equal("P\nAviar", Get<UILabel>("peli/kiekonNimi").text);
        Run("wait 1");
        Assert.Equal((1f, 0f), (Alpha("intro"), Alpha("valikko")));
        Assert.False(Active("latausruutu"));
        Assert.NotNull(Hand().Find("Aviar"));
        Assert.True(Hand().GetComponent<Rigidbody>().isKinematic);

        Run("click start");
        Assert.Equal(1f, Alpha("peli"));
        Assert.False(Active("intro"));
        Assert.True(Active("tutorial/aloitusohje"));
    }

    [Fact]
    public void StartRoundPlaysTheRangeAsARound()
    {
        Start();
        Run("click drivingRange", "wait 1", "click startRound");
        Assert.Equal(Range.State.Kierros, Peli.state);
        Assert.Equal(1f, Alpha("peli"));
    }

    [Fact]
    public void PowerButtonsMoveTheAim25UnitsASecondWithinTenAndTheDiscsReach()
    {
        Start(Disc("Buzzz_z"));
        Open();
        Run("press powerDown", "wait 1");
        // One second of powerDown leaves z between 24 and 25.5, and the margin allows for frame
        // timing. The projector grows with the aim: at z 25 it is 2.5 + 2.5 = 5.
        Assert.InRange(Target.localPosition.z, 24f, 25.5f);
        Assert.Equal(2.5f + Target.localPosition.z * 0.1f, Get<Projector>("tahtain/projektori").orthographicSize, 1);
        Run("wait 0.3", "release powerDown");
        // aimDistance is the whole part of z. Another 0.3 s takes about 7.5 off, leaving 16 to 18.
        Assert.Equal((int)Target.localPosition.z, Thrower.aimDistance);
        Assert.InRange(Thrower.aimDistance, 16, 18);
        Run("press powerDown", "wait 2", "release powerDown");
        // Two more seconds would pass below 10, so the aim stops at 10. Four seconds of powerUp
        // reach the disc's maximum.
        Assert.Equal((10f, 10), (Target.localPosition.z, Thrower.aimDistance));
        Run("press powerUp", "wait 4", "release powerUp");
        Assert.Equal(Thrower.aimDistanceMaximum, Thrower.aimDistance);
        Assert.Equal(Thrower.aimDistanceMaximum, Target.localPosition.z);
    }

    [Fact]
    public void DiscSwapSetsTheReachTheDiscsPowerAllowsAndPullsTheAimBack()
    {
        Start(Disc("Aviar_dx", "02", "putter"), Disc("Destroyer_star", "12", "driver", 1));
        Open();
        Run("send Range DiscInBagToThrow 7", "wait 0.1", "press powerUp", "wait 3", "release powerUp");
        var curve = Thrower.distanceAnimationCurve;
        int max = Thrower.aimDistanceMaximum;
        Assert.InRange(max, 70, 90);
        // The maximum is the largest whole distance at which the curve stays within the optimal
        // power, so the next metre already exceeds it.
        Assert.True(curve.Evaluate(max) <= Thrower.optimalThrowPower && curve.Evaluate(max + 1) > Thrower.optimalThrowPower);
        Run("send Range DiscInBagToThrow 0", "wait 0.1");
        Assert.InRange(Thrower.aimDistanceMaximum, 20, 50);
        // Switching to the slower disc lowers the maximum. An aim beyond it is pulled back to it,
        // both the integer and the target's z.
        Assert.Equal((Thrower.aimDistanceMaximum, (float)Thrower.aimDistanceMaximum), (Thrower.aimDistance, Target.localPosition.z));
    }

    [Fact]
    public void CentredBagIconIsTakenIntoHand()
    {
        Start(Disc("Aviar_dx", "02", "putter"), Disc("Buzzz_z", order: 1));
        Open();
        // centre 1 brings the second bag icon to the middle, and the kayta click takes the centred
        // disc into the hand.
        Run("click peli/omatKiekot", "wait 0.5", "centre 1", "click kayta", "wait 0.5");
        Assert.Equal("P\nBuzzz", Get<UILabel>("peli/kiekonNimi").text);
        Assert.NotNull(Hand().Find("Buzzz"));
        Assert.Null(Hand().Find("Aviar"));
        Assert.Equal("Buzzz", Hand().GetComponent<Rangekiekko>().kiekontiedot.name);
        Assert.False(Active("pelaajavalikko"));
        Run("send Range DiscInBagToThrow 0", "send Range UsePreviousDisc", "wait 0.1");
        Assert.Equal("P\nAviar", Get<UILabel>("peli/kiekonNimi").text);
    }

    [Theory]
    [InlineData(0, "puttikiekko löytyi. kiekko on numero:0", "02", "05")]
    [InlineData(0, "puttikiekko löytyi toisella kerralla. kiekko on numero:0", "04", "06")]
    [InlineData(0, "puttikiekko ei löytynyt. kiekko on numero:0", "06", "12")]
    [InlineData(7, "kiekko löytyi. kiekko on numero:1", "05", "12")]
    [InlineData(7, "kiekko löytyi toisella kerralla. kiekko on numero:1", "02", "05")]
    [InlineData(7, "kiekko löytyi kolmannella kerralla. kiekko on numero:0", "02", "03")]
    public void DiscInBagToThrowSearchesTheBagPassByPass(int speed, string found, string first, string second)
    {
        // Each case gives two speeds and the message the search must print. For speed 0, 02 and 05
        // match on the first pass, 04 and 06 on the second, and 06 and 12 not at all, which falls
        // back to slot 0. For speed 7, 05 and 12 give slot 1 at once, 02 and 05 give slot 1 on the
        // second pass, and 02 and 03 give slot 0 on the third.
        Start(Disc("Aviar_dx", first), Disc("Buzzz_z", second, order: 1));
        Open();
        Assert.Contains(found, Run("send Range DiscInBagToThrow " + speed));
        // The slot is read from the message's last character, so this check holds only for
        // single-digit slots.
        Assert.Equal(int.Parse(found.Substring(found.Length - 1)), Kiekot.kaytetynKiekonJarjestysnumero);
    }

    [Fact]
    public void NoDrivingDiscFallsBackToSlotZero()
    {
        Start(Disc("Aviar_dx", "02", driving: false));
        Open();
        // A disc with driving off still fills the bag when it is the only disc, and the speed 7
        // search reaches it on the third pass.
        Assert.Equal(new[] { 0 }, Kiekot.kiekotBagissa);
        Assert.Contains("kiekko löytyi kolmannella kerralla. kiekko on numero:0", Run("send Range DiscInBagToThrow 7"));
    }

    [Fact]
    public void DiscInBagToThrowSearchesOnlyWhatIsLeftInTheBag()
    {
        Start(Disc("Aviar_dx", "02"), Disc("Buzzz_z", order: 1));
        Open();
        Throw("powerDown", 1);
        // Once the first disc is thrown, the search sees only Buzzz. Its message ends in 0 while
        // the label shows Buzzz.
        Assert.Contains("kiekko löytyi toisella kerralla. kiekko on numero:0", Run("send Range DiscInBagToThrow 7", "wait 0.1"));
        Assert.Equal("P\nBuzzz", Get<UILabel>("peli/kiekonNimi").text);
    }

    [Fact]
    public void BagHoldsAtMostTenDiscs()
    {
        Start(Enumerable.Range(0, 12).Select(i => Disc("Buzzz_z", order: i)).ToArray());
        Open();
        // Twelve records give a bag of the first ten slots.
        Assert.Equal(Enumerable.Range(0, 10), Kiekot.kiekotBagissa);
    }

    [Theory]
    [InlineData(1250, 0.005f, 0.25f)]
    [InlineData(9000, 0.02f, 1f)]
    public void WearLowersTurnAndFadeUpToAFullyWornDisc(int wear, float turn, float fade)
    {
        Start(Disc("Buzzz_z", wear: wear));
        Open();
        var fresh = ((GameObject)Resources.Load("Prefabs/kiekot/Buzzz_z")).GetComponent<kiekonTiedot>();
        var worn = Hand().GetComponent<Rangekiekko>().kiekontiedot;
        // Wear is measured against 5000 durability and capped at a fully worn disc. At 1250, a
        // quarter, turn drops by 0.25 × 0.02 = 0.005 and fade drops by 0.25. At 9000 the factor is
        // 1, so turn drops by the full 0.02 and fade by 1.
        Assert.Equal(fresh.discTurnEffect - turn, worn.discTurnEffect, 4);
        Assert.Equal(fresh.discFadeEffect - fade, worn.discFadeEffect, 4);
    }

    [Fact]
    public void ThrowLandsIsLoggedWearsTheDiscLeavesItThereAndBringsTheNext()
    {
        Start(Disc("Claymore_opto", "04"), Disc("Buzzz_z", order: 1));
        Open();
        // The short wait catches the disc just after release: the log has alas, and the disc is no
        // longer kinematic.
        var output = Throw("powerDown", 1f, 0.2f);
        Assert.Contains("alas", output);
        Assert.False(Hand().GetComponent<Rigidbody>().isKinematic);
        output += Run("wait 6");
        Assert.Contains("rata collision enter", output);
        Assert.InRange(Landed(output), 15f, 35f);
        // Only the thrown disc gains a wear point. It stays on the range, and the next disc comes
        // to hand.
        Assert.Equal(new[] { 1f, 0f }, Kiekot.kiekot.Select(k => k.wear));
        var left = Assert.Single(Left());
        Assert.InRange(left.position.z, 15f, 40f);
        Assert.Equal(new[] { 1 }, Kiekot.kiekotBagissa);
        Assert.Equal("P\nBuzzz", Get<UILabel>("peli/kiekonNimi").text);
        Assert.True(Hand().GetComponent<Rigidbody>().isKinematic);

        Throw(wait: 6);
        Assert.Equal(new[] { 1f, 1f }, Kiekot.kiekot.Select(k => k.wear));
    }

    [Fact]
    public void DiscStoppedDeadInFlightKeepsAFiniteRotation()
    {
        Start(Disc("Buzzz_z"));
        Open();
        Throw(wait: 0.3f);
        // Zeroing the velocity mid-flight checks that the next step keeps the rotation finite
        // rather than NaN.
        Hand().GetComponent<Rigidbody>().velocity = Vector3.zero;
        Run("wait 0.02");
        Assert.False(float.IsNaN(Hand().rotation.x));
    }

    [Fact]
    public void LongerAimThrowsFarther()
    {
        Start(Disc("Buzzz_z"), Disc("Buzzz_z", order: 1));
        Open();
        float shorter = Landed(Throw("powerDown", 1.2f));
        float longer = Landed(Throw("powerUp", 0.4f));
        // The message prints both distances if the margin of 5 fails.
        Assert.True(longer > shorter + 5, shorter + " then " + longer);
    }

    [Fact]
    public void LeafyTreeBrakesTheDiscWithItsEffectAndSound()
    {
        Start(Disc("Buzzz_z"));
        Open();
        // Three seconds of powerUp take the aim to the maximum and into the tree, which cuts the
        // landing to 25 to 40.
        var output = Throw("powerUp", 3);
        Assert.Contains("MasterAudio: bushhit at lehdet", output);
        Assert.True(Active("rangeEfektit/lehdet"));
        Assert.InRange(Landed(output), 25f, 40f);
    }

    [Theory]
    [InlineData(0.56f, "vesi")]
    [InlineData(0f, null)]
    public void WaterAndOutOfBoundsHideTheDiscAndBringTheNextOnce(float down, string effect)
    {
        Start(Disc("Buzzz_z"), Disc("Buzzz_z", order: 1));
        Open();
        // 0.56 s of powerDown lands in water and 0 s lands out of bounds. Neither prints a
        // distance, the left disc's mesh is hidden and one disc leaves the bag. Only the water
        // case shows its effect.
        var output = Throw("powerDown", down);
        Assert.DoesNotContain("heiton pituus", output);
        var left = Assert.Single(Left());
        Assert.False(left.GetComponentInChildren<kiekonTiedot>().mesh.activeSelf);
        Assert.Equal(new[] { 1 }, Kiekot.kiekotBagissa);
        Assert.Equal(effect != null, Active("rangeEfektit/vesi"));
        Assert.True(Hand().GetComponentInChildren<kiekonTiedot>().mesh.activeSelf);
    }

    [Theory]
    [InlineData("puttingRange")]
    [InlineData("drivingRange")]
    public void DiscIntoTheBasketIsHoledOnceItSettlesWearsTheDiscAndStaysThere(string range)
    {
        Start(Disc("Claymore_opto"), Disc("Claymore_opto", order: 1));
        Open(range);
        // On both ranges about 1.4 s of aim ends in the basket near z 10. A holed disc logs the
        // chain sound instead of a distance, still takes wear and stays at basket height.
        var output = Throw("powerDown", 1.4f, 4);
        Assert.Contains("MasterAudio: ketjut at ketju", output);
        Assert.DoesNotContain("heiton pituus", output);
        Assert.Equal(new[] { 1f, 0f }, Kiekot.kiekot.Select(k => k.wear));
        var left = Assert.Single(Left());
        Assert.InRange(left.position.z, 9.5f, 10.5f);
        Assert.InRange(left.position.y, 0.6f, 1.1f);
        Assert.Equal(new[] { 1 }, Kiekot.kiekotBagissa);
    }

    [Fact]
    public void PuttThatStopsOnTheLowerRimEndsWithTheNextDisc()
    {
        Start(Disc("Claymore_opto"), Disc("Claymore_opto", order: 1));
        Open("puttingRange");
        // The 20 s wait lets a putt that rests on the lower rim finish. It counts as thrown, and
        // the next disc is kinematic in hand.
        var output = Throw("powerDown", 1.5f, 20);
        Assert.Contains("MasterAudio: alarauta at rauta", output);
        Assert.InRange(Assert.Single(Left()).position.z, 9.5f, 10.5f);
        Assert.Equal(new[] { 1 }, Kiekot.kiekotBagissa);
        Assert.True(Hand().GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void RimHitThenGroundWaitsForTheDiscOnce()
    {
        Start(Disc("Claymore_opto"), Disc("Claymore_opto", order: 1));
        Open();
        var output = Throw("powerDown", 1.3f, 2);
        Assert.Contains("ylärauta collision enter", output);
        Assert.Contains("rata collision enter", output);
        // Reflection reads the engine's private list of running coroutines. Exactly one of them
        // must be Rangekiekko's NewThrow, so a rim hit followed by the ground starts the wait only
        // once.
        var running = (System.Collections.IList)typeof(Engine).GetField("coroutines", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        var routine = typeof(Coroutine).GetField("routine", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Single(running.Cast<object>(), c => routine.GetValue(c).GetType().DeclaringType == typeof(Rangekiekko) && routine.GetValue(c).GetType().Name.Contains("NewThrow"));
        Run("wait 2");
        Assert.Single(Left());
        Assert.Equal(new[] { 1 }, Kiekot.kiekotBagissa);
    }

    [Fact]
    public void PuttingLeavesAPooledCopyWherEachPuttEnds()
    {
        Start(Disc("Aviar_dx", "02", "putter"), Disc("Buzzz_z", order: 1));
        Open("puttingRange");
        // The putting range fills a pool with one copy per disc before any putt, and none of them
        // is active yet.
        Assert.Equal(2, Kiekot.kiekotPool.Count);
        Assert.Empty(Left());
        Throw("powerDown", 1f, 6);
        var first = Assert.Single(Left());
        Assert.Same(Kiekot.kiekotPool[0].transform, first);
        Throw("powerDown", 0.5f, 6);
        Assert.Equal(2, Left().Length);
    }

    [Fact]
    public void FailsafeBringsBackADiscThatFellBelowTheRange()
    {
        Start(Disc("Buzzz_z"), Disc("Buzzz_z", order: 1));
        Open();
        Throw(wait: 0.1f);
        // The disc is moved below the range. After 9 s it is still free, and by 10.5 s the
        // failsafe has put the next disc in hand and left this one below -10.
        Hand().position = new Vector3(0, -30, 0);
        Run("wait 9");
        Assert.False(Hand().GetComponent<Rigidbody>().isKinematic);
        Run("wait 1.5");
        Assert.True(Hand().GetComponent<Rigidbody>().isKinematic);
        Assert.True(Assert.Single(Left()).position.y < -10);
    }

    [Fact]
    public void EmptyBagShowsTheRangeAgainOverlayAndRestartRefillsIt()
    {
        Start(Disc("Buzzz_z"));
        Open();
        Throw("powerDown", 1);
        Assert.Equal((1f, 0f), (Alpha("rangeuudestaan"), Alpha("peli")));
        Assert.Single(Left());
        // Restart refills the bag and removes the left disc, and a throw after it logs a distance
        // again.
        Run("click rangeuudestaan/uudestaan", "wait 1");
        Assert.Equal(new[] { 0 }, Kiekot.kiekotBagissa);
        Assert.Empty(Left());
        Assert.False(Active("rangeuudestaan"));
        Assert.Equal((1f, 1f), (Alpha("peli"), Alpha("pelaajavalikko/kayta")));
        Assert.True(Hand().GetComponent<Rigidbody>().isKinematic);
        Assert.Contains("heiton pituus", Throw("powerDown", 1));
    }

    [Theory]
    [InlineData(-30f, 1.25f, 1.25f)]
    [InlineData(30f, 0.75f, 0.5f)]
    public void WindFactorsAreClampedButTheExposedCopyIsNot(float wind, float lift, float drag)
    {
        Start(Disc("Buzzz_z"));
        Open();
        var disc = Hand().GetComponent<Rangekiekko>();
        // A wind of -30 on z clamps lift and drag to 1.25. A wind of +30 clamps lift to 0.75 and
        // drag to 0.5. The public _windEffectLift keeps a value beyond those bounds.
        disc.wind = new Vector3(0, 0, wind);
        Throw(wait: 0.3f);
        float Private(string name) => (float)typeof(Rangekiekko).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(disc);
        Assert.Equal((lift, drag), (Private("windEffectLift"), Private("windEffectDrag")));
        Assert.True(wind < 0 ? disc._windEffectLift > 1.25f : disc._windEffectLift < 0.75f);
    }
}
