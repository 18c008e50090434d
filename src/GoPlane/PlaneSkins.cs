/*
 * Serializable skin data. Each entry records whether the skin is bought and selected, its price
 * and its sprite name. PlaneSkins wraps the list.
 */
using System;
using System.Collections.Generic;

namespace GoPlane
{
    [Serializable]
    public class PlaneSkinInfo {
        public bool hasBought = false;
        public bool hasChecked = false;
        public int price = 0;
        public string image_name;
    }

    [Serializable]
    public class PlaneSkins
    {
        public List<PlaneSkinInfo> plane_skin_infos;
    }
}
