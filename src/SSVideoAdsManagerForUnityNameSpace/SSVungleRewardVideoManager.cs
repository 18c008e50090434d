/*
 * Drives the Vungle SDK for reward videos and relays its events to videoDelegate. Init starts the
 * SDK, and once the SDK reports it is initialized, every given placement is loaded.
 * newestReadyIdsOrderedSet follows the SDK's latest playable state, while readyIdsOrderedSet holds
 * the ids already reported as loaded. Awake creates both sets, so Init must not run before it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SSVideoAdsManagerForUnityNameSpace
{
    public class SSVungleRewardVideoManager : SSBaseRewardVideoManager<SSVungleRewardVideoManager>
    {

        public SSVungleRewardVideoManager()
        {

        }

		HashSet<string> readyIdsOrderedSet;
		HashSet<string> newestReadyIdsOrderedSet;

		void Awake() {
			platformName = "Vungle";   
			readyIdsOrderedSet = new HashSet<string>();
			newestReadyIdsOrderedSet = new HashSet<string>();
		}

		/// <summary>
		/// Clears readyIdsOrderedSet first, then returns without touching the SDK if appId or the
		/// list is null or empty.
		/// </summary>
		public void Init(string appId, List<string> placementIds) {
			readyIdsOrderedSet.Clear ();
			if (appId == null || appId.Length == 0 || placementIds == null || placementIds.Count == 0) return;

			// The dictionary drops duplicate ids before Vungle.init, so [a, b, a] becomes [a, b];
			// the loading loop below still walks the original list.
			Dictionary<string,bool> dictionary = new Dictionary<string,bool> ();
			foreach(string placementId in placementIds) {
				dictionary [placementId] = false;
			}
			string[] keys = new string[dictionary.Keys.Count];
			dictionary.Keys.CopyTo(keys , 0);
			Vungle.init (appId,keys);

			// These handlers are attached after Vungle.init, and each call to Init adds another
			// set of them.
			Vungle.onInitializeEvent += () =>
			{
				foreach(string placementId in placementIds) {
					Vungle.loadAd(placementId);
					videoDelegate.videoDidRequest(ZFRewardVideoType.Vungle,placementId);
				}
			};
			Vungle.adPlayableEvent += (string placementID,bool adPlayable) =>
			{
				if (adPlayable) {
					newestReadyIdsOrderedSet.Add(placementID);
				} else {
					newestReadyIdsOrderedSet.Remove(placementID);
				}
				// An id reaches videoLoaded only on its first playable report, and again only
				// after onAdFinishedEvent removes it from the ready set.
				if (adPlayable && !readyIdsOrderedSet.Contains(placementID)) {
					readyIdsOrderedSet.Add(placementID);
					videoDelegate.videoLoaded(ZFRewardVideoType.Vungle,placementID);
				}
			};
			Vungle.onAdStartedEvent += (string placementID) =>
			{
				videoDelegate.videoWillStart(ZFRewardVideoType.Vungle,placementID,null);
				videoDelegate.videoDidImpression(ZFRewardVideoType.Vungle,placementID);
			};
			Vungle.onAdFinishedEvent += (string placementID , AdFinishedEventArgs args) =>
			{
				if (readyIdsOrderedSet.Contains(placementID)) {
					readyIdsOrderedSet.Remove(placementID);
				}
				videoDelegate.videoClosed(ZFRewardVideoType.Vungle,placementID);
				// After a close, any id that the SDK still lists as playable but is not marked
				// ready is announced as loaded again.
				foreach(string placementId in newestReadyIdsOrderedSet) {
					if (!readyIdsOrderedSet.Contains(placementId)) {
						readyIdsOrderedSet.Add(placementId);
						videoDelegate.videoLoaded(ZFRewardVideoType.Vungle,placementId);
					}
				}
			};

		}

        public void Play(string placementId)
        {
            Vungle.playAd(placementId);
        }


    }
}
