using UnityEngine;
using Bow.UI;
using LuaFramework;

/// <summary>
/// The start: makes the UI root and the managers, then opens the loading screen.
/// </summary>
public class GameStart : MonoBehaviour
{
    public static GameStart Instance;

    /// <summary>
    /// 调试时界面从包内加载
    /// </summary>
    public bool IsDebug;

    void Awake()
    {
        Instance = this;
        AppConst.UIRoot = ObjectPoolManager.Instance.LoadObjectByName("UIRoot", null, true).transform;
        AppFacade.Instance.AddManager<LuaManager>("LuaScriptMgr");
        GUIManager.Instance.Init();
        GUIManager.Instance.ShowView(GUIManager.Instance.LoadingView);
    }
}
