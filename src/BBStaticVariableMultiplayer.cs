/*
 * Holds one shared static field naming which runner a scene should run.
 */
using UnityEngine;

public class BBStaticVariableMultiplayer {

	public enum RunnerToExecuteInScene {
		robot,
		dude,
		horse,
		teddybig,
		none
	}

	public static RunnerToExecuteInScene runnerToExecuteInScene;

	static BBStaticVariableMultiplayer() {
	}
}
