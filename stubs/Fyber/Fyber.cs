// Stands in for the Fyber ad network SDK: an ad loads after a short game-time delay and plays for a few seconds.
using System;
using UnityEngine;

namespace Fyber {
	/// <summary>How the viewer ends an ad.</summary>
	public enum AdEnd { Watched, Closed, Error }

	/// <summary>
	/// The device and viewer it plays: from FYBER_ONLINE=0 and FYBER_VIEWER=closed|error at first use
	/// (default online, watched to the end); tests may set them.
	/// </summary>
	public static class AdNetwork {
		public static bool Online = Environment.GetEnvironmentVariable("FYBER_ONLINE") != "0";
		public static AdEnd Viewer = Enum.TryParse(Environment.GetEnvironmentVariable("FYBER_VIEWER"), true, out AdEnd end) ? end : AdEnd.Watched;

		/// <summary>After 1 s an ad of that type is available, or the request fails when offline.</summary>
		public static void Request (string type, Action<Ad> available, Action failed) {
			Host.After(1, () => {
				Debug.Log("Fyber: " + type + (Online ? " ad loaded" : " request failed: offline"));
				if ( Online ) {
					available(new Ad { type = type });
				} else {
					failed();
				}
			});
		}
	}

	public class Ad {
		internal string type;

		/// <summary>Plays for 3 s, then ends as the viewer setting says.</summary>
		public void Start (Action<AdEnd> finished) {
			Debug.Log("Fyber: " + type + " ad started");
			Host.After(3, () => {
				Debug.Log("Fyber: " + type + " ad ended: " + AdNetwork.Viewer);
				finished(AdNetwork.Viewer);
			});
		}
	}
}
