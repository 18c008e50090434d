/*
 * Holds shared constants, including the PlayerPrefs key for MoneyManager's coin balance.
 */
using UnityEngine;

namespace g3_lib
{
	public class G3LibConstant
	{
		public const string G3_LIB_NAME = "Plane";
		public const string KEY_GOOD_USER_COINS = "local_coins";
	}
}
