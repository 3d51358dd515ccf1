/*
 * Registry of managers kept by name: AddManager builds a manager with its parameterless
 * constructor and stores it, and GetManager returns it as the requested type.
 */
using System.Collections.Generic;

namespace LuaFramework
{
    /// <summary>
    /// Holds the managers by name.
    /// </summary>
    public class AppFacade
    {
        private Dictionary<string, object> m_managers = new Dictionary<string, object>();

        private AppFacade() { }

        public T AddManager<T>(string name) where T : new()
        {
            T manager = new T();
            // A name already in use is overwritten, and the old manager is dropped.
            m_managers[name] = manager;
            return manager;
        }

        public T GetManager<T>(string name) where T : class
        {
            object manager;
            // An unknown name leaves manager null, and 'as' gives null for a stored object that is
            // not a T, so both cases return null instead of throwing.
            m_managers.TryGetValue(name, out manager);
            return manager as T;
        }

        private static AppFacade _instance;
        public static AppFacade Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = new AppFacade();
                }
                return _instance;
            }
        }
    }
}
