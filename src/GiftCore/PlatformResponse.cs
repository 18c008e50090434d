/*
 * A native reply: a Meta status plus a data string, such as device-info JSON.
 */
using System;
using UnityEngine;

namespace GiftCore
{
    [Serializable]
    public class PlatformResponse
	{
		public Meta meta;
		public string data;
	}
}
