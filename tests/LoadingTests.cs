/*
 * Checks the loading screen's states, progress bar, hot-update tip and removal. Each test starts
 * from Game.Loading and moves time forward in 0.1-second steps, so each bar value is read after a
 * known stretch of game time.
 */
using System.Collections.Generic;
using Bow.Data;
using Bow.UI;
using LuaFramework;
using UnityEngine;
using Xunit;

public class LoadingTests
{
    static UISlider Bar(LoadingController loading)
    {
        return Game.Child(loading.uiView.UI, "Slider").GetComponent<UISlider>();
    }

    [Theory]
    [InlineData(LoadState.UnLive, "Checking resources", "Progress", "FilesCount", "ProgressPoint")]
    [InlineData(LoadState.Connecting, "Connecting to the server", "Progress", "FilesCount", "ProgressPoint")]
    [InlineData(LoadState.Loading, "Loading", "FilesCount", "Progress", "FilesCountPoint")]
    public void EachStateSetsItsLabelsAndAnimatesDots(LoadState state, string text, string shown, string hidden, string dots)
    {
        LoadingController loading = Game.Loading();
        GameObject ui = loading.uiView.UI;
        loading.SetUpdateInfo(state);
        Assert.Equal(text, Game.Text(ui, "LoadLabel"));
        Assert.Equal(DataManager.Instance.GetLanguageByKey("New03"), Game.Text(ui, "Desc"));
        Assert.True(Game.Child(ui, shown).activeSelf);
        Assert.False(Game.Child(ui, hidden).activeSelf);
        // Records the dots text each time it changes. Over 35 steps, or 3.5 s, the dots grow from
        // one to three and wrap back to one, so three changes fall within that time.
        List<string> seen = new List<string> { Game.Text(ui, dots) };
        for (int i = 0; i < 35; i++)
        {
            Engine.Step(0.1f);
            if (Game.Text(ui, dots) != seen[seen.Count - 1])
            {
                seen.Add(Game.Text(ui, dots));
            }
        }
        Assert.Equal(new[] { ".", "..", "...", "." }, seen);
    }

    [Fact]
    public void ConnectingTweensTheBarAndLoadingLoopsIt()
    {
        LoadingController loading = Game.Loading();
        loading.SetUpdateInfo(LoadState.Connecting);
        // Connecting creeps the bar forward: 0.12 to 0.15 after 7.5 s, then 0.27 to three decimals
        // after 15.5 s in all.
        Game.Run(7.5f);
        Assert.InRange(Bar(loading).value, 0.12f, 0.15f);
        Game.Run(8f);
        Assert.Equal(0.27f, Bar(loading).value, 3);
        loading.SetUpdateInfo(LoadState.Loading);
        // Loading cycles the bar: it is about half full after 2.5 s and low again at 6 s, so it
        // has wrapped round.
        Game.Run(2.5f);
        Assert.InRange(Bar(loading).value, 0.45f, 0.55f);
        Game.Run(3.5f);
        Assert.InRange(Bar(loading).value, 0.1f, 0.3f);
    }

    [Fact]
    public void UpdateProgressSetsTheBarAtOnceWhenUnLiveAndTweensItWhenConnecting()
    {
        LoadingController loading = Game.Loading();
        loading.SetUpdateInfo(LoadState.UnLive);
        // UnLive sets the bar straight to 3 / 4 = 0.75. Under Connecting, 1 / 2 starts a tween
        // from 0 that reaches 0.5 within two steps.
        loading.UpdateProgress(3, 4);
        Assert.Equal(0.75f, Bar(loading).value);
        loading.SetUpdateInfo(LoadState.Connecting);
        loading.UpdateProgress(1, 2);
        Assert.Equal(0f, Bar(loading).value);
        Game.Run(0.2f);
        Assert.Equal(0.5f, Bar(loading).value);
    }

