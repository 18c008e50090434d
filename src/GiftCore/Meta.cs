/*
 * Status block of a PlatformResponse: a numeric code and an error message.
 */
using System;
using UnityEngine;

namespace GiftCore
{
    [Serializable]
    public class Meta
	{
		public int code;
		public string error_message;
	}
}
