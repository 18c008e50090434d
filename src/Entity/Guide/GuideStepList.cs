/*
 * Serializable list of guide steps, each naming a highlight, a guide person and an optional
 * message, with their pixel positions kept as integer lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Entity.Guide
{
    /// <summary>
    /// Serializable, so Unity's JsonUtility and inspector can read and write its public fields.
    /// </summary>
    [System.Serializable]
    public class GuideStepList
    {
        public List<GuideStep> guideSteps;


        /// <summary>
        /// 像素位置坐标
        /// </summary>
        [System.Serializable]
        public class GuideStep
        {
            public bool insideTrigger;
            public bool outsideTrigsger;
            public string highlightName;
            public string guidePerson;
            public bool needGuideMessage;
            public string guideMessageName;
            public List<int> guideMessagePosition;
            public List<int> guidePersonPosition;
            public List<int> highlightPosition;
            public List<int> hightlightPosionOffset;
        }
    }
}
