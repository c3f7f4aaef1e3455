using UnityEngine;

/// <summary>
/// Store addresses handed to the sharing plugins.
/// </summary>
public static class Links {

	public static string GooglePlayLink = "market://details?id=com.example.lumberjack";
}
