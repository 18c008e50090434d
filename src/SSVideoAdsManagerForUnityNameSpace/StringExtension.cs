namespace SSVideoAdsManagerForUnityNameSpace {
    public static class StringExtension {

        /// <summary>
        /// string 无效扩展方法
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNullOrEmpty(this string str)
        {
            // An extension method, so it can be called on a null reference without a
            // NullReferenceException; whitespace-only strings count as non-empty.
            return str == null || str.Length == 0 ? true : false;
        }

        /// <summary>
        ///  string 有效扩展方法
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsValid(this string str)
        {
            return !str.IsNullOrEmpty();
        }
    }
}
