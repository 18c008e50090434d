/*
 * Request payload whose unique_id lets PlatformHelper match a native reply.
 */
using System;
using UnityEngine;

namespace GiftCore
{
    [Serializable]
	public class BaseRequest
	{
		public string unique_id;

		public BaseRequest()
		{
		}
	}
}
