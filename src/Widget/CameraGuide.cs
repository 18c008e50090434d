/*
 * Draws the highlight panel above the guide panel by setting its depth one higher at start. The
 * two click handlers only write to the log.
 */
using UnityEngine;

namespace Widget {
    public class CameraGuide : MonoBehaviour {
        public UIPanel highLightPanel;
        public UIPanel guidePanel;


        // Use this for initialization
        void Start() {
            highLightPanel.depth = guidePanel.depth + 1;
        }

        public void otherButtonClick() {
            Debug.Log("otherButtonClick");
        }

        public void guideButtonClick() {
            Debug.Log("guideButtonClick");
        }
    }
}
