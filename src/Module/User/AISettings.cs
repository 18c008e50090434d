/*
 * Serializable AI level settings: dynamic and random level flags, a random range array, start
 * level and level.
 */
namespace Module.User
{
    /// <summary>
    /// ai settings definition
    /// </summary>
    [System.Serializable]
    public class AISettings
    {
        public bool is_dynamic_level;
        public bool is_random_level;
        public int[] random_range;
        public int dynamic_start_level;
        public int level;
    }
}
