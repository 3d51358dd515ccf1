/*
 * Editions of the game; ConfigManager.PackageNameDic maps each one to its package id.
 */
namespace Bow.Data
{
    /// <summary>
    /// 各版本的包
    /// </summary>
    public enum PackageNameType
    {
        Ruler_IOS,
        Ruler_Android,
        GAA_Android,
        LOE_Android,
        LOE_IOS,
        LOE_Android_Elited,
        LOE_Iran_Android,
        LOE_Arab_Android,
    }
}
