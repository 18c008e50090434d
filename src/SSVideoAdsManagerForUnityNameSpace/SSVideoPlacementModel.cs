/*
 * Groups the placement-id records that share one placement key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SSVideoAdsManagerForUnityNameSpace
{
    public sealed class SSVideoPlacementModel
    {
        public string placementKey;
        public List<SSVideoPlacementIdModel> placementIdsArray;

        /// <summary>
        /// Stores the list reference as given, so later changes to the caller's list show up here
        /// as well.
        /// </summary>
        public SSVideoPlacementModel(string placementKey, List<SSVideoPlacementIdModel> placementIdsArray)
        {
            this.placementKey = placementKey;
            this.placementIdsArray = placementIdsArray;
        }
    }
}
