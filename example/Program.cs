// The start: does the engine's part for the scripts in src/ and no more. It registers the scene
// "GamePlay" with a builder that creates the objects the scene holds and sets their public fields,
// loads it, presses what a player presses, moves the player, runs frames and quits. The log is the
// scripts' own, with a "Host:" line for each press and for the events the scripts raise.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The scene "GamePlay": the menus, or the level when GameConstants.PlayLevel is set.</summary>
public static class GamePlayScene {
	public static LevelSelectionScript levelSelection;
	public static RobotSelectionHandler robotSelection;
	public static LevelHandler levelHandler;
	public static EnemyAI enemy;
	public static GameObject player, fist;

	/// <summary>
	/// Components added to an object made inactive do not wake until it and every parent are
	/// active.
	/// </summary>
	public static GameObject Make (string name, Transform parent = null, bool active = true) {
		var go = new GameObject (name);
		go.transform.parent = parent;
		go.SetActive (active);
		return go;
	}

	public static T Add<T> (string name, Transform parent = null) where T : Component, new () {
		return Make (name, parent).AddComponent<T> ();
	}

	public static Collider Trigger (GameObject go, float radius) {
		Collider collider = go.AddComponent<Collider> ();
		collider.isTrigger = true;
		collider.radius = radius;
		return collider;
	}

	/// <summary>
	/// Sets each public field still empty as the scene would: a child object (with a Button and an
	/// Animation) for a GameObject, a child holding the component for the others.
	/// </summary>
	public static T Wire<T> (T script) where T : Component {
		// Only null public instance fields are filled, so anything set before Wire is kept. Fields
		// of other types, such as arrays and numbers, are left as they are.
		foreach (FieldInfo f in script.GetType ().GetFields ().Where (f => !f.IsStatic && f.GetValue (script) == null)) {
			if (f.FieldType == typeof (GameObject)) {
				GameObject go = Make (f.Name, script.transform);
				// Scripts may ask any GameObject field for its Button or Animation, as Main does
				// with selectButton.
				go.AddComponent<Button> ();
				go.AddComponent<Animation> ();
				f.SetValue (script, go);
			} else if (f.FieldType == typeof (Transform)) {
				f.SetValue (script, Make (f.Name, script.transform).transform);
			} else if (typeof (Component).IsAssignableFrom (f.FieldType)) {
				GameObject go = Make (f.Name, script.transform);
				// The field type is known only at run time, so the generic AddComponent is closed
				// over it by reflection.
				f.SetValue (script, typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (f.FieldType).Invoke (go, null));
			}
		}
		return script;
	}

	public static void Build () {
		Wire (Make ("SoundManager").AddComponent<SoundManager> ());
		Make ("DataMaster").AddComponent<DataMaster> ();
		if (GameConstants.PlayLevel) {
			BuildLevel ();
		} else {
			BuildMenu ();
		}
	}

	public static void BuildMenu () {
		GameObject levelSelectionCam = Make ("LevelSelectionCam");
		levelSelection = Make ("LevelSelection").AddComponent<LevelSelectionScript> ();
		// Built inactive, so its scripts do not wake until something opens it.
		robotSelection = Make ("RobotSelection", null, false).AddComponent<RobotSelectionHandler> ();
		// Set before Wire, which would otherwise give each script a camera object of its own.
		levelSelection.levelSelectionCam = robotSelection.levelSelectionCam = levelSelectionCam;
		levelSelection.robotSelection = robotSelection.gameObject;
		robotSelection.levelSelection = levelSelection.gameObject;
		Wire (levelSelection);
		// There is one card per level from 0 through TotalLevels, so TotalLevels + 1 cards in all.
		for (int i = 0; i <= GameConstants.TotalLevels; i++) {
			GameObject card = Make ("Card" + i, levelSelection.levelCards);
			Make ("Lock", card.transform);
			Make ("LockText", card.transform);
		}
		// Index i of every details array describes robot i, so all five arrays have four entries,
		// and robot 0 costs 0.
		robotSelection.robotSprites = Enumerable.Range (0, 4).Select (i => Make ("Robot" + i, robotSelection.transform)).ToArray ();
		robotSelection.staminaDetails = new [] { 0.4f, 0.5f, 0.7f, 0.9f };
		robotSelection.healthDetails = new [] { 0.5f, 0.6f, 0.8f, 1f };
		robotSelection.energyDetails = new [] { 0.3f, 0.5f, 0.6f, 0.8f };
		robotSelection.powerDetails = new [] { 0.4f, 0.6f, 0.7f, 1f };
		robotSelection.costDetails = new [] { 0, 500, 1000, 2000 };
		Wire (robotSelection);
		// Wire left these active, so they are hidden here.
		robotSelection.confirmationDialogue.SetActive (false);
		robotSelection.purchaseSuccessfulDialogue.SetActive (false);
		robotSelection.notEnoughCoinsDialogue.SetActive (false);
	}

