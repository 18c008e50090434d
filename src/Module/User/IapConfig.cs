using System.Collections.Generic;

namespace Module.User
{
    /// <summary>
    /// iap config
    /// </summary>
    [System.Serializable]
    public class IapConfig
    {
        /// <summary>
        /// Wrapper object, so the list can be read through JsonUtility.
        /// </summary>
        public List<IapInfo> iap_list;
    }
}
