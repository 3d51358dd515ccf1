using UnityEngine;

namespace LuaFramework
{
    public class AppConst
    {
        /// <summary>
        /// 界面根节点，由GameStart创建
        /// </summary>
        public static Transform UIRoot;

        /// <summary>
        /// The game server that SocketManager connects to, set by whoever runs the game.
        /// </summary>
        public static string SocketAddress;
        public static int SocketPort;
    }
}
