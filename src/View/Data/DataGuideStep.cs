/*
 * Window context data that tells the guide window which GuideStep to show.
 */
using UIFrameWork.Model;
using View.Window;

namespace View.Data
{
    public class DataGuideStep : BaseWindowContextData
    {
        public UIGuideWindow.GuideStep GuideStep; // 引导的步骤

        public DataGuideStep()
        {

        }
    }
}
