/*
 * Gives each type argument one shared instance, created through its parameterless constructor when
 * the closed generic type initializes.
 */
using UnityEngine;
namespace BaseCore.Singleton
{
    //普通单例，无继承MonoBebavior
    public class Singleton<T> 
    {
        private static readonly T instance = System.Activator.CreateInstance<T>();

        public static T Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
