/*
 * Writes messages to the Unity console through Debug.Log, each prefixed with a fixed tag.
 */
using UnityEngine;

namespace SSVideoAdsManagerForUnityNameSpace
{
    public class SSVideoLog
    {
        public SSVideoLog()
        {

        }

        public static void Log(string loginfo)
        {
            Debug.Log("【SSVideoLog】:" + loginfo);
        }

    }
}
