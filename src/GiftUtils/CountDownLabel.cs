/*
 * Counts a label down once per second from TimeInSecond to zero each time the component is
 * enabled, then invokes CountFinish.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


namespace GiftUtils
{
    public class CountDownLabel : MonoBehaviour
    {

        public int TimeInSecond;
        public UILabel _labelCountDown;
        private TimeSpan _timeSpan;
        public Action CountFinish;
        private readonly TimeSpan _interval = new TimeSpan(0, 0, 1);

        private void OnEnable()
        {
            // Resetting here makes every enable restart the count from the configured value.
            _timeSpan = new TimeSpan(0, 0, TimeInSecond);
            _labelCountDown.text = TimeInSecond.ToString();
            StartCoroutine(CountDown());
        }

        private IEnumerator CountDown()
        {
            // A local copy is decremented so TimeInSecond keeps its value for the next enable;
            // with 0 or less the loop is skipped and CountFinish runs immediately.
            var temp = TimeInSecond;
            while (temp > 0)
            {
                yield return new WaitForSeconds(1f);
                temp--;
                // _timeSpan moves in step with temp but is not read anywhere in this class.
                _timeSpan -= _interval;
                _labelCountDown.text = temp.ToString();
            }
            if (null != CountFinish)
            {
                CountFinish();
            }
        }
    }
}
