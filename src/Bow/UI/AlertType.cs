/*
 * Alert kinds: server connection failure, server maintenance, and an app update from the shop.
 */
namespace Bow.UI
{
    public enum AlertType
    {
        ConnectServerFail,
        ServerMaintenance,
        GoToShopUpdateAPP,
    }
}
