/*
 * Wraps native functions linked into the iOS app behind instance methods that pass arguments and
 * results through unchanged. It covers container setup with a timeout and a debug flag, typed
 * reads by key, pushing to and reading from the data layer, refresh, the default check and the
 * last refresh time.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class GTMIOSProxy {

	/// <summary>
	/// "__Internal" makes the runtime look the symbol up in the app binary itself rather than in a
	/// separate library, so these calls resolve only where the native code is statically linked.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _Initialize(string containerId, double timeout, bool isDebug);

	[DllImport("__Internal")]
	private static extern string _StringForKey(string key);

	[DllImport("__Internal")]
	private static extern bool _BoolForKey(string key);

	[DllImport("__Internal")]
	private static extern double _DoubleForKey(string key);

	[DllImport("__Internal")]
	private static extern long _LongForKey(string key);

	[DllImport("__Internal")]
	private static extern void _PushValueToDataLayer(string key, string value);

	[DllImport("__Internal")]
	private static extern void _Refresh();

	[DllImport("__Internal")]
	private static extern bool _IsDefault();

	[DllImport("__Internal")]
	private static extern string _GetValueFromDataLayer(string key);

	[DllImport("__Internal")]
	private static extern double _LastRefreshTime();

	/// <summary>
	/// Passes the container id, timeout and debug flag straight to the native side.
	/// </summary>
	public void Initialize(string contrainerId, double timeout, bool isDebug) {
		_Initialize(contrainerId, timeout, isDebug);
	}

	public string StringForKey(string key) {
		return _StringForKey(key);
	}

	public bool BoolForKey(string key) {
		return _BoolForKey(key);
	}

	public double DoubleForKey(string key) {
		return _DoubleForKey(key);
	}

	public long LongForKey(string key) {
		return _LongForKey(key);
	}

	public void PushValueToDataLayer(string key, string value) {
		_PushValueToDataLayer(key, value);
	}

	public void Refresh() {
		_Refresh();
	}

	public bool IsDefault() {
		return _IsDefault();
	}

	public string GetValueFromDataLayer(string key) {
		return _GetValueFromDataLayer(key);
	}

	public double LastRefreshTime() {
		return _LastRefreshTime();
	}
}
