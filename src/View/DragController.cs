using UnityEngine;

namespace View
{
    /// <summary>
    /// Springs a scroll panel back into bounds while dragging and on release.
    /// </summary>
    public class DragController : MonoBehaviour
    {
        public float Border;
        public UIScrollView ScrollView;
        // Update is called once per frame
        void Update()
        {
            // 获取当前 手指滑动的距离
            float dragOffset = this.gameObject.transform.localPosition.y;
            // 如果超出边界 则还原
            if (dragOffset > Border || dragOffset < -Border)
            {
                // The offset is measured from this object's local y, so the band is plus or minus
                // Border around zero.
                ScrollView.RestrictWithinBounds(true);
            }
        }

        /// <summary>
        /// 手指离开后弹回位置
        /// </summary>
        /// <param name="pressed"></param>
        void OnPress(bool pressed)
        {
            if (!pressed)
            {
                // On finger release this springs back to the local origin at strength 10, whatever
                // the current offset.
                SpringPanel.Begin(this.gameObject, Vector3.zero, 10);
            }
        }
    }
}
