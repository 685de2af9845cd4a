// Test base: starts the example's world afresh for each test and drives it with the README's commands.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play {
	protected Play () {
		Host.Reset();
		const BindingFlags statics = BindingFlags.NonPublic | BindingFlags.Static;
		typeof(ElsaRex.Ads.Ads).GetField("_system", statics).SetValue(null, null);
		typeof(CharacterBehaviour).GetField("_lastLevel", statics).SetValue(null, null);
		Fyber.AdNetwork.Online = true;
		Fyber.AdNetwork.Viewer = Fyber.AdEnd.Watched;
		World.Start();
	}

	protected static void Do (params string[] commands) {
		foreach ( string command in commands ) World.Command(command);
	}

	/// The open overlay of exactly that type, or null.
	protected static T Open<T> () where T : Overlay {
		return Host.Objects().Select(g => g.GetComponent<T>()).FirstOrDefault(o => o != null && o.GetType() == typeof(T) && o.isOpen());
	}

	protected static int Energy () {
		return PlayerPrefs.GetInt("stamina", 5);
	}
}
