/*
 * Window context data with one flag, noMoreNextGame, false by default.
 */
using Module;

namespace View.Data
{
	public class DataMapToHome : UIFrameWork.Model.BaseWindowContextData
	{
		public DataMapToHome() { }
		public bool noMoreNextGame = false;
	}
}
