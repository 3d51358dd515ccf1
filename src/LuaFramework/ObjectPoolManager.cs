using System.Collections.Generic;
using UnityEngine;
using Bow;

namespace LuaFramework
{
    /// <summary>
    /// Loads prefabs from the package or from downloaded bundles, and keeps released instances for the
    /// next load of their prefab.
    /// </summary>
    public class ObjectPoolManager
    {
        private Dictionary<string, Stack<GameObject>> m_pool = new Dictionary<string, Stack<GameObject>>();
        private Dictionary<GameObject, string> m_prefabNames = new Dictionary<GameObject, string>();
        private Dictionary<string, AssetBundle> m_bundles = new Dictionary<string, AssetBundle>();

        private ObjectPoolManager() { }

        /// <summary>
        /// A pooled instance of the prefab if one waits, else a new one; either way under parent and
        /// active.
        /// </summary>
        public GameObject LoadObjectByName(string name, Transform parent, bool isLoadInPackage)
        {
            GameObject go;
            Stack<GameObject> waiting;
            if (m_pool.TryGetValue(name, out waiting) && waiting.Count > 0)
            {
                go = waiting.Pop();
            }
            else
            {
                go = Object.Instantiate(LoadAsset<GameObject>(name, isLoadInPackage));
                m_prefabNames[go] = name;
            }
            go.transform.parent = parent;
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// From Resources when isLoadInPackage, else from the bundle Util.DataPath + last segment of
        /// name + ".unity3d", which is kept.
        /// </summary>
        public T LoadAsset<T>(string name, bool isLoadInPackage) where T : Object
        {
            if (isLoadInPackage)
            {
                return Resources.Load<T>(name);
            }
            string[] paths = name.Split('/');
            AssetBundle bundle;
            if (!m_bundles.TryGetValue(name, out bundle))
            {
                bundle = AssetBundle.LoadFromFile(Util.DataPath + paths[paths.Length - 1] + ".unity3d");
                m_bundles[name] = bundle;
            }
            return bundle.LoadAsset<T>(paths[paths.Length - 1]);
        }

        /// <summary>
        /// 第一个同名子物体(GameObject)，没有则为null
        /// </summary>
        public object GetChildByName(GameObject root, string name)
        {
            foreach (Transform child in root.transform)
            {
                object found = child.gameObject.name == name ? child.gameObject : GetChildByName(child.gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public void PoolDestroy(GameObject go)
        {
            go.SetActive(false);
            string name = m_prefabNames[go];
            if (!m_pool.ContainsKey(name))
            {
                m_pool[name] = new Stack<GameObject>();
            }
            m_pool[name].Push(go);
        }

        /// <summary>
        /// Destroys go and unloads the bundle it came from, if any.
        /// </summary>
        public void UnloadAssetBundle(GameObject go)
        {
            string name;
            AssetBundle bundle;
            Object.Destroy(go);
            if (m_prefabNames.TryGetValue(go, out name) && m_bundles.TryGetValue(name, out bundle))
            {
                bundle.Unload(true);
                m_bundles.Remove(name);
            }
            m_prefabNames.Remove(go);
        }

        private static ObjectPoolManager _instance;
        public static ObjectPoolManager Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = new ObjectPoolManager();
                }
                return _instance;
            }
        }
    }
}
