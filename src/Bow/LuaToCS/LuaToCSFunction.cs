/*
 * Static helpers for Lua and the views: quitting, a device model check, the camera viewport, the
 * package id and unloading an object's bundle.
 */
using UnityEngine;
using LuaFramework;

namespace Bow.LuaToCS
{
    /// <summary>
    /// C# functions that Lua and the views call.
    /// </summary>
    public static class LuaToCSFunction
    {
        public static void ExitGame()
        {
            Application.Quit();
        }

        public static bool IsIphoneX()
        {
            // True only for these two exact model strings.
            return SystemInfo.deviceModel == "iPhone10,3" || SystemInfo.deviceModel == "iPhone10,6";
        }

        public static void SetUICameraRect(Camera cam, float x, float y, float w, float h)
        {
            // Rect values are in normalized viewport units, 0 to 1 of the screen.
            cam.rect = new Rect(x, y, w, h);
        }

        public static string GetGamePackageName()
        {
            return Application.identifier;
        }

        public static void UnloadAssetBundle(GameObject go)
        {
            // Destroys go and also unloads the bundle it came from.
            ObjectPoolManager.Instance.UnloadAssetBundle(go);
        }
    }
}