    [Fact]
    public void TheHotUpdateTipShowsTheSizeAndItsButtonsConfirmOrQuit()
    {
        LoadingController loading = Game.Loading();
        GameObject ui = loading.uiView.UI;
        loading.SetUpdateInfo(LoadState.Connecting);
        loading.ShowHotUpdateTips(3000, true);
        // 3000 bytes / 1024 ≈ 2.93, shown rounded down as 2 KB.
        Assert.Equal("A new version is ready: 2 KB to download.", Game.Text(ui, "TipsLabel"));
        Assert.True(Game.Child(ui, "HotUpdateTip").activeSelf);
        Assert.False(Game.Child(ui, "Slider").activeSelf || Game.Child(ui, "Content").activeSelf);
        // The flag is cleared first, so the assert shows that the click set it. Confirming hides
        // the tip and brings back the bar and the content; Cancelbtn quits.
        GameManager.ConfirmHotUpdate = false;
        Game.Click(ui, "Confirmbtn");
        Assert.True(GameManager.ConfirmHotUpdate);
        Assert.False(Game.Child(ui, "HotUpdateTip").activeSelf);
        Assert.True(Game.Child(ui, "Slider").activeSelf && Game.Child(ui, "Content").activeSelf);
        bool quit = false;
        Application.quitting = () => quit = true;
        Game.Click(ui, "Cancelbtn");
        Application.quitting = null;
        Assert.True(quit);
    }

    [Fact]
    public void WithoutTheTipTheBarOnlyGoesToFull()
    {
        LoadingController loading = Game.Loading();
        // With false the tip stays hidden and the bar fills to 1 within 0.6 s.
        loading.ShowHotUpdateTips(3000, false);
        Game.Run(0.6f);
        Assert.Equal(1f, Bar(loading).value);
        Assert.False(Game.Child(loading.uiView.UI, "HotUpdateTip").activeSelf);
    }

    [Fact]
    public void HotUpdateProgressSumsWhatCame()
    {
        LoadingController loading = Game.Loading();
        loading.ShowHotUpdateTips(2048, false);
        // Increments add up: 512 + 512 = 1024 of 2048 gives 0.5 and (50%). The last call, passing
        // true, fills the bar to 100% whatever the sum.
        loading.HotUpdateProgress(512);
        loading.HotUpdateProgress(512);
        Assert.Equal(0.5f, Bar(loading).value);
        Assert.Equal("(50%)", Game.Text(loading.uiView.UI, "FilesCount"));
        loading.HotUpdateProgress(0, true);
        Assert.Equal(1f, Bar(loading).value);
        Assert.Equal("(100%)", Game.Text(loading.uiView.UI, "FilesCount"));
    }

    [Fact]
    public void ShowSdkLoginHidesTheBarTheContentAndTheTip()
    {
        LoadingController loading = Game.Loading();
        GameObject ui = loading.uiView.UI;
        // The tip is forced on first, so ShowSdkLogin is seen hiding it too.
        Game.Child(ui, "HotUpdateTip").SetActive(true);
        loading.ShowSdkLogin();
        foreach (string name in new[] { "Slider", "Content", "HotUpdateTip" })
        {
            Assert.False(Game.Child(ui, name).activeSelf);
        }
    }

    [Fact]
    public void RemoveViewStopsItsTasksDestroysItAndUnloadsItsBundle()
    {
        Game.Bundle("BundleA");
        LoadingController loading = Game.Loading();
        loading.SetUpdateInfo(LoadState.Loading);
        GameObject ui = loading.uiView.UI;
        UILabel dots = Game.Child(ui, "FilesCountPoint").GetComponent<UILabel>();
        Game.Gui.RemoveView(loading);
        string text = dots.text;
        // Six seconds with no change to the dots show that the removed screen's timed tasks have
        // stopped.
        Game.Run(6f);
        Assert.Equal(text, dots.text);
        Assert.Null(ui.transform.parent);
        Assert.False(ui.activeInHierarchy);
        // A screen built after writing BundleB is named BundleB, so the removed bundle is not
        // reused. The file is deleted straight after, for later tests.
        Game.Bundle("BundleB");
        Game.Gui.ShowView(Game.Gui.LoadingView);
        Game.Bundle(null);
        Assert.NotSame(loading, Game.Gui.LoadingView);
        Assert.Equal("BundleB", Game.Gui.LoadingView.uiView.UI.name);
        Game.Gui.RemoveView(loading);
    }
}
