using System.Collections.Generic;

namespace SSVideoAdsManagerForUnityNameSpace {
    public static class SafeDictionaryExtension {

        /// <summary>
        /// Dictionary 扩展方法，添加数据方法
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="dic"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool SafeAdd<TKey, TValue>(this Dictionary<TKey, TValue> dic, TKey key, TValue value)
        {
            // A null key, an existing key or a null value all return false and leave the
            // dictionary unchanged, so Add never throws for a duplicate key.
            if (key == null || dic.ContainsKey(key) || value == null)
            {
                return false;
            }
            dic.Add(key, value);
            return true;
        }

        /// <summary>
        /// Dictionary 扩展方法，获取对应数据方法
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="dict"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static TValue SafeGetValue<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue defaultValue = default(TValue))
        {
            // A null or missing key yields defaultValue instead of throwing; with no default given
            // that is default(TValue), e.g. 0 for int.
            return key != null && dict.ContainsKey(key) ? dict[key] : defaultValue;
        }

        /// <summary>
        /// Dictionary 扩展方法，删除对应数据方法
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="dict"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static void SafeRemove<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key)
        {
            // A null key is checked first because ContainsKey throws on null; removing a missing
            // key does nothing.
            if (key != null && dict.ContainsKey(key))
            {
                dict.Remove(key);
            }
        }
   }
}
