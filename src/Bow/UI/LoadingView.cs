/*
 * Drives the loading screen shown while connecting, downloading hot-update files and loading.
 * LoadingController forwards each call to LoadingView and keeps the current LoadState in the
 * model. SetUpdateLabel switches the labels, the slider behaviour and the label the animated dots
 * run on for that state. Progress reaches the slider directly, through short tweens, or from
 * accumulated download sizes measured against the total set by ShowHotUpdateTips. Two coroutine
 * Tasks run the dots and the repeating slider sweep; CloseView stops both and unloads the view's
 * asset bundle when the controller releases it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LuaFramework;
using Bow.Data;
using Bow.LuaToCS;
using UnityEngine;
using Bow.UI.Interface;
using Bow.Network;


namespace Bow.UI
{
    public class LoadingController : UIController<LoadingModel, LoadingView>
    {
        public LoadingController()
        {
            sPrefabName = PrefabsName.LoadingView;
        }

        protected override void InitView()
        {
            view.Init();
        }

        /// <summary>
        /// sum defaults to 1, so a caller can pass num as a fraction; the view divides num by sum.
        /// </summary>
        public void UpdateProgress(float num, int sum = 1)
        {
            view.UpdateProgress(num, sum);
        }
        public void HotUpdateProgress(float size, bool complete = false)
        {
            view.HotUpdateProgress(size,complete);
        }
        public void ShowHotUpdateTips(float sumSize,bool showTips)
        {
            view.ShowHotUpdateTips(sumSize,showTips);
        }
        public void ShowSdkLogin()
        {
            view.ShowSdkLogin();
        }
        public void SetUpdateInfo(LoadState state)
        {
            // The view keeps its own copy of the state, which UpdateProgress reads.
            uiModel.LoadState = state;
            view.SetUpdateLabel(state);
        }

        protected override void InitEventHandler()
        {
        }
    }

    public class LoadingModel : UIModel
    {
        public LoadState LoadState;
    }


    public class LoadingView : UIView
    {
        

        [UIWidget("LogoGaa")]
        private UISprite m_logoGaa;

        [UIWidget("LogoEmpire")]
        private UISprite m_logoEmpire;

        [UIWidget("LogoER")]
        private UISprite m_logoER;

        [UIWidget("Slider")]
        private UISlider m_Slider;

        [UIWidget("Content")]
        private GameObject m_content;

        [UIWidget("Fore")]
        private UISprite m_Fore;

        [UIWidget("LoadLabel")]
        private UILabel m_loadLabel;

        [UIWidget("Progress")]
        private UILabel m_progress;

        [UIWidget("ProgressPoint")]
        private UILabel m_progressPoint;

        [UIWidget("FilesCount")]
        private UILabel m_filesCount;

        [UIWidget("FilesCountPoint")]
        private UILabel m_filesCountPoint;

        [UIWidget("HotUpdateTip")]
        private GameObject m_hotUpdateTip;

        [UIWidget("Cancelbtn")]
        private GameObject m_cancelbtn;

        [UIWidget("Confirmbtn")]
        private GameObject m_confirmbtn;

        [UIWidget("TipsLabel")]
        private UILabel m_tipsLabel;

        [UIWidget("TitleLabel")]
        private UILabel m_titleLabel;

        [UIWidget("Desc")]
        private UILabel m_desc;

        /// <summary>
        /// These are found under the two button objects in Load rather than bound by attribute.
        /// </summary>
        private UILabel m_confirmLabel;
        private UILabel m_cancelLabel;



        /// <summary>
        /// Labels under AppConst.UIRoot whose fonts Init copies onto this view's labels for two
        /// package types.
        /// </summary>
        private UILabel m_UIIran;
        private UILabel m_UIArab;

        /// <summary>
        /// Points to m_progressPoint or m_filesCountPoint depending on the last state set;
        /// UpdatePointLabel writes the dots here.
        /// </summary>
        private UILabel m_pointLabel;

        private Task m_pointTask;

        /// <summary>
        /// Ends the PlayProgressAnim loop at its next check; it is set by ShowHotUpdateTips and
        /// CloseView and never cleared in this class.
        /// </summary>
        private bool m_bStopFlag;
        private Task m_roundPlayTask;

        private LoadState m_loadState= LoadState.Connecting;

        private TweenProperty m_tweenProperty;
        private string m_point = string.Empty;
        /// <summary>
        /// m_sumSize is the total from ShowHotUpdateTips, and m_downSize is the running sum of
        /// sizes passed to HotUpdateProgress.
        /// </summary>
        private float m_sumSize;
        private float m_downSize;

        public LoadingView()
        { }
        internal override void Load(string prefabName, Transform root, IUIController control)
        {
            m_UIIran = AppConst.UIRoot.FindChild("UIFont_Iran").GetComponent<UILabel>();
            m_UIArab = AppConst.UIRoot.FindChild("UIFont_Arab").GetComponent<UILabel>();
            AudioManager.Instance.PlayBgMusic(Audio.AudioName.Login,false, true,true);
            uiControl = control;
            if (ui != null)
            {

                GameObject.Destroy(ui);
            }

            // Only the last path segment is checked, so a prefab name such as "UI/Panel" tests for
            // DataPath + "Panel.unity3d".
            string[] paths =prefabName.Split('/');
            string name = paths[paths.Length - 1];

            // The flag passed to the pool loader is true in debug mode or when that file is
            // absent.
            bool isLoadInPackage = GameStart.Instance.IsDebug || !System.IO.File.Exists(Util.DataPath + name + ".unity3d");
            ui = ObjectPoolManager.Instance.LoadObjectByName(prefabName, root, isLoadInPackage);
            this.prefabName = prefabName;
            ui.transform.localPosition = Vector3.zero;
            ui.transform.localScale = Vector3.one;

            LoadUIWidget();
            // These lookups must follow LoadUIWidget because they use the bound button objects.
            m_cancelLabel = m_cancelbtn.transform.FindChild("Label").GetComponent<UILabel>();
            m_confirmLabel = m_confirmbtn.transform.FindChild("Label").GetComponent<UILabel>();

            m_confirmLabel.text = DataManager.Instance.GetLanguageByKey("Bow03");
            m_cancelLabel.text = DataManager.Instance.GetLanguageByKey("Bow06");
            m_titleLabel.text = DataManager.Instance.GetLanguageByKey("Set24");

            // On devices LuaToCSFunction reports as iPhone X, the UI camera's viewport is set
            // through SetUICameraRect.
            if (LuaToCSFunction.IsIphoneX())
            {
                Camera cam = AppConst.UIRoot.FindChild("Camera").GetComponent<Camera>();
                LuaToCSFunction.SetUICameraRect(cam, 0.04f, 0f, 0.92f, 1f);
            }


            // Subscribed once per Load and removed again in Release.
            UIEventListener.Get(m_cancelbtn).onClick += OnCancelClickHandle;
            UIEventListener.Get(m_confirmbtn).onClick += OnConfirmClickHandle;
        }

        internal void Init()
        {
            // All logos are hidden first, so at most one is shown; a package name that matches
            // none of the listed entries leaves them all hidden.
            HideAllLogo();

            string ApkName = LuaToCSFunction.GetGamePackageName();
            if (ApkName == ConfigManager.Instance.PackageNameDic[PackageNameType.Ruler_IOS] || ApkName == ConfigManager.Instance.PackageNameDic[PackageNameType.Ruler_Android])
            {
                if (m_logoER != null)
                {
                    m_logoER.gameObject.SetActive(true);
                }
            }
            else if (ApkName == ConfigManager.Instance.PackageNameDic[PackageNameType.GAA_Android]
                     || ApkName == ConfigManager.Instance.PackageNameDic[PackageNameType.LOE_Iran_Android])
            {
                if (m_logoGaa != null)
                {
                    m_logoGaa.gameObject.SetActive(true);
                }
            }
            else if (ApkName == ConfigManager.Instance.PackageNameDic[PackageNameType.LOE_Android] || ApkName == ConfigManager.Instance.PackageNameDic[PackageNameType.LOE_IOS] || ApkName == ConfigManager.Instance.PackageNameDic[PackageNameType.LOE_Android_Elited])
            {
                if (m_logoEmpire != null)
                {
                    m_logoEmpire.gameObject.SetActive(true);
                }
            }

            // Font choice is separate from the logo branch, so the Iran package both shows the Gaa
            // logo and gets the Iran font.
            if (ApkName == ConfigManager.Instance.PackageNameDic[PackageNameType.LOE_Iran_Android])
            {
                m_loadLabel.trueTypeFont = m_UIIran.trueTypeFont;
                m_progress.trueTypeFont = m_UIIran.trueTypeFont;
                m_desc.trueTypeFont = m_UIIran.trueTypeFont;
            }
            else if(ApkName == ConfigManager.Instance.PackageNameDic[PackageNameType.LOE_Arab_Android])
            {
                m_loadLabel.trueTypeFont = m_UIArab.trueTypeFont;
                m_progress.trueTypeFont = m_UIArab.trueTypeFont;
                m_desc.trueTypeFont = m_UIArab.trueTypeFont;
            }
        }

        private void HideAllLogo()
        {
            if (m_logoGaa != null)
            {
                m_logoGaa.gameObject.SetActive(false);
            }
            if (m_logoER != null)
            {
                m_logoER.gameObject.SetActive(false);
            }
            if (m_logoEmpire != null)
            {
                m_logoEmpire.gameObject.SetActive(false);
            }
        }

        private void OnCancelClickHandle(GameObject go)
        {
            LuaToCSFunction.ExitGame();
        }
         
        private void OnConfirmClickHandle(GameObject go)
        {
            m_hotUpdateTip.SetActive(false);
            // After setting GameManager's flag, the progress display that ShowHotUpdateTips hid is
            // brought back.
            GameManager.ConfirmHotUpdate = true;
            m_Slider.gameObject.SetActive(true);
            m_content.gameObject.SetActive(true);
            
            
        }

        private string GetSizeStr(float size)
        {
            // Divides by 1024 and drops the fraction: 5632 gives 5.5, returned as "5".
            float fileSize = size / 1024f;
            return Mathf.Floor(fileSize).ToString();
        }

        public void ShowHotUpdateTips(float sumSize, bool showTips)
        {
            m_sumSize = sumSize;
            // The repeating sweep is stopped and the slider tweened from its current value to full
            // before any tip is shown.
            m_bStopFlag = true;
            TweenProperty.BeginTween(m_Slider.gameObject, "UISlider", new object[] { "value", m_Slider.value, 1, 0.5f }); 
            if (!showTips)
            {
                return;
            }
            

            m_tipsLabel.text = DataManager.Instance.GetLanguageByParams("Set81", GetSizeStr(m_sumSize));
            m_Slider.gameObject.SetActive(false);
            m_content.gameObject.SetActive(false);
            m_hotUpdateTip.SetActive(true);
            // This expects m_tweenProperty to have been assigned by a Connecting tween beforehand.
            m_tweenProperty.enabled = false;
        }

       
        public void ShowSdkLogin()
        {
            m_Slider.gameObject.SetActive(false);
            m_content.gameObject.SetActive(false);
            m_hotUpdateTip.SetActive(false);
        }

        public void SetUpdateLabel(LoadState state)
        {
            m_loadState = state;
            if (state == LoadState.UnLive)
            {
                m_loadLabel.text = DataManager.Instance.GetLanguageByKey("Bow58");
                m_filesCount.gameObject.SetActive(false);
                m_progress.gameObject.SetActive(true);
                m_pointLabel = m_progressPoint;
            }
            else if (state == LoadState.Connecting)
            {
                m_desc.text = string.Empty;
                m_loadLabel.text = DataManager.Instance.GetLanguageByKey("Bow59");
                m_filesCount.gameObject.SetActive(false);
                m_progress.gameObject.SetActive(true);
                m_pointLabel = m_progressPoint;
                // Connecting starts from empty and tweens toward 0.27; UpdateProgress may later
                // replace this tween with shorter ones.
                m_Slider.value = 0f;
                m_tweenProperty = TweenProperty.BeginTween(m_Slider.gameObject, "UISlider", new object[] { "value", m_Slider.value, 0.27f, 15 });
            }
            else if (state == LoadState.Loading)
            {
                m_desc.text = string.Empty;
                m_loadLabel.text = DataManager.Instance.GetLanguageByKey("Bow60");
                m_filesCount.gameObject.SetActive(true);
                m_progress.gameObject.SetActive(false);
                m_pointLabel = m_filesCountPoint;
                // The new sweep Task loops only while m_bStopFlag is false.
                m_roundPlayTask = new Task(PlayProgressAnim(), true);
                m_roundPlayTask.Start();
            }

            // This runs for every state, so the description cleared above ends as this localized
            // text; the dot task then restarts on the chosen label.
            m_desc.text = DataManager.Instance.GetLanguageByKey("New03");
            CreatePointTask();
        }

        private IEnumerator PlayProgressAnim()
        {
            while (!m_bStopFlag)
            {
                // Each pass sweeps the slider from 0 to 1 and waits 5.1 seconds, just past the 5
                // given to the tween, so the stop flag is checked between sweeps.
                TweenProperty.BeginTween(m_Slider.gameObject, "UISlider", new object[] { "value",0, 1, 5 });
                yield return new WaitForSeconds(5.1f);
            }
        }

        private void CreatePointTask()
        {
            // Any running dot task is stopped first, so only one task writes to m_pointLabel.
            if (m_pointTask != null)
            {
                m_pointTask.Stop();
                m_pointTask = null;
            }
            m_pointTask = new Task(UpdatePointLabel(), true);
            m_pointTask.Start();
        }

        private IEnumerator UpdatePointLabel()
        {
            while(true)
            {
                // Cycles through one, two and three dots: once three are shown the string is
                // emptied before the next dot, so "..." becomes ".".
                if (m_point.Length >= 3)
                {
                    m_point = string.Empty;
                }
                m_point += ".";
                m_pointLabel.text = m_point;
                // Each step waits one frame and then 0.8 seconds.
                yield return null;
                yield return new WaitForSeconds(0.8f);
            }
            
        }

        public void HotUpdateProgress(float size, bool complete = false)
        {
            if (m_Slider == null)
            {
                return;
            }
            if (complete)
            {
                m_Slider.value = 1;
                m_filesCount.text = string.Format("({0}%)",100);
                return;
            }
            // Sizes accumulate, so each call passes only the newly downloaded amount, and
            // ShowHotUpdateTips must have set m_sumSize first.
            m_downSize += size;
            m_Slider.value = m_downSize / m_sumSize;
        	
        	// Floors the percentage to two decimals: 1234 of 5000 gives 0.2468, times 10000 is
        	// 2468, and divided by 100 shows "(24.68%)".
        	m_filesCount.text = string.Format("({0}%)", Mathf.Floor((m_downSize / m_sumSize) * 10000) / 100); 
        }

        public void UpdateProgress(float num, int sum)
        {
            if (m_Slider == null)
            {
                return;
            }

            // UnLive sets the slider directly, Connecting tweens toward the new value, and other
            // states ignore the call; num 3 with sum 4 gives 0.75.
            if (m_loadState == LoadState.UnLive)
            {
                m_Slider.value = num / sum;
            }
            else if (m_loadState == LoadState.Connecting)
            {
                m_tweenProperty = TweenProperty.BeginTween(m_Slider.gameObject, "UISlider", new object[] { "value", m_Slider.value, num / sum,0.1f});
            }
        }

        internal override void Show()
        {
            // SetMaskShow does nothing when no mask was created.
            SetMaskShow(false);
            base.Show();
        }

        /// <summary>
        /// Unlike the base Release, this does not destroy ui itself; CloseView hands it to
        /// UnloadAssetBundle.
        /// </summary>
        internal override void Release()
        {
            UIEventListener.Get(m_cancelbtn).onClick -= OnCancelClickHandle;
            UIEventListener.Get(m_confirmbtn).onClick -= OnConfirmClickHandle;
            CloseView();
        }

        private void CloseView()
        {
            m_Slider.value = 0;
            m_Slider.gameObject.SetActive(true);
            m_content.gameObject.SetActive(true);
            if (m_pointTask != null)
            {
                m_pointTask.Stop();
                m_pointTask = null;
            }
            if (m_roundPlayTask != null)
            {
                m_roundPlayTask.Stop();
                m_roundPlayTask = null;
                // The stop flag is set here only when a sweep task existed.
                m_bStopFlag = true;
            }

            if (m_tweenProperty != null)
            {
                m_tweenProperty = null;
            }
            LuaToCSFunction.UnloadAssetBundle(ui);
            Util.ClearMemory();
        }
 
    }
}
