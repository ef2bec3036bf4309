using UnityEngine;

/**
* Extends debug such that we can have conditional compiler tags around it.
*  This is useful for testing specific feature dynamically instead of having Debug call all over place.
*/
public static class ShellLog
{
	/// <summary>
	/// Calls to Warn, including their argument evaluation, are removed unless ENABLE_LOG is
	/// defined.
	/// </summary>
	[System.Diagnostics.Conditional("ENABLE_LOG")]
    public static void Warn(string x)
	{
		UnityEngine.Debug.LogWarning(x);
	}
}
