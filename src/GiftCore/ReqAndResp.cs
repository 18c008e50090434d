/*
 * Native reply envelope: the echoed request JSON, whose unique_id selects the callback, plus the
 * response.
 */
using System;
using UnityEngine;

namespace GiftCore
{
    [Serializable]
    public class ReqAndResp
	{
		public string req;
		public PlatformResponse resp;
	}
}
