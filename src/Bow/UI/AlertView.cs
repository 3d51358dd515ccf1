/*
 * Shows a one-button alert built from a title, description, button text and AlertType. Callers set
 * the data with SetData and then call Show; on first Show the controller loads the view, and the
 * model is copied into the view both in InitView and after every Show. The close button acts by
 * type: it reconnects the main socket, exits the game, or calls launchAppDetail on the current
 * Android activity. The reconnect result hides the alert. Hide returns the instance to the pool,
 * and the next Show fetches it again.
 */
using UnityEngine;
using LuaFramework;

namespace Bow.UI
{
    public class AlertController : Interface.UIController<AlertModel, AlertView>
    {
        public AlertController()
        {
            // This must be set here because UIController.Load passes sPrefabName to the view on
            // the first Show.
            sPrefabName = PrefabsName.AlertView;
        }
        protected override void InitView()
        {
            // Init hooks the confirm button and calls the view's Show, which changes nothing at
            // this point because Load has already created ui; SetView then fills the labels.
            view.Init();
            view.SetView(model);
        }

        /// <summary>
        /// The model is copied into the view on every Show, so an alert shown again after Hide
        /// shows its new data and acts on its new type.
        /// </summary>
        public override void Show()
        {
            base.Show();
            view.SetView(model);
        }

        /// <summary>
        /// Call before Show: the model is copied into the view when the alert is shown.
        /// </summary>
        internal void SetData(string title, string desc, string btnText, AlertType type)
        {
            model.AlertType = type;
            model.Title = title;
            model.Desc = desc;
            model.BtnText = btnText;
        }

        protected override void InitEventHandler()
        {
        }
    }

    public class AlertModel : Interface.UIModel
    {
        public AlertType AlertType;
        public string Title;
        public string Desc;
        public string BtnText;
    }

    /// <summary>
    /// Named widgets are bound in Load through LoadUIWidget; m_confirmBtnLabel has no attribute and
    /// is looked up in SetView instead.
    /// </summary>
    public class AlertView : Interface.UIView
    {
        private UILabel m_confirmBtnLabel;

        [UIWidget("DescTxt")]
        private UILabel m_descLabel;

        [UIWidget("NoErrorDescTxt")]
        private UILabel m_noErrorDescTxt;

        [UIWidget("ErrorTips")]
        private UISprite m_errorTips;

        [UIWidget("TitleTxt")]
        private UILabel m_titleLabel;

        [UIWidget("ConfirmBtn")]
        private UISprite m_confirmBtn;

        /// <summary>
        /// Copied from the model in SetView and read by OnCloseHandler, so the button acts on the
        /// type from the most recent SetView.
        /// </summary>
        private AlertType alertType;

        public AlertView()
        { }
        internal override void Load(string prefabName, Transform root, Interface.IUIController control)
        {
            uiControl = control;
            if (ui != null)
            {
                GameObject.Destroy(ui);
            }
            // Unlike the base Load, this passes true to the pool loader and adds a mask through
            // CreatMask once the widgets are bound.
            ui = ObjectPoolManager.Instance.LoadObjectByName(prefabName, root, true);
            this.prefabName = prefabName;
            ui.transform.localPosition = Vector3.zero;
            ui.transform.localScale = Vector3.one;
            LoadUIWidget();
            CreatMask();
        }

        internal void Init()
        {
            UIEventListener.Get(m_confirmBtn.gameObject).onClick += OnCloseHandler;
            Show();
        }

        private void OnCloseHandler(GameObject go)
        {
            // The button's effect depends only on the stored type; for any type not listed here
            // this handler does nothing.
            if (alertType == AlertType.ConnectServerFail)
            {
                // ConnectCallback receives the result of this reconnect attempt.
                Network.SocketManager.Instance.StartConnect(Network.ClientType.Main, ConnectCallback);
            }
            else if (alertType == AlertType.ServerMaintenance)
            {
                LuaToCS.LuaToCSFunction.ExitGame();
            }
            else if (alertType == AlertType.GoToShopUpdateAPP)
            {
                // Reaches the running activity through UnityPlayer's static currentActivity field
                // and calls its launchAppDetail method.
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("launchAppDetail");
            }
        }

        private void ConnectCallback(int type, bool flag)
        {
            // The alert is hidden through GUIManager's cached AlertController whatever the result,
            // so a failed reconnect also closes it.
            GUIManager.Instance.AlertView.Hide();
            // Lua's main entry is started only when type equals 1 and the flag is true.
            if (type == 1 && flag)
            {
                AppFacade.Instance.GetManager<LuaManager>("LuaScriptMgr").StartMain();
            }
        }

        internal void SetView(AlertModel model)
        {
            alertType = model.AlertType;
            ui.GetComponent<UIPanel>().depth = 21;
            // The button label is looked up again on every SetView.
            m_confirmBtnLabel = m_confirmBtn.transform.FindChild("BtnLabel").gameObject.GetComponent<UILabel>();
            m_confirmBtnLabel.text = model.BtnText;
            m_titleLabel.text = model.Title;
            m_descLabel.text = model.Desc;
            // The layout is fixed for every alert type: the description and ErrorTips are shown
            // and NoErrorDescTxt is hidden.
            m_descLabel.gameObject.SetActive(true);
            m_noErrorDescTxt.gameObject.SetActive(false);
            m_errorTips.gameObject.SetActive(true);

        }

        internal override void Show()
        {
            // A new instance is fetched only after Hide has pooled the old one; when ui exists
            // this leaves it unchanged. A rebuilt instance sits under AppConst.UIRoot and has its
            // mask switched on.
            if (ui == null)
            {
                ui = ObjectPoolManager.Instance.LoadObjectByName(prefabName, AppConst.UIRoot, false);
                ui.transform.localPosition = Vector3.zero;
                ui.transform.localScale = Vector3.one;
                SetMaskShow(true);
            }
        }

        internal override void Hide()
        {
            if (ui != null)
            {
                // The instance goes back to the pool instead of being deactivated, and ui is
                // cleared so the next Show fetches it again.
                ObjectPoolManager.Instance.PoolDestroy(ui);
                ui = null;
            }
        }
    }
}
