/*
 * Checks what the game's start leaves on screen, and how the loading screen follows the package
 * id, the device model and the source of its prefab. All tests share one started game, and each
 * call to Game.Loading rebuilds the screen from the current settings.
 */
using Bow.Data;
using LuaFramework;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheStartOpensTheLoadingScreen()
    {
        string screen = Game.FirstScreen;
        // The start plays the looping login music before building the UI tree, and shows only the
        // logo for the identifier that Game sets.
        Assert.StartsWith("AudioSource plays Login (loop)\nUIRoot\n  Camera\n", screen);
        Assert.Contains("  LoadingView\n    LogoGaa inactive\n    LogoEmpire\n    LogoER inactive\n", screen);
        Assert.Contains("TitleLabel \"Update\"", screen);
        Assert.Contains("Cancelbtn\n        Label \"Cancel\"\n      Confirmbtn\n        Label \"Confirm\"", screen);
    }

    [Fact]
    public void ReopeningTheScreenLetsTheLoginMusicGoOn()
    {
        Game.Loading();
        Game.Log.Clear();
        // Play logs through Debug.Log, so an empty log shows the music was not started again.
        Game.Loading();
        Assert.Empty(Game.Log);
    }

    [Theory]
    [InlineData("com.bow.ruler.android", "LogoER")]
    [InlineData("com.bow.loe.iran.android", "LogoGaa")]
    [InlineData("com.bow.loe.ios", "LogoEmpire")]
    [InlineData("com.example.unknown", null)]
    public void TheLogoFollowsThePackageId(string id, string logo)
    {
        // An id that matches no edition leaves all three logos hidden.
        Application.identifier = id;
        GameObject ui = Game.Loading().uiView.UI;
        foreach (string name in new[] { "LogoGaa", "LogoEmpire", "LogoER" })
        {
            Assert.Equal(name == logo, Game.Child(ui, name).activeSelf);
        }
    }

    [Theory]
    [InlineData(PackageNameType.LOE_Iran_Android, "Iran")]
    [InlineData(PackageNameType.LOE_Arab_Android, "Arab")]
    [InlineData(PackageNameType.LOE_Android, null)]
    public void IranAndArabEditionsTakeTheirFonts(PackageNameType type, string font)
    {
        Application.identifier = ConfigManager.Instance.PackageNameDic[type];
        GameObject ui = Game.Loading().uiView.UI;
        foreach (string label in new[] { "LoadLabel", "Progress", "Desc" })
        {
            // The Iran and Arab editions put fonts named after them on these labels; LOE_Android
            // leaves trueTypeFont null.
            Assert.Equal(font, Game.Child(ui, label).GetComponent<UILabel>().trueTypeFont?.name);
        }
    }

    [Fact]
    public void OnAnIphoneXTheUICameraIsNarrowed()
    {
        Camera cam = AppConst.UIRoot.FindChild("Camera").GetComponent<Camera>();
        string model = SystemInfo.deviceModel;
        // The model is restored right after opening, because the narrowed rect is already set by
        // then: 0.04 + 0.92 + 0.04 = 1, an equal margin on each side.
        SystemInfo.deviceModel = "iPhone10,3";
        Game.Loading();
        SystemInfo.deviceModel = model;
        Assert.Equal(new Rect(0.04f, 0f, 0.92f, 1f), cam.rect);
        cam.rect = new Rect(0f, 0f, 1f, 1f);
        Game.Loading();
        Assert.Equal(new Rect(0f, 0f, 1f, 1f), cam.rect);
    }

    [Fact]
    public void TheScreenComesFromADownloadedBundleUnlessDebug()
    {
        Game.Bundle("BundleA");
        try
        {
            Assert.Equal("BundleA", Game.Loading().uiView.UI.name);
            // With IsDebug set, the screen comes from the Resources prefab named LoadingView even
            // though a bundle exists. The finally block resets both for later tests.
            GameStart.Instance.IsDebug = true;
            Assert.Equal("LoadingView", Game.Loading().uiView.UI.name);
        }
        finally
        {
            GameStart.Instance.IsDebug = false;
            Game.Bundle(null);
        }
    }
}
