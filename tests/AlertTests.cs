/*
 * Checks the shared alert view: what it shows, how it goes back to the pool, and what its confirm
 * button does for each alert type. Each test opens the alert through Open and clicks through
 * Game.Click. The reconnect tests first call Server, whose listener decides whether the reconnect
 * succeeds, and so whether the marker file that Main.lua writes appears.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using Bow;
using Bow.UI;
using LuaFramework;
using UnityEngine;
using Xunit;

public class AlertTests
{
    /// <summary>
    /// The alert is removed before SetData and shown after it, so the alert on screen carries this
    /// data and is the only view.
    /// </summary>
    static AlertController Open(AlertType type)
    {
        Game.Gui.ShowView(Game.Gui.AlertView);
        Game.Gui.RemoveView(Game.Gui.AlertView);
        Game.Gui.AlertView.SetData("Title", "Desc", "OK", type);
        Game.Gui.ShowView(Game.Gui.AlertView);
        return Game.Gui.AlertView;
    }

    /// <summary>
    /// Points the settings at a loopback port, listening or not, and writes a Main.lua that leaves a
    /// file; returns that file's path.
    /// </summary>
    static string Server(TcpListener server)
    {
        // Port 0 lets the system choose a free port, which is read back for AppConst. Deleting the
        // marker first means only this test's Lua run can create it.
        server.Start();
        AppConst.SocketAddress = IPAddress.Loopback.ToString();
        AppConst.SocketPort = ((IPEndPoint)server.LocalEndpoint).Port;
        string started = Util.DataPath + "started";
        File.Delete(started);
        Directory.CreateDirectory(Util.DataPath + "lua");
        File.WriteAllText(Util.DataPath + "lua/Main.lua", "function Main() io.open('" + started + "', 'w'):close() end");
        return started;
    }

    [Fact]
    public void ItShowsItsDataAboveAMaskAndHideReturnsItToThePool()
    {
        AlertController alert = Open(AlertType.ServerMaintenance);
        GameObject ui = alert.uiView.UI;
        Assert.Equal("Title", Game.Text(ui, "TitleTxt"));
        Assert.Equal("Desc", Game.Text(ui, "DescTxt"));
        Assert.Equal("OK", Game.Text(ui, "BtnLabel"));
        Assert.Equal(21, ui.GetComponent<UIPanel>().depth);
        Assert.True(Game.Child(ui, "GameMask").activeInHierarchy);
        alert.Hide();
        // Hide only deactivates the object; Show takes the same object back and fills it with the
        // new data.
        Assert.False(ui.activeSelf);
        alert.SetData("Update", "New version", "Shop", AlertType.GoToShopUpdateAPP);
        alert.Show();
        Assert.Same(ui, alert.uiView.UI);
        Assert.True(ui.activeInHierarchy);
        Assert.Equal("Update", Game.Text(ui, "TitleTxt"));
        Assert.Equal("New version", Game.Text(ui, "DescTxt"));
        Assert.Equal("Shop", Game.Text(ui, "BtnLabel"));
        Game.Log.Clear();
        // The button follows the type from the latest SetData, here the shop update.
        Game.Click(ui, "ConfirmBtn");
        Assert.Equal(new[] { "Android: com.unity3d.player.UnityPlayer.currentActivity.launchAppDetail()" }, Game.Log);
    }

    [Fact]
    public void ConnectServerFailReconnectsHidesTheAlertAndStartsLua()
    {
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        string started = Server(server);
        AlertController alert = Open(AlertType.ConnectServerFail);
        Game.Click(alert.uiView.UI, "ConfirmBtn");
        // The listener is stopped only after the click, so the reconnect finds the port listening.
        server.Stop();
        Assert.False(alert.IsShow);
        Assert.True(File.Exists(started));
    }

    [Fact]
    public void ARefusedConnectionHidesTheAlertAndStartsNoLua()
    {
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        string started = Server(server);
        // The listener is stopped before the click, so the connection is refused.
        server.Stop();
        AlertController alert = Open(AlertType.ConnectServerFail);
        Game.Click(alert.uiView.UI, "ConfirmBtn");
        Assert.False(alert.IsShow);
        Assert.False(File.Exists(started));
    }

    [Theory]
    [InlineData(AlertType.ServerMaintenance, "quit")]
    [InlineData(AlertType.GoToShopUpdateAPP, "Android: com.unity3d.player.UnityPlayer.currentActivity.launchAppDetail()")]
    [InlineData((AlertType)9, null)]
    public void TheButtonActsByType(AlertType type, string effect)
    {
        AlertController alert = Open(type);
        Game.Log.Clear();
        // Quitting is logged as "quit" and then unhooked for later tests. The value 9 cast to
        // AlertType logs nothing, and none of these types hides the alert.
        Application.quitting = () => Game.Log.Add("quit");
        Game.Click(alert.uiView.UI, "ConfirmBtn");
        Application.quitting = null;
        Assert.Equal(effect == null ? new string[0] : new[] { effect }, Game.Log);
        Assert.True(alert.IsShow);
    }
}
