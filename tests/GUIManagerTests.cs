/*
 * Checks how GUIManager lists, hides and releases views and scenes, using the loading screen and
 * the alert from the shared game. Views shown through ShowView are all hidden by the next
 * ShowView. Scenes stack, so hiding the top scene shows the one before it.
 */
using Bow.UI;
using UnityEngine;
using Xunit;

public class GUIManagerTests
{
    [Fact]
    public void ShowViewHidesEveryListedViewAndShowsTheNewOne()
    {
        GameObject loading = Game.Loading().uiView.UI;
        AlertController alert = Game.Gui.AlertView;
        Game.Gui.ShowView(alert);
        // A hidden loading screen keeps its object, inactive, while a hidden alert gives its
        // object up.
        Assert.False(loading.activeSelf);
        Assert.True(alert.uiView.UI.activeInHierarchy);
        Game.Gui.ShowView(Game.Gui.LoadingView);
        Assert.True(loading.activeSelf);
        Assert.False(alert.IsShow);
        Assert.Null(alert.uiView.UI);
    }

    [Fact]
    public void HideViewHidesJustThatOneAndTakesItOffTheList()
    {
        LoadingController loading = Game.Loading();
        AlertController alert = Game.Gui.AlertView;
        Game.Gui.ShowView(alert);
        loading.Show();
        Game.Gui.HideView(loading);
        Assert.False(loading.uiView.UI.activeSelf);
        Assert.True(alert.IsShow);
        // The first HideView took loading off the list, so after a direct Show a second HideView
        // leaves it active.
        loading.Show();
        Game.Gui.HideView(loading);
        Assert.True(loading.uiView.UI.activeSelf);
    }

    [Fact]
    public void HideSceneShowsThePreviousSceneAndRemoveSceneReleasesIt()
    {
        LoadingController loading = Game.Loading();
        AlertController alert = Game.Gui.AlertView;
        Game.Gui.HideView(loading);
        Game.Gui.ShowScene(loading);
        Game.Gui.ShowScene(alert);
        Assert.False(loading.IsShow);
        Game.Gui.HideScene(alert);
        Assert.False(alert.IsShow);
        Assert.True(loading.uiView.UI.activeSelf);
        Game.Gui.RemoveScene(loading);
        Assert.False(loading.IsLoaded);
        Assert.NotSame(loading, Game.Gui.LoadingView);
    }

    [Fact]
    public void APreControllerIsHiddenAndShownAgainWhenTheControllerHides()
    {
        LoadingController loading = Game.Loading();
        AlertController alert = Game.Gui.AlertView;
        alert.Show();
        // Setting PreController hides that controller at once; the alert's Hide shows it again and
        // clears the link.
        alert.PreController = loading;
        Assert.False(loading.uiView.UI.activeSelf);
        alert.Hide();
        Assert.True(loading.uiView.UI.activeSelf);
        Assert.Null(alert.PreController);
    }
}
