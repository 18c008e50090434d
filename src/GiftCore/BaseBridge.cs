/*
 * Base for singleton MonoBehaviour bridges. Awake keeps the object across scenes, builds a
 * PlatformHelper for the subclass's bridge name, then runs the subclass hook.
 */
using BaseCore.Singleton;
using UnityEngine;

namespace GiftCore
{
	public abstract class BaseBridge<T> : MonoSingleton<T> where T : BaseBridge<T>
	{
		protected abstract string getBridgeName();

		protected PlatformHelper _platformHelper;

		void Awake()
		{
			DontDestroyOnLoad(gameObject);
			_platformHelper = new PlatformHelper(getBridgeName());
            DoInitOnAwake();
		}

		public void _PlatformCallback(string reqAndRespStr)
		{
			_platformHelper._PlatformCallback(reqAndRespStr);
		}

        protected virtual void DoInitOnAwake(){}

    }
}
