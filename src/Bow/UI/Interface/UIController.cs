/*
 * Generic controller pairing a model built in the constructor with a view built on load. Show
 * loads on first use, runs InitEventHandler and then shows the view. Hide first restores any
 * PreController. Release drops the view and clears both flags, so the next Show builds a new view.
 */
using UnityEngine;

namespace Bow.UI.Interface
{
    public abstract class UIController<Model, View> : IUIController
        where Model : UIModel, new()
        where View : UIView, new()
    {
        protected Model model;
        protected View view;

        public UIController()
        {
            model = new Model();
            model.Load();
        }

        #region 公有属性
        public View uiView
        {
            get { return view; }
        }
        public Model uiModel
        {
            get { return model; }
        }
        #endregion

        #region 父类方法
        public override void Load()
        {
            view = new View();
            // The subclass constructor must already have set sPrefabName; the view is placed under
            // AppConst.UIRoot.
            view.Load(sPrefabName, LuaFramework.AppConst.UIRoot, this);

            InitView();

            bIsLoaded = true;
        }

        public override void Release()
        {
            view.Release();
            view = null;

            bIsLoaded = false;
            bIsShow = false;
        }

        public override void Show()
        {
            if (!bIsLoaded)
                Load();
            // This runs on every Show, not only after Load, so handlers added here are added again
            // on each Show.
            InitEventHandler();
            view.Show();
            bIsShow = true;
        }

        public override void Hide()
        {
            if (PreController != null)
            {
                PreController.Show();
                PreController = null;
            }
            view.Hide();
            bIsShow = false; 
        }
        protected virtual void RemoveViewEvent()
        { }
        #endregion
    }
}
