using DG.Tweening;
using UnityEngine;

namespace Widget
{
    /// <summary>
    /// Star that shows and hides by switching its GameObject's active state on and off.
    /// </summary>
    public class Star : MonoBehaviour
    {
        public void show()
        {
            gameObject.SetActive(true);
        }

        public void hide()
        {
            gameObject.SetActive(false);
        }

        public void fly()
        {
        }
    }
}
