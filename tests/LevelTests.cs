/*
 * Drives gameplay scripts through the test engine and checks what they visibly do: sound volumes
 * and playback rules, the loading fade, the timed level start, cut-scenes that swap objects, pause
 * and level-end menus, rescue pickups and hero health. Tests subscribe to the scripts' static
 * events to record what fires and when, advance simulated time with Engine.Run, and assert on
 * component state, PlayerPrefs and GameConstants. Objects are built through the Fixture helpers,
 * or by loading the GamePlay scene with PlayLevel and currentLevel set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GamePlayScene;

public class LevelTests : Fixture {
	[Fact]
	public void SoundVolumesDefaultAndPersistAndSourcesFollowTheirRules () {
		// With prefs cleared by the fixture, music starts at 0.4 and sound at 0.8.
		SoundManager sound = Sound ();
		Assert.Equal (new [] { 0.4f, 0.8f }, new [] { sound.musicValue, sound.soundValue });
		sound.musicValueChanged (0.5f);
		sound.soundValueChanged (0.6f);
		// A second SoundManager reads 0.5 and 0.6, so the setters stored the values rather than
		// only holding them on the first instance.
		sound = Sound ();
		Assert.Equal (new [] { 0.5f, 0.6f }, new [] { sound.musicValue, sound.soundValue });
		sound.SetSelectionScreenMusic (true);
		sound.SetCutScene3 (true);
		// Selection-screen music plays at the music value, 0.5, not the sound value.
		Assert.Equal (0.5f, sound.ss.volume);
		Assert.True (sound.ss.isPlaying && sound.cutScene3.isPlaying);
		sound.SetCutScene3 (false);
		Assert.False (sound.cutScene3.isPlaying);
		// After the sequence true, false, true, the rocket sound is still not playing.
		sound.SetRocketFiredSound (true);
		sound.SetRocketFiredSound (false);
		sound.SetRocketFiredSound (true);
		Assert.False (sound.rocketFireSound.isPlaying);
		// Once levelCompleted is set, the minigun sound no longer starts.
		sound.levelCompleted = true;
		sound.SetMiniGunFiredSound (true);
		Assert.False (sound.miniGunFireSound.isPlaying);
		// playerDied silences hit and death sounds, but the ouch and take-off sounds below still
		// play, at the 0.6 sound value.
		sound.playerDied = true;
		sound.PlayHitSound ();
		sound.PlayHumanDeathSound ();
		Assert.False (sound.hit.isPlaying || sound.death.isPlaying);
		sound.PlayOuchSound ();
		sound.PlayFlyTakeOffSound ();
		Assert.Equal (new [] { 0.6f, 0.6f }, new [] { sound.ouch.volume, sound.flyTakeOff.volume });
		Assert.True (sound.ouch.isPlaying && sound.flyTakeOff.isPlaying);
	}

	[Fact]
	public void LoadingLayerFadesEveryTwentiethOfASecondToZero () {
		// Trace with a step of 0.25: the first drop to 0.75 lands in the first tick, alpha holds
		// through 0.05 s and drops to 0.5 at 0.06 s, and after another second it is held at 0
		// rather than going negative.
		LoadingHandler loading = Script<LoadingHandler> (l => l.alphaDecreaseAmount = 0.25f);
		Engine.Run (0.01f);
		Assert.Equal (0.75f, loading.LoadingLayer.color.a);
		Engine.Run (0.04f);
		Assert.Equal (0.75f, loading.LoadingLayer.color.a);
		Engine.Run (0.01f);
		Assert.Equal (0.5f, loading.LoadingLayer.color.a);
		Engine.Run (1);
		Assert.Equal (0f, loading.LoadingLayer.color.a);
	}

	/// <summary>
	/// Records each LevelHandler event as "time kind detail", using Time.time when it was raised
	/// and, for positions, the parent's name. The level's start-up runs for 12 simulated seconds,
	/// the objective text is then added without a time, and the engine is reset so a second call in
	/// the same test starts from an empty scene.
	/// </summary>
	static List<string> Schedule (int level) {
		var said = new List<string> ();
		LevelHandler.SetLevelType += t => said.Add (Time.time + " type " + t);
		LevelHandler.SetPickUpPosition += p => said.Add (Time.time + " pick " + p.parent.name);
		LevelHandler.SetEnemiesToKill += n => said.Add (Time.time + " kill " + n);
		LevelHandler.ShowWeaponary += () => said.Add (Time.time + " weapons");
		LevelHandler.SetStartPosition += p => said.Add (Time.time + " start " + p.parent.name);
		LevelHandler.SetLevelObjectiveText += text => said.Add (text);
		GameConstants.PlayLevel = true;
		GameConstants.currentLevel = level;
		Engine.LoadScene ("GamePlay");
		Engine.Run (12);
		// Called by hand so the objective line is always the last entry.
		levelHandler.SetObjectiveText ();
		Engine.Reset ();
		return said;
	}

	[Fact]
	public void LevelStartsOnItsScheduleFromItsModel () {
		// Level 2 raises both types 1 and 2 at 2 s with its pickup point, weapons at 9 s and the
		// start position at 11 s.
		Assert.Equal (new [] { "2 type 1", "2 type 2", "2 pick Level2", "9 weapons", "11 start Level2", "Level 2: reach the spot" }, Schedule (2));
	}

	[Fact]
	public void LevelKillCountOnlyWithoutRescueAndWeaponsOnlyOnShootingLevels () {
		// Level 0 has only type 1 and gets a kill count of 2; level 1 has only type 2 and gets a
		// pickup but no weapons. With level 2 above, a kill count appears only when type 2 is
		// absent, and weapons only when type 1 is present.
		Assert.Equal (new [] { "2 type 1", "2 kill 2", "9 weapons", "11 start Level0", "Level 0: reach the spot" }, Schedule (0));
		Assert.Equal (new [] { "2 type 2", "2 pick Level1", "11 start Level1", "Level 1: reach the spot" }, Schedule (1));
	}

	/// <summary>Every GameObject a cut-scene names gets an Animator, a Rigidbody at rest and a mover.</summary>
	static MonoBehaviour CutScene (Type type) {
		// Built with the last argument false and activated only at the end, so the reflection pass
		// fills every field before the scene starts.
		GameObject go = Make (type.Name, null, false);
		// The type is known only at run time, so the generic AddComponent<T> is closed over it
		// through reflection.
		var scene = (MonoBehaviour)Wire ((Component)typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (type).Invoke (go, null));
		foreach (FieldInfo f in type.GetFields ()) {
			// A field yields a part if it holds a GameObject or a Component; any other value gives
			// null and only the float and array rules apply.
			GameObject part = f.GetValue (scene) as GameObject ?? (f.GetValue (scene) as Component)?.gameObject;
			// Every public float field becomes 1, so the timings in the theory rows come from the
			// scripts themselves.
			if (f.FieldType == typeof (float)) f.SetValue (scene, 1f);
			if (f.FieldType == typeof (Animation[])) f.SetValue (scene, new [] { Add<Animation> ("wheel") });
			if (part == null) continue;
			part.AddComponent<Animator> ();
			// Gravity is off so parts stay in place until a script changes that.
			part.AddComponent<Rigidbody> ().useGravity = false;
			// Guarded so a part that already carries a mover or an Animation is not given a second
			// one.
			if (part.GetComponent<SWS.splineMove> () == null) part.AddComponent<SWS.splineMove> ();
			if (part.GetComponent<Animation> () == null) part.AddComponent<Animation> ();
		}
		go.SetActive (true);
		return scene;
	}

	static GameObject Part (object scene, string field) {
		// Reads a public field; a GameObject is returned as is, otherwise the value must be a
		// Component or the cast throws.
		object v = scene.GetType ().GetField (field).GetValue (scene);
		return v as GameObject ?? ((Component)v).gameObject;
	}

	/// <summary>
	/// Each row gives the script type, the second its cut-scene ends, the SoundManager field of its
	/// cut-scene sound, and the fields shown and hidden once it ends.
	/// </summary>
	[Theory]
	[InlineData (typeof (HiestHandler), 1f, "cutScene1", "realCriminals", "dummyCriminals")]
	[InlineData (typeof (KidnapedSceneHandler), 9.91f, "cutScene1", "DummyMan", "JokerCar")]
	[InlineData (typeof (PersonHitHandler), 8.01f, "cutScene7", "realInjuredPerson", "walkingPerson")]
	[InlineData (typeof (PushToPerson), 11.51f, "cutScene1", "dummyman", "man")]
	[InlineData (typeof (RoofTopFireHandler), 1.01f, "cutScene1", "realFireCar", "dummyFireCar")]
	[InlineData (typeof (SchoolKidHandler), 7.61f, "cutScene3", "dummyCar", "Car2")]
	[InlineData (typeof (SkateBoardLevel), 14.51f, "cutScene4", "dummyBoy", "Child")]
	public void CutSceneSwapsItsObjectsOnTimeAndRaisesTheObjective (Type type, float end, string cutSound, string shown, string hidden) {
		SoundManager sound = Sound ();
		int raised = 0;
		EventInfo objective = type.GetEvent ("ShowLevelObjective");
		// Binding Action.Invoke to the event's own delegate type lets one counter match each
		// script's parameterless event; the target is null because the event is static.
		Delegate count = Delegate.CreateDelegate (objective.EventHandlerType, new Action (() => raised++), "Invoke");
		objective.AddEventHandler (null, count);
		MonoBehaviour scene = CutScene (type);
		AudioSource cut = (AudioSource)typeof (SoundManager).GetField (cutSound).GetValue (sound);
		// Stopping 0.02 s short of the end, then running 0.03 s more, brackets the end by 0.01 s;
		// for HiestHandler that is 0.98 s, then 1.01 s.
		Engine.Run (end - 0.02f);
		Assert.True (cut.isPlaying && On (Part (scene, "cutSceneCam")));
		Assert.Equal (0, raised);
		Engine.Run (0.03f);
		// Removed before asserting, so a later raise from another scene cannot change the count.
		objective.RemoveEventHandler (null, count);
		Assert.Equal (1, raised);
		Assert.False (cut.isPlaying || On (Part (scene, "cutSceneCam")) || On (Part (scene, hidden)));
		Assert.True (On (Part (scene, shown)));
	}

	[Fact]
	public void PushedPersonFallsByGravityAfterThePush () {
		Sound ();
		MonoBehaviour scene = CutScene (typeof (PushToPerson));
		GameObject man = Part (scene, "man");
		// By 9.01 s the criminal's isPush flag is set.
		Engine.Run (9.01f);
		Assert.True (Part (scene, "criminal").GetComponent<Animator> ().GetBool ("isPush"));
		Engine.Run (1.5f);
		Assert.False (man.GetComponent<Animator> ().enabled);
		// CutScene turned gravity off on every part, so the drop below y = -1 by 11.01 s comes
		// from what PushToPerson does after the push.
		Engine.Run (0.5f);
		Assert.True (man.transform.position.y < -1);
	}

	[Fact]
	public void ObjectiveDialogShowsTheTextAndOkResumesTime () {
		Sound ();
		int raised = 0;
		ObjectiveDialogueHandler.ShowSwitchHeroButton += () => raised++;
		ObjectiveDialogueHandler dialog = Script<ObjectiveDialogueHandler> ();
		dialog.SetObjectiveText ("Save the kid");
		Assert.Equal ("Save the kid", dialog.objectiveTextField.text);
		// Time is frozen first, so the 1 asserted next must come from the OK button.
		Time.timeScale = 0;
		dialog.OkButtonClicked ();
		Assert.Equal (1, Time.timeScale);
		Assert.False (On (dialog.gameObject));
		Assert.Equal (1, raised);
	}

	[Fact]
	public void PauseMenuResumesOrRestarts () {
		Sound ();
		var said = new List<string> ();
		PauseHandler.ShowGameControls += d => said.Add ("controls " + d.name);
		PauseHandler.OnRestartPressed += () => said.Add ("restart " + GameConstants.PlayLevel);
		PauseHandler pause = Script<PauseHandler> ();
		Time.timeScale = 0;
		pause.ResumeClicked ();
		Assert.Equal (1, Time.timeScale);
		// Both Home and Restart raise OnRestartPressed; they differ only in whether PlayLevel is
		// set when it fires, false for Home and true for Restart.
		pause.HomeClicked ();
		pause.RestartClicked ();
		Assert.Equal (new [] { "controls PauseHandler", "restart False", "restart True" }, said);
	}

	[Fact]
	public void LevelEndMovesToTheNextLevelUpToTheLastAndSendsVideoLevelsToTheMenu () {
		Sound ();
		int next = 0, restart = 0;
		LevelEndHandler.OnNextPressed += () => next++;
		LevelEndHandler.OnRestartPressed += () => restart++;
		LevelEndHandler end = Script<LevelEndHandler> ();
		// From level 11 with 12 levels in all, the first Next reaches 12 and sets TakeToSs and
		// PlayLevel, and a second Next leaves the level at 12.
		GameConstants.currentLevel = 11;
		end.NextClicked ();
		Assert.True (GameConstants.TakeToSs && GameConstants.PlayLevel);
		end.NextClicked ();
		Assert.Equal (12, GameConstants.currentLevel);
		Assert.Equal (2, next);
		// On a video level, Next sets takeToMm and clears PlayLevel, TakeToSs and the video flag.
		GameConstants.isWatchVideoLevel = true;
		end.NextClicked ();
		Assert.True (GameConstants.takeToMm);
		Assert.False (GameConstants.PlayLevel || GameConstants.TakeToSs || GameConstants.isWatchVideoLevel);
		end.HomeClicked ();
		Assert.False (GameConstants.PlayLevel);
		// The restart count of 2 shows Home raised OnRestartPressed too.
		end.RestartClicked ();
		Assert.True (GameConstants.PlayLevel);
		Assert.Equal (2, restart);
	}

	static HeroControllerExtension Hero () {
		return Script<HeroControllerExtension> (h => {
			h.totalHealth = h.healthLeft = 100;
			h.environmentColliders = new MeshCollider[0];
			h.gameObject.AddComponent<Animator> ();
			h.gameObject.AddComponent<HeroCtrl> ().carryingController = new RuntimeAnimatorController ();
			h.gameObject.AddComponent<CapsuleCollider> ();
			Transform bone = h.transform;
			// Walks the child path 0,1,0,0,1,0,0 from the root, creating children as needed; index
			// 1 needs two children, so a second is added where one is missing.
			foreach (int i in new [] { 0, 1, 0, 0, 1, 0, 0 }) {
				while (bone.childCount <= i) Make ("bone", bone);
				bone = bone.GetChild (i);
			}
			// The deepest bone on that path gets its own capsule collider.
			bone.gameObject.AddComponent<CapsuleCollider> ();
		});
	}

	[Fact]
	public void RescuePickupHappensOnceAndThePersonChangesHands () {
		var said = new List<string> ();
		PickUpHandler.OnPickingPosition += () => said.Add ("picking");
		HeroControllerExtension.HasPickedUpPerson += () => said.Add ("picked up");
		HeroControllerExtension.SwitchPersons += () => said.Add ("switch");
		PickUpHandler pickup = Script<PickUpHandler> (p => {
			p.gameObject.AddComponent<bl_MiniMapItem> ().icon = Make ("icon");
			Make ("child0", p.transform);
			Make ("child1", p.transform);
			p.finalSpot.SetActive (false);
			Trigger (p.gameObject, 1);
		});
		// The player starts at x = 5, outside the trigger of radius 1.
		GameObject player = Body ("Player", new Vector3 (5, 0, 0));
		for (int x = 0; x < 3; x++) {
			// x % 2 * 5 gives 0, 5, 0: inside, outside, inside again, so the second entry must not
			// raise a second pick.
			player.transform.position = new Vector3 (x % 2 * 5, 0, 0);
			Engine.Run (0.02f);
		}
		Assert.Equal (new [] { "picking" }, said);
		Assert.True (On (pickup.finalSpot));
		// After the pickup the map point and second child are hidden and the minimap icon is
		// cleared.
		Assert.False (On (pickup.mapPoint) || On (pickup.transform.GetChild (1).gameObject));
		Assert.True (pickup.GetComponent<bl_MiniMapItem> ().icon == null);
		HeroControllerExtension hero = Hero ();
		hero.HasPickedUp ();
		hero.SwitchPersonInHand ();
		hero.GetComponent<Animator> ().SetBool ("isPickUp", true);
		// The animation callback clears isPickUp and swaps the Animator's controller for
		// HeroCtrl's carrying controller.
		hero.pickupAnimHandler ();
		Assert.Equal (new [] { "picking", "picked up", "switch" }, said);
		Assert.False (hero.GetComponent<Animator> ().GetBool ("isPickUp"));
		Assert.Same (hero.GetComponent<HeroCtrl> ().carryingController, hero.GetComponent<Animator> ().runtimeAnimatorController);
	}

	[Theory]
	[InlineData (3, true)]
	[InlineData (2, false)]
	public void PersonInHandReplacesTheLyingOneOnRescueLevels (int level, bool swapped) {
		GameConstants.currentLevel = level;
		PersonSwitchingHandler persons = Script<PersonSwitchingHandler> (p => p.level3PersonInHand.SetActive (false));
		persons.SwitchPersons ();
		Assert.Equal (swapped, On (persons.level3PersonInHand));
		Assert.NotEqual (swapped, On (persons.level3LyingPerson));
	}

	[Fact]
	public void HeroHealthDoublesWithThePrefAndDamageIsClampedAndNormalized () {
		var said = new List<float> ();
		HeroControllerExtension.NormalizedHealthLeft += v => said.Add (v);
		// The doubleHealth pref turns 100 into 200 for both total and remaining health.
		PlayerPrefs.SetInt (MyPlayerPrefs.doubleHealth, 1);
		HeroControllerExtension hero = Hero ();
		Assert.Equal (new [] { 200f, 200f }, new [] { hero.healthLeft, hero.totalHealth });
		hero.ApplyDamage (50);
		Assert.True (hero.GetComponent<Animator> ().GetBool ("isHit"));
		hero.ApplyDamage (500);
		// 50 damage leaves 150 of 200, normalized 0.75; 500 more is held at 0 instead of going
		// negative.
		Assert.Equal (new [] { 0.75f, 0f }, said);
		Assert.Equal (0, hero.healthLeft);
		hero.flyParticles = new [] { Make ("fly0", hero.transform, false), Make ("fly1", hero.transform, false) };
		hero.SetFlyParticles (true);
		Assert.True (hero.flyParticles.All (On));
		hero.SetFlyParticles (false);
		Assert.False (hero.flyParticles.Any (On));
	}

	[Fact]
	public void LegColliderStaysOnlyOnItsLevels () {
		var kept = new List<int> ();
		// Builds a fresh hero for each level 0 to 12, runs one tick so its start-up code runs, and
		// notes the levels where the right-leg collider stays enabled.
		for (GameConstants.currentLevel = 0; GameConstants.currentLevel <= 12; GameConstants.currentLevel++) {
			HeroControllerExtension hero = Hero ();
			Engine.Run (0.01f);
			if (hero.rightLegCollider.enabled) kept.Add (GameConstants.currentLevel);
			UnityEngine.Object.Destroy (hero.gameObject);
		}
		Assert.Equal (new [] { 2, 4, 7, 8, 10, 11, 12 }, kept);
	}
}
