/*
 * Base for UI data models, with empty Load and Release hooks.
 */
namespace Bow.UI.Interface
{
    public abstract class UIModel
    {
        internal virtual void Load()
        { }

        internal virtual void Release()
        { }
    }
}
