using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// The scene, AMenu.mInstance and the Java record are static: the tests stay in one class, which xunit
// runs one test at a time.
public class AMenuTests
{
    const string Activity = "com.unity3d.player.UnityPlayer.currentActivity";
    const string Context = Activity + ".getApplicationContext()";
    const string Bridge = "org.roid.sharp.ILBridge.";

    readonly StringWriter log = new StringWriter();
    readonly List<string> calls = AndroidJavaObject.calls;

    public AMenuTests()
    {
        GameObject.scene.Clear();
        calls.Clear();
        AMenu.mInstance = null;
        org.roid.sharp.ILBridge.watched = true;
        Console.SetOut(log);
    }

    static AMenu StartedMenu()
    {
        AMenu.CreateInstance();
        Application.RunFrame(0.02f);
        return AMenu.mInstance;
    }

    [Fact]
    public void CreateInstanceMakesOneKeptMenuThatTakesTheActivityAtItsFirstFrame()
    {
        AMenu.CreateInstance();
        AMenu.CreateInstance();
        GameObject menu = Assert.Single(GameObject.scene);
        Assert.Equal("AMenu", menu.name);
        Assert.True(menu.kept);
        Assert.Same(menu.GetComponent<AMenu>(), AMenu.mInstance);
        // The creation time must be positive and no later than the current time since startup.
        Assert.InRange(AMenu.sttime, 0.001f, Time.realtimeSinceStartup);
        Assert.Contains("AMenu - CreateInstance - adsctr = 1", log.ToString());
        Assert.Empty(calls);
        // The menu takes no Java object when it is created, only on its first frame.
        Application.RunFrame(0.02f);
        Assert.Equal(new[] { Activity, Context }, calls);
    }

    [Fact]
    public void UpdateHidesTheNamedObjectsEveryFrameAndLeavesOthersShown()
    {
        GameObject privacy = new GameObject("Canvas/Privacy");
        GameObject shop = new GameObject("Shop_001");
        GameObject play = new GameObject("Canvas/Play");
        StartedMenu();
        Assert.False(privacy.activeSelf);
        Assert.False(shop.activeSelf);
        Assert.True(play.activeSelf);
        // Showing the object again and running one more frame hides it once more, so the hiding
        // happens each frame and not only at Start.
        privacy.SetActive(true);
        Application.RunFrame(0.02f);
        Assert.False(privacy.activeSelf);
    }

    [Fact]
    public void ShowToastOnUiThreadShowsAShortToastOfTheText()
    {
        StartedMenu().showToastOnUiThread("Saved");
        string toast = "android.widget.Toast.makeText(" + Context + ", \"Saved\", 0)";
        Assert.Equal(new[] { Activity + ".runOnUiThread(showToast)", "android.widget.Toast.LENGTH_SHORT", toast, toast + ".show()" }, calls.Skip(2));
    }

    [Fact]
    public void ToAndroidClipBoardSetsTheTextAsThePrimaryClip()
    {
        StartedMenu().ToAndroidClipBoard("code 42");
        Assert.Equal(Activity + ".runOnUiThread(toClipBoardOnUiThread)", calls[2]);
        Assert.Equal(Context + ".getSystemService(\"clipboard\").setPrimaryClip(android.content.ClipData.newPlainText(\"text\", \"code 42\"))", calls.Last());
    }

    [Fact]
    public void ShowVideoGivesItsCallbackEachOutcomeOnce()
    {
        AMenu menu = StartedMenu();
        List<bool> results = new List<bool>();
        menu.showVideo(results.Add);
        Assert.Equal(new[] { Bridge + "setVideoCompleteCallback(\"AMenu\", \"onRewardSuccess\", \"rewardId\")", Bridge + "mediaLoadVideo()" }, calls.Skip(2));
        menu.onRewardFailed();
        Assert.Equal(new[] { true }, results);

        // With watched false no success arrives; onRewardFailed gives false, and a later
        // onRewardSuccess adds no second result.
        org.roid.sharp.ILBridge.watched = false;
        menu.showVideo(results.Add);
        menu.onRewardFailed();
        menu.onRewardSuccess();
        Assert.Equal(new[] { true, false }, results);
    }

    [Fact]
    public void ExitGameAsksTheBridgeToExitTheActivity()
    {
        AMenu.CreateInstance();
        AMenu.mInstance.exitGame();
        // No frame runs here, so only the activity read comes before exit, with no context lookup.
        Assert.Equal(new[] { Activity, Bridge + "exit(" + Activity + ")" }, calls);
    }

    [Fact]
    public void AdRequestsReachTheBridgeWithTheirChance()
    {
        // A chance of 0 sends no request to the bridge.
        MyAdvertisementManager.OnShowInnerAds(0);
        MyAdvertisementManager.OnShowNativeAds(0);
        Assert.Empty(calls);
        MyAdvertisementManager.OnShowInnerAds(10);
        MyAdvertisementManager.OnShowBannerAds(true);
        MyAdvertisementManager.OnShowNativeAds(10);
        MyAdvertisementManager.OnShowVideoAds();
        MyAdvertisementManager.OnShowVideoAds("v1");
        MyAdvertisementManager.OnShowConfirmVideoAds();
        Assert.Equal(new[] { "mediaLoadInter()", "mediaLoadBanner(false)", "mediaLoadInter()", "mediaLoadVideo()", "mediaLoadVideo()", "mediaLoadConfirmVideo()" }.Select(c => Bridge + c), calls);
        Assert.Contains("sasa--弹出视频广告ID：v1", log.ToString());
    }

    [Fact]
    public void TheControllerAsksForABannerEach20sAndANativeAdEach180sOfGameTime()
    {
        MyGameManagerController controller = MyGameManagerController.GetInstance();
        // 362 frames of 0.5 s make 181 s of game time, just past the 180 s mark.
        for (int frame = 0; frame < 362; frame++)
            Application.RunFrame(0.5f);
        Assert.Same(controller, MyGameManagerController.GetInstance());
        // GetInstance leaves exactly one kept GameObject in the scene, and a second call returns
        // the same controller.
        GameObject kept = Assert.Single(GameObject.scene);
        Assert.Equal("MyGameManagerController", kept.name);
        Assert.True(kept.kept);
        Assert.Equal(8, calls.Count(c => c == Bridge + "mediaLoadBanner(false)"));
        Assert.Equal(1, calls.Count(c => c == Bridge + "mediaLoadInter()"));
    }

    [Fact]
    public void TheGamesAdTriggersAskAtMostOncePerDelay()
    {
        AMenu menu = StartedMenu();
        menu.show_interstitial(1000000);
        menu.show_video(1000000);
        menu.show_interstitial(1000000);
        Thread.Sleep(20);
        menu.show_video(10);
        Assert.Equal(new[] { Bridge + "mediaLoadInter()", Bridge + "mediaLoadVideo()" }, calls.Skip(2));
    }

    [Fact]
    public void TheJavaMethodsReachTheGameApiWithTheirArguments()
    {
        AMenu menu = StartedMenu();
        menu.callVoidJavaMethod("save", new object[] { "slot1" });
        menu.callBoolJavaMethod("isVip", new object[0]);
        menu.callIntJavaMethod("getCoins", new object[] { 2, true });
        // Show joins the arguments with commas and writes a bool as lowercase true or false.
        Assert.Equal(new[] { "gamelib.GameApi.save(\"slot1\")", "gamelib.GameApi.isVip()", "gamelib.GameApi.getCoins(2, true)" }, calls.Skip(2));
    }
}
