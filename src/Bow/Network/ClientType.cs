/*
 * Connection kinds for SocketManager, whose callback receives the int value, 1 for Main.
 */
namespace Bow.Network
{
    public enum ClientType
    {
        Main = 1,
    }
}
