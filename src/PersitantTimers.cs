using UnityEngine;
using System;
using System.Globalization;

public class PersitantTimers {

	/// <summary>
	/// Keeps an existing start time unless overwrite is true.
	/// </summary>
	public static void startCounter (string id, bool overwrite = false) {
		string resultString = PlayerPrefs.GetString(id);

		if ( resultString == null || resultString == String.Empty || overwrite ) {
			// UTC time stored as text in the invariant culture's format, so a change of the device's
			// language still parses it.
			PlayerPrefs.SetString(id, DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));
		}
	}

	public static void resetCounter (string id) {
		startCounter(id, true);
	}

	public static int getPassedSeconds (string id) {
		string resultString = PlayerPrefs.GetString(id);
		string timeNowString = DateTime.UtcNow.ToString(CultureInfo.InvariantCulture);

		if ( resultString == null || resultString == String.Empty ) {
			//if timer has not been set, set it and return 0
			resultString = timeNowString;
			PlayerPrefs.SetString(id, timeNowString);			
		}

		DateTime oldDate = DateTime.Parse(resultString, CultureInfo.InvariantCulture);
		DateTime newDate = DateTime.Parse(timeNowString, CultureInfo.InvariantCulture);

		// Cast to int, so the result is whole seconds.
		int durationSeconds = (int)(newDate - oldDate).TotalSeconds;
		return durationSeconds;
	}
}
