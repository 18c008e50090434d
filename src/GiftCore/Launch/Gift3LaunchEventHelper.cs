/*
 * Sends launch-flow analytics events through an EventLogger delegate that must be assigned first;
 * each method returns silently while it is null.
 */
using BaseCore.Singleton;
using UnityEngine;

namespace GiftCore.Launch{
    public class Gift3LaunchEventHelper : Singleton <Gift3LaunchEventHelper>{
        public LogLaunchEvent EventLogger;

        public void LogLaunch(string to) {
            if (EventLogger == null) {
                return;
            }
            // finish_launch is sent at most once while the PlayerPrefs flag exists. The flag is
            // written only after a send, so a call made while the logger is unset records nothing,
            // and a later call can still send the event.
            if (!PlayerPrefs.HasKey("finish_launch")) {
                EventLogger("finish_launch", "resultinfo", to);
                PlayerPrefs.SetInt("finish_launch", 1);
                PlayerPrefs.Save();
            }
        }

        public void LogFinishStarterSpin(string to) {
            if (EventLogger == null) {
                return;
            }            

            EventLogger("finish_starter_spin", "resultinfo", to);
        }

        public void LogAfterRelogin(string to) {
            if (EventLogger == null) {
                return;
            }            

            EventLogger("after_relogin", "resultinfo", to);
        }

        public void LogAppsflyerCategory(string category) {
            if (EventLogger == null) {
                return;
            }

            EventLogger("appsflyer", "category", category);            
        }        
    }
}
