using System;
using System.Collections.Generic;
using System.Net.Sockets;
using LuaFramework;

namespace Bow.Network
{
    /// <summary>
    /// One connection to the game server for each client type.
    /// </summary>
    public class SocketManager
    {
        private Dictionary<ClientType, TcpClient> m_clients = new Dictionary<ClientType, TcpClient>();

        private SocketManager() { }

        /// <summary>
        /// Connects to AppConst.SocketAddress:SocketPort, then calls back with the type and whether it
        /// connected.
        /// </summary>
        public void StartConnect(ClientType type, Action<int, bool> callback)
        {
            TcpClient client = new TcpClient();
            bool connected = true;
            try
            {
                client.Connect(AppConst.SocketAddress, AppConst.SocketPort);
                m_clients[type] = client;
            }
            catch (SocketException)
            {
                client.Close();
                connected = false;
            }
            callback((int)type, connected);
        }

        private static SocketManager _instance;
        public static SocketManager Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = new SocketManager();
                }
                return _instance;
            }
        }
    }
}
