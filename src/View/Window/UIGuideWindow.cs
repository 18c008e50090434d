/*
 * Runs a step-by-step tutorial overlay whose layout is read from the JSON resource
 * Data/guide_position. Each step masks around a named scene object and places a message sprite and
 * a guide character. A "guideStep" plus index pref is set to 1 once a step is shown. An in-memory
 * insideTrigger flag passes from each shown step to the next, so steps after Start are offered in
 * enum order. A separate "guideStep_showing" pref records that a guide has been put on screen.
 */
using UnityEngine;
using UIFrameWork;
using UIFrameWork.Model;
using View.Data;

namespace View.Window
{
    public class UIGuideWindow : UIWindowBase
    {
        public GameObject _guideMessage;
        public GameObject _guidePerson;
        public UIMaskWidget _mask;
        /// <summary>
        /// Static and loaded in InitWindowOnAwake. Until then it is null, and CheckNeedShowGuide
        /// can only pass the Start step.
        /// </summary>
        private static Entity.Guide.GuideStepList _guideStepList;
        private GuideStep _curGuideStep;

        public static bool CheckNeedShowGuide(GuideStep guideStep)
        {
            // An absent pref reads as 0, so a step that was never shown passes this check.
            if (PlayerPrefs.GetInt("guideStep" + (int) guideStep) == 0)
            {
                if (guideStep == GuideStep.Start)
                {
                    return true;
                }

                // The list is indexed by enum value, so the JSON entries must follow the GuideStep
                // order.
                if (_guideStepList != null && _guideStepList.guideSteps[(int) guideStep].insideTrigger)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool CheckGuideIsShowing()
        {
            return PlayerPrefs.GetInt("guideStep_showing") == 1;
        }

        public static void SetGuideIsShowState(bool isShowing)
        {
            PlayerPrefs.SetInt("guideStep_showing", isShowing ? 1 : 0);
        }


        protected override void SetWindowId()
        {
            this.ID = WindowID.WindowID_Guide;
        }

        protected override void InitWindowCoreData()
        {
            base.InitWindowCoreData();
            this.windowData.windowType = UIWindowType.Fixed;
            this.windowData.showMode = UIWindowShowMode.DoNothing;
            this.windowData.navigationMode = UIWindowNavigationMode.IgnoreNavigation;
        }

        public override void InitWindowOnAwake()
        {
            base.InitWindowOnAwake();
            TextAsset txt = Resources.Load("Data/guide_position") as TextAsset;
            if (txt != null)
            {
                string content = txt.text;
                _guideStepList = JsonUtility.FromJson<Entity.Guide.GuideStepList>(content);
            }

            this.InitWindowCoreData();
        }

        public override void ShowWindow(BaseWindowContextData contextData = null)
        {
            DataGuideStep data = contextData as DataGuideStep;
            int index = (int) data.GuideStep;
            // While the window is active, only Start (index 0) gets past this check; other step
            // requests are ignored.
            if (base.gameObject.activeInHierarchy && index != 0)
            {
                return;
            }

            // The step must be triggered and not yet seen; otherwise the window is hidden without
            // showing anything.
            if (_guideStepList.guideSteps[index].insideTrigger &&
                PlayerPrefs.GetInt("guideStep" + index, 0) == 0)
            {
                base.ShowWindow(contextData);
                this.ShowGuide(data.GuideStep);
            }
            else
            {
                this.HideWindowDirectly();
            }
        }

        public void ShowGuide(GuideStep guideStep)
        {
            int index = (int) guideStep;
            Entity.Guide.GuideStepList.GuideStep step = _guideStepList.guideSteps[index];
            _curGuideStep = guideStep;
            string objectName = step.highlightName;
            GameObject highlightObject = GameObject.Find(objectName);
            // If the target object is not in the scene, the window hides without marking the step
            // seen, so the step stays pending.
            if (highlightObject == null)
            {
                this.HideWindowDirectly();
                return;
            }

            SetGuideIsShowState(true);

            // With fewer than four offsets, the mask uses a default margin of 10 around the
            // target.
            if (step.hightlightPosionOffset == null || step.hightlightPosionOffset.Count < 4)
            {
                _mask.SetAnchor(highlightObject, -10, -10, 10, 10);
            }
            else
            {
                _mask.SetAnchor(highlightObject, step.hightlightPosionOffset[0], step.hightlightPosionOffset[1],
                    step.hightlightPosionOffset[2], step.hightlightPosionOffset[3]);
            }

            _guideMessage.GetComponent<UISprite>().spriteName = step.guideMessageName;
            _guideMessage.GetComponent<UISprite>().MakePixelPerfect();
            _guideMessage.transform.localPosition = new Vector3(step.guideMessagePosition[0],
                step.guideMessagePosition[1], step.guideMessagePosition[2]);

            _guidePerson.GetComponent<UISprite>().spriteName = step.guidePerson;
            _guidePerson.GetComponent<UISprite>().MakePixelPerfect();
            _guidePerson.transform.localPosition = new Vector3(step.guidePersonPosition[0], step.guidePersonPosition[1],
                step.guidePersonPosition[2]);
            // Marks the step seen and passes the trigger to the next step; the last step has no
            // next step to pass it to.
            PlayerPrefs.SetInt("guideStep" + index, 1);
            step.insideTrigger = false;
            if (index + 1 < _guideStepList.guideSteps.Count)
            {
                _guideStepList.guideSteps[index + 1].insideTrigger = true;
            }
        }

        protected override void OnWindowHide()
        {
            // Reports the step shown last when the window hides.
            BaseCore.Singleton.Singleton<NorsaRia.Scripts.Module.Analysis.TrackCenter>.Instance.OnGuideClick(_curGuideStep);
        }

        /// <summary>
        /// 引导从属ID
        /// </summary>
        public enum GuideStep
        {
            /// <summary>
            /// The values 0 to 4 index both guideSteps and the "guideStep" pref keys, so reordering
            /// the members would change which saved progress and layout each one refers to.
            /// </summary>
            Start,
            Spin,
            CashSpin,
            CoinBar,
            Claim
        }
    }
}
