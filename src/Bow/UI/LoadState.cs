/*
 * States of the loading flow, numbered 0 to 2 in declared order.
 */
namespace Bow.UI
{
    public enum LoadState
    {
        UnLive,
        Connecting,
        Loading,
    }
}
