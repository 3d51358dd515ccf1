/*
 * Static state that needs no instance; its one flag starts false.
 */
namespace LuaFramework
{
    public class GameManager
    {
        /// <summary>
        /// 玩家已同意下载热更新
        /// </summary>
        public static bool ConfirmHotUpdate;
    }
}
