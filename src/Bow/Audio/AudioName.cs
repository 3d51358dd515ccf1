/*
 * Clip names; AudioManager.PlayBgMusic loads "Audio/" plus the member's name, so Login gives
 * "Audio/Login".
 */
namespace Bow.Audio
{
    public enum AudioName
    {
        Login,
    }
}
