using UnityEngine;

// The analytics service is not here: each event is logged as a line.
public static class MyAnalytics
{
	public static void LogSuccess(string action)
	{
		Debug.Log("Analytics success: " + action);
	}

	public static void LogWTF(string who, string what)
	{
		Debug.Log("Analytics WTF: " + who + " " + what);
	}

	public static void LogClick(string action, string category)
	{
		Debug.Log("Analytics " + category + ": " + action);
	}

	public static void LogFail(string action, string category)
	{
		Debug.Log("Analytics " + category + ": " + action);
	}
}
