using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GamePlayScene;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine, cleared prefs and the statics' first values.</summary>
public abstract class Fixture {
	protected Fixture () {
		Engine.Reset ();
		GameConstants.TotalLevels = 12;
		GameConstants.currentLevel = GameConstants.currentRobot = 0;
		GameConstants.PlayLevel = GameConstants.isWatchVideoLevel = GameConstants.TakeToSs = false;
		GameConstants.takeToMm = GameConstants.addCoins = GameConstants.adjustTimer = false;
		GameConstants.difference = TimeSpan.Zero;
		Engine.RegisterScene ("GamePlay", Build);
	}

	protected static SoundManager Sound () {
		return Wire (Make ("SoundManager").AddComponent<SoundManager> ());
	}

	/// <summary>A script on an object wired as the scene would, set up, then switched on.</summary>
	protected static T Script<T> (Action<T> setup = null) where T : Component, new () {
		GameObject go = Make (typeof (T).Name, null, false);
		go.AddComponent<Animation> ();
		T script = Wire (go.AddComponent<T> ());
		if (setup != null) setup (script);
		script.gameObject.SetActive (true);
		return script;
	}

	protected static GameObject Body (string tag, Vector3 position, bool trigger = false, float radius = 0.5f) {
		GameObject go = Make (tag);
		go.tag = tag;
		go.transform.position = position;
		Trigger (go, radius).isTrigger = trigger;
		return go;
	}

	protected static bool On (GameObject go) {
		return go.activeSelf;
	}
}
