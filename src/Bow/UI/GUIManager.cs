/*
 * Lazily created singleton that hands out one cached controller per controller type and tracks two
 * separate groups of shown controllers: plain views and scenes. Showing a controller in either
 * group first hides every controller already in that group, so each group shows one at a time.
 * Hiding a scene brings back the last remaining scene, while hiding a view does not. The Remove
 * calls release a controller and drop it from the cache, so the next property access builds a new
 * one. Init must run before any Show, Hide or Remove call, because it is what creates both lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Bow.UI.Interface;
using LuaFramework;

namespace Bow.UI
{
    public class GUIManager
    {
        /// <summary>
        /// Keyed by concrete controller type, so there is at most one controller per type; entries
        /// are added in GetController and removed in RemoveController.
        /// </summary>
        private Dictionary<Type, IUIController> _controllers = new Dictionary<Type, IUIController>();

        private GUIManager() { }

        /// <summary>
        /// Stays null until Init runs. Insertion order is kept, and a controller appears at most
        /// once because ShowView checks Contains before adding.
        /// </summary>
        private List<IUIController> m_viewList;

        private List<IUIController> m_sceneList;

        /// <summary>
        /// 进度加载界面
        /// </summary>
        public LoadingController LoadingView { get { return GetController<LoadingController>(); } }

        /// <summary>
        /// 提示弹出框
        /// </summary>
        public AlertController AlertView { get { return GetController<AlertController>(); } }       

        private void InitAllController()
        {
            m_viewList = new List<IUIController>();
            m_sceneList = new List<IUIController>();
        }

        /// <summary>
        /// 强制全部关闭，显示新的界面
        /// </summary>
        /// <param name="control"></param>
        internal void ShowView(IUIController control)
        {
            // Every listed view is hidden, including control itself when it is already listed,
            // before control is shown.
            for (int i = 0; i < m_viewList.Count; i++)
            {
                m_viewList[i].Hide();
            }

            if (!m_viewList.Contains(control))
            {
                m_viewList.Add(control);
            }
            control.Show();
        }

        /// <summary>
        /// 关闭单个界面
        /// </summary>
        /// <param name="control"></param>
        internal void HideView(IUIController control)
        {
            // Only a listed controller is hidden and removed; an unlisted one is left as it is.
            for (int i = 0; i < m_viewList.Count; i++)
            {
                if (m_viewList[i] == control)
                {
                    control.Hide();
                    m_viewList.Remove(control);
                    break;
                }
            }
        }




        internal void RemoveView(IUIController control)
        {
            for (int i = 0; i < m_viewList.Count; i++)
            {
                if (m_viewList[i] == control)
                {
                    // Release runs before removal, and RemoveController then drops the cached
                    // instance, so the next GetController for that type creates a fresh
                    // controller.
                    control.Release();
                    m_viewList.Remove(control);
                    RemoveController(control);
                    break;
                }
            }
        }

        #region 场景View
        /// <summary>
        /// 强制全部关闭，显示新的界面
        /// </summary>
        /// <param name="control"></param>
        internal void ShowScene(IUIController control)
        {
            for (int i = 0; i < m_sceneList.Count; i++)
            {
                m_sceneList[i].Hide();
            }

            // Showing a scene that is already listed does not move it to the end. For example,
            // with scenes A and B shown in that order the list is A, B; ShowScene(A) hides both,
            // shows A and leaves the list as A, B.
            if (!m_sceneList.Contains(control))
            {
                m_sceneList.Add(control);
            }
            control.Show();
        }

        /// <summary>
        /// 关闭单个界面，显示上一层界面
        /// </summary>
        /// <param name="control"></param>
        internal void HideScene(IUIController control)
        {
            for (int i = 0; i < m_sceneList.Count; i++)
            {
                if (m_sceneList[i] == control)
                {
                    control.Hide();
                    m_sceneList.Remove(control);
                    break;
                }
            }

            // Continuing that example, HideScene(A) removes A and then shows B, the last remaining
            // entry.
            if (m_sceneList.Count != 0)
            {
                m_sceneList[m_sceneList.Count - 1].Show();
            }
        }

        /// <summary>
        /// 释放并移除单个界面
        /// </summary>
        /// <param name="control"></param>
        internal void RemoveScene(IUIController control)
        {
            for (int i = 0; i < m_sceneList.Count; i++)
            {
                if (m_sceneList[i] == control)
                {
                    control.Release();
                    m_sceneList.Remove(control);
                    RemoveController(control);
                    break;
                }
            }
        }
        #endregion

        /// <summary>
        /// The first access for a type creates the controller with its parameterless constructor
        /// and caches it; later accesses return that same instance, so reading AlertView twice
        /// yields one controller.
        /// </summary>
        private T GetController<T>() where T : IUIController, new()
        {
            Type type = typeof(T);
            IUIController controller = null;
            if (!_controllers.TryGetValue(type, out controller))
            {
                controller = new T();
                _controllers.Add(type, controller);
            }
            return (T)controller;
        }

        private void RemoveController(IUIController control)
        {
            // The break right after Remove ends the loop before the enumerator moves on over the
            // changed dictionary.
            foreach (KeyValuePair<Type, IUIController> kvp in _controllers)
            {
                if (kvp.Value == control)
                {
                    _controllers.Remove(kvp.Key);
                    break;
                }
            }
        }


        internal void Init()
        {
            InitAllController();
        }


        private static GUIManager _instance;
        public static GUIManager Instance
        {
            get
            {
                // Created on first access, with no locking.
                if (null == _instance)
                {
                    _instance = new GUIManager();
                }
                return _instance;
            }
        }
    }
}
