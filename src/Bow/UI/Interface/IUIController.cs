/*
 * Abstract base for UI controllers. It holds the shown and loaded flags, the prefab name that
 * subclasses set, and an optional previous controller, and declares the load, show, hide and
 * release steps.
 */
namespace Bow.UI.Interface
{
    public abstract class IUIController
    {
        protected bool bIsShow;
        protected bool bIsLoaded;
        private IUIController m_preController;
        protected string sPrefabName;
        #region 公有属性
        public bool IsShow
        {
            get { return bIsShow; }
        }
        public bool IsLoaded
        {
            get { return bIsLoaded; }
        }
        public IUIController PreController
        {
            get
            {
                return m_preController;
            }
            // Assigning a non-null controller hides it at once; UIController.Hide later shows it
            // again and then assigns null, which skips the hide.
            set
            {
                m_preController = value;
                if (m_preController != null)
                {
                    m_preController.Hide();
                }
            }
        }
        #endregion

        #region 公有方法
        public abstract void Load();
        public abstract void Show();
        public abstract void Hide();
        public abstract void Release();
        protected abstract void InitEventHandler();
        #endregion

        #region 纯虚方法
        protected abstract void InitView();
        #endregion
    }
}
