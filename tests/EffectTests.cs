using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static GamePlayScene;

public class EffectTests : Fixture {
	/// <summary>
	/// Passes when the two vectors are less than 0.01 apart, and prints both vectors on failure.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual) {
		Assert.True ((expected - actual).magnitude < 0.01f, expected + " != " + actual);
	}

	[Fact]
	public void TransformingShowsParticlesThenSwapsToTheRealHero () {
		SoundManager sound = Sound ();
		var said = new List<bool> ();
		TansFormToHero.OnSetTransformParticle += v => said.Add (v);
		TansFormToHero person = Script<TansFormToHero> (t => {
			t.gameObject.AddComponent<Animator> ();
			t.realHero.SetActive (false);
		});
		Engine.Run (0.01f);
		person.ChangeToHero ();
		Assert.True (person.GetComponent<Animator> ().GetBool ("IsTransform"));
		person.ShowParticles ();
		Assert.True (sound.HeroTransfer.isPlaying);
		person.SwitchPersons ();
		// The false report arrives between 0.29 and 0.31 s after SwitchPersons. Only after it is
		// realHero on and the person off.
		Engine.Run (0.29f);
		Assert.Equal (new [] { true }, said);
		Engine.Run (0.02f);
		Assert.Equal (new [] { true, false }, said);
		Assert.True (On (person.realHero));
		Assert.False (On (person.gameObject));
	}

	[Theory]
	[InlineData (0, true)]
	[InlineData (1, false)]
	public void TutorialPromptFreezesThePlayerCarUnlessTheTutorialIsDone (int done, bool prompted) {
		// Tutorial_Done 0 means the tutorial is not done, so the car's Rigidbody turns kinematic
		// and the button's animator is enabled. With 1, both stay off.
		PlayerPrefs.SetInt ("Tutorial_Done", done);
		GameObject car = Make ("car");
		car.tag = "PlayerCar";
		car.AddComponent<Rigidbody> ().useGravity = false;
		GameObject body = Body ("body", new Vector3 (0, 0, 10));
		// Because body is a child of the car, it is the part moved from z 10 into the prompt's
		// area at the origin.
		body.transform.parent = car.transform;
		Tutorial_Show_Enabler prompt = Script<Tutorial_Show_Enabler> (t => {
			t.car = car;
			t.transformButton.AddComponent<Animator> ().enabled = false;
			Trigger (t.gameObject, 1);
		});
		Engine.Run (0.01f);
		body.transform.position = Vector3.zero;
		Engine.Run (0.01f);
		Assert.Equal (prompted, car.GetComponent<Rigidbody> ().isKinematic);
		Assert.Equal (prompted, prompt.transformButton.GetComponent<Animator> ().enabled);
	}

	[Fact]
	public void TutorialWalkPointsReportOnceEach () {
		TutorialHandler tutorial = Script<TutorialHandler> (t => t.tutorialEndDialogue.SetActive (false));
		TutorialWalkPoint first = Script<TutorialWalkPoint> (w => w.tutorialHandler = tutorial);
		TutorialWalkPoint last = Script<TutorialWalkPoint> (w => { w.tutorialHandler = tutorial; w.isLevelComplete = true; });
		Trigger (first.gameObject, 1);
		Trigger (last.gameObject, 1).transform.position = new Vector3 (10, 0, 0);
		GameObject player = Body ("Player", new Vector3 (0, 0, 5));
		// The player goes from z 5 to 0, then 5, then 0 again, entering the first point twice
		// while the hint stays off.
		foreach (float z in new [] { 0, 5, 0 }) {
			player.transform.position = new Vector3 (0, 0, z);
			Engine.Run (0.01f);
			Assert.False (On (tutorial.joyStickHint));
		}
		// With the hint turned back on, a further exit and re-entry leaves it on and Tutorial_Done
		// at 0. Reaching the last point at x 10 then sets Tutorial_Done and shows the end
		// dialogue.
		tutorial.joyStickHint.SetActive (true);
		player.transform.position = new Vector3 (0, 0, 5);
		Engine.Run (0.01f);
		player.transform.position = Vector3.zero;
		Engine.Run (0.01f);
		Assert.True (On (tutorial.joyStickHint));
		Assert.Equal (0, PlayerPrefs.GetInt ("Tutorial_Done"));
		player.transform.position = new Vector3 (10, 0, 0);
		Engine.Run (0.01f);
		Assert.Equal (1, PlayerPrefs.GetInt ("Tutorial_Done"));
		Assert.True (On (tutorial.tutorialEndDialogue));
	}

	[Fact]
	public void CamerasTurnWithTheClampedTouchAxisAndOrbitAtTheirStartDistance () {
		screenRotation view = Script<screenRotation> (s => s.player = Make ("player").transform);
		// An axis of 3 held for 1 s gives an angleH of 40, with the camera's forward turned by -40
		// degrees about y.
		CnControls.CnInputManager.SetAxis ("Horizontal_Touch", 3);
		Engine.Run (1);
		Assert.Equal (40, view.angleH, 2);
		Near (Quaternion.Euler (0, -40, 0) * Vector3.forward, view.transform.forward);
		RotateCamera orbit = Script<RotateCamera> (r => {
			r.target = Make ("moon").transform;
			r.transform.position = new Vector3 (10, 0, 0);
		});
		Engine.Run (1);
		// In 1 s the orbiting camera has gone 50 degrees about y around the origin and is still 10
		// from it.
		Near (Quaternion.Euler (0, 50, 0) * new Vector3 (10, 0, 0), orbit.transform.position);
	}

	[Fact]
	public void TrailPulsesAndRotationParticlesAndWaterFollowTheirSettings () {
		TrailEffectManager trail = Script<TrailEffectManager> (t => t.gameObject.AddComponent<TrailRenderer> ().time = 0.1f);
		var times = new List<float> ();
		for (int i = 0; i < 10; i++) {
			Engine.Run (0.1f);
			times.Add (trail.GetComponent<TrailRenderer> ().time);
		}
		// Sampled every 0.1 s, the trail time stays between 0.05 and 0.1, and at least one step
		// rises by more than 0.04.
		Assert.Equal (new [] { 0.05f, 0.1f }, new [] { times.Min (), times.Max () });
		Assert.Contains (times.Skip (1).Zip (times, (b, a) => b - a), d => d > 0.04f);
		SimpleRotate spin = Script<SimpleRotate> ();
		Engine.Run (1);
		Near (Quaternion.Euler (0, 50, 0) * Vector3.forward, spin.transform.forward);
		var multiplier = Script<UnityStandardAssets.Effects.ParticleSystemMultiplier> (m => {
			m.multiplier = 2;
			Add<ParticleSystem> ("sparks", m.transform);
		});
		Engine.Run (0.01f);
		ParticleSystem sparks = multiplier.transform.GetChild (0).GetComponent<ParticleSystem> ();
		Assert.Equal (new [] { 2f, 10f, 7.5f }, new [] { sparks.startSize, sparks.startSpeed, sparks.startLifetime });
		WaterBase water = Script<WaterBase> (w => {
			w.gameObject.AddComponent<PlanarReflection> ();
			w.gameObject.AddComponent<SpecularLighting> ().specularLight = Make ("sun").transform;
			w.sharedMaterial = new Material ();
			Add<WaterTile> ("tile", w.transform);
		});
		water.GetComponent<SpecularLighting> ().specularLight.rotation = Quaternion.Euler (30, 0, 0);
		Add<Camera> ("camera");
		Engine.Run (0.02f);
		// With one camera and one tile, both water parts count two renders over 0.02 s. The
		// material's light direction equals the sun's forward.
		Assert.Equal (2, water.tilesRendered);
		Assert.Equal (2, water.GetComponent<PlanarReflection> ().tilesRendered);
		Near (Quaternion.Euler (30, 0, 0) * Vector3.forward, water.sharedMaterial.GetVector ("_WorldLightDir"));
	}

	[Fact]
	public void SamplesMoveAndTurnBackAndForthAndTheInfoButtonOpensTheAddress () {
		MoveSample move = Script<MoveSample> ();
		RotateSample turn = Script<RotateSample> ();
		// MoveSample reaches x 2 by 1.1 s and is back at the origin by 2.1 s. RotateSample faces
		// 90 degrees about x at 1.4 s and forward again at 2.4 s.
		Engine.Run (1.1f);
		Near (new Vector3 (2, 0, 0), move.transform.position);
		Engine.Run (0.3f);
		Near (Quaternion.Euler (90, 0, 0) * Vector3.forward, turn.transform.forward);
		Engine.Run (0.7f);
		Near (Vector3.zero, move.transform.position);
		Engine.Run (0.3f);
		Near (Vector3.forward, turn.transform.forward);
		Script<SampleInfo> ();
		Engine.Run (0.01f);
		// The info text is drawn, and pressing its link opens the address it shows.
		Assert.StartsWith ("iTween can spin", GUILayout.drawn [0]);
		GUILayout.Press ("http://itween.pixelplacement.com");
		Engine.Run (0.01f);
		Assert.Equal ("http://itween.pixelplacement.com", Application.lastOpenedURL);
	}
}
