/*
 * Base view that loads a prefab instance from the object pool, binds fields marked with UIWidget
 * to children found by name, and shows or hides by toggling that instance. Subclasses call
 * LoadUIWidget only after ui exists, because the binding searches under ui. An optional mask
 * object is loaded once under ui and toggled with SetMaskShow. Release destroys the instance
 * immediately, then unloads unused assets and forces a garbage collection.
 */
using System;
using UnityEngine;
using Bow.Data;
using LuaFramework;

namespace Bow.UI.Interface
{
    public abstract class UIView
    {
        protected UIView() { }
        [AttributeUsage(AttributeTargets.Field)]
        protected class UIWidgetAttribute : Attribute
        {
            public readonly string WidgetName;

            public UIWidgetAttribute(string widgetName)
            {
                WidgetName = widgetName;
            }
        }

        protected IUIController uiControl;
        protected string prefabName;
        protected GameObject ui;

        /// <summary>
        /// 灰色遮罩层
        /// </summary>
        protected GameObject m_mask;

        public GameObject UI
        {
            get { return ui; }
        }
        /// <summary>
        /// 加载界面
        /// </summary>
        /// <param name="prefabName">UIView的Prefab全名</param>
        internal virtual void Load(string prefabName, Transform root, IUIController control)
        {
            uiControl = control;
            // Any previous instance is destroyed before a new one is loaded, so Load can be called
            // again on the same view.
            if (ui != null)
            {
                GameObject.Destroy(ui);
            }
            ui = ObjectPoolManager.Instance.LoadObjectByName(prefabName, root, false);
            this.prefabName = prefabName;
            ui.transform.localPosition = Vector3.zero;
            ui.transform.localScale = Vector3.one;
            LoadUIWidget();
        }

        /// <summary>
        /// 创建一个遮罩层
        /// </summary>
        public virtual void CreatMask()
        {
            // The mask is loaded only on the first call; later calls only reset its position and
            // scale.
            if (m_mask == null)
            {
                m_mask = ObjectPoolManager.Instance.LoadObjectByName(PrefabsName.GameMask, ui.transform, true);
            }
            m_mask.transform.localPosition = Vector3.zero;
            m_mask.transform.localScale = Vector3.one;
        }

        internal virtual void Release()
        {
            ui.transform.parent = null;
            GameObject.DestroyImmediate(ui);
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

        internal virtual void Show()
        {
            ui.SetActive(true);
        }

        internal virtual void Hide()
        {
            ui.SetActive(false);
        }

        protected void SetMaskShow(bool flag)
        {
            if (m_mask != null)
            {
                m_mask.SetActive(flag);
            }
        }

        internal virtual void SetDepth(int nDepthIndex)
        {
            // Depth is set only when the root carries a UIPanel; otherwise the call does nothing.
            if (ui.GetComponent<UIPanel>() != null)
            {
                ui.GetComponent<UIPanel>().depth = nDepthIndex;
            }

        }

        /// <summary>
        /// 加载界面预设以及获取动态生成组件
        /// </summary>
        protected void LoadUIWidget()
        {
            Bow.Util.ReflectionHelper.MemberProcessor<UIWidgetAttribute> processor = delegate(System.Reflection.MemberInfo m, UIWidgetAttribute attr)
            {
                var fieldInfo = m as System.Reflection.FieldInfo;
                var value = ObjectPoolManager.Instance.GetChildByName(ui, attr.WidgetName);
                // A name with no matching child leaves the field unchanged and possibly null,
                // which is why LoadingView null-checks its logos.
                if (value == null)
                {

                    return;
                }

                // When the found object is not already of the field's type, it is treated as a
                // GameObject and the component of that type is fetched; a UILabel field tagged
                // TitleTxt thus receives the UILabel on that child.
                if (!fieldInfo.FieldType.Equals(value.GetType()))
                {
                    GameObject go = value as GameObject;
                    value = go.GetComponent(fieldInfo.FieldType);
                }

                fieldInfo.SetValue(this, value);
            };
            Bow.Util.ReflectionHelper.ProcessInstanceFieldWithCustomAttribute(this, processor);
        }
    }
}
