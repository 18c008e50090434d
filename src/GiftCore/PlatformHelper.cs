using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace GiftCore
{
	public class PlatformHelper
	{
		public Dictionary<string, Callback> callbacks = new Dictionary<string, Callback>();


		public PlatformHelper(string bridgeClassName)
		{
			_javaObject = new AndroidJavaObject(bridgeClassName);
		}

		private static int idCount;

		public static string createUniqueId()
		{
			// Local time to the millisecond, and a count, so two callbacks registered in the same
			// millisecond get different ids.
			return DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + (++idCount);
		}

		public void _PlatformCallback(string reqAndRespStr)
		{
			ReqAndResp reqAndResp = JsonMapper.ToObject<ReqAndResp>(reqAndRespStr);

			BaseRequest req = JsonMapper.ToObject<BaseRequest>(reqAndResp.req);

			// Replies whose id was never registered are dropped; a callback runs once and is then removed.
			if (callbacks.ContainsKey(req.unique_id)) {
				Callback callback = callbacks [req.unique_id];
				callbacks.Remove(req.unique_id);
				callback(reqAndResp.resp);
			}
		}

		private AndroidJavaObject _javaObject = null;

		public void CallNative(string methodName, BaseRequest baseRequest = null, Callback callback = null)
		{
			// With neither request nor callback the Java method is called without arguments;
			// otherwise it gets the request as JSON.
			if (callback == null && baseRequest == null)
			{   //methodName
				_javaObject.Call(methodName);
				return;
			}
			
			if (callback != null)
			{
				string unique_id = PlatformHelper.createUniqueId();
				callbacks.Add(unique_id, callback);

				if (baseRequest == null) {
					baseRequest = new BaseRequest();
				}
				baseRequest.unique_id = unique_id;
			}

            _javaObject.Call (methodName, JsonUtility.ToJson (baseRequest));

		}

        /// <summary>
        /// An explicit object[] selects this overload; its items become separate Java arguments.
        /// </summary>
        public void CallNative(string methodName, params object[] args)
        {
            _javaObject.Call(methodName, args);
        }

	}
}
