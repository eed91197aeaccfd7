/*
 * Drives the example scene through Scene.Play and checks PlayerPrefs, the scene's objects and the
 * console text. The constructor resets every piece of static state the tests touch: saved ints,
 * the Unity Ads flags, the child-directed setting and the three instance fields. It then redirects
 * Console.Out into a fresh writer. Parallel runs are disabled because that state and the console
 * are shared by the whole process.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test builds the example's scene from fresh shared state and reads what the console shows.
public class AdManagerTests {
    readonly StringWriter log = new StringWriter ();

    public AdManagerTests () {
        // xUnit creates a new instance for each test, so this reset runs before every test.
        PlayerPrefs.DeleteAll ();
        Advertisement.isInitialized = false;
        Advertisement.nextResult = ShowResult.Finished;
        AdSettings.isChildDirected = false;
        // With the field cleared, the Assert.Same check can only pass if the manager set the field
        // again during start-up.
        admanager.instance = null;
        VehicleSelection.instance = null;
        LevelSelection.instance = null;
        Console.SetOut (log);
    }

    /// <summary>
    /// Counts literal occurrences anywhere in the log, not whole lines. For example, "shows"
    /// matches both the Unity and the Audience Network show messages.
    /// </summary>
    int Lines (string line) {
        return Regex.Matches (log.ToString (), Regex.Escape (line)).Count;
    }

    [Fact]
    public void StartUpInitialisesUnityAndLoadsBothFacebookAds () {
        Scene scene = Scene.Play ("child_directed=true");
        Assert.Same (scene.manager, admanager.instance);
        Assert.True (AdSettings.isChildDirected);
        Assert.Equal ("111_rewarded", scene.manager.facebook_rewarded_video);
        Assert.Equal (1, Lines ("Unity Ads initialised for game 1234567, test mode False"));
        Assert.Equal (1, Lines ("Interstitial ad loaded."));
        Assert.Equal (1, Lines ("RewardedVideo ad loaded."));
    }

    [Fact]
    public void TestingSwapsThePlacementIdsAndSetsChildDirected () {
        Scene scene = Scene.Play ("testing=true", "child_directed=true", "facebook_rewarded_video=");
        Assert.Equal ("YOUR_PLACEMENT_ID", scene.manager.facebook_banner);
        Assert.Equal ("YOUR_PLACEMENT_ID", scene.manager.facebook_insterstial);
        Assert.Equal ("YOUR_PLACEMENT_ID", scene.manager.facebook_rewarded_video);
        Assert.True (AdSettings.isChildDirected);
        Assert.Equal (1, Lines ("test mode True"));
        Assert.Equal (1, Lines ("RewardedVideo ad loaded."));
    }

    [Fact]
    public void InterstitialShowsUnityAndRequestsAnotherFacebookInterstitial () {
        Scene.Play ("ad");
        Assert.Equal (1, Lines ("Unity Ads shows placement default"));
        // Two loads are expected: one at start-up and one more after the interstitial is shown.
        Assert.Equal (2, Lines ("Interstitial ad loaded."));
    }

    [Fact]
    public void InterstitialFallsBackToFacebookWhenUnityIsNotReady () {
        // With an empty unityID, Initialize returns early and IsReady stays false. Each of the two
        // taps is therefore expected to show the Facebook interstitial.
        Scene.Play ("unityID=", "ad", "ad");
        Assert.Equal (0, Lines ("Unity Ads shows"));
        Assert.Equal (2, Lines ("Audience Network shows placement 111_interstitial"));
    }

    [Fact]
    public void InterstitialShowsNoneWhenNoFacebookInterstitialLoaded () {
        Scene.Play ("unityID=", "facebook_insterstial=", "ad");
        Assert.Equal (0, Lines ("shows"));
        // Three failed loads are expected across start-up and the single tap.
        Assert.Equal (3, Lines ("Interstitial ad failed to load with error"));
    }

    [Fact]
    public void FinishedVideoOnTheVehicleScreenAddsXp () {
        PlayerPrefs.SetInt ("TotalScore", 250);
        Scene scene = Scene.Play ("xp");
        Assert.Equal (1, Lines ("Unity Ads shows placement rewardedVideo"));
        // 250 plus one finished video gives 350, a reward of 100.
        Assert.Equal (350, PlayerPrefs.GetInt ("TotalScore"));
        Assert.Equal ("350", scene.vehicles.xpText.text);
        Assert.False (scene.vehicles.rewardXp);
        Assert.DoesNotContain (scene.vehicles.cars, car => car.activeSelf);
        Assert.True (scene.vehicles.cashAdded.activeSelf);
    }

    [Fact]
    public void RewardedVideoFallsBackToFacebookWhenUnityIsNotReady () {
        Scene scene = Scene.Play ("unityID=", "xp", "xp");
        Assert.Equal (2, Lines ("Audience Network shows placement 111_rewarded"));
        // Two rewarded videos from a starting score of 0 give 200.
        Assert.Equal ("200", scene.vehicles.xpText.text);
        Assert.True (scene.vehicles.noAdsDia.activeSelf);
    }

    [Fact]
    public void FifthVideoOnTheLevelScreenUnlocksAllLevels () {
        Scene scene = Scene.Play ("unlock", "unlock", "unlock", "unlock");
        // remainingVideos defaults to 5, so four taps leave "1" and every lock still shown.
        Assert.Equal ("1", scene.levels.remainVideoText.text);
        Assert.All (scene.levels.levelLocks, levelLock => Assert.True (levelLock.activeSelf));
        Assert.False (scene.levels.congratulation.activeSelf);
        scene.Tap ("unlock");
        Assert.Equal (0, PlayerPrefs.GetInt ("remainingVideos"));
        Assert.Equal ("0", scene.levels.remainVideoText.text);
        Assert.All (scene.levels.levelLocks, levelLock => Assert.False (levelLock.activeSelf));
        Assert.True (scene.levels.congratulation.activeSelf);
    }

    [Fact]
    public void SkippedVideoPaysNothingAndShowsTheNoAdsDialog () {
        Scene scene = Scene.Play ("skip", "xp");
        Assert.Equal (0, PlayerPrefs.GetInt ("TotalScore"));
        Assert.Equal ("", scene.vehicles.xpText.text);
        Assert.DoesNotContain (scene.vehicles.cars, car => car.activeSelf);
        Assert.True (scene.vehicles.noAdsDia.activeSelf);
        Assert.False (scene.vehicles.cashAdded.activeSelf);
    }

    [Fact]
    public void EmptyFacebookRewardedPlacementShowsTheNoAdsDialog () {
        // No tap is played, so the dialog and the hidden cars follow from start-up with an empty
        // rewarded placement alone.
        Scene scene = Scene.Play ("facebook_rewarded_video=");
        Assert.DoesNotContain (scene.vehicles.cars, car => car.activeSelf);
        Assert.True (scene.vehicles.noAdsDia.activeSelf);
    }

    [Fact]
    public void BannerShowsWhenUnityIsReady () {
        Scene.Play ("banner");
        Assert.Equal (1, Lines ("Unity Ads shows the banner"));
    }

    [Fact]
    public void DestroyingTheManagerDisposesBothFacebookAds () {
        // Play with no words only builds the scene, so OnDestroy is sent exactly once.
        Scene.Play ().Send ("OnDestroy");
        Assert.Equal (1, Lines ("Audience Network disposed placement 111_interstitial"));
        Assert.Equal (1, Lines ("Audience Network disposed placement 111_rewarded"));
        Assert.Equal (1, Lines ("InterstitialAdTest was destroyed!"));
        Assert.Equal (1, Lines ("RewardedVideoAdTest was destroyed!"));
    }
}
