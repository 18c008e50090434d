using System.Collections.Generic;
using NorsaRia.Scripts;

namespace Module
{
    /// <summary>
    /// Field names are the host JSON keys JsonUtility maps, so renaming one stops it from loading.
    /// </summary>
    [System.Serializable]
    public class BigRewardConfig
    {
        /// <summary>
        /// big reward list
        /// </summary>
        public List<string> reward_list;
    }
}
