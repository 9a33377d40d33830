using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs each added action once its seconds have passed; GlobalFramework drives Update every frame.
/// </summary>
public static class UTimer {

	class Timer {
		public float at;
		public Action action;
	}

	static readonly List<Timer> timers = new List<Timer>();

	public static void Add(float seconds, Action action) {
		timers.Add(new Timer { at = Time.time + seconds, action = action });
	}

	public static void Update() {
		foreach (Timer t in timers.ToArray()) {
			if (Time.time >= t.at) {
				timers.Remove(t);
				t.action();
			}
		}
	}
}
