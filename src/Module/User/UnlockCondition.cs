namespace Module.User
{
    /// <summary>
    /// One unlock rule. limit is the number the condition is checked against, and toast is the
    /// message shown for it.
    /// </summary>
    [System.Serializable]
    public class UnlockCondition
    {
        /// <summary>
        /// is unlock
        /// </summary>
        public bool active;

        /// <summary>
        /// 目标
        /// </summary>
        public string target;

        /// <summary>
        /// 条件
        /// </summary>
        public string condition;

        /// <summary>
        /// 条件数值
        /// </summary>
        public int limit;

        /// <summary>
        /// 描述
        /// </summary>
        public string desc;

        /// <summary>
        /// toast
        /// </summary>
        public string toast;
    }
}
