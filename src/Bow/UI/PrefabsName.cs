/*
 * Resource paths, under "UI/", of the loading view, alert view and game mask prefabs.
 */
namespace Bow.UI
{
    public static class PrefabsName
    {
        public const string LoadingView = "UI/LoadingView";
        public const string AlertView = "UI/AlertView";
        public const string GameMask = "UI/GameMask";
    }
}
