namespace GiftCore
{
	/// <summary>
	/// Reply of the native side to a CallNative request, handed the response of _PlatformCallback.
	/// </summary>
	public delegate void Callback(PlatformResponse response);
}
