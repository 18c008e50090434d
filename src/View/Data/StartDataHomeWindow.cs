/*
 * Window context data carrying a day's info and a two-flag close callback.
 */
using System;
using Module;

namespace View.Data
{
	public class StartDataHomeWindow : UIFrameWork.Model.BaseWindowContextData
	{
		public DayInfo DayInfo;

		public Action<bool, bool> doWhenMapWindowClosed;
	}
}