	public static void BuildLevel () {
		// Kept inactive while its levels are added, so when it wakes at the SetActive below it
		// already holds all of them.
		levelHandler = Make ("LevelHandler", null, false).AddComponent<LevelHandler> ();
		for (int i = 0; i <= GameConstants.TotalLevels; i++) {
			LevelModel model = Wire (Make ("Level" + i, levelHandler.transform, false).AddComponent<LevelModel> ());
			// The level type follows i % 3: 0 is shooting only, 1 is rescue only, 2 is both. Level
			// 4, for example, has 6 criminals.
			model.isShootingLevel = i % 3 != 1;
			model.isRescueLevel = i % 3 != 0;
			model.criminalCount = i + 2;
			model.objectiveText = "Level " + i + ": reach the spot";
		}
		levelHandler.gameObject.SetActive (true);
		Make ("EnemyManager").AddComponent<EnemyManager> ();
		GameObject body = Make ("Enemy");
		body.transform.position = new Vector3 (0, 0, 10);
		enemy = body.AddComponent<EnemyAI> ();
		body.AddComponent<EnemyHealth> ();
		body.AddComponent<Animation> ();
		body.AddComponent<SWS.splineMove> ().waypoints = new [] { Make ("Waypoint0").transform, Make ("Waypoint1").transform };
		// Waypoint0 goes to (0, 0, 5) and Waypoint1 stays at the origin.
		body.GetComponent<SWS.splineMove> ().waypoints [0].position = new Vector3 (0, 0, 5);
		Hit hit = Add<Hit> ("HitZone", body.transform);
		hit.parent_ = body.transform;
		hit.hitAnim = body.GetComponent<Animation> ();
		// New objects start at the origin, and setting a parent does not move them, so each zone
		// is placed on the body. Later moves of the body carry the zones along. The radii are 1
		// for the hit zone, 8 for alert and 1.5 for attack.
		Trigger (hit.gameObject, 1).transform.position = body.transform.position;
		ActivateAlert alert = Add<ActivateAlert> ("AlertZone", body.transform);
		alert.parent_ = body.transform;
		Trigger (alert.gameObject, 8).transform.position = body.transform.position;
		ActivateAttack attack = Add<ActivateAttack> ("AttackZone", body.transform);
		attack.parent_ = body.transform;
		Trigger (attack.gameObject, 1.5f).transform.position = body.transform.position;
		player = Make ("Player");
		player.tag = "Player";
		// A solid sphere of radius 0.5, tagged Player, at (0, 0, -10), 20 units from the enemy.
		player.AddComponent<CapsuleCollider> ().transform.position = new Vector3 (0, 0, -10);
		fist = Make ("Fist");
		fist.tag = "attack";
		// Parked at x = 5, so it touches nothing until a punch moves it.
		Trigger (fist, 0.2f).transform.position = new Vector3 (5, 0, -10);
	}
}

public static class Program {
	static void Press (string what, Action click) {
		Debug.Log ("Host: the player presses " + what);
		click ();
	}

	public static void Main () {
		// Listeners are added before the scene loads, so events raised while scripts wake are
		// logged too.
		DataMaster.OnClaimReward += () => Debug.Log ("Host: the daily reward is offered");
		LevelHandler.SetLevelType += type => Debug.Log ("Host: level type " + type);
		LevelHandler.ShowWeaponary += () => Debug.Log ("Host: the weapons are shown");
		LevelHandler.SetStartPosition += start => Debug.Log ("Host: the hero starts at " + start.name);
		EnemyManager.OnTargetAttacked_ += amount => Debug.Log ("Host: the enemy attacks the player for " + amount);
		EnemyManager.OnAnimalDeath_ += body => Debug.Log ("Host: " + body.name + " is dead");

		Engine.RegisterScene ("GamePlay", GamePlayScene.Build);
		Engine.LoadScene ("GamePlay");
		Engine.Run (2);
		Press ("level card 0", () => GamePlayScene.levelSelection.LevelCardClicked (0));
		RobotSelectionHandler robots = GamePlayScene.robotSelection;
		Debug.Log ("Host: robot selection open: " + robots.gameObject.activeSelf + ", robot 0 costs " + robots.cost.text + ", coins " + robots.totalCoinsText.text);
		// When Select is not yet usable, the host goes through Buy, Yes and Ok first.
		if (!robots.selectButton.GetComponent<Button> ().interactable) {
			Press ("Buy in the tutorial", robots.BuyClicked);
			Press ("Yes", robots.YesClicked);
			Press ("Ok", () => robots.OkButtonClicked (false));
		}
		Press ("Select", robots.SelectClicked);
		Engine.Run (0.1f);
		Debug.Log ("Host: scene " + Engine.scene + " loaded, playing level " + GameConstants.currentLevel);

		Transform player = GamePlayScene.player.transform;
		// At most 100 steps of 0.2 units, 5 seconds in all, take the player from z = -10 to at
		// most z = 10. The loop stops as soon as the enemy is in attack.
		for (int i = 0; i < 100 && GamePlayScene.enemy.state != EnemyAI.State.attack; i++) {
			player.position += new Vector3 (0, 0, 0.2f);
			Engine.Run (0.05f);
		}
		Debug.Log ("Host: the enemy walked its path from (0, 0, 10) and meets the player at " + GamePlayScene.enemy.transform.position);
		Engine.Run (3);
		for (int i = 0; i < 2; i++) {
			// Triggers fire only on a new overlap, so the fist is moved onto the enemy and then
			// away again before the next punch.
			Press ("punch", () => GamePlayScene.fist.transform.position = GamePlayScene.enemy.transform.position);
			Engine.Run (0.1f);
			GamePlayScene.fist.transform.position = player.position + new Vector3 (5, 0, 0);
			Engine.Run (1.2f);
		}
		Engine.Run (8);
		Engine.Quit ();
		Debug.Log ("Host: quit, prefs saved");
	}
}
