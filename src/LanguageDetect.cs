using UnityEngine;

/// <summary>
/// The labels' language: "pl" on a Polish system, "en" on any other.
/// </summary>
public static class LanguageDetect {
	public static string GetLanguage() {
		if (Application.systemLanguage == SystemLanguage.Polish) {
			return "pl";
		}
		return "en";
	}
}
