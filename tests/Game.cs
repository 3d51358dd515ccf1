using System;
using System.Collections.Generic;
using System.IO;
using Bow.UI;
using LuaFramework;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the host starts it, once for all tests, since its managers are singletons.
/// </summary>
static class Game
{
    public static readonly List<string> Log = new List<string>();
    /// <summary>
    /// What the start logged, then the screen it opened.
    /// </summary>
    public static string FirstScreen;

    static Game()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.identifier = "com.bow.loe.android";
        Application.logMessageReceived += Log.Add;
        new GameObject("GameStart").AddComponent<GameStart>();
        Run(1f);
        FirstScreen = string.Join("\n", Log) + "\n" + Engine.Describe(AppConst.UIRoot);
    }

    public static GUIManager Gui { get { return GUIManager.Instance; } }

    /// <summary>
    /// A loading screen built anew, shown as the only view.
    /// </summary>
    public static LoadingController Loading()
    {
        Gui.ShowView(Gui.LoadingView);
        Gui.RemoveView(Gui.LoadingView);
        Gui.ShowView(Gui.LoadingView);
        return Gui.LoadingView;
    }

    /// <summary>
    /// Writes the downloaded bundle of the loading screen, its root named root; null deletes it.
    /// </summary>
    public static void Bundle(string root)
    {
        string bundle = Bow.Util.DataPath + "LoadingView.unity3d";
        File.Delete(bundle);
        if (root != null)
        {
            string prefab = File.ReadAllText(AppContext.BaseDirectory + "Resources/UI/LoadingView.txt");
            File.WriteAllText(bundle, prefab.Replace("LoadingView UIPanel", root + " UIPanel"));
        }
    }

    public static void Run(float seconds)
    {
        for (float t = 0f; t < seconds - 0.01f; t += 0.1f)
        {
            Engine.Step(0.1f);
        }
    }

    public static GameObject Child(GameObject ui, string name)
    {
        return (GameObject)ObjectPoolManager.Instance.GetChildByName(ui, name);
    }

    public static string Text(GameObject ui, string name)
    {
        return Child(ui, name).GetComponent<UILabel>().text;
    }

    public static void Click(GameObject ui, string name)
    {
        Child(ui, name).SendMessage("OnClick");
    }
}
