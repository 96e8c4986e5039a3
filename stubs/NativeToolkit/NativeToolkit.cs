// Stand-in for the native device bridge plug-in (NativeToolkit: the Android / iOS layer the game calls with
// JSON). A desktop has no native layer: every call is only logged, a call that returns answers an empty JSON
// object "{}", and nothing is ever sent back, so a payment is never reported as paid.
using UnityEngine;

public static class NativeToolkit
{
	public static void Init()
	{
		Debug.Log("[NativeToolkit] Init: no native layer on this desktop.");
	}

	public static void CallNativeJSON(string method, string param)
	{
		Debug.Log("[NativeToolkit] " + method + " " + param + " (no native layer: not handled)");
	}

	public static string CallNativeJSONRet(string method, string param)
	{
		Debug.Log("[NativeToolkit] " + method + " " + param + " (no native layer: answers {})");
		return "{}";
	}
}
